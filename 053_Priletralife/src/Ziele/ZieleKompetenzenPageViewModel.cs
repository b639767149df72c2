/*
 * Backs a page that shows a participation's goal agreements (Zielvereinbarungen) and the
 * competences they rate. InitTeilnahmeverlauf has to run first. It loads the participation's
 * stages and the order's stages, picks the current stage and raises change notifications.
 * LoadZielvereinbarungenAsync then reads the agreements, builds one Zielvereinbarung view model
 * per row from a shared competence list and the rows' tasks, and replaces Zielvereinbarungen.
 * VisibleZv is kept as an ordered subset of Zielvereinbarungen by Show and Hide, SelectedZv
 * accepts only null or a visible agreement, and SetZVColumnType pushes the page's measure type
 * into the visible agreements.
 */
using DevExpress.Mvvm.Xpf;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using seltania.controlsWPF;
using seltania.controlsWPF.Images;
using Priletra.life.Content.Doku.Zielzuordnung.Controllers;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.Popups;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using Priletra.life.Types;
using Priletra.life.Ziele;
using Raldero.Types.Enums;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DevExpress.Mvvm.POCO;
using System.Linq;
using System.Linq.Expressions;
using Priletra.life.Ziele.Entities;
using System.Security;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Priletra.life.Content.Doku.Zielzuordnung.Models;

namespace Priletra.life.Ziele
{
    public class ZieleKompetenzenPageViewModel : Raldero.Components.UI.ViewModelBase
    {
        #region Properties
        /// <summary>
        /// Measure types that depend on a current stage; InitTeilnahmeverlauf returns false for
        /// them when no current stage is found.
        /// </summary>
        public static readonly IEnumerable<Auftragstyp> AbschnittbezogeneAuftragstypen = [Auftragstyp.TrainingC, Auftragstyp.JiB];

        /// <summary>
        /// Set by ManualOverrideMT and reset to null by ClearManualOverride; while set it wins over
        /// the type derived from the order.
        /// </summary>
        internal Auftragstyp? _MTOverride;

        /// <summary>
        /// Order of precedence: the override, then the order's type mapped by
        /// ZieleKompetenzenPage.GetAuftragTyp, then Undefined when the participation, its order or
        /// the order's type is missing.
        /// </summary>
        public Auftragstyp AssociatedAuftragTypMT => _MTOverride ?? (AssociatedAuftragTyp != null ? ZieleKompetenzenPage.GetAuftragTyp(AssociatedAuftragTyp) : Auftragstyp.Undefined);

        /// <summary>
        /// Read through the participation on each access; these derived properties have no setters,
        /// so InitTeilnahmeverlauf raises their notifications itself.
        /// </summary>
        public AuftraegeTypen? AssociatedAuftragTyp => AssociatedTeilnahmeverlauf?.Auftrag?.Typ;

        public Auftraege? AssociatedAuftrag => AssociatedTeilnahmeverlauf?.Auftrag;

        private Teilnahmeverlauf? _AssociatedTeilnahmeverlauf;
        public Teilnahmeverlauf? AssociatedTeilnahmeverlauf => _AssociatedTeilnahmeverlauf;
        /// <summary>
        /// Stages of this participation that point to a stage of the order; filled by
        /// InitTeilnahmeverlauf, null before it.
        /// </summary>
        private List<AbschnittModel>? _AssociatedAbschnitte;
        public List<AbschnittModel>? AssociatedAbschnitte => _AssociatedAbschnitte;
        /// <summary>
        /// The order's non-deleted stages; InitTeilnahmeverlauf copies their Kürzel into the
        /// matching entries of AssociatedAbschnitte.
        /// </summary>
        private List<AbschnittModel>? _AssociatedDefaultAbschnitte;
        public List<AbschnittModel>? AssociatedDefaultAbschnitte => _AssociatedDefaultAbschnitte;
        private AbschnittModel? _CurrentAbschnitt;
        public AbschnittModel? CurrentAbschnitt => _CurrentAbschnitt;

