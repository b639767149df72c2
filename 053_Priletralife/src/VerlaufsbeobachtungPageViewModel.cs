/*
 * Holds the page's three result lists and the filter date, and supplies the static queries that
 * the page's background load calls under its database lock. LoadTeilnahmen returns the
 * participations with all the data the items need, LoadStunden the abH hours, and Phase a section
 * period taken from those loaded sections. Setting the filter date forces a refresh of the parent
 * page, so Parent has to be assigned before the setter runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using System.Windows;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Types.Configurations;
using Priletra.life.Core;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.Resources;
using MsgBox = Raldero.Components.Dialogs.Msg;
using Priletra.life.Enumerations;

namespace Priletra.life;

public class VerlaufsbeobachtungPageViewModel : ViewModelBase
{
    /// <summary>
    /// Set by the page constructor; the SelectedFilterDate setter dereferences it.
    /// </summary>
    internal VerlaufsbeobachtungPage Parent;

    public ObservableCollection<VerlaufsbeobachtungPage.CommonVerlaufItem> AllgemeineVerlaufsbeobachtungen { get; private set; }
    public ObservableCollection<VerlaufsbeobachtungPage.AbhVerlaufItem> AbhVerlaufsbeobachtungen { get; private set; }
    
    public ObservableCollection<VerlaufsbeobachtungPage.BvbVerlaufItem> BvbVerlaufsbeobachtungen { get; private set; }

    private DateTime _SelectedFilterDate;
    

    /// <summary>
    /// Each assignment, even of the same date, raises the change and forces a full reload.
    /// </summary>
    public DateTime SelectedFilterDate
    {
        get { return _SelectedFilterDate; }
        set
        {
            _SelectedFilterDate = value;
            Changed(nameof(SelectedFilterDate));

            Parent.RefreshData(null, true);
        }
    }

    /// <summary>
    /// Empties all three lists whatever the mode, so no rows of an earlier mode remain.
    /// </summary>
    public void Clear()
    {
        AllgemeineVerlaufsbeobachtungen.Clear();
        AbhVerlaufsbeobachtungen.Clear();
        BvbVerlaufsbeobachtungen.Clear();
    }

    /// <summary>
    /// The participations (not deleted) among TvIDs, of the measures given (all when none), by the
    /// participant's name, with participant, further infos, reference numbers and sections.
    /// </summary>
    internal static Teilnahmeverlauf[] LoadTeilnahmen(data.QlDataContext db, int[] TvIDs, int[] AuftragIDs)
        => db.Teilnahmeverlauf.Where(x => TvIDs.Contains(x.ID) && !x.TechDaten.Geloescht && x.TeilnehmerID != null
                && (AuftragIDs.Length == 0 || (x.AuftragID != null && AuftragIDs.Contains(x.AuftragID.Value))))
            .Include(x => x.Teilnehmer).ThenInclude(x => x.Infos)
            .Include(x => x.Teilnehmer).ThenInclude(x => x.Referenznummern.Where(r => !r.TechDaten.Geloescht)).ThenInclude(x => x.Art)
            .Include(x => x.Teilnehmer).ThenInclude(x => ((Teilnehmer)x).Zusatzinfos)
            .Include(x => x.Qualifizierungsstufen.Where(s => !s.TechDaten.Geloescht)).ThenInclude(x => x.Auftragsstufe)
            .AsSplitQuery().ToArray()
            .OrderBy(x => x.Teilnehmer.Name.Nachname).ThenBy(x => x.Teilnehmer.Name.Vorname).ThenBy(x => x.ID).ToArray();

    /// <summary>
    /// Per participation the support hours a week planned on the reference date (the lesson plans
    /// running then) and the hours held up to it.
    /// </summary>
    internal static Dictionary<int, (double Soll, double Ist)> LoadStunden(data.QlDataContext db, int[] TvIDs, DateTime Stichtag)
    {
        // Takes the plans whose period contains the reference date, with either end allowed to be
        // open, and sums several running plans of one participation. Soll adds the lesson units of
        // all seven weekdays, a missing day counting 0, so a plan with 2 on Monday and 3 on
        // Wednesday yields 5.
        var Geplant = db.EntryBase.OfType<Unterrichtsplanung>().Where(x => TvIDs.Contains(x.TeilnahmeverlaufID) && !x.TechDaten.Geloescht
                && (x.Zeitraum.Von == null || x.Zeitraum.Von <= Stichtag) && (x.Zeitraum.Bis == null || x.Zeitraum.Bis >= Stichtag)).ToArray();
        // Held lessons count when their unit starts on or before the reference date, and units
        // without a value add 0.
        var Gehalten = db.EntryBase.OfType<Unterrichtsdurchführung>().Where(x => TvIDs.Contains(x.TeilnahmeverlaufID) && !x.TechDaten.Geloescht
                && x.UE.Zeitraum.Von <= Stichtag).Select(x => new { x.TeilnahmeverlaufID, x.UE.UE }).ToArray();
        // Keyed by every given ID, so participations without plans or lessons get (0, 0); a
        // repeated ID would make ToDictionary throw.
        return TvIDs.ToDictionary(id => id, id => (
            Geplant.Where(x => x.TeilnahmeverlaufID == id).Sum(x => new[] { x.Mo, x.Di, x.Mi, x.Do, x.Fr, x.Sa, x.So }.Sum(d => d?.UE ?? 0)),
            Gehalten.Where(x => x.TeilnahmeverlaufID == id).Sum(x => x.UE ?? 0)));
    }

    /// <summary>
    /// The real period of the participation's section of the given short code (EA, GS, FÖ, ÜQ, ST).
    /// </summary>
    internal static ZeitraumType Phase(Teilnahmeverlauf Tv, string Kuerzel)
        => Tv.Qualifizierungsstufen.FirstOrDefault(x => string.Equals(x.Auftragsstufe?.Kuerzel, Kuerzel, StringComparison.OrdinalIgnoreCase))?.RealerZeitraum;

    protected override bool ChangeTrackingEnabled => false;
}
