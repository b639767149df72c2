/*
 * Code-behind for the page that edits one AGH monthly settlement and the participant entries in
 * it. The constructor builds an AghAbrechnungViewModel from the settlement ID and makes it the
 * DataContext. Each routed command has an Executed/CanExecute handler pair; the handlers read and
 * change the view model's entries, and direct use of the inherited db context is wrapped in
 * dbLock. Loading starts in LoadDataAsyncBegin and finishes in LoadDataAsyncComplete. Saving goes
 * through SaveData, which stamps change metadata and retries on error. Deletions set TechDaten
 * flags rather than removing rows, and sending hands entries to the EMAW wizard according to their
 * status flags.
 */
#nullable enable
using Raldero.Components.Controls;
using Raldero.Components.Dialogs;
using Raldero.Components.GridControl;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.connect.client;
using Priletra.connect.Reporting.Reports;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawUi;
using Priletra.life.Identity;
using Priletra.life.Reporting;
using Priletra.Navigator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Priletra.life.Reporting.Clcl;
using Priletra.life.Resources;
using System.Dynamic;
using Priletra.life.Managers.Permissions;
using Priletra.copado.olb;
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore;
using System.Data;
using Priletra.life.data;
using System.ComponentModel;
using DevExpress.Mvvm.Native;
using Priletra.common;
using Dialogs = Raldero.Components.Dialogs;

namespace Priletra.life.Content.Auftrag.Agh
{
    /// <summary>
    /// Interaktionslogik für AGHMonatsabrechnungBearbeitenPage.xaml.
    /// </summary>
    public partial class AGHMonatsabrechnungBearbeitenPage : BasePage
    {
        #region Commands/Delegates

        /// <summary>
        /// Each named command carries three pipe-separated parts (key, title, description) plus
        /// this page type as owner. AddMenuItem in ActivateActionMenu links them to the action
        /// menu.
        /// </summary>
        public static RoutedCommand AddTnCommand = new RoutedCommand("AGH-Abr-AddTn|Tn zur Abrechnung hinzufügen|Erlaubt das Hinzufügen eines Tn zur Abrechnung.", typeof(AGHMonatsabrechnungBearbeitenPage));
        public static RoutedCommand SortTnCommand = new RoutedCommand("AGH-Abr-SortTn|Tn sortieren|Ermöglicht es, die Tn in der Abrechnung alphabetisch zu sortieren", typeof(AGHMonatsabrechnungBearbeitenPage));
        public static RoutedCommand ChangeStatusCommand = new RoutedCommand("AGH-Abr-Status|Abrechnung abschließen|Ermöglicht es, die Abrechnung abzuschließen, wenn alle Tn gesendet wurden.", typeof(AGHMonatsabrechnungBearbeitenPage));
        public static RoutedCommand UpdateTnCommand = new RoutedCommand("AGH-Abr-UpdateTn|AGH-Neuberechnung|Ermöglicht es, die Daten der AGH-Abrechnung zu aktualisieren", typeof(AGHMonatsabrechnungBearbeitenPage));
        public static RoutedCommand DelTnCommand = new RoutedCommand("AGH-Abr-DelTn|Tn aus der Abrechnung entfernen|Erlaubt das Entfernen eines Tn aus der Abrechnung.", typeof(AGHMonatsabrechnungBearbeitenPage));
        /// <summary>
        /// This command and the Ok, Cancel, Print and Support commands are created without a name
        /// or owner.
        /// </summary>
        public static RoutedCommand CalcAuszahlungCommand = new RoutedCommand();
        public static RoutedCommand IgnoreCommand = new RoutedCommand("AGH-Abr-IgnoreCommand|AGH-Abrechnung ignorieren|Gestattet es, Tn von einer Abrechnung auszunehmen", typeof(AGHMonatsabrechnungBearbeitenPage));

        public static RoutedCommand EditTnCommand = new RoutedCommand("AGH-Abr-EditTn|Tn-Abrechnung bearbeiten|Erlaubt das Bearbeiten einer Tn-Abrechnung.", typeof(AGHMonatsabrechnungBearbeitenPage));
        public static RoutedCommand OverviewCommand = new RoutedCommand("AGH-Abr-OV|Abrechnung Übersicht|Erlaubt das Bearbeiten der Übersicht einer Abrechnung.", typeof(AGHMonatsabrechnungBearbeitenPage));

        public static RoutedCommand SendCommand = new RoutedCommand("AGH-Abr-SendEmaw|AGH-Abrechnung senden|Gestattet das Senden von AGH-Abrechnungen per EMAW.", typeof(AGHMonatsabrechnungBearbeitenPage));
        public static RoutedCommand DelCommand = new RoutedCommand("AGH-Abr-Del|AGH-Abrechnung löschen|Gestattet das Löschen von AGH-Abrechnungen im Status angelegt.", typeof(AGHMonatsabrechnungBearbeitenPage));

        public static RoutedCommand OkCommand = new RoutedCommand();
        public static RoutedCommand CancelCommand = new RoutedCommand();
        public static RoutedCommand PrintCommand = new RoutedCommand();

        public static RoutedCommand SupportCommand = new RoutedCommand();
        public static RoutedCommand SepaCommand = new RoutedCommand("SepaCommand|Zahlungsverkehr|Ermöglicht es SEPA-Lastschriften und -Überweisungen zu generieren.", typeof(AGHMonatsabrechnungBearbeitenPage));
        public static RoutedCommand ProcessCommand = new RoutedCommand("ProcessCommand|Übergabe|Ermöglicht es AGH-Abrechnungen zu verarbeiten und z.B. Rechnungen zu generieren.", typeof(AGHMonatsabrechnungBearbeitenPage));


        #endregion

        /// <summary>
        /// Built once in the constructor and never replaced. Nearly every handler dereferences it,
        /// and several CanExecute handlers still test it for null because CanExecute can be queried
        /// early.
        /// </summary>
        private readonly AghAbrechnungViewModel ViewModel;

        /// <summary>
        /// AbrechnungID identifies the settlement whose data the view model loads later, once
        /// LoadDataAsyncBegin calls BeginLoadDataAsync.
        /// </summary>
        public AGHMonatsabrechnungBearbeitenPage(int AbrechnungID)
        {
            InitializeComponent();

            // The view model is created after InitializeComponent and then set as DataContext, so
            // XAML bindings resolve against it.
            this.ViewModel = new AghAbrechnungViewModel(AbrechnungID);
            this.DataContext = ViewModel;
        }

