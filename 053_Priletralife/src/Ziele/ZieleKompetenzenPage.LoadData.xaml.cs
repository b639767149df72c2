/*
 * Deletes goal agreements, runs the page's staged background load of agreements and competences,
 * and handles the task-status and cross-competence editing UI. Loading runs in four steps.
 * LoadDataAsyncBegin resolves ActMT, checks the prerequisites and clears PageViewModel.
 * LoadDataAsync reads competences, agreements and their tasks under dbLock and reports the built
 * agreements as one batch. LoadDataAsyncPartial adds them to PageViewModel, and
 * LoadDataAsyncComplete stores Kompetenzen and makes sure one agreement is visible and selected.
 * ActMT, db, PageViewModel and Kompetenzen are shared across these steps and with
 * CheckAufgabenState and the delete command.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using seltania.controlsWPF;
using Priletra.Ziele;
using Raldero.Components.Controls;
using Raldero.Components.Dialogs;
using Raldero.Components.DragDrop;
using Raldero.Components.Editors;
using Raldero.Infrastructure.Interfaces;
using Raldero.Tokens;
using Raldero.Types.Enums;
using Priletra.connect.core;
using Priletra.life.Content.Doku.Zielzuordnung.Controllers;
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using DevExpress.Xpf.Core;
using Priletra.ai.Models;
using Priletra.ai.Services;
using Priletra.bamf.inge.Service.Interfaces;
using Priletra.life.Content.AiService;
using Priletra.life.Content.Main;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.TypedViewClasses;
using Priletra.life.Extensions;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Infrastructure.Dialogs.Dienste;
using Priletra.life.Infrastructure.Dialogs.Dienste.Messaging;
using Priletra.life.Infrastructure.MessageService;
using Priletra.life.Reporting;
using Priletra.life.Shared;
using Priletra.life.Student.Models;
using Priletra.life.Types.Wrapper;
using Priletra.life.ViewModels;
using Priletra.life.ViewModels.Doku.Zielzuordnung;
using Priletra.life.ViewModels.Messaging;
using Priletra.life.ViewModels.Verwaltung.Referentenverwaltung;
using Priletra.life.ViewModels.ZtKompetenz;
using Priletra.life.ViewModels.Ziele;
using Priletra.life.ViewModels.Ziele.TableModelKompetenz;
using Priletra.life.ViewModels.ZtKompetenz.DataContext;
using Priletra.Navigator;
using Priletra.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Priletra.life.Coaching.Models;
using Priletra.life.Coaching.Services;
using Priletra.life.Content.AiService.Models;
using Priletra.life.Content.Berater;
using Priletra.life.Content.Berater.Models;
using Priletra.life.Resources;
using Priletra.life.Shared.Algebra;
using TextAlignment = System.Windows.TextAlignment;
using Priletra.bamf.inge.TypedViewClasses;
using Priletra.life.Coaching;

namespace Priletra.life.Ziele
{
    /// <summary>
    /// Interaction logic for ZieleKompetenzenPage.xaml
    /// </summary>
    public partial class ZieleKompetenzenPage : BasePage
    {
        #region Commands

        /// <summary>
        /// Refuses to delete when a non-deleted linked assessment has Status 2 or higher, or when
        /// another agreement names this one as its predecessor. Otherwise it asks for confirmation,
        /// and asks a second time only when entry links point at the agreement.
        /// </summary>
        private void DeleteZVCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var ZV = PageViewModel.SelectedZv;
            // Materialized once, so the same assessments drive both the status check and the later
            // soft deletion.
            var AssocLuv = db.Beurteilungen.Where(x => x.TechDaten.Geloescht == false && x.ZielvereinbarungID == ZV.ID).ToArray();
            // The message describes assessments with Status 2 or higher as already sent.
            if (AssocLuv.Where(x => x.Status >= 2).Any())
            {
                Msg.Show("Ziele & Kompetenzen", "Löschen nicht möglich", "Die zu löschende Zielvereinbarung kann nicht gelöscht werden. Die Zielvereinbarung enthält mindestens eine bereits versendete Beurteilung und kann damit nicht mehr gelöscht werden.");
                return;
            }

            // The "== true" comparison treats a null agreement list as having no successors.
            if (PageViewModel.Zielvereinbarungen?.Any(x => x.Vorgänger == ZV) == true)
            {
                Msg.Show("Ziele & Kompetenzen", "Löschen nicht möglich", "Die zu löschende Zielvereinbarung kann nicht gelöscht werden. Die Zielvereinbarung wurde bei mindestens einer anderen Zielvereinbarung als Vorgänger ausgewählt und kann damit nicht mehr gelöscht werden.");
                return;
            }

            var EntryLinksController = App.Host.Services.GetService<EntryLinksController>();
            // Links are read before any prompt, so the second confirmation appears only when at
            // least one link exists. RunSync blocks the calling thread until the read finishes.
            var Links = AsyncHelper.RunSync(async () => await EntryLinksController.ReadLinks(ZV.ID));

            if (Msg.Show("Ziele & Kompetenzen", "Ziele & Kompetenzen", "Wollen Sie die aktuell ausgewählte Zielvereinbarung wirklich löschen? Es werden alle Einträge der weißen Spalte - auch die Einschätzung der Basiskompetenzen bzw. die Förderbedarfe und verknüpfte Beurteilungen - soweit vorhanden - gelöscht. Fortfahren?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
                if (!Links.Any() || Msg.Show("Ziele & Kompetenzen", "Zielvereinbarung löschen", "Die aktuell ausgewählte Zielvereinbarung wurde in mindestens einem Eintrag als übergeordnetes Ziel zugeordnet.<br /><br />Wenn Sie fortfahren, wird diese Zuordnung entfernt.<br /><br />Soll die Zielvereinbarung dennoch gelöscht werden?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
                {
                    // In read-only mode nothing is written to the database, but the agreement is
                    // still removed from the view model below.
                    if (!IsReadOnly)
                    {
                        // Single throws if no row with this ID exists. The agreement is
                        // soft-deleted through TechDaten, and its assessments are flagged
                        // Geloescht in the same SaveChanges.
                        db.Zielvereinbarungen.Single(x => x.ID == ZV.ID).TechDaten.DeletedNow();
                        foreach (var LuV in AssocLuv) LuV.TechDaten.Geloescht = true;
                        // Changes are saved before the links are removed. If RemoveEntries fails,
                        // the agreement and its assessments are already deleted.
                        db.SaveChanges();
                        AsyncHelper.RunSync(async () => await EntryLinksController.RemoveEntries(ZV.ID, Links.Select(x => x.Id)));
                        // The reports page is marked for reload only when assessments were deleted
                        // along with the agreement.
                        if (AssocLuv.Any()) 
                            MustReload(typeof(Content.Doku.Berichte.BerichtePage), null);
                    }
                    PageViewModel.Remove(ZV);
                }
        }

        #endregion

        #region Datenabruf

        /// <summary>
        /// Returns the user's answer from the first task sub-item that has text but Status 0. It
        /// returns No when no such item exists. The buttons are labelled Übernehmen, Ignorieren and
        /// Abbrechen over YesNoCancel, with No as the default.
        /// </summary>
        private MsgResult CheckAufgabenState(Zielvereinbarung Zv)
        {
            // If the agreement's measure type differs from the page's, the last agreement is saved
            // first, unless this agreement had no type yet. The type is then switched and the
            // agreement reloaded synchronously, so its rows match the page type.
            if (Zv.get_Maßnahme(false, false, false) != PageViewModel.Maßnahmetyp)
            {
                if (Zv.get_Maßnahme(false, false, false) != Auftragstyp.NULL) PageViewModel.LastZv.SaveSync();
                // The first flag is true only when the page holds exactly one agreement. The third
                // is false only for Zwischenbeurteilung_2 agreements.
                Zv.set_Maßnahme(PageViewModel.ZvCount == 1, true, Zv.LuvTyp != LuvTypen.Zwischenbeurteilung_2, this.ActMT);
                Zv.LoadSync();
            }

            // Abofaa pages take task rows from ZielvereinbarungFields. All other types collect the
            // Aufgaben of ZvDoubleRow competence fields, skipping rows whose Aufgaben is null.
            foreach (var Row in PageViewModel.Maßnahmetyp == Auftragstyp.Abofaa ?
                Zv.ZielvereinbarungFields.OfType<ZvAufgabenTableRow>().ToArray() :
                Zv.KompetenzenFields.OfType<ZvDoubleRow>().Where(x => x.Aufgaben != null).SelectMany(x => x.Aufgaben).ToArray())
            {
                // Only sub-items with non-blank Aufgabe text count. Empty rows with Status 0 are
                // not treated as open.
                foreach (var NestedRow in Row.SubItems)
                    if (!string.IsNullOrWhiteSpace(NestedRow.Aufgabe) && NestedRow.Status == 0)
                        return Msg.Show("Neues Ziel", "Ergebnis nicht erfasst",
                            "In mindestens einer Aufgabe wurde das Ergebnis nicht erfasst."
                            + Environment.NewLine + "Das Erstellen eines neuen Ziels oder einer Abschlusseinschätzung schließt gleichzeitig die aktuelle Zielvereinbarung ab. Um eine nachhaltige Dokumentation zu gewährleisten, ist es erforderlich, den Status der Aufgaben aller Beteiligten festzulegen. Klicken Sie neben den Aufgaben auf das Statussymbol (?) und entscheiden Sie, inwiefern die Aufgabe abgeschlossen wurde.",
                            new MsgCustomButtons
                            {
                                MsgButtons = MsgButtons.YesNoCancel,
                                Button1Content = "Übernehmen",
                                Button2Content = "Ignorieren",
                                Button3Content = "Abbrechen"
                            }, MsgIcons.Warning, MsgResult.No);
            }
            return MsgResult.No;
        }

        /// <summary>
        /// Keyboard focus is cleared before the base refresh, so no editor keeps focus while the
        /// page data is reloaded.
        /// </summary>
        public override bool RefreshData(object? Argument = null, bool ForceRefresh = false)
        {
            Keyboard.ClearFocus();
            return base.RefreshData(Argument, ForceRefresh);
        }

        /// <summary>
        /// Runs before the background load. Returning false stops the load. Init is set on the
        /// paths that give up before any data is read.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            PageViewModel.SetBusy("Zielvereinbarungen und Inhalte der Kompetenzfeststellung werden abgerufen...");

            // Runs before every early return, so the assessment configuration always refers to the
            // current person.
            LuvConfigObject.SetPerson(TnData);

            // Without an order type there is nothing to load. If an order ID exists, the person
            // data is refreshed instead.
            if (TnData?.ActiveRegistration?.Auftrag?.Typ?.Kuerzel == null)
            {
                Init = true;
                PageViewModel.ClearBusy();
                if (TnData?.ActiveRegistration?.AuftragID != null) TnData.Refresh();
                return false;
            }
            else if (IsInManualMode && TypCombo?.EditValue != null)
            {
                // Prefer manual selection from header over abschnittsbasierte logic
                ActMT = (Auftragstyp)TypCombo.EditValue;
                // The header selection replaces the type derived from the order, and PageViewModel
                // is told the type is a manual override.
                PageViewModel.ManualOverrideMT(ActMT);
            }
            else
            {
                try
                {
                    // GetAuftragTyp itself returns NULL for unknown shortcuts. The catch covers
                    // failures while reading the registration chain. Choosing Yes continues with
                    // ActMT unchanged.
                    ActMT = GetAuftragTyp(TnData.ActiveRegistration.Auftrag.Typ);
                    PageViewModel.ClearManualOverride();
                }
                catch (Exception ex)
                {
                    if (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, "Es ist ein Fehler beim Laden der Daten aufgetreten. Code: 101", MsgButtons.YesCancel, MsgIcons.Error, MsgResult.Cancel, ex) == MsgResult.Cancel)
                    {
                        Init = true;
                        return false;
                    }
                }
            }

            // The view model gets Standard in place of NULL. ActMT keeps NULL, so the info message
            // further down can still detect it.
            PageViewModel.Maßnahmetyp = ActMT == Auftragstyp.NULL ? Auftragstyp.Standard : ActMT;

            // When no active section matches the order's sections, the page reports it and closes
            // itself instead of loading.
            if (!PageViewModel.InitTeilnahmeverlauf(TnData.ActiveRegistration))
            {
                PageViewModel.ClearBusy();
                Msg.Show(
                  "Ziele und Kompetenzen",
                  "Fehlender Abschnitt",
                  $"Der Auftrag des aktuellen Tn ist vom Typ {PageViewModel.AssociatedAuftragTyp.Kuerzel} und setzt abschnittsabhängige Zielvereinbarungen voraus.<br/>" +
                  $"Der Tn hat keinen aktiven Abschnitt, der mit den Abschnitten im Auftrag korrespondiert.<br/><br/>" +
                  $"Gehen Sie in den Teilnahme des Tn und korrigieren Sie die Abschnitte.");
                ClosePage(false);

                return false;
            }

            if (!PageViewModel.CheckLuvPrerequisites(TnData.ID))
            {
                ClosePage(false);
                return false;
            }

            // The selected agreement is saved before Clear discards it. The save is started but
            // not awaited.
            PageViewModel.SelectedZv?.SaveAsync();
            PageViewModel.Clear();

            try
            {
                // On failure, choosing Yes continues the load without a new tokenizer.
                _tokenizer = new Tokenizer(TnData.ActiveRegistration.ID, ReferenceType.Teilnahme);
            }
            catch (Exception ex)
            {
                if (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, "Es ist ein Fehler beim Laden der Daten aufgetreten. Code: 102", MsgButtons.YesCancel, MsgIcons.Error, MsgResult.Cancel, ex) == MsgResult.Cancel)
                {
                    Init = true;
                    return false;
                }
            }

            // The standard-profile notice is shown only in automatic mode, because a manual
            // selection never leaves ActMT at NULL through this path.
            if (!IsInManualMode && ActMT == Auftragstyp.NULL)
            {
                try
                {
                    var t = TnData.ActiveRegistration.Auftrag.Typ.Kuerzel;
                    Msg.Show("Info", "Fehlender Auftragstyp", $"Der Auftrag des aktuellen Tn ist vom Typ {t}. Dieser Typ ist in den Standardkonfigurationen des Programmbereiches Ziele und Kompetenzen nicht enthalten. Es wird ein Standardprofil angezeigt.");
                }
                catch (Exception ex)
                {
                    if (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, "Es ist ein Fehler beim Laden der Daten aufgetreten. Code: 103", MsgButtons.NoCancel, MsgIcons.Error, MsgResult.Cancel, ex) == MsgResult.Cancel)
                    {
                        Init = true;
                        return false;
                    }
                }
            }

            // Saving is permitted exactly when the page is not read-only.
            PermissionToSave = !IsReadOnly;
            return true;
        }

        public static Auftragstyp GetAuftragTyp(AuftraegeTypen Typ) => GetAuftragTyp(Typ?.Kuerzel);

        /// <summary>
        /// Compares the shortcut with every enum name, ignoring case. For example, "ABOFAA" yields
        /// Auftragstyp.Abofaa. Null, blank or unmatched shortcuts yield Auftragstyp.NULL.
        /// </summary>
        public static Auftragstyp GetAuftragTyp(string TypKürzel)
        {
            if (!string.IsNullOrWhiteSpace(TypKürzel))
                foreach (var n in Enum.GetNames(typeof(Auftragstyp)))
                    if (n.ToLower() == TypKürzel.ToLower())
                        return (Auftragstyp)Enum.Parse(typeof(Auftragstyp), n);
            return Auftragstyp.NULL;
        }

        /// <summary>
        /// Reports the participation's agreements, each with its tasks, as one batch, and returns the
        /// competences they are built from, which LoadDataAsyncComplete keeps for new agreements.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            var Teilnahme = PageViewModel.AssociatedTeilnahmeverlauf;
            // A registration without an order ID loads competences for order ID 0.
            var AuftragId = Teilnahme.AuftragID.GetValueOrDefault();
            KompetenzPrintModel[] Kompetenzen;
            Zielvereinbarungen[] Daten;
            AufgabenLoadObject[] Aufgaben;
            // All three reads share one lock scope, so the shared context is not used concurrently
            // with other locked access.
            using (dbLock.EnterScope())
            {
                Kompetenzen = PageViewModel.LoadKompetenzen(AuftragId, db);
                Daten = ZieleKompetenzenPageViewModel.LoadZielvereinbarungen(db, Teilnahme.ID);
                // Tasks for all agreements are read in one call and then split per agreement when
                // the objects are built below.
                Aufgaben = AufgabenLoadObject.Load(db, Daten.Select(x => x.ID).ToArray()).ToArray();
            }
            // A null result makes LoadDataAsyncComplete skip its completion logic.
            if (worker.CancellationPending) return null;
            // The agreement objects are built on the worker thread. ReportProgress hands the whole
            // array to LoadDataAsyncPartial with 0 percent.
            worker.ReportProgress(0, Daten.Select(x => new Zielvereinbarung(this, PageViewModel, x.ID, x.TeilnahmeverlaufID, AuftragId, x.LuVTyp, x.TechDaten.Geloescht,
                Kompetenzen, Aufgaben.Where(y => y.ZielvereinbarungID == x.ID).ToArray(), x.LuvSettings)).ToArray());
            return Kompetenzen;
        }

        /// <summary>
        /// Accepts either a batch or a single agreement and adds it to the view model. Raw
        /// Zielvereinbarungen entities are ignored.
        /// </summary>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            switch (PartialLoadedData)
            {
                case Zielvereinbarung[] zvs:
                    PageViewModel.Add(zvs);
                    break;
                case Zielvereinbarungen:
                    break;
                case Zielvereinbarung zz:
                    PageViewModel.Add(zz);
                    break;
            }
        }

        /// <summary>
        /// Returns false only when the user chooses Retry after an error, and true otherwise. The
        /// busy state is cleared here on Cancel and after a successful load, but not when the load
        /// was cancelled.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object? LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception))
                {
                    case MsgResult.Cancel: PageViewModel.ClearBusy(); break;
                    case MsgResult.Retry: return false;
                }
            }
            else if (!Canceled && LoadedData != null)
            {
                // The loaded competences are kept for agreements created later by AddZv.
                Kompetenzen = (KompetenzPrintModel[])LoadedData;

                // Always ensure there's an active Zielvereinbarung when the page loads
                if (PageViewModel.ZvCount == 0)
                {
                    // With no agreements yet, the first one depends on the measure type: Abschluss
                    // for Jobcoaching, Zwischenbeurteilung_2 for Outplacement, and
                    // Zwischenbeurteilung_1 for all others.
                    if (IsMaßnahmetyp(ActMT, Auftragstyp.Jobcoaching))
                        AddZv(LuvTypen.Abschluss, false);
                    else if (IsMaßnahmetyp(ActMT, Auftragstyp.Outplacement))
                        AddZv(LuvTypen.Zwischenbeurteilung_2, false);
                    else
                        AddZv(LuvTypen.Zwischenbeurteilung_1, false);
                }
                else
                {
                    // Visible agreements are shown again, and the last visible one becomes the
                    // selection.
                    var ActiveZVs = PageViewModel.Zielvereinbarungen.Where(x => x.IsVisible).ToArray();

                    if (!ActiveZVs.Any())
                    {
                        // If none are visible, the entry at index ZvCount minus 2 and the last one
                        // are made visible. For 5 agreements that is GetZv(3) plus LastZv, and for
                        // 1 it is GetZv(0) plus LastZv. Only the last one is selected.
                        PageViewModel.GetZv(Math.Max(PageViewModel.ZvCount - 2, 0)).IsVisible = true;
                        PageViewModel.LastZv.IsVisible = true;
                        ActiveZVs = [PageViewModel.LastZv];
                    }
                    else foreach (var n in ActiveZVs) PageViewModel.Show(n);

                    PageViewModel.SelectedZv = ActiveZVs.Last();
                }

                // Input priority is below Render, so the busy indicator is removed only after
                // pending layout and render work.
                Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => PageViewModel.ClearBusy()));
            }

            return true;
        }

        private bool IsMaßnahmetyp(Auftragstyp MaßnahmeTyp, params Auftragstyp[] Maßnahmetypen) => Maßnahmetypen.Contains(MaßnahmeTyp);

        #endregion

        #region Aufgabenstatus

        private void StatusMenuClick(object sender, MouseButtonEventArgs e)
        {
            // The sender's parent must be a Grid holding exactly one ZielAufgabeItemView.
            // Otherwise the cast or Single throws.
            var Item = ((Grid)((FrameworkElement)sender).Parent).Children.OfType<ZielAufgabeItemView>().Single();
            if (!Item.IsFocused) Item.Focus();
        }

        #endregion

        #region Kompetenzübergreifende Ziele

        /// <summary>
        /// The window receives the row as DataContext before its data loads, and it is shown only
        /// after LoadDataAsync finishes. EditHeader falls back to a fixed title when null.
        /// </summary>
        public async Task EditKompetenz(ZvDoubleRow Row)
        {
            KompetenzWindow!.EditTitel = Row.EditHeader ?? "Kompetenzübergreifende Aufgaben bearbeiten";
            KompetenzWindow.DataContext = Row;
            await Row.LoadDataAsync();
            KompetenzWindow.Show(EditDialogWindow.EditModes.Edit);
        }

        /// <summary>
        /// Saves the row that EditKompetenz placed in the DataContext without awaiting it, then
        /// closes the window. The cast throws if the DataContext is not a ZvDoubleRow.
        /// </summary>
        public void CloseKompetenz()
        {
            ((ZvDoubleRow)KompetenzWindow!.DataContext).SaveAsync();
            KompetenzWindow.Close();
        }

        #endregion
    }
}
