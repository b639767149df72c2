/*
 * Shows the course of participations in the measures picked in the participant filter, in one of
 * three modes: general, abH or BvB. LoadDataAsyncBegin empties the view model lists and the place
 * counters, and can stop the load when no measure is filtered. LoadDataAsync then loads the
 * filtered participations in the background and reports one item per participation.
 * LoadDataAsyncPartial files each item into the list of the mode and counts the places taken on
 * the view model's filter date. Modus must be set, by the public constructor or NavigatedTo,
 * before titles are read or data is loaded, since it picks the item type, the hour loading and the
 * texts.
 */
using System;
using System.ComponentModel;
using System.Linq;
using seltania.controlsWPF;
using Raldero.Components.UI;
using Raldero.Types.Configurations;
using Priletra.life.Enumerations;
using Priletra.bamf.inge.Model;
using MsgBox = Raldero.Components.Dialogs.Msg;
using System.Windows;
using Raldero.Components.Dialogs;
using Priletra.connect.core.Navigation;
using Priletra.life;
using Priletra.life.Core;
using Priletra.life.Services;
using Priletra.life.Types;
using Priletra.Navigator;
using Priletra.Resources;
using System.Windows.Controls;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Components.UI;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for VerlaufsbeobachtungPage.xaml
    /// </summary>
   public partial class VerlaufsbeobachtungPage : BasePage
{
    /// <summary>
    /// Taken from the XAML resource named ViewModel in the private constructor, which also makes
    /// this page its Parent so that a change of the filter date can start a refresh.
    /// </summary>
    private readonly VerlaufsbeobachtungPageViewModel _viewModel;

    /// <summary>
    /// Number of items whose period covers the view model's filter date; reset at each load start
    /// and raised per item in LoadDataAsyncPartial, while the Reha counter below counts only the
    /// rehab cases among them.
    /// </summary>
    private int _aktuellePlatzzahl;
    private int _aktuellePlatzzahlReha;

    /// <summary>
    /// Picks the evaluation; set by the public constructor or from the first navigation parameter,
    /// and read by the title, the description and the load.
    /// </summary>
    public VerlaufsbeobachtungPage.Beobachtungen Modus;

    /// <summary>
    /// InitializeComponent has to run first so that the ViewModel resource exists for FindResource;
    /// the cast throws if that resource has another type.
    /// </summary>
    private VerlaufsbeobachtungPage()
    {
        this.InitializeComponent();

        _viewModel = (VerlaufsbeobachtungPageViewModel)this.FindResource("ViewModel");
        _viewModel.Parent = this;
    }

    /// <summary>
    /// Both overloads return Leistungsbereich whatever their arguments.
    /// </summary>
    public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => Raldero.Types.Enums.PageRightZuständigkeitart.Leistungsbereich;