        /// <summary>
        /// Static variant taking a page name and a rights flag. It ignores both and reports no
        /// responsibility-based restriction, like the instance override below.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string? Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.No;
        }

        /// <summary>
        /// Overrides the base page query with the same fixed result, whatever ChangeRights is.
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.No;
        }

        /// <summary>
        /// Opens the participant selection dialog for the active order, then appends the chosen
        /// participants to the settlement. Cancelling the dialog (null result) changes nothing.
        /// </summary>
        private void AddTnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Log.Info($"AGH-Abrechnung {ViewModel.Monat}{ViewModel.Jahr} Tn hinzufügen gestartet");
            
            // Collects the Teilnahmeverlauf IDs of entries not soft-deleted and passes them to the
            // selection dialog with the active order ID.
            var mappedTvid = ViewModel.OriginalItem.Teilnehmer.Where(t => !t.TechDaten.Geloescht).Select(t => t.TeilnahmeverlaufID).ToArray();
            
            // The dialog result is typed as a nullable sequence of TeilnehmerAnschrift, so a null
            // check is enough to detect a cancel.
            var newTnAnschriften = Priletra.life.Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>?>(typeof(TeilnehmerPage), "Tn auswählen", AuftragContainer.AktivAuftragID, mappedTvid);
            if (newTnAnschriften != null)
            {
                AddTn(newTnAnschriften.ToArray());
            }
        }

        /// <summary>
        /// Adds the selected participants. A helper first creates the missing rows for the
        /// settlement month. Then a grid view model is built for each settlement row whose
        /// Teilnahmeverlauf is in the ID list, and finally the settlement status is set to
        /// InTeilnehmerbearbeitung.
        /// </summary>
        private void AddTn(TeilnehmerPage.TeilnehmerAnschrift[] Tn)
        {
            var Abrechnung = this.ViewModel.OriginalItem;

            // Participants without a TvID map to 0, and Distinct removes duplicates. Selecting the
            // same Teilnahmeverlauf twice, for example IDs 17, 17 and 42, gives [17, 42].
            var TvIDs = Tn.Select(ta => ta.TvID ?? 0).Distinct().ToList();

            // The period covers the whole settlement month, for example Jahr 2024, Monat 2 gives
            // 01.02.2024 to 29.02.2024, because DaysInMonth returns the last day.
            var Zeitraum = new ZeitraumType()
            {
                Von = new DateTime(Abrechnung.Jahr, Abrechnung.Monat, 1),
                Bis = new DateTime(Abrechnung.Jahr, Abrechnung.Monat, DateTime.DaysInMonth(Abrechnung.Jahr, Abrechnung.Monat))
            };

            // The using declaration holds dbLock until the method returns, so the helper call and
            // every query in the loop below run under one lock. AghAbrechnungHelper.AddTns gets
            // the TvID list by ref, so the filter below uses the list as the helper leaves it.
            using var scopedLock = dbLock.EnterScope();

            // Fehlende Daten hinzufügen
            AghAbrechnungHelper.AddTns(db, Abrechnung, Zeitraum, ref TvIDs);

            // Picks the reference number kind whose EnumID equals this value. Single throws if the
            // listing has zero or more than one match.
            var BaNrEnumInt = 1;
            var BaNrArtId = Priletra.life.Enumerations.Listings.ReferenzNrArten.Single(x => x.EnumID == BaNrEnumInt).ID;

            // Matches settlement rows by Teilnahmeverlauf only, so a row already present with one
            // of the IDs is included as well.
            var AbzurechnendeEinträge = Abrechnung.Teilnehmer.Where(x => TvIDs.Contains(x.TeilnahmeverlaufID)).ToArray();

            for (int i = 0; i < AbzurechnendeEinträge.Length; i++)
            {
                var AbrTn = AbzurechnendeEinträge[i];

                // Left join over the participant's reference numbers of that kind: DefaultIfEmpty
                // keeps the participant when none exists, and KdNr is then null. FirstOrDefault
                // yields null if no Teilnahmeverlauf has the ID.
                var EinträgeViewModel = (from x in db.Teilnahmeverlauf
                                         from RefNr in x.Teilnehmer.Referenznummern.Where(a => a.ArtID == BaNrArtId).DefaultIfEmpty()
                                         where x.ID == AbrTn.TeilnahmeverlaufID
                                         select new AghTnModel()
                                         {
                                             // TeilnehmerID is nullable on Teilnahmeverlauf;
                                             // .Value takes its value for the model's Id.
                                             Id = x.TeilnehmerID.Value,
                                             TnvId = x.ID,
                                             Name = x.Teilnehmer.Name,
                                             KdNr = RefNr != null ? RefNr.Wert : null,
                                             Geburtsdatum = x.Teilnehmer.Geburtsdatum
                                         }).FirstOrDefault();

                // The new row view model wraps the settlement row, links back to the page view
                // model and gets the looked-up participant data, which may be null.
                ViewModel.Einträge.Add(new AghAbrechnungenTnViewModel(false, AbrTn, ViewModel, false, EinträgeViewModel));
            }

            // Any addition moves the settlement into participant editing, whatever status it had
            // before.
            ViewModel.Status = AGHMonatsabrechnungStatus.InTeilnehmerbearbeitung;
        }

        #region AddTnCommand

        private void AddTnCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Adding is blocked on read-only settlements and on settlements created through EMAW.
            e.CanExecute = ViewModel is not null && !ViewModel.IsReadOnly && !ViewModel.IsEmawAbrechnung;
        }

        #endregion

        #region SortCommand

        /// <summary>
        /// Renumbers LfdNr of the non-deleted entries alphabetically by participant name, starting
        /// at 1, after asking the user. For example Weber, Adam, Meier get Adam 1, Meier 2, Weber
        /// 3. Nothing is sorted when IsEmawAndIsReadOnly is true.
        /// </summary>
        public void SortTn()
        {
            if (ViewModel.IsEmawAndIsReadOnly)
            {
                Dialogs.Msg.Show(
                    "AGH-Abrechnung",
                    "Tn können nicht sortiert werden",
                    "Die Teilnehmer der Abrechnung können nicht sortiert werden, da EMAW aktiv oder die Abrechnung schreibgeschützt ist.",
                    MsgButtons.Ok,
                    MsgIcons.Warning
                );

                return;
            }

            var Msg = Dialogs.Msg.Show(
                "AGH-Abrechnung",
                "Sollen die Tn sortiert werden?",
                "Im Folgenden werden die Tn anhand des Namen alphabetisch umsortiert. Dies ergibt Sinn, wenn die Tn im Ausdruck falsch sortiert sind. Wollen Sie fortfahren? ",
                MsgButtons.YesNo,
                MsgIcons.Question,
                MsgResult.No
            );

            // Anything other than Yes, including closing the dialog, leaves the order unchanged.
            if (Msg != MsgResult.Yes) return;

            // Sortieren
            var Count = 0;
            // ToList materialises the sorted sequence before LfdNr is changed, so assigning
            // numbers cannot disturb the ordering being enumerated.
            foreach (var item in ViewModel.Einträge.Where(x => !x.TechDaten.Geloescht).OrderBy(x => x.TnData.Name).ToList())
            {
                Count++;
                item.OriginalItem.LfdNr = Count;
            }

            // Saves through SaveData directly, not SavePage. The success message only appears when
            // SaveData returns true, which includes the case where a save error was ignored.
            if (SaveData(false))
                Msg = Dialogs.Msg.Show(
                    "AGH-Abrechnung",
                    "Sortierung erfolgreich abgeschlossen",
                    "Die Tn der Abrechnung wurden erfolgreich neu sortiert.",
                    MsgButtons.Ok,
                    MsgIcons.Ok
                );
        }

        private void SortTnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SortTn();
        }

        private void SortTnCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // CanExecute can be queried before the view model or its settlement is loaded, so
            // missing data disables the command.
            if (this.ViewModel?.OriginalItem is null)
            {
                e.CanExecute = false;
                return;

            }

            var abr = this.ViewModel.OriginalItem;
            // Sorting needs at least one participant row that is not soft-deleted.
            e.CanExecute = abr.Teilnehmer.Any(x => !x.TechDaten.Geloescht);
        }

        #endregion

        #region ChangeStatusCommand

        /// <summary>
        /// Sets the settlement status to AlleTnAbgeschlossen after confirmation and saves it. On
        /// success the overview page AGHMonatsabrechnungsPage is marked for reload so it shows the
        /// new status.
        /// </summary>
        private void ChangeStatusCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var Msg = Dialogs.Msg.Show(
                "AGH-Abrechnung",
                "Abrechnung abschließen",
                "Die Abrechnung wird im Folgenden abgeschlossen, danach sind keine Änderungen an der Abrechnung mehr möglich bis neue Ereignisse eintreffen. Dieser Vorgang ist nur sinnvoll, wenn es tatsächlich keine Tn mehr gibt, die bearbeitet werden müssen.<br/><br/>Wollen Sie den Vorgang fortsetzen?",
                MsgButtons.YesNo,
                MsgIcons.Question,
                MsgResult.Yes
            );

            if (Msg == MsgResult.Yes)
            {
                ViewModel.Status = AGHMonatsabrechnungStatus.AlleTnAbgeschlossen;
                // AcceptValues must run before SavePage so the status change is written to the
                // underlying entity before the save.
                ViewModel.AcceptValues();

                if (SavePage())
                {
                    Msg = Dialogs.Msg.Show(
                        "AGH-Abrechnung",
                        "Abrechnung erfolgreich",
                        "Die Abrechnung ist nun abgeschlossen und kann standardmäßig nicht mehr geändert werden.",
                        MsgButtons.Ok,
                        MsgIcons.Info,
                        MsgResult.Ok
                    );

                    MustReload(typeof(AGHMonatsabrechnungsPage));
                }
            }
        }

        private void ChangeStatusCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only while the settlement is not yet closed and every entry carries the
            // Gesendet flag. With no entries, All returns true and the command is enabled. If
            // Einträge is null, the nullable result falls back to false through GetValueOrDefault.
            e.CanExecute = this.ViewModel is not null && this.ViewModel.Status != AGHMonatsabrechnungStatus.AlleTnAbgeschlossen && (ViewModel?.Einträge?.All(x => x.Status.HasFlag(AghAbrechnungTnStatus.Gesendet))).GetValueOrDefault();
        }
        #endregion

        #region UpdateTnCommand

        private void UpdateTnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Recalculates the entries through the view model using the page's db context. The
            // argument-free form used here differs from the call in LoadDataAsyncComplete, which
            // passes true as a second argument.
            ViewModel.UpdateTn(db);
        }

        private void UpdateTnCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel != null;
        }

        #endregion

        #region DelTnCommand

        /// <summary>
        /// Soft-deletes the selected entries after confirmation, then removes them from the grid
        /// and closes gaps in the numbering. SavePage runs twice: once for the deletion flags and
        /// once for the renumbered LfdNr values.
        /// </summary>
        private void DelTnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var Abrechnung = this.ViewModel.OriginalItem;

            var AghTnIDs = new List<int>();

            // With one selection the question names the participant, otherwise it gives the count,
            // for example "die ausgewählten 3 Tn".
            var message = "Möchten Sie " + ((this.ViewModel.SelectedEinträge.Count == 1) ? $"den Tn \"{this.ViewModel.SelectedEinträge[0].TnData.Name}\"" : $"die ausgewählten {this.ViewModel.SelectedEinträge.Count} Tn") + " wirklich aus dieser Abrechnung entfernen?";

            // SelectCaseNz chooses the suffix from the count, so the title becomes singular or
            // plural.
            var Msg = Dialogs.Msg.Show("AGH-Abrechnung", "Tn-Abrechnung" + this.ViewModel.SelectedEinträge.Count.SelectCaseNz([
                    "", "en"]) + " entfernen", message, MsgButtons.YesNo);
            if (Msg == MsgResult.Yes)
            {
                // ToArray copies the selection first, because changing entries can alter
                // SelectedEinträge while it is being enumerated.
                foreach (var item in this.ViewModel.SelectedEinträge.ToArray())
                {
                    item.TechDaten.Geloescht = true;
                    item.TechDaten.GeloeschtDatum = DateTime.Now;
                    item.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                    item.AcceptValues();

                    // Records the row IDs so the matching view models can be found again after the
                    // save.
                    AghTnIDs.Add(item.OriginalItem.ID);
                }

                if (SavePage())
                {
                    // Entries leave the grid collection only after a successful save, so a failed
                    // save keeps them visible.
                    foreach (var item in ViewModel.Einträge.Where(x => x.OriginalItem is not null && AghTnIDs.Contains(x.OriginalItem.ID)).ToArray())
                    {
                        this.ViewModel.Einträge.Remove(item);
                    }

                    // Renumbers the remaining rows in their current order without gaps, for
                    // example LfdNr 1, 3, 4 after deleting row 2 become 1, 2, 3.
                    var lfd_nr = 0;
                    foreach (var item in Abrechnung.Teilnehmer.Where(x => !x.TechDaten.Geloescht).OrderBy(x => x.LfdNr).ToList())
                    {
                        lfd_nr++;
                        item.LfdNr = lfd_nr;
                    }

                    SavePage();
                }
            }
        }

        private void DelTnCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Needs a writable, loaded settlement with at least one selected entry.
            e.CanExecute = ViewModel is not null && !ViewModel.IsReadOnly && ViewModel.OriginalItem is not null && (ViewModel.SelectedEinträge.Count > 0);
            // EMAW settlements additionally require a logged-in support user; other settlements
            // only need the first condition.
            e.CanExecute = e.CanExecute && (!ViewModel!.IsEmawAbrechnung || (MainModule.ActUser is not null && IdentityManager.User.IsSeltaniaSupport));
        }

        #endregion

        #region CalcAuszahlungCommand

        /// <summary>
        /// Copies calculated values into the payout fields after an OK/Cancel warning. With an
        /// entry as command parameter, only that entry's four fields are copied and the method
        /// returns at once. Without a parameter, every entry also gets the settlement's Mkp and the
        /// calculated total, and the result is saved.
        /// </summary>
        private void CalcAuszahlungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if(Msg.Show("AGH-Abrechnung", "Auszahlung ermitteln", "Diese Funktion füllt die Auszahlungswerte mit den Werten aus der Abrechnung. Berechnet wird daraus die zu erwartende Auszahlung.<br/>Dieser Wert muss nicht zwingend mit der tatsächlichen Auszahlung der gE übereinstimmen.", MsgButtons.OkCancel, MsgIcons.Warning, MsgResult.Cancel) != MsgResult.Ok)
            {
                return;
            }

            var Entry = e.Parameter as AghAbrechnungenTnViewModel;

            if(Entry is not null)
            {
                // The entry's AcceptValues then applies these values to its underlying row.
                Entry.AuszahlungTnT = Entry.TntBerechnung;
                // TnStundenMonatlich is converted to decimal; a null value stays null.
                Entry.AuszahlungTnStunden = Entry.TnStundenMonatlich is not null ? (decimal)Entry.TnStundenMonatlich : null;
                Entry.AuszahlungFK = Entry.FahrkostenMonatlich;
                Entry.AuszahlungMAE = Entry.AuszahlungMAEKalk;
                Entry.AcceptValues();
                return;
            } else
            {
            
                foreach (var tn in ViewModel.Einträge)
                {
                    tn.AuszahlungTnT = tn.TntBerechnung;
                    tn.AuszahlungTnStunden = tn.TnStundenMonatlich is not null ? (decimal)tn.TnStundenMonatlich : null;
                    tn.AuszahlungFK = tn.FahrkostenMonatlich;
                    tn.AuszahlungMAE = tn.AuszahlungMAEKalk;
                    // The same settlement-level Mkp value is written to every participant.
                    tn.AuszahlungMKP = ViewModel.Mkp;
                    tn.AuszahlungGesamt = tn.AuszahlungGesamtKalk;
                    tn.AcceptValues();
                }
            }

            // If the save fails, each entry's entity is reset with RejectChanges, entering dbLock
            // once per entry.
            if(!SavePage())
            {
                foreach (var tn in ViewModel.Einträge)
                {
                    using var _ = dbLock.EnterScope();
                    db.RejectChanges(tn.OriginalItem);
                }
            }

            // Refreshes all grid controls so the changed payout columns show their new values.
            GridControlInstancesBehavior.UpdateAll();
        }

        private void CalcAuszahlungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if(ViewModel is null)
            {
                e.CanExecute = false;
            }
            else
            {
                // Requires exactly one selected entry on a writable settlement.
                e.CanExecute = !ViewModel.IsReadOnly && ViewModel.SelectedEinträge.Count == 1;
            }
        }

        #endregion

        #region IgnoreCommand
        /// <summary>
        /// Toggles whether the selected entry is excluded from the monthly settlement. The
        /// confirmation text depends on the current state, and the flag only flips when the user
        /// answers Yes to the dialog shown.
        /// </summary>
        private void IgnoreCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Only one of the two operands shows a dialog, because each first checks IsIgnored and
            // the && stops evaluation when it is false.
            if (
                (ViewModel.SelectedEintrag.IsIgnored && Msg.Show("Abrechnung", "Abrechnungsausnahme", "Diese Abrechnung wurde von der Monatsabrechnung ausgenommen. Wenn Sie fortfahren, wird diese Ausnahme zurückgenommen. Möchten Sie dies tun?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes) ||
                (!ViewModel.SelectedEintrag.IsIgnored && Msg.Show("Abrechnung", "Abrechnungsausnahme", "Soll die gewählte Tn-Abrechnung von der Monatsabrechnung ausgenommen werden? Nutzen Sie diese Funktion nur, wenn der Tn nicht mehr in der Abrechnung vorkommen darf. Dies ist nur der Fall, wenn nach der Anforderung der Monatsabrechnung, der Tn seitens der gE aus der Maßnahme entfernt wurde. Fortfahren?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes))
            {
                // The log is written before the flag flips, so IsIgnored still shows the old
                // state: true here means the exclusion is being lifted.
                if (ViewModel.SelectedEintrag.IsIgnored)
                {
                    Log.Info($"AGH-Abrechnung - Ausnahme aufgehoben (Tn: {ViewModel.SelectedEintrag.TnData.Name})");
                }
                else
                {
                    Log.Info($"AGH-Abrechnung - Ausnahme hinzugefügt (Tn: {ViewModel.SelectedEintrag.TnData.Name})");
                }

                ViewModel.SelectedEintrag.IsIgnored = !ViewModel.SelectedEintrag.IsIgnored;
            }
        }

        private void IgnoreCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Needs a selected entry, and neither that entry nor the settlement may be read-only.
            e.CanExecute = ViewModel is not null && (ViewModel.SelectedEintrag is not null && !ViewModel.SelectedEintrag.IsReadOnly) && !ViewModel.IsReadOnly;
        }
        #endregion

        #region EditTnCommand

        private void EditTnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The log entry includes month/year and the settlement ID.
            Log.Info($"AGH-Abrechnung {ViewModel.Monat}/{ViewModel.Jahr} Tn editieren gestartet (ID:{ViewModel.Id}");
            // One selection uses the single-entry dialog overload. Several selections are passed
            // together as an array.
            if (ViewModel.SelectedEinträge.Count == 1)
                ViewModel.StartEditEintragByDialog(ViewModel.SelectedEintrag);
            else
                ViewModel.StartEditEintragByDialog(ViewModel.SelectedEinträge.ToArray());
        }

        private void EditTnCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled while the settlement is writable and at least one selected entry is not
            // read-only.
            e.CanExecute = !ViewModel.IsReadOnly && ViewModel.SelectedEinträge.Any(x => !x.IsReadOnly);
        }

        #endregion

        #region AbrechnungsübersichtCommand

        private void OverviewCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens the settlement overview editing through the view model; the command is always
            // enabled.
            ViewModel.EditAghAbrechnung();
        }

        private void OverviewCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        #endregion

        #region SendCommand

        /// <summary>
        /// Sends new or corrected participant entries as EMAW monthly settlement messages. Entries
        /// are sorted by status flags into new, corrected and still-uncorrected groups. A pending
        /// rejection can replace a group with the participants listed in the rejected message.
        /// After a rights check, one wizard runs per non-empty group, sent entries are flagged, and
        /// the context is saved and refreshed.
        /// </summary>
        private void SendCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Sende Daten

            var Abrechnung = this.ViewModel.OriginalItem;

            // Classification by status flags. New means none of Abgebrochen, Abgeschlossen,
            // Beanstandet, Gesendet, AblehnungMsg or Ignoriert is set. For example
            // Beanstandet|AblehnungMsg counts as corrected, Beanstandet alone as uncorrected, and
            // any entry with Gesendet falls into no group.
            var AlleTns = ViewModel.Einträge.ToArray();
            var NeueTns = AlleTns.Where(y => !y.Status.HasFlag(AghAbrechnungTnStatus.Abgebrochen) && !y.Status.HasFlag(AghAbrechnungTnStatus.Abgeschlossen) && !y.Status.HasFlag(AghAbrechnungTnStatus.Beanstandet) && !y.Status.HasFlag(AghAbrechnungTnStatus.Gesendet) && !y.Status.HasFlag(AghAbrechnungTnStatus.AblehnungMsg) && !y.Status.HasFlag(AghAbrechnungTnStatus.Ignoriert)).ToArray();
            // Corrected entries carry AblehnungMsg and are neither cancelled, closed, sent nor
            // ignored.
            var KorrigierteTns = AlleTns.Where(y => !y.Status.HasFlag(AghAbrechnungTnStatus.Abgebrochen) && y.Status.HasFlag(AghAbrechnungTnStatus.AblehnungMsg) && !y.Status.HasFlag(AghAbrechnungTnStatus.Abgeschlossen) && !y.Status.HasFlag(AghAbrechnungTnStatus.Gesendet) && !y.Status.HasFlag(AghAbrechnungTnStatus.Ignoriert)).ToArray();
            // Uncorrected entries are contested (Beanstandet) without AblehnungMsg; they only
            // trigger the warning below and are not sent.
            var UnkorrigierteAblehnungen = AlleTns.Where(y => !y.Status.HasFlag(AghAbrechnungTnStatus.Abgebrochen) && !y.Status.HasFlag(AghAbrechnungTnStatus.AblehnungMsg) && y.Status.HasFlag(AghAbrechnungTnStatus.Beanstandet) && !y.Status.HasFlag(AghAbrechnungTnStatus.Abgeschlossen) && !y.Status.HasFlag(AghAbrechnungTnStatus.Gesendet) && !y.Status.HasFlag(AghAbrechnungTnStatus.Ignoriert)).ToArray();

            // Bei bestehender Ablehnung werden die zu sendenden Tn anhand der CoSachID aus der Ablehnung bestimmt
            if (ViewModel.HasAblehnung)
            {
                using OnlineDokumentenBibliothek OnlineDokuLibrary = new OnlineDokumentenBibliothek("EmawLib_LoadBezugAGHAbrechnung", MainModule.DbConnectionString, "[intern] emaw_(EMAW-Nachrichten)", InterneBibliotheksarten.EMAW_EMPFANGEN);

                // Reads the document of the last rejection event from the EMAW receive library as
                // a stream, and disposes it at the end of the if block.
                using var FileStream = OnlineDokuLibrary.GetFileByID(ViewModel.LastAblehnung.Ereignis.DokumentID).ToStream(); // Liest XDoc aus OL ein

                // Get Data
                var EmawFile = EmawData.CreateEmawData(FileStream); // Extrahiert Data aus Stream

                // The rejection wraps the rejected message. Its inner event decides whether the
                // new or the corrected group is rebuilt.
                var EmawEvent = EmawFile.EreignisObject as AGHBasisAblehnungMassnahmeTyp;
                var EmawMonatsAbr = EmawEvent?.ereignis as AGHNeuMonatsabrechnungTyp;

                if (EmawMonatsAbr is not null)
                {
                    // Guid.Parse throws on a cosachid that is not a valid GUID. Matching ignores
                    // status flags, so every entry whose CoSachID appears in the rejected message
                    // is sent again.
                    var tnCosachIds = EmawMonatsAbr.teilnehmer.Select(x => System.Guid.Parse(x.cosachid)).ToArray();
                    NeueTns = AlleTns.Where(x => x.OriginalItem.CoSachID is not null && tnCosachIds.Contains((System.Guid)x.OriginalItem.CoSachID)).ToArray();
                }
                else if (EmawEvent?.ereignis is AGHNeuKorrekturMonatsabrechnungTyp EmawMonatsAbrK)
                {
                    var tnCosachIds = EmawMonatsAbrK.teilnehmer.Select(x => System.Guid.Parse(x.cosachid)).ToArray();
                    KorrigierteTns = AlleTns.Where(x => x.OriginalItem.CoSachID is not null && tnCosachIds.Contains((System.Guid)x.OriginalItem.CoSachID)).ToArray();
                }
                else
                {
                    // Any other inner event type, or a missing one, stops sending with an
                    // exception.
                    throw new InvalidOperationException("Unsupported Case!");
                }
            }

            // Without a rejection, at least one new or corrected entry is required. With a
            // rejection, this check is skipped even if both groups are empty.
            if (!ViewModel.HasAblehnung && NeueTns.Length == 0 && KorrigierteTns.Length == 0)
            {
                Dialogs.Msg.Show(
                    "Senden nicht möglich",
                    "Abrechnung kann nicht gesendet werden",
                    "Diese Monatsabrechnung beinhaltet weder neue noch korrigierte Tn-Abrechnungen.<br />Tn-Abrechnungen können nur nach vorheriger Anforderung bzw. Korrekturen nur nach vorheriger Beanstandung gesendet werden.",
                    MsgButtons.Ok,
                    MsgIcons.Warning
                );

                return;
            }

            // Shown only when uncorrected complaints exist. Cancel aborts, OK continues and leaves
            // those entries unsent.
            if (UnkorrigierteAblehnungen.Any() && Msg.Show(
                "Senden nicht empfohlen",
                "Fehlende Korrekturen",
                "Diese Abrechnung beinhaltet noch beanstandete, aber bisher nicht korrigierte Werte. Bearbeiten Sie die betroffenen Tn durch Doppelklick auf deren Zeile, korrigieren Sie ggfs. die Werte und bestätigen Sie den Dialog.<br />Wenn Sie diese Meldung ignorieren, werden die nicht korrigierten Tn nicht gesendet,",
                MsgButtons.OkCancel,
                MsgIcons.Warning,
                MsgResult.Cancel) == MsgResult.Cancel)
            {
                return;
            }

            // Without a rights manager the method ends here without sending or saving.
            if (MainWindow.PageManager?.RightManager is not null)
            {
                // Sending needs the Emaw_NEW right of the mailbox page, checked with that page's
                // name and responsibility kind.
                if (((RightsGuard)MainWindow.PageManager.RightManager).AllowCommand(PostfachPageBase.GetPageName(null, null), "Emaw_NEW", PostfachPageBase.get_Zuständigkeitart(PostfachPageBase.GetPageName(null, null), false)))
                {
                    var MsgString = $"{(NeueTns.Length == 1 ? "eine neue Tn-Abrechnung" : $"{NeueTns.Length} neue Tn-Abrechnungen")}";
                    // The wizard opens only if there are new entries and the user confirms with
                    // OK.
                    if (NeueTns.Any() && Msg.Show("Abrechnung senden", "Neue AGH-Abrechnung", $"Diese Abrechnung beinhaltet {MsgString}. Im folgenden wird der Assistent zum Senden eine EMAW-Nachricht vom Typ AGH-Monatsabrechnung geöffnet und Sie können die Nachricht erstellen lassen.", MsgButtons.OkCancel, MsgIcons.Ok, MsgResult.Ok) == MsgResult.Ok)
                    {
                        var Erg = new EmawWizardWindow(Abrechnung, EmawSendTypes.AGHNeuMonatsabrechnung, NeueTns.Select(x => x.OriginalItem).ToArray()).ShowDialog();

                        if (Erg == true)
                        {
                            foreach (var tn in NeueTns)
                            {
                                // Sets Gesendet and clears Abgelehnt, keeping the other flags. For
                                // example Abgelehnt|AblehnungMsg becomes AblehnungMsg|Gesendet.
                                tn.Status = (tn.Status | AghAbrechnungTnStatus.Gesendet) & ~AghAbrechnungTnStatus.Abgelehnt;
                                tn.AcceptValues();
                            }

                            Dialogs.Msg.Show(Strings.EmawSchnittstelle, Strings.NachrichtErfolgreichErstellt, Strings.NachrichtErfolgreichErstelltDetails, MsgButtons.Ok, MsgIcons.Info);
                        }
                    }

                    MsgString = $"{(KorrigierteTns.Length == 1 ? "eine korrigierte Tn-Abrechnung" : $"{KorrigierteTns.Length} korrigierte Tn-Abrechnungen")}";
                    if (KorrigierteTns.Any() && Msg.Show("Abrechnung senden", "Korrigierte AGH-Abrechnung", $"Diese Abrechnung beinhaltet {MsgString}. Im folgenden wird der Assistent zum Senden eine EMAW-Nachricht vom Typ AGH-Monatsabrechnung geöffnet und Sie können die Nachricht erstellen lassen.", MsgButtons.OkCancel, MsgIcons.Ok, MsgResult.Ok) == MsgResult.Ok)
                    {
                        // Same flow for corrected entries, with the correction message type.
                        var Erg = new EmawWizardWindow(Abrechnung, EmawSendTypes.AGHNeuKorrekturMonatsabrechnung, KorrigierteTns.Select(x => x.OriginalItem).ToArray()).ShowDialog();

                        if (Erg == true)
                        {
                            foreach (var tn in KorrigierteTns)
                            {
                                tn.Status = (tn.Status | AghAbrechnungTnStatus.Gesendet) & ~AghAbrechnungTnStatus.Abgelehnt;
                                tn.AcceptValues();
                            }

                            Dialogs.Msg.Show(Strings.EmawSchnittstelle, Strings.NachrichtErfolgreichErstellt, Strings.NachrichtErfolgreichErstelltDetails, MsgButtons.Ok, MsgIcons.Info);
                        }
                    }

                    // Saves under dbLock and refreshes after both wizard steps, even if neither
                    // ran or both were cancelled. This call goes to db.SaveChanges directly, not
                    // through SaveData.
                    using (var _ = dbLock.EnterScope()) db.SaveChanges();
                    RefreshData();
                }
                else
                {
                    MainWindow.PageManager.RightManager.ShowNoAccess();
                }
            }
        }

        private void SendCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Sending is only offered for settlements created through EMAW.
            e.CanExecute = this.ViewModel is not null && this.ViewModel.IsEmawAbrechnung;
        }

        #endregion

        #region DelCommand

        /// <summary>
        /// Deletes the whole settlement passed as command parameter by setting its TechDaten
        /// deletion fields. EMAW settlements are refused with a message. After a successful save
        /// the page closes without a further save prompt.
        /// </summary>
        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var Abrechnung = (AghAbrechnungViewModel)e.Parameter;

            if (Abrechnung.IsEmawAbrechnung)
            {
                _ = Dialogs.Msg.Show("Abrechnung löschen", "EMAW-Abrechnung", "Diese Abrechnung wurde im Rahmen der elektronischen Maßnahmeabwicklung der BA aufgrund einer entsprechenden Anforderung automatisch erstellt. Aus diesem Grund kann sie nicht gelöscht werden.", MsgButtons.Ok, MsgIcons.Ok, MsgResult.Ok);
                return;
            }

            // Only an explicit No stops the deletion.
            if (Dialogs.Msg.Show("Abrechnung löschen", "Abrechnung löschen", "Möchten Sie diese Abrechnung inklusive aller zugehöriger Daten tatsächlich löschen? Das Löschen kann nicht rückgängig gemacht werden.", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.No)
            {
                return;
            }

            var ted = Abrechnung.TechDaten;
            ted.Geloescht = true;
            ted.GeloeschtDatum = DateTime.Now;
            ted.GeloeschtUser = MainModule.ActUser.Acronym;

            if (SavePage())
            {
                Log.Info($"AGH-Maßnahmeabrechnung mit der ID {Abrechnung.Id} gelöscht.");
                this.ClosePage(false);
            }
        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // While loading, or without a parameter, the cast below would have nothing to work on,
            // so deletion is disabled.
            if (this.IsLoading || e.Parameter is null)
            {
                e.CanExecute = false;
                return;
            }

            var abr = (AghAbrechnungViewModel)e.Parameter;
            // Deletion needs a writable settlement.
            e.CanExecute = abr is not null && !abr.IsReadOnly;
        }

        #endregion

        #region OkCommand

        private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void UpdateStatus()
        {
            ViewModel.UpdateStatus();
            SaveData(false);
        }

        private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        #endregion

        #region CancelCommand

        private void CancelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void CancelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        #endregion

        #region PrintCommand

        private void PrintCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void PrintCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        #endregion

        /// <summary>
        /// Builds the action menu; the order of calls is the order of the entries.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.Zurück);
            AddMenuItem(OverviewCommand, "Abrechnungsübersicht", Icons.Edit);
            AddMenuItem(SortTnCommand, "Tn sortieren", Icons.list_alt);
            AddMenuItem(AddTnCommand, "Tn zur Abrechnung hinzufügen", Icons.Add);
            AddMenuItem(EditTnCommand, "Tn-Abrechnung bearbeiten", Icons.Edit);
            AddMenuItem(DelTnCommand, "Tn aus der Abrechnung entfernen", Icons.Delete);
            AddMenuItem(UpdateTnCommand, "AGH-Neuberechnung", Icons.RefreshIcon);
            AddMenuItem(CalcAuszahlungCommand, "Auszahlung ermitteln", Icons.CalcIcon);
            AddMenuItem(ChangeStatusCommand, "Abrechnung abschließen", Icons.LockIcon);
            AddMenuItem(IgnoreCommand, "Tn-Ausnahme umschalten", Icons.Block);
            AddMenuItem(SendCommand, "Abrechnung/Korrektur senden", Icons.Email);
            // The parameter "Invoice" is the value ProcessCommandExecuted checks before it starts
            // invoice processing.
            AddMenuItem(ProcessCommand, "Invoice", "Übergabe an Rechnungsschreibung", "invoice-small");
            AddMenuItem(SepaCommand, "Zahlungsverkehr-Assistent", Icons.Dollar);

            // Support users get two extra entries on the shared SupportCommand. Their parameters
            // select a branch in SupportCommandExecuted.
            if (IdentityManager.User.IsSeltaniaSupport)
            {
                AddMenuItem(SupportCommand, "RESETPAYMENT", "Auszahlungsstatus zurücksetzen", Icons.Email);
                AddMenuItem(SupportCommand, "CORRECTTN", "Multiple Teilnehmer korrigieren", Icons.Email);
            }
        }

        /// <summary>
        /// Runs a support action chosen by the command parameter. RESETPAYMENT undoes payout
        /// instructions; CORRECTTN soft-deletes duplicate entries. Any other parameter does
        /// nothing, and a null parameter throws at ToString.
        /// </summary>
        private void SupportCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            switch (e.Parameter.ToString())
            {
                case "RESETPAYMENT":
                    {
                        if(Msg.Show("AGH-Abrechnung", "Auszahlungsdaten zurücksetzen", "Im Folgenden wird der Auszahlungsstatus der Tn mit dem Status 'Auszahlung an Tn angewiesen' entfernt und die Auszahlungsdaten zurückgesetzt.<br/><br/>Dieser Vorgang darf nur ausgeführt werden, wenn die Auszahlungsdatei bei der Bank noch nicht verarbeitet wurde.<br/><br/>Wollen Sie fortfahren?", MsgButtons.YesNo, MsgIcons.Ok) != MsgResult.Yes)
                        {
                            return;
                        }
                                          
                        // Only entries with the Bezahlung flag are reset: both payout flags are
                        // cleared and the exported amount and date are nulled.
                        var AlleTns = ViewModel.Einträge.Where(x => x.Status.HasFlag(AghAbrechnungTnStatus.Bezahlung)).ToArray();
                    
                        foreach(var tn in AlleTns)
                        {
                            tn.IsAuszahlungAuftrag = false;
                            tn.IsAuszahlungErledigt = false;

                            tn.OriginalItem.ZahlungExportBetrag = null;
                            tn.OriginalItem.ZahlungExportDatum = null;

                            tn.AcceptValues();
                        }
                        
                        // Nothing is saved or reported when no entry had the Bezahlung flag.
                        if(AlleTns.Any() && SaveData(false))
                        {
                            Msg.Show("AGH-Abrechnung", "Korrektur abgeschlossen", "Die betroffenen Tn wurden zurücksetzt", MsgButtons.Ok, MsgIcons.Info, MsgResult.Ok);
                        }
                    }
                    break;
                case "CORRECTTN":
                    {
                        // Duplikate finden
                    
                        var AllTns = ViewModel.Einträge.ToArray();
                    
                        // Duplicates share CoSachID and Teilnahmeverlauf. The count runs over the
                        // live collection, which shrinks as entries are removed, so the last copy
                        // of each group survives. With three copies, the first is removed (count
                        // 3), the second too (count 2), and the third stays (count 1).
                        for(int i = 0; i < AllTns.Length; i++)
                        {
                            var Tn = AllTns[i];
                        
                            // Nullable Guid equality treats two null CoSachIDs as equal, so
                            // entries without a CoSachID but with the same Teilnahmeverlauf also
                            // count as duplicates.
                            var Count = ViewModel.Einträge.Count(x => x.OriginalItem.CoSachID == Tn.OriginalItem.CoSachID && x.OriginalItem.TeilnahmeverlaufID == Tn.OriginalItem.TeilnahmeverlaufID);
                            if (Count > 1)
                            {
                                var td = Tn.TechDaten;
                                td.Geloescht = true;
                                td.GeloeschtUser = MainModule.ActUser.Acronym;
                                td.GeloeschtDatum = DateTime.Now;
                                // The entry leaves the grid immediately; its soft-deletion flags
                                // are persisted by the SaveData call below.
                                ViewModel.Einträge.Remove(Tn);
                            }
                        }

                        if (SaveData(false))
                        {
                            Msg.Show("Korrektur", "Korrektur abgeschlossen", "Die multiplen TN wurden aus der Monatsabrechnung entfernt.", MsgButtons.Ok, MsgIcons.Info, MsgResult.Ok);
                        }
                    }
                    break;
            }
                
        }

        private void SupportCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Opens the SEPA wizard for the settlement. If it ends with true, every entry entity is
        /// reloaded from the database under dbLock, with any reload exception swallowed. Then
        /// RestoreOriginalValues is called on each entry view model.
        /// </summary>
        private void SepaCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var Wiz = new SepaWizardWindow(ViewModel);
            var Erg = Wiz.ShowDialog();

            if(Erg is true)
            {
                try
                {
                    using var _ = dbLock.EnterScope();
                    ViewModel.Einträge.Select(x => x.OriginalItem).ToArray().ForEach(x => db.Entry(x).Reload());
                } catch { }

                foreach (var entry in this.ViewModel.Einträge)
                {
                    entry.RestoreOriginalValues();
                }    
            }            
        }

        private void SepaCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel is not null;
        }

        /// <summary>
        /// Only the "Invoice" parameter, confirmed with Yes to the preview warning, starts invoice
        /// processing for the settlement and all its entries.
        /// </summary>
        private void ProcessCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter?.ToString() is "Invoice" && Msg.Show("AGH-Abrechnung", "Abrechnung verarbeiten", "Diese Funktion dient der Erstellung von Belegen, d.h. eine (Sammel-)Rechnung an den Bedarfsträger und Gutschriften an die Tn.<br/><br/>Aus den generierten Belegen können nach der Weiterverarbeitung in der Rechnungsschreibung Buchungssätze erstellt und für die Buchhaltung exportiert werden.<br/><br/><b>Diese Funktion befindet sich zurzeit in der VORSCHAUPHASE. Die Nutzung geschieht auf eigene Gefahr.</b><br/>Prüfen Sie die gebuchten Belege in der Buchführung sorgfältig.<br/><br/>Fortfahren? ", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                ViewModel.StartProcessInvoiceDialog(ViewModel.OriginalItem, ViewModel.Einträge.ToArray());
            }
        }

        private void ProcessCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Requires a loaded settlement.
            e.CanExecute = ViewModel?.OriginalItem is not null;
        }

        /// <summary>
        /// Runs before background loading. The page only works for orders of type "AGH"; for other
        /// types it shows a message, closes and returns false. Otherwise the db context is renewed
        /// before the view model starts loading with it.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object? Argument)
        {
            ViewModel.SetBusy("Auftragsdaten werden vom Server abgerufen...");

            if (AuftragContainer.AktivAuftragTypKürzel != "AGH")
            {
                Msg.Show("AGH-Monatsabrechnung", "Abrechnung nicht möglich", "Die AGH-Monatsabrechnung wird bei dem aktuellen Auftragstyp nicht unterstützt. Falls Sie die AGH-Monatsabrechnung dennoch nutzen wollen, bedarf es einer Änderung des Auftragstyps in \"AGH\".", MsgButtons.Ok, MsgIcons.Ok, MsgResult.Ok);
                ClosePage(false);
                return false;
            }

            RenewContext();
            ViewModel.BeginLoadDataAsync(db);
            return true;
        }

        /// <summary>
        /// Returns no data; the page's data is loaded by BeginLoadDataAsync in LoadDataAsyncBegin.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object? Argument, ref bool Close)
        {           
            return null!;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {

        }

        /// <summary>
        /// Ends loading. On an exception the user picks a result in the error dialog. Afterwards,
        /// entries without monthly participant hours trigger a recalculation.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object? Argument, object LoadedData, Exception? Exception, bool Canceled)
        {
            if (Exception is not null)
            {
                // Retry returns false to repeat loading. Cancel clears the busy state. Ignore
                // clears it too and continues with whatever was loaded.
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Cancel, Exception))
                {
                    case MsgResult.Ignore:
                    case MsgResult.Cancel:
                        ViewModel.ClearBusy();
                        break;
                    case MsgResult.Retry:
                        return false;
                }
            }

            // Beim Laden der Page: Tn immer neu berechnen, wenn noch keine Daten zugewiesen sind
            if (ViewModel.Einträge?.Any(x => x.TnStundenMonatlich is null) == true)
            {
                ViewModel.UpdateTn(db, true);
            }

            return true;
        }

        /// <summary>
        /// Saves the db context and repeats on failure. With Cancel true nothing is written and
        /// only the busy state is set and cleared. On error, Ignore returns true as if saved,
        /// Cancel returns false, and any other result starts the loop again.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                ViewModel.SetBusy(Strings.BusySaveData);

                try
                {
                    if (!Cancel)
                    {
                        // Entries in Added, Modified and Unchanged state all get GeaendertDatum
                        // and GeaendertUser. Any state other than Added is logged as a change.
                        foreach (var je in db.GetObjectStateEntries(EntityState.Added, EntityState.Modified, EntityState.Unchanged))
                        {
                            switch (je.Entity)
                            {
                                // Only settlement and settlement participant entities are stamped;
                                // other tracked types pass through unchanged.
                                case AghAbrechnungen:
                                    var cJob = (AghAbrechnungen)je.Entity;
                                    cJob.TechDaten.GeaendertDatum = DateTime.Now;
                                    cJob.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                                    Log.Info("AGH-Abrechnung mit der ID " + cJob.ID + " " + ((je.State == EntityState.Added) ? "hinzugefügt." : "geändert."));
                                    break;
                                case AghAbrechnungenTn:
                                    var cTa = (AghAbrechnungenTn)je.Entity;
                                    cTa.TechDaten.GeaendertDatum = DateTime.Now;
                                    cTa.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                                    Log.Info("TN-Eintrag mit der ID " + cTa.ID + " zur AGH-Abrechnung " + ((je.State == EntityState.Added) ? "hinzugefügt." : "geändert."));
                                    break;
                            }
                        }
                        
                        db.SaveChanges();                        
                    }

                    ViewModel.ClearBusy();

                    break;

                }
                catch (Exception ex)
                {
                    // Busy state is cleared before the error dialog so the user can answer it.
                    ViewModel.ClearBusy();

                    switch (Dialogs.Msg.Show(Strings.SaveErrorMessageDialogTilte,
                                                                Strings.SaveErrorMessageTitle,
                                                                Strings.SaveErrorMessageIgnoreCancelRetry,
                                                                MsgButtons.AbortIgnoreRetry,
                                                                MsgIcons.Error,
                                                                MsgResult.Cancel,
                                                                ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                        case MsgResult.Retry:
                        default:
                            break;
                    }
                }
            }
            
            // Reached only after the loop's break, that is after a successful save or a call with
            // Cancel set.
            return true;
        }
    }
}
