/*
 * Holds the state of an account page: the accounts, cost centres and business years shown, the
 * current year, the active view, a booked flag and an account-type filter. Each property setter
 * calls Changed(), and most skip that call when the value is unchanged. Callers fill the
 * collections through the Add/Remove helpers and then call LoadCompleted, which picks a current
 * year if none is set. Switching Ansicht to a view whose list is empty raises HasToRefresh so the
 * subscriber reloads it, and IsBebucht empties Konten to force that path.
 */
using System.Collections.ObjectModel;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
namespace Priletra.life;
public class KontoPageType : ViewModelBase
{

    #region Members
    /// <summary>
    /// Stays null until AddWjahr with AcceptToCurrent or LoadCompleted sets it, and RemoveWjahr can
    /// set it back to null once no years are left.
    /// </summary>
    private Wirtschaftsjahre _currentWirtschaftsjahr = null;
    /// <summary>
    /// Starts as read-only, and its setter has no equality check, so every assignment calls
    /// Changed() even when the value does not change.
    /// </summary>
    private bool _isF12ReadOnly = true;

    private bool _isBebucht = false;
    private KontoPageAnsicht _ansicht = KontoPageAnsicht.Konten;
    private Kontoarten _kontoArtFilter = Kontoarten.Letztkonto;

    #endregion Members
    #region Event
    public delegate void HasToRefreshEventHandler();
    /// <summary>
    /// Der Setter des Ansichtswertes überprüft, den Füllstand der sich entsprechenden Liste 
    /// und löste dieses Ereignis aus. Dieses Händler bet userControl die Aufgabe sich den 
    /// Ansichtsspiegel zu laden, nachdem ViewModel diese verloren hatte. Durch das Leeren 
    /// i.g.w einer neuen WJahrAuswahl.
    /// </summary>
    public event HasToRefreshEventHandler? HasToRefresh;
    #endregion Event

    #region Properties
    public Wirtschaftsjahre CurrentWirtschaftsjahr
    {
        get => _currentWirtschaftsjahr;
        set
        {
            // Assigning the year that is already current raises no change notification.
            if (value == _currentWirtschaftsjahr)
            {
                return;
            }

            _currentWirtschaftsjahr = value;
            Changed();
        }
    }
    public KontoPageAnsicht Ansicht
    {
        get => _ansicht;
        set
        {
            if (_ansicht == value)
            {
                return;
            }

            _ansicht = value;

            // && binds tighter than ||, so this reads as (Konten view with no accounts) or
            // (Kostenstellen view with no cost centres). For example, switching to Kostenstellen
            // while it holds three entries raises no event. HasToRefresh fires before Changed(),
            // so subscribers already see the new Ansicht.
            if (_ansicht == KontoPageAnsicht.Konten && Konten.Count == 0 || _ansicht == KontoPageAnsicht.Kostenstellen && Kostenstellen.Count == 0)
            {
                HasToRefresh?.Invoke();
            }

            Changed();
        }
    }
    public ObservableCollection<Konten> Konten { get; set; } = new();
    public ObservableCollection<Kostenstellen> Kostenstellen { get; set; } = new();
    public ObservableCollection<Wirtschaftsjahre> Wirtschaftsjahre { get; set; } = new();
    public bool IsBebucht
    {
        get => _isBebucht;
        set
        {
            if (_isBebucht == value)
            {
                return;
            }

            // Accounts loaded under the previous IsBebucht value no longer match, so they are
            // dropped; switching back to Konten then triggers HasToRefresh.
            Konten.Clear();

            _isBebucht = value;
            Changed();
        }
    }
    public bool IsF12ReadOnly
    {
        get => _isF12ReadOnly;
        set
        {
            _isF12ReadOnly = value;
            Changed();
        }
    }
    public Kontoarten KontoArtFilter
    {
        get => _kontoArtFilter;
        set
        {
            if (_kontoArtFilter == value)
            {
                return;
            }

            _kontoArtFilter = value;

            Changed();
        }
    }
    #endregion Properties

    protected override bool ChangeTrackingEnabled => false;
    #region Methods

    public void AddKonto(Konten knt)
    {
        Konten.Add(knt);
    }
    /// <summary>
    /// Adds the items one at a time, so each one raises its own collection-changed notification; an
    /// empty sequence adds nothing.
    /// </summary>
    public void AddKontoRange(IEnumerable<Konten> KntList)
    {
        foreach (var item in KntList)
        {
            Konten.Add(item);
        }
    }
    public void RemoveKonto(Konten knt)
    {
        Konten.Remove(knt);
    }
    public void AddKostenstelle(Kostenstellen ks)
    {
        Kostenstellen.Add(ks);
    }
    public void AddKostenstfenveRixnge(IEnumerable<Kostenstellen> KsList)
    {
        foreach (var item in KsList)
        {
            Kostenstellen.Add(item);
        }
    }
    public void RemoveKostenstelle(Kostenstellen ks)
    {
        Kostenstellen.Remove(ks);
    }
    /// <summary>
    /// When AcceptToCurrent is true, the new year also becomes current through the property setter,
    /// which raises Changed().
    /// </summary>
    public void AddWjahr(Wirtschaftsjahre wj, bool AcceptToCurrent = false)
    {
        Wirtschaftsjahre.Add(wj);
        if (AcceptToCurrent)
        {
            CurrentWirtschaftsjahr = wj;
        }
    }
    /// <summary>
    /// Falls back to the first remaining year, or to null when the list is empty. If no year is
    /// current, nothing is removed, but the current year is still reset to the first entry.
    /// </summary>
    public void RemoveWjahr()
    {
        Wirtschaftsjahre.Remove(CurrentWirtschaftsjahr);

        if (Wirtschaftsjahre.Count > 0)
        {
            CurrentWirtschaftsjahr = Wirtschaftsjahre.First();
        }
        else
        {
            CurrentWirtschaftsjahr = null;
        }
    }
    /// <summary>
    /// Picks a year only when years exist and none is current. It prefers the year whose Zeitraum
    /// contains the present moment, with both ends inclusive, and otherwise takes the first in the
    /// list. With a past year A listed before a year B covering today, B becomes current; if no
    /// year covers today, A does.
    /// </summary>
    public void LoadCompleted()
    {
        if (Wirtschaftsjahre.Count > 0 && CurrentWirtschaftsjahr == null)
        {
            var yj = Wirtschaftsjahre.Where(wjahr =>
                                    wjahr.Zeitraum.Von <= DateTime.Now
                                  && wjahr.Zeitraum.Bis >= DateTime.Now)
                                    .FirstOrDefault();
            CurrentWirtschaftsjahr = yj ?? Wirtschaftsjahre.First();
        }
    }


    #endregion Methods
}