        /// <summary>
        /// Returns false only when no current stage is found and the measure type is stage-related;
        /// otherwise it returns true, even without a current stage. AssociatedAuftrag is
        /// dereferenced with ! when the second query is built, so the participation's Auftrag must
        /// be loaded.
        /// </summary>
        public bool InitTeilnahmeverlauf(Teilnahmeverlauf Teilnahmeverlauf)
        {
            // Assigned before the queries, because AssociatedAuftrag in the second query reads the
            // order through this field.
            _AssociatedTeilnahmeverlauf = Teilnahmeverlauf;
            using QlDataContext db = ConnectionManager.NewDataContext();
            // Read without tracking, so edits to these models are not saved through this context.
            // Stages without an order stage are filtered out. Status starts at None, and Kürzel is
            // filled in by the loop below.
            _AssociatedAbschnitte = [.. db.TeilnahmeverlaufsStufen
                .AsNoTracking()
                .Where(x => x.TeilnahmeverlaufID == Teilnahmeverlauf.ID && x.AuftraegeStufenID.HasValue)
                .Select(x => new AbschnittModel()
                {
                    ID = x.ID,
                    Name = x.AuftraegeStufenID.HasValue ? x.Auftragsstufe!.Bezeichnung : x.GrundKeineStufe,
                    Zeitraum = x.RealerZeitraum,
                    Status = AbschnittStatus.None,
                    DefaultTypStufeID = x.AuftraegeStufenID,
                    TechDaten = x.TechDaten,
                })];
            _AssociatedDefaultAbschnitte = [.. db.AuftraegeStufen
                .AsNoTracking()
                .Where(x => x.AuftraegeID == AssociatedAuftrag!.ID && x.TechDaten.Geloescht == false)
                .Select(x => new AbschnittModel()
                {
                    ID = x.ID,
                    Name = x.Bezeichnung,
                    Zeitraum = x.Zeitraum,
                    Kürzel = x.Kuerzel,
                })];
            // Looks up each stage's short code by the order stage ID. Kürzel stays null when no
            // order stage matches, and SingleOrDefault throws if two order stages share that ID.
            foreach (AbschnittModel item in _AssociatedAbschnitte)
            {
                if (item.DefaultTypStufeID.HasValue)
                {
                    item.Kürzel = _AssociatedDefaultAbschnitte.SingleOrDefault(x => x.ID == item.DefaultTypStufeID.Value)?.Kürzel;
                }
            }

            // Raised only after both lists and the Kürzel values are set, so bound views never see
            // a half-filled state.
            Changed(nameof(AssociatedTeilnahmeverlauf));
            Changed(nameof(AssociatedAbschnitte));
            Changed(nameof(AssociatedDefaultAbschnitte));
            Changed(nameof(AssociatedAuftrag));
            Changed(nameof(AssociatedAuftragTyp));
            Changed(nameof(AssociatedAuftragTypMT));
            // A missing current stage is tolerated for every type except the ones in
            // AbschnittbezogeneAuftragstypen.
            if (!EvaluateCurrentAbschnitt())
            {
                if (IsAbschnittsbezogen())
                {
                    return false;
                }
            }

            return true;
        }

        internal bool IsAbschnittsbezogen() => AbschnittbezogeneAuftragstypen.Contains(AssociatedAuftragTypMT);

        /// <summary>
        /// Stages that start after today are dropped, and stages without Von always pass. Stages
        /// not yet ended (Bis open or today or later) rank before ended ones, then the later start
        /// wins, then the earlier end. Example: today is day 10; A runs days 1–5, B starts day 8
        /// with no end, C starts day 12. C is dropped, B outranks A because it is still running,
        /// and B becomes current. If only ended stages remain, the one that started latest is
        /// chosen.
        /// </summary>
        private bool EvaluateCurrentAbschnitt()
        {
            // Time of day is cut off so comparisons are by day; a stage whose Bis is today still
            // counts as running.
            DateTime DateTimeNow = DateTime.Now.Date;
            _CurrentAbschnitt = AssociatedAbschnitte!
                .Where(d => d.Zeitraum.Von != null ? d.Zeitraum.Von <= DateTimeNow : true)
                .OrderByDescending(d => d.Zeitraum.Bis != null ? d.Zeitraum.Bis >= DateTimeNow : true)
                .ThenByDescending(d => d.Zeitraum.Von)
                .ThenBy(d => d.Zeitraum.Bis)
                .FirstOrDefault();
            Changed(nameof(CurrentAbschnitt));
            return _CurrentAbschnitt != null;
        }

        /// <summary>
        /// AssociatedAuftragTypMT has no setter, so the change is announced by hand;
        /// IsAbschnittsbezogen also sees the override.
        /// </summary>
        public void ManualOverrideMT(Auftragstyp MTOverride)
        {
            _MTOverride = MTOverride;
            Changed(nameof(AssociatedAuftragTypMT));
        }

        public void ClearManualOverride()
        {
            _MTOverride = null;
            Changed(nameof(AssociatedAuftragTypMT));
        }