    public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
        return Raldero.Types.Enums.PageRightZuständigkeitart.Leistungsbereich;
    }

    /// <summary>
    /// Taken from the Description attribute of the current mode; the setter discards any assigned
    /// value.
    /// </summary>
    public override string RightsTitle
    {
        get
        {
            return Modus.GetEnumDescription();
        }
        set
        {
        }
    }

    /// <summary>
    /// For a mode outside the three cases only the opening phrase is returned; the setter discards
    /// values.
    /// </summary>
    public override string RightsDescription
    {
        get
        {
            var desc = "Dieser Programmbereich bietet einen Überblick über den Verlauf ";
            switch (Modus)
            {
                case Beobachtungen.Verlaufsbeobachtung:
                    desc += "einer Maßnahme";
                    break;
                case Beobachtungen.VerlaufsbeobachtungABH:
                    desc += "einer abH Maßnahme";
                    break;
                case Beobachtungen.VerlaufsbeobachtungBVB:
                    desc += "einer BvB Maßnahme";
                    break;
                default:
                    break;
            }

            return desc;
        }
        set
        {
        }
    }

    public VerlaufsbeobachtungPage(Beobachtungen Modus) : this()
    {
        this.Modus = Modus;
       }


    /// <summary>
    /// Only the first parameter is read, and it must be a boxed Beobachtungen value or the cast
    /// throws.
    /// </summary>
    public override void NavigatedTo(object[] Params)
    {
        Modus = (Beobachtungen)Params[0];

        Init = true;
    }
    
    /// <summary>
    /// Needs no page instance, and it gives the same Description text that RightsTitle returns for
    /// that mode.
    /// </summary>
    public static string getTitle(params object[] Params)
    {
        return ((Beobachtungen)Params[0]).GetEnumDescription();
    }    
    protected override void ActivateActionMenu()
    {
        AddMenuItem(CloseAndSaveActionMenu, Priletra.life.Resources.Strings.Schliessen, BasePageCore.Icons.ArrowRight);
    }
    /// <summary>
    /// Clearing comes first, so a load that stops here leaves empty lists rather than rows of an
    /// earlier run.
    /// </summary>
    protected override bool LoadDataAsyncBegin(object Argument)
    {
        // Es bringt eh nix, wenn vorher im Teilnehmerfilter eine bestimmte
        // BvB-Maßnahme/abH oder auch keine ausgewählt wurde
        _viewModel.Clear();
        _aktuellePlatzzahl = 0;
        _aktuellePlatzzahlReha = 0;

        // With no measure selected, LoadTeilnahmen would apply no measure restriction and mix
        // participations of every measure. The dialog offers only Abort and passes Cancel as its
        // default result, and a Cancel result clears the busy state and ends the load.
        if (!TeilnehmerFilter.TnFilterListe.SelectedAuftragIds.Any())
        {
            // Puts the mode's prefix before the word Maßnahme in the warning, as in BvB-Maßnahme;
            // the general mode adds nothing.
            var Modusart = Modus == Beobachtungen.VerlaufsbeobachtungBVB ? "BvB-" :
                Modus == Beobachtungen.VerlaufsbeobachtungABH ? "abH-" : "";
            // Die haben nach keiner Maßnahme gefiltert
           if (MsgBox.Show("Verlaufsbeobachtung",
                "Falsche Filtereinstellungen",
                $"Die Teilnehmer wurden nicht nach einer Maßnahme gefiltert. Bitte filtern Sie nach einer bestimmten {Modusart}Maßnahme, um die korrekte Auswertung zu erhalten.", 
                MsgButtons.Abort, MsgIcons.Warning, MsgResult.Cancel) ==  MsgResult.Cancel) {

                this._viewModel.ClearBusy();
                return false;
            }
        }

        this._viewModel.SetBusy("Verlaufsdaten werden abgerufen...");

        return true;
    }

    /// <summary>
    /// Reports one item per filtered participation of the filtered measures, numbered by name: the
    /// general, abH or BvB item of the page's mode. Argument is the reference date.
    /// </summary>
    protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
    {
        // Any argument that is not a DateTime, null included, falls back to today as the reference
        // date, which only the abH hours use.
        RenewContext(worker);
        var Stichtag = Argument as DateTime? ?? DateTime.Today;
        var TvIDs = TeilnehmerFilter.GetFilteredTvIDs();
        var AuftragIDs = TeilnehmerFilter.TnFilterListe.SelectedAuftragIds.ToArray();
        Teilnahmeverlauf[] Teilnahmen;
        Dictionary<int, (double Soll, double Ist)> Stunden = null;
        // Both queries run on the shared context under dbLock; the item loop below then reads the
        // navigation properties that LoadTeilnahmen included.
        using (dbLock.EnterScope())
        {
            Teilnahmen = VerlaufsbeobachtungPageViewModel.LoadTeilnahmen(db, TvIDs, AuftragIDs);
            // Hours are loaded only for abH, and the dictionary has a key for every loaded
            // participation ID, so the Stunden lookups below find each one.
            if (Modus == Beobachtungen.VerlaufsbeobachtungABH)
                Stunden = VerlaufsbeobachtungPageViewModel.LoadStunden(db, Teilnahmen.Select(x => x.ID).ToArray(), Stichtag);
        }

        var Nr = 0;
        foreach (var Tv in Teilnahmen)
        {
            // A cancelled load returns null instead of the count, and items reported before that
            // stay in the lists.
            if (worker.CancellationPending) return null;
            // LoadDataAsyncPartial sorts by this subtype. General items carry the pension
            // insurance number, abH items the planned and held hours, and BvB items the periods of
            // the five sections and the name of the section marked current.
            VerlaufItemBase Item = Modus switch
            {
                Beobachtungen.VerlaufsbeobachtungABH => new AbhVerlaufItem { SollStunden = Stunden[Tv.ID].Soll, IstStunden = Stunden[Tv.ID].Ist },
                Beobachtungen.VerlaufsbeobachtungBVB => new BvbVerlaufItem
                {
                    _EA = VerlaufsbeobachtungPageViewModel.Phase(Tv, "EA"),
                    _GS = VerlaufsbeobachtungPageViewModel.Phase(Tv, "GS"),
                    _FÖ = VerlaufsbeobachtungPageViewModel.Phase(Tv, "FÖ"),
                    _ÜQ = VerlaufsbeobachtungPageViewModel.Phase(Tv, "ÜQ"),
                    _ST = VerlaufsbeobachtungPageViewModel.Phase(Tv, "ST"),
                    Aktuell = Tv.Qualifizierungsstufen.FirstOrDefault(x => x.IstAktuell)?.Auftragsstufe?.Bezeichnung
                },
                _ => new CommonVerlaufItem { SvNummer = Tv.Teilnehmer.Infos?.Rentenversicherungsnummer }
            };
            var Infos = (Tv.Teilnehmer as Teilnehmer)?.Zusatzinfos;
            // Numbering follows the name order of LoadTeilnahmen, so the first participant by
            // surname gets 1; the last number is also the method's result.
            Item.Nr = ++Nr;
            Item.TnvID = Tv.ID;
            // Value is always present here, because LoadTeilnahmen drops participations that have
            // no participant.
            Item.TnID = Tv.TeilnehmerID.Value;
            Item.AuftragsID = Tv.AuftragID;
            Item._Name = Tv.Teilnehmer.Name;
            // The first non-deleted reference number whose kind is the BA customer number, or null
            // if there is none.
            Item.KundenNr = Tv.Teilnehmer.Referenznummern.FirstOrDefault(x => x.Art?.EnumID == (int)Raldero.Types.Enums.RefNrArten.BAKundenNr)?.Wert;
            // A yes/no answer becomes 1 or 0; missing further infos or no answer give null.
            Item.BG = Infos?.Bedarfsgemeinschaft is bool BG ? (BG ? 1 : 0) : null;
            Item._Reha = Infos?.RehaFall;
            Item.Zeitraum = Tv.Zeitraum;
            Item.Sonstiges = Tv.Bemerkungen;
            // The percentage stays 0, and the item travels as the progress user state.
            worker.ReportProgress(0, Item);
        }
        return Nr;
    }

    /// <summary>
    /// Adds each item to the list of its subtype and counts it as a taken place when its period
    /// covers SelectedFilterDate, both bounds inclusive. A period without a start is never counted,
    /// and one without an end counts from its start on. Rehab items raise both counters.
    /// </summary>
    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {
        // Aufgrund unseres Geschäftsmodells kann man das nicht via ICollectionView filtern,
        // da ja einige Schüler nur einen Teil einer Ma vollkommen beenden und dann für den gleichen Vertrag mehrere Einträge vorhanden sind
        // also muss man "manuell" darüber gehen...
        // Leider muss man so den Count mit berechnen....
        // ist auch nicht trivial, da man das ab/bis Datum prüfen muss..
        if (PartialLoadedData is CommonVerlaufItem)
        {
            _viewModel.AllgemeineVerlaufsbeobachtungen.Add((CommonVerlaufItem)PartialLoadedData);
        }else if (PartialLoadedData is AbhVerlaufItem)
        {
                _viewModel.AbhVerlaufsbeobachtungen.Add((AbhVerlaufItem)PartialLoadedData);
            }else if (PartialLoadedData is BvbVerlaufItem)
            {
                _viewModel.BvbVerlaufsbeobachtungen.Add((BvbVerlaufItem)PartialLoadedData);
            }

            var baseP = (VerlaufItemBase)PartialLoadedData;
            if (baseP.Zeitraum.Von != null)
            {
                if (_viewModel.SelectedFilterDate >= (DateTime)baseP.Zeitraum.Von)
                {
                    if (baseP.Zeitraum.Bis == null ||
                        _viewModel.SelectedFilterDate <= (DateTime)baseP.Zeitraum.Bis)
                    {
                        if (baseP.Reha)
                        {
                            _aktuellePlatzzahlReha++;
                        }

                        _aktuellePlatzzahl++;
                    }
                }
            }
    }

    protected override bool LoadDataAsyncComplete(BackgroundWorker worker,
        object Argument,
        object LoadedData,
        Exception Exception,
        bool Canceled)
    {
        // On error the dialog decides: Retry returns false, and every other result clears the busy
        // state and returns true.
        if (Exception != null)
        {
            switch (Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden,
                        Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.OK | MsgButtons.Critical,
                        MsgIcons.Error, exception: Exception))
            {
                case MsgResult.Cancel:
                default:
                    // Da Abhange.VM wahrscheinlich keine andere Daten betrifft ..
                    this._viewModel.ClearBusy();
                    break;
                case MsgResult.Retry:
                    return false;
            }

            return true;
        }

        // Whether cancelled or not, the busy state is cleared the same way.
        if (Canceled) this._viewModel.ClearBusy();
        else
        {
            this._viewModel.ClearBusy();
        }

        return true;
    }

    /// <summary>
    /// Loops until done. A caught exception shows a dialog where Retry repeats the loop, Ignore
    /// ends it with true and Cancel returns false, and any other result also repeats. The try body
    /// only clears the busy state that was set just before it.
    /// </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        bool done = false;

        while (!done)
        {
            _viewModel.SetBusy("Daten werden gespeichert...");

            try
            {
                _viewModel.ClearBusy();
                done = true;

            }
            catch (Exception e)
            {
                _viewModel.ClearBusy();

                var result = Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte,
                    Priletra.life.Resources.Strings.SaveErrorMessageTitle,
                    Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry,
                    MsgButtons.RetryCancel | MsgButtons.Critical,
                    MsgIcons.Error,
                    exception: e);



                switch (result)
                {
                    case MsgResult.Retry:
                        break;
                    case MsgResult.Ignore:
                        done = true;
                        break;
                    case MsgResult.Cancel:
                        return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Without an argument, the view model's filter date is passed to the base refresh in its
    /// place.
    /// </summary>
    public override bool RefreshData(object? Argument = null, bool ForceRefresh = false)
    {
        if (Argument == null && _viewModel != null)
        {
            Argument = _viewModel.SelectedFilterDate;
        }
        return base.RefreshData(Argument, ForceRefresh);
    }

    /// <summary>
    /// Planned weekly hours on the reference date and hours held up to it, both from LoadStunden.
    /// </summary>
    public class AbhVerlaufItem : VerlaufItemBase
    {
        public double? SollStunden { get; set; }
        public double? IstStunden { get; set; }
    }

    /// <summary>
    /// The underscore fields hold the raw section periods, and the matching properties turn each
    /// one into a week count.
    /// </summary>
    public class BvbVerlaufItem : VerlaufItemBase
    {
        public ZeitraumType _EA;
        public ZeitraumType _GS;
        public ZeitraumType _FÖ;
        public ZeitraumType _ÜQ;
        public ZeitraumType _ST;
        public long? EA => BerechneWochen(_EA);
        public long? GS => BerechneWochen(_GS);
        public long? FÖ => BerechneWochen(_FÖ);
        public long? ÜQ => BerechneWochen(_ÜQ);
        public long? ST => BerechneWochen(_ST);

        public string Aktuell { get; set; }

        /// <summary>
        /// Counts weeks from the start to the end, or to today when the end is open or not yet
        /// past; a remainder of four days or more counts as a full week. For example, 10 days give
        /// floor(13/7) = 1, and 3 days give floor(6/7) = 0, which returns null just like a missing
        /// start. The value is worked out on each read, so open periods grow day by day.
        /// </summary>
        private  long? BerechneWochen(ZeitraumType zr)
        {
            if (zr == null || zr.Von == null) return null;

            var bisDatum = zr.Bis is not null && zr.Bis < DateTime.Now.Date ? 
                (DateTime)zr.Bis : 
                DateTime.Now.Date;
            long wochen = (long)Math.Round(Math.Floor(((bisDatum - zr.Von!.Value).TotalDays + 3d) / 7d));
            return wochen == 0 ? null : wochen;
        }
    }

    public class CommonVerlaufItem : VerlaufItemBase
{
    public string? SvNummer { get; set; }
}

/// <summary>
/// Fields shared by all three item types, filled in LoadDataAsync; Name is shown as surname, then
/// first name.
/// </summary>
public abstract class VerlaufItemBase
{
    public int Nr { get; set; }
    public int TnvID;
    public int TnID;
    public int? AuftragsID;
    public NameType _Name;
    public string? Name => _Name.ToString(NameType.NameFormat.NachnameVorname);

    public string? KundenNr { get; set; }

    public int? BG { get; set; }
    public bool? _Reha;

    /// <summary>
    /// Null counts as not a rehab case.
    /// </summary>
    public bool Reha => _Reha != null && _Reha!.Value;
    public ZeitraumType? Zeitraum { get; set; }
    public string? Sonstiges { get; set; }
}



    /// <summary>
    /// The Description texts serve as page titles through GetEnumDescription, and NavigatedTo and
    /// getTitle cast the first parameter to this type.
    /// </summary>
    public enum Beobachtungen
    {
        [System.ComponentModel.Description("Verlaufsbeobachtung allgemein")]
        Verlaufsbeobachtung = 1,
        [System.ComponentModel.Description("Verlaufsbeobachtung BvB")]
        VerlaufsbeobachtungBVB = 2,
        [System.ComponentModel.Description("Verlaufsbeobachtung abH")]
        VerlaufsbeobachtungABH = 3
    }

}
}