        /// <summary>
        /// Fixed to Collapsed, so bound debug options stay hidden.
        /// </summary>
        public Visibility ShowDebugOptionsVisibility => Visibility.Collapsed;

        #endregion

        #region ZV & Kompetenzen

        /// <summary>
        /// All loaded agreements in load order. LoadZielvereinbarungenAsync assigns a new instance
        /// instead of refilling this one.
        /// </summary>
        public ObservableCollection<Zielvereinbarung> Zielvereinbarungen { get; set; } = [];
        /// <summary>
        /// The agreements currently shown, in the same relative order as in Zielvereinbarungen.
        /// </summary>
        public ObservableCollection<Zielvereinbarung> VisibleZv { get; set; } = [];

        public Zielvereinbarung GetZv(int index) => Zielvereinbarungen[index];

        /// <summary>
        /// Returns -1 when the agreement is not in the list.
        /// </summary>
        public int IndexOf(Zielvereinbarung zv) => Zielvereinbarungen.IndexOf(zv);

        public int ZvCount => Zielvereinbarungen.Count;
        /// <summary>
        /// Null when no agreements are loaded.
        /// </summary>
        public Zielvereinbarung? LastZv => Zielvereinbarungen.LastOrDefault();

        /// <summary>
        /// Reads true when every agreement is visible. The setter only changes each agreement's
        /// IsVisible flag and does not edit VisibleZv itself.
        /// </summary>
        public bool ShowAll
        {
            get => VisibleZv.Count == Zielvereinbarungen.Count;
            set
            {
                if (value == true)
                {
                    // Iterates over a copy, so the loop is not broken if setting IsVisible changes
                    // the collection.
                    foreach (var zv in Zielvereinbarungen.ToArray())
                    {
                        zv.IsVisible = true;
                    }
                }
                else
                {
                    foreach (var zv in VisibleZv.ToArray())
                    {
                        zv.IsVisible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Adding does not make the agreement visible; it only refreshes the counts and texts.
        /// </summary>
        public void Add(Zielvereinbarung zv)
        {
            Zielvereinbarungen.Add(zv);
            VisibleStatesChanged();
        }

        /// <summary>
        /// Each element goes through the single Add, so notifications are raised once per
        /// agreement.
        /// </summary>
        public void Add(Zielvereinbarung[] Data)
        {
            foreach (var zv in Data)
            {
                Add(zv);
            }
        }

        public void Remove(Zielvereinbarung zv)
        {
            // IsVisible is cleared before removal from the full list; VisibleZv is not edited
            // here.
            zv.IsVisible = false;
            Zielvereinbarungen.Remove(zv);
            VisibleStatesChanged();
        }

        public bool HasInvisibleZv => InvisibleZvCount > 0;

        /// <summary>
        /// Example: 5 agreements with 3 visible give 2 hidden, and InvisibleZvText reads
        /// "Zielvereinbarungen (3/5)".
        /// </summary>
        public int InvisibleZvCount => Zielvereinbarungen.Count - VisibleZv.Count;

        public string InvisibleZvText => $"Zielvereinbarungen ({VisibleZv.Count}/{Zielvereinbarungen.Count})";

        /// <summary>
        /// Picks singular or plural for both counts. Example: 1 visible and 0 hidden gives "wird
        /// derzeit eine Zielvereinbarung angezeigt und keine ist ausgeblendet".
        /// </summary>
        public string ZvSelectionButtonTooltipText => $"Es {(VisibleZv.Count > 1 ? $"werden derzeit {VisibleZv.Count} Zielvereinbarungen" : $"wird derzeit {(VisibleZv.Count == 0 ? "keine" : "eine")} Zielvereinbarung")} angezeigt und {(InvisibleZvCount > 1 ? $"{InvisibleZvCount} sind" : ((InvisibleZvCount == 0 ? "keine" : "eine") + " ist"))} ausgeblendet. Klicken Sie hier um die Auswahl anzupassen.";

        /// <summary>
        /// Inserts Zv into VisibleZv at the spot that keeps the order of Zielvereinbarungen. Zv
        /// must be in Zielvereinbarungen and not already visible.
        /// </summary>
        internal void Show(Zielvereinbarung Zv)
        {
            if (Zv is null)
            {
                return;
            }

            using IEnumerator<Zielvereinbarung> allEnumerator = Zielvereinbarungen.GetEnumerator();
            using IEnumerator<Zielvereinbarung> visibleEnumerator = VisibleZv.GetEnumerator();
            bool inserted = false;
            int position = 0;
            // The full-list enumerator is advanced up to each visible item in turn; if Zv is met
            // first, it belongs before that item. Example: all [A,B,C,D], visible [A,D], show C: A
            // is passed at position 0, then B and C are read before D, so C is inserted at 1,
            // giving [A,C,D].
            while (visibleEnumerator.MoveNext())
            {
                Zielvereinbarung current;
                do
                {
                    _ = allEnumerator.MoveNext();
                    current = allEnumerator.Current;
                    if (current == Zv)
                    {
                        // The loops are left right after Insert, before the visible enumerator
                        // moves again, because a List-based enumerator throws once its collection
                        // has changed.
                        VisibleZv.Insert(position, Zv);
                        inserted = true;
                        break;
                    }
                } while (current != visibleEnumerator.Current);

                if (inserted)
                {
                    break;
                }
                position++;
            }

            // An agreement still built for another measure type is saved first (unless its type is
            // Undefined) and then rebuilt for the page's type. Maßnahmetyp is read with .Value, so
            // it has to be set by then. The flags mark first, last, and last non-ZeugnisBA.
            if (Zv.get_Maßnahme(true, true, true) != Maßnahmetyp)
            {
                if (Zv.get_Maßnahme(true, true, true) is not Auftragstyp.Undefined) Zv.SaveSync();
                Zv.set_Maßnahme(Zv == Zielvereinbarungen.First(),
                                Zv == Zielvereinbarungen.Last(),
                                (Zv == Zielvereinbarungen.Last() && Zv.LuvTyp != LuvTypen.ZeugnisBA),
                                Maßnahmetyp!.Value);    // Spaltentyp "mitschleifen"
            }

            // Reached when Zv comes after every visible agreement, or when none are visible yet.
            if (inserted == false)                                          // Zv hinten anfügen.
            {
                VisibleZv.Add(Zv);
            }

            // Selects the last visible agreement only when nothing is selected yet.
            SelectedZv ??= VisibleZv.LastOrDefault();
            VisibleStatesChanged();
        }

        internal void Hide(Zielvereinbarung zielvereinbarung)
        {
            // Checked before removal, because after Remove the selection can no longer be compared
            // with the list.
            var selected = SelectedZv == zielvereinbarung;
            // The save is started without awaiting it, so Hide returns before saving ends.
            zielvereinbarung.SaveAsync();
            _ = VisibleZv.Remove(zielvereinbarung);
            if (selected)
            {
                // The SelectedZv setter accepts null, so this also works when no visible agreement
                // is left.
                SelectedZv = VisibleZv.LastOrDefault();
            }
            VisibleStatesChanged();
        }

        /// <summary>
        /// Called after membership changes in Show, Hide, Add and Remove, since these computed
        /// properties have no notifications of their own.
        /// </summary>
        private void VisibleStatesChanged()
        {
            Changed(nameof(ShowAll));
            Changed(nameof(InvisibleZvCount));
            Changed(nameof(HasInvisibleZv));
            Changed(nameof(InvisibleZvText));
            Changed(nameof(ZvSelectionButtonTooltipText));
        }

        private Zielvereinbarung? _selectedZv;
        /// <summary>
        /// Only null or a visible agreement is accepted. Any other value is refused, and the old
        /// selection is put back as described below.
        /// </summary>
        public Zielvereinbarung? SelectedZv
        {
            get => _selectedZv;
            set
            {
                if (value == null || value.IsVisible)
                {
                    _selectedZv?.UnSelect();
                    _selectedZv = value;
                    // The wait cursor is cleared only after the dispatcher reaches ContextIdle and
                    // then runs a Render-priority job, so it stays up while the newly selected
                    // agreement's bindings and layout are processed.
                    Mouse.OverrideCursor = Cursors.Wait;
                    _selectedZv?.Select();
                    Changed(nameof(SelectedZv));
                    _ = App.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, () =>
                    {
                        App.Dispatcher.BeginInvoke(DispatcherPriority.Render, () =>
                        {
                            Mouse.OverrideCursor = null;
                        });
                    });
                }
                else
                {
                    // The field is briefly cleared and then restored at Send priority, with a
                    // change notification, so a bound control that pushed the refused value reads
                    // the old selection back. If nothing was selected before, temp is null and
                    // nothing is selected again.
                    Zielvereinbarung? temp = _selectedZv;
                    _selectedZv = null;
                    _ = App.Dispatcher.BeginInvoke(DispatcherPriority.Send, () =>
                    {
                        _selectedZv = temp;
                        _selectedZv?.Select();
                        Changed(nameof(SelectedZv));
                    });
                }

            }
        }
        #endregion

        #region TN-Info

        /// <summary>
        /// Closes the popup of the ToolPopupButton given as command parameter; it cannot execute
        /// for any other parameter.
        /// </summary>
        public RelayCommand ConfirmSelectionCommand { get; set; } = new RelayCommand(Parameter =>
        {
            (Parameter as ToolPopupButton)!.ClosePopupCommand.Execute(null);
        }, Parameter => Parameter != null && Parameter is ToolPopupButton);

        /// <summary>
        /// <see cref="TeilnehmerInfos"/> mit Bezug zum ausgwählten Teilnehmer
        /// </summary>
        private TeilnehmerInfos? _TnInfo;
        public TeilnehmerInfos? TnInfo
        {
            get => _TnInfo;
            set
            {
                _TnInfo = value;
                Changed(nameof(TnInfo));
            }
        }

        /// <summary>
        /// Null until SetZVColumnType sets it. ConfigureZvAsync falls back to
        /// AssociatedAuftragTypMT while it is null, and Show reads it with .Value.
        /// </summary>
        public Auftragstyp? Maßnahmetyp { get; set; } = null;

        /// <summary>
        /// Captures whatever follows "SGB" and optional whitespace, ignoring case. Example: "SGB
        /// III" captures "III", and "sgb 2" captures "2".
        /// </summary>
        private Regex CheckRechtskreisRegEx = new(@"SGB(\s)*(?<g1>[2|3|i].*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Set by CheckLuvPrerequisites; 0 when the captured text is neither a number nor II or
        /// III.
        /// </summary>
        public int SgbNumber { get; set; }

        /// <summary>
        /// Acts only on a real change. Each visible agreement that already has a type is saved,
        /// then rebuilt for NewMT. Hidden agreements keep their old type until Show rebuilds them
        /// when shown.
        /// </summary>
        public void SetZVColumnType(Auftragstyp NewMT)
        {
            if (NewMT != Maßnahmetyp)
            {
                Maßnahmetyp = NewMT;
                foreach (var zv in VisibleZv)
                {
                    if (zv.get_Maßnahme(true, true, true) is not Auftragstyp.Undefined) zv.SaveSync();
                    // Unlike in Show and ConfigureZvAsync, the third flag is also true for the
                    // second-to-last agreement when the last one is a ZeugnisBA.
                    zv.set_Maßnahme(zv == Zielvereinbarungen.First(),
                                    zv == Zielvereinbarungen.Last(),
                                    (zv == Zielvereinbarungen.Last() && zv.LuvTyp != LuvTypen.ZeugnisBA) || (Zielvereinbarungen.Last().LuvTyp == LuvTypen.ZeugnisBA && zv == Zielvereinbarungen[Zielvereinbarungen.Count - 2]),
                                    NewMT);    // Spaltentyp "mitschleifen"
                }
            }
        }

        /// <summary>
        /// Loads the participant's non-deleted info into TnInfo; SingleOrDefault throws if more
        /// than one exists. The stage-related types need a stage coded EV, BBB1 or BBB2 and then
        /// share the legal-framework check of AktivierungsMaßnahme. Other types, and a null
        /// Maßnahmetyp, pass. Each refusal shows a message before returning false.
        /// </summary>
        internal bool CheckLuvPrerequisites(int PersonId)
        {
            using QlDataContext db = ConnectionManager.NewDataContext();
            TnInfo = db.TeilnehmerInfos.AsNoTracking().Where(x => x.TeilnehmerID == PersonId && x.TechDaten.Geloescht == false).SingleOrDefault();

            switch (Maßnahmetyp)
            {
                case Auftragstyp.TrainingZ:
                case Auftragstyp.TrainingC:
                case Auftragstyp.JiB:
                case Auftragstyp.BvB:
                case Auftragstyp.EzP:
                    if (AssociatedAbschnitte!.Any(x => x.Kürzel == "EV" || x.Kürzel == "BBB1" || x.Kürzel == "BBB2"))
                    {
                        // C# forbids falling through between case sections, so goto jumps into the
                        // AktivierungsMaßnahme section to reuse its check.
                        goto RK;
                    }
                    _ = Msg.Show("Ziele und Kompetenzen", "Fehlende Abschnitte", @"Es sind keine anwendbaren Abschnitte in der aktuellen Teilnahme vorhanden.<br/><br/>Bei dieser Maßnahme sind die Abschnitte mit Bezug auf die Abschnitte in der Maßnahme pflicht.<br/><br/>Der Vorgang wird nun abgebrochen.");
                    return false;
                case Auftragstyp.AktivierungsMaßnahme:
                    RK:
                    if (!string.IsNullOrEmpty(TnInfo?.Rechtskreis))
                    {
                        var g1 = CheckRechtskreisRegEx.Match(TnInfo.Rechtskreis);
                        if (g1.Success)
                        {
                            string ValuePart = g1.Groups["g1"].Value.Trim();
                            // Digits are parsed, and otherwise "ii" and "iii" map to 2 and 3.
                            // Example: "SGB II" gives "II", then 2, and passes. "SGB 12" gives 12,
                            // and "SGB III (x)" gives 0; both are refused.
                            SgbNumber = int.TryParse(ValuePart, out int value) ? value : ValuePart.Equals("ii", StringComparison.OrdinalIgnoreCase) ? 2 : ValuePart.Equals("iii", StringComparison.OrdinalIgnoreCase) ? 3 : 0;
                            switch (SgbNumber)
                            {
                                case 2:
                                case 3:
                                    return true;// SGB II oder SGB III im Rechtskreis angegeben...
                                default://sonst -> Abbruch
                                    break;  // Unzulässiger Rechtskreis
                            }
                        }
                        // Reached when the pattern does not match or the number is neither 2 nor
                        // 3.
                        _ = Msg.Show("Ziele und Kompetenzen", "Unzulässiger Rechtskreis", @"Bei dieser Teilnahme handelt es sich nicht um eine nach SGB II oder III.<br/><br/>Die korrekte Angabe des Rechtskreis ist für die Erstellung von Leistungs- und Verhaltensbeurteilungen bei AsA flex erforderlich.<br/><br/>Sie können den Rechtskreis unter TEILNEHMER->Weitere Informationen ändern.<br/><br/>Der Vorgang wird nun abgebrochen.");
                    }
                    else
                    {
                        _ = Msg.Show("Ziele und Kompetenzen", "Rechtskreis nicht angegeben", @"Der Rechtskreis für diese Teilnahme wurde nicht angegeben.<br/><br/>Diese Angabe ist für die Erstellung von Leistungs- und Verhaltensbeurteilungen bei AsA flex erforderlich.<br/><br/>Sie können den Rechtskreis unter TEILNEHMER->Weitere Informationen ändern.<br/><br/>Der Vorgang wird nun abgebrochen.");
                    }
                    return false;
                default:
                    break;
            }

            return true;//default
        }

        /// <summary>
        /// SelectedZv is set through its setter, so the previous selection is unselected.
        /// </summary>
        internal void Clear()
        {
            VisibleZv.Clear();
            Zielvereinbarungen.Clear();
            SelectedZv = null;
        }

        protected override bool ChangeTrackingEnabled => false;

        #endregion

        #region Info/Kompetenz/Zielvereinbarungen

        /// <summary>
        /// Uses the given context or opens a new one. When the order enables its own competences,
        /// only those with an order-specific name are listed. Otherwise basic competences and those
        /// with such a name are listed. Three fixed alternatives always come last.
        /// </summary>
        public KompetenzPrintModel[] LoadKompetenzen(int auftragId, QlDataContext? db = null)
        {
            if (db is null)
            {
                db = ConnectionManager.NewDataContext();
            }

            // True as soon as any configuration row of the order enables its own competences.
            var useOwnKompetenzen = db.AuftraegeKonfig.Where(x => x.AuftragID == auftragId && x.UseOwnKompetenzen == true).Any();

            // A competence has a rating where an analysis of the participation rates it
            // (Stärken-/Schwächenanalyse); the latest such result is its rating.
            var tvId = AssociatedTeilnahmeverlauf?.ID;
            var bewertungen = db.ProfilingTnErgebnisse2
                .Where(x => x.ProfilingTn.TeilnahmeverlaufID == tvId && x.ProfilingTn.TechDaten.Geloescht == false && x.TechDaten.Geloescht == false && x.Bewertung != null && x.Bewertung != "")
                .GroupBy(x => x.KompetenzID)
                .Select(x => new { KompetenzID = x.Key, ID = x.Max(y => y.ID) })
                .ToDictionary(x => x.KompetenzID, x => (long?)x.ID);

            // Keeps competences that have an EnumID and no client, and non-deleted ones that are
            // global or belong to the current client.
            var kompetenzen = db.Kompetenzen.Where(k => (k.EnumID != null && k.MandantID == null) || k.TechDaten.Geloescht == false && (k.MandantID == null || k.MandantID == IdentityManager.ClientId == true))
                    .Select(k => new
                    {
                        k.ID,
                        k.Art,
                        k.Bezeichnung,
                        k.Reihenfolge,
                        k.MandantID,
                        k.EnumID,
                        Individuell = db.AufträgeKompetenzen.Where(x => x.AuftragID == auftragId && x.ZieleKompetenzen && x.TechDaten.Geloescht == false && x.KompetenzID == k.ID).FirstOrDefault(),
                    })
                    .Where(x => (useOwnKompetenzen == false && x.Art == (int)Kompetenzart.Basiskompetenz) || x.Individuell.IndividuelleBezeichnung != null)
                    .OrderBy(k => k.EnumID)
                    .ThenBy(k => k.MandantID)
                    .ThenByDescending(x => useOwnKompetenzen == true ? x.Individuell!.LuvEmaw : x.Individuell!.LuvNichtEmaw)
                    .ThenBy(x => useOwnKompetenzen == true ? x.Individuell!.IndividuelleBezeichnung : x.Bezeichnung)    // danach alphabetisch sortieren
                    .ThenBy(x => useOwnKompetenzen == true ? x.Individuell!.Reihenfolge : x.Reihenfolge)                 // eigene Reihenfolge oder kb-Default
                    .ThenBy(x => x.Reihenfolge)
                    .ThenBy(k => k.ID)
                    .Select(r => new
                    {
                        r.ID,
                        r.EnumID,
                        r.MandantID,
                        IstIndividuell = useOwnKompetenzen,
                        // A competence without settings of the order has no LuV flags: it stands on both LuVs.
                        LuvEmaw = (bool?)r.Individuell!.LuvEmaw,
                        Luv = (bool?)r.Individuell!.LuvNichtEmaw,
                        r.Bezeichnung,
                    })
                    .ToList()   // Trennt den EF-Code von dem weiteren Code
                    .Select(r => new KompetenzPrintModel
                    {
                        ID = r.ID,
                        EnumID = r.EnumID,
                        MandantID = r.MandantID,
                        IstIndividuell = r.IstIndividuell,
                        LuvEmaw = r.LuvEmaw ?? true,
                        Luv = r.Luv ?? true,
                        Bezeichnung = r.Bezeichnung,
                        BewertungsId = bewertungen.GetValueOrDefault(r.ID),
                        // The stored competences have no lines beneath them: each heads its own group.
                        ElementId = 0,
                    }).ToList();

            // Appended after the sorted database entries. They have no rating and are marked for
            // both LuV kinds.
            kompetenzen.Add(new KompetenzPrintModel { ID = -101, EnumID = 101, Bezeichnung = "Alternative 1", IstIndividuell = false, MandantID = null, Luv = true, LuvEmaw = true });
            kompetenzen.Add(new KompetenzPrintModel { ID = -102, EnumID = 102, Bezeichnung = "Alternative 2", IstIndividuell = false, MandantID = null, Luv = true, LuvEmaw = true });
            kompetenzen.Add(new KompetenzPrintModel { ID = -103, EnumID = 103, Bezeichnung = "Alternative 3", IstIndividuell = false, MandantID = null, Luv = true, LuvEmaw = true });

            return [.. kompetenzen];
        }

        /// <summary>
        /// The participation's agreements that are not deleted, oldest first.
        /// </summary>
        internal static Zielvereinbarungen[] LoadZielvereinbarungen(QlDataContext db, int TvID)
            => db.Zielvereinbarungen.AsNoTracking().Where(z => z.TeilnahmeverlaufID == TvID && z.TechDaten.Geloescht == false).OrderBy(z => z.ID).ToArray();

        /// <summary>
        /// With firstByType, at most one agreement of that LuV type is loaded, otherwise all of the
        /// participation. overrideTechDaten also includes deleted ones. VisibleZv and SelectedZv
        /// are not touched.
        /// </summary>
        public async Task LoadZielvereinbarungenAsync(LuvTypen? firstByType = null, bool overrideTechDaten = false, bool plusZielZuordnungen = false)
        {
            if (AssociatedTeilnahmeverlauf == null) throw new InvalidOperationException("Vor dem Laden muss InitTeilnahmeverlauf aufgerufen werden");

            int tnId = AssociatedTeilnahmeverlauf!.ID;
            // 0 when the participation has no order ID.
            int auftragId = AssociatedTeilnahmeverlauf!.AuftragID.GetValueOrDefault();
            await using QlDataContext db = ConnectionManager.NewDataContext();
            var data = Array.Empty<Zielvereinbarungen>();
            if (firstByType != null)
            {
                var v = await db.Zielvereinbarungen.AsNoTracking().FirstOrDefaultAsync(z => z.LuVTyp == (int)firstByType && z.TeilnahmeverlaufID == tnId && (overrideTechDaten || z.TechDaten.Geloescht == false));
                if (v != null)
                {
                    data = [v];
                }
            }
            else
            {
                data = await db.Zielvereinbarungen.AsNoTracking().Where(z => z.TeilnahmeverlaufID == tnId && (overrideTechDaten || z.TechDaten.Geloescht == false)).ToArrayAsync();
            }

            // Reuses this context. The competence list is built once and shared by every view
            // model; LoadKompetenzen also reads AssociatedTeilnahmeverlauf for the ratings.
            var kompetenzen = LoadKompetenzen(auftragId, db);
            var ids = data.Select(x => x.ID).ToArray();
            // Tasks of all loaded agreements are fetched in one call and then split per agreement
            // by ZielvereinbarungID.
            var aufgaben = await AufgabenLoadObject.LoadAsync(db, ids);
            var zvVms = data.Select(item => new Zielvereinbarung(null, this, item.ID, item.TeilnahmeverlaufID, auftragId, item.LuVTyp, item.TechDaten.Geloescht, kompetenzen, aufgaben.Where(x => x.ZielvereinbarungID == item.ID).ToArray(), item.LuvSettings)).ToArray();
            if (plusZielZuordnungen)
            {
                // Resolved from the application's service provider only when parent links are
                // requested.
                await App.Host!.Services.GetService<EntryLinksController>()!.ApplyParentItemsAsync(zvVms);
            }
            Zielvereinbarungen = new ObservableCollection<Zielvereinbarung>(zvVms);
        }

        public async Task ConfigureZvAsync(Zielvereinbarung item)
        {
            // Passes the same first/last flags as Show; a null Maßnahmetyp falls back to the type
            // derived from the order.
            await item.ConfigureAndBuildZvAsync(item == Zielvereinbarungen.First(), item == Zielvereinbarungen.Last(),
                                                item == Zielvereinbarungen.Last() && item.LuvTyp != LuvTypen.ZeugnisBA,
                                                Maßnahmetyp ?? AssociatedAuftragTypMT);
        }

        /// <summary>
        /// The contract type's name for the page's own programme, else the programme's short name.
        /// </summary>
        internal string AuftragstypName(Auftragstyp Typ)
            => Typ == AssociatedAuftragTypMT && AssociatedAuftragTyp?.Bezeichnung is { Length: > 0 } name ? name : Typ.ToString();

        /// <summary>
        /// The page's other agreements with their headings, to pick a previous one from.
        /// </summary>
        internal Task<(Zielvereinbarung ZV, string Überschrift)[]> CreateZvÜberblicke(Zielvereinbarung Zv)
            => Task.FromResult(Zielvereinbarungen.Where(x => x != Zv && x.ID != 0)
                .Select(x => (x, x.LuvSettings?.Überschrift ?? $"Zielvereinbarung Nr. {x.ID}")).ToArray());

        /// <summary>
        /// The group of tasks that belong to no competence, keyed by its header, while the user shows
        /// it (the page's menu toggles ZVShowKÜAufgaben). Only the current agreement shows empty task lines.
        /// </summary>
        internal Task<KeyValuePair<string, ZvDoubleRow>[]> ÜbergreifendRowsAsync(Zielvereinbarung Zv, IEnumerable<KompetenzPrintModel> Kompetenzen, bool IsCurrent)
        {
            var aufgaben = Zv.Mn?.GetAufgaben() ?? [];
            // Returns no row when there are no tasks or the setting is off, unless the agreement
            // forces the row; then it is built even with an empty task list.
            if ((aufgaben.Length == 0 || !App.Settings.ZVShowKÜAufgaben) && !Zv.OverrideShowKompetenzÜbergreifend)
                return Task.FromResult(Array.Empty<KeyValuePair<string, ZvDoubleRow>>());
            const string header = "Kompetenzübergreifende Aufgaben";
            // Everything is computed synchronously; Task.FromResult only fits the awaited
            // signature.
            return Task.FromResult(new[] { new KeyValuePair<string, ZvDoubleRow>(header, new ZvDoubleRow
            {
                Zv = Zv,
                KompetenzID = null,
                Header = header,
                SharedSizeGroup = "SGAufgaben",
                Aufgaben = aufgaben.Select(x => x.CreateRow(null, null, !IsCurrent)).ToArray()
            }) });
        }
        #endregion
    }
}
