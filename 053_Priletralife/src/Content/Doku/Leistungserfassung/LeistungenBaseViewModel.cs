/*
 * Abstract base view model for a list of services (Leistungen) with optional groups, shown as a
 * tree grid. Toolbar actions arrive as string parameters on ActionCommand and are routed to add,
 * duplicate, edit, delete, copy-to-participant and invoice flows. Editing runs through
 * EditByDialog, which takes a lock, loops over a dialog until the edit is valid, confirmed and
 * saved, and then saves with UpdateItemAsync. For flexible monthly contingents it first calls
 * HandleContingents, which adds per-month contingent rows to the same data context. Items, Groups,
 * SelectedItem, LoadParameters and the Period, group and provider filters are shared by all flows.
 * Subclasses supply the view-model factories and LoadDataAsync, and can use the loader helpers
 * near the end.
 */
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Xpf;
using DevExpress.Xpf.Bars;
using DevExpress.XtraScheduler;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.GridControl;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Ql.Logging;
using Raldero.Types.Enums;
using Priletra.life.Content.Auftrag.Asa;
using Priletra.life.Content.ComponentHelper.Kostensätze;
using Priletra.life.Content.Ct.ViewModels;
using Priletra.life.Content.Faktura;
using Priletra.life.Content.GpMgmt.Main;
using Priletra.life.Content.GpMgmt.Shared.ViewModels;
using Priletra.life.Content.Stammdaten.ViewModels.Items;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.DatenEingabeForm;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.Data;
using Priletra.life.Managers.Permissions;
using Priletra.life.Resources;
using Priletra.life.UI;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using ValidationResult = System.Windows.Controls.ValidationResult;


namespace Priletra.life.Content.Doku.Leistungserfassung
{
    public abstract partial class LeistungenBaseViewModel<TViewModel, TEditViewModel, TGroupViewModel>
        : ListDataItemsViewModel<TViewModel>, ILeistungenViewModel<TViewModel, TEditViewModel>
        where TViewModel : LeistungBaseViewModel
        where TEditViewModel : LeistungEditBaseViewModel<TViewModel, TGroupViewModel>
        where TGroupViewModel : TViewModel, ILeistungsgruppe
    {
        /// <summary>
        /// The owning page. It supplies LoadParameters at construction, the PageMode for invoice
        /// permissions and the dialog services. It must be set before the invoice flow runs, and
        /// before EditByDialog runs without a SpecificDialogService.
        /// </summary>
        internal LeistungenPageViewModel Parent;

        /// <summary>
        /// Set only by the dialog-service constructor. When present, EditByDialog shows its edit
        /// dialog here instead of asking Parent for the "EditDialog" service.
        /// </summary>
        internal IDialogService? SpecificDialogService;

        /// <summary>
        /// Button of the edit dialog. EditByDialog reads the clicked button's Id as a
        /// MessageResult, so this one must keep Id OK.
        /// </summary>
        private readonly UICommand OkDialogCommand;

        /// <summary>
        /// Cancel button of the edit dialog. Its Id Cancel makes EditByDialog restore the item's
        /// original values.
        /// </summary>
        private readonly UICommand CancelDialogCommand;

        public abstract string PageTitle { get; }

        public abstract void AfterChangeItemsProcess(PersonenBase[] persons = null);

        public abstract TViewModel CreateNewLeistungViewModel(Teilnahmeverlauf Tn, Leistungsart Type, LeistungParameters Parameter, Leistungen TemplateItem = null);

        public abstract TViewModel GetLeistungViewModel(Leistungen OriginalItem, LeistungParameters Parameter);

        public abstract TEditViewModel CreateNewEditViewModel(TViewModel item, object parameter);

        /// <summary>
        /// Buttons of the invoice parameter dialog. StartProcessInvoiceDialog compares the returned
        /// command by reference with this instance, so the same objects must be passed to the
        /// dialog and compared. The underscore in the caption marks the WPF access key.
        /// </summary>
        internal UICommand EditOkDialogCommand = new()
        {
            Id = MessageResult.OK,
            Caption = "Spei_chern & schließen",
            IsCancel = false,
            IsDefault = true,
        };

        internal UICommand EditCancelDialogCommand = new()
        {
            Id = MessageResult.Cancel,
            Caption = "Abbre_chen",
            IsCancel = true,
            IsDefault = false,
        };

        /// <summary>
        /// Both public constructors chain here, so the commands and the edit-dialog buttons exist
        /// whichever way the view model is created.
        /// </summary>
        protected LeistungenBaseViewModel()
        {
            ActionCommand = new(ActionCommandExecuted, ActionCommandCanExecute);
            CustomSummaryCommand = new DelegateCommand<NodeSummaryArgs>(CustomSummaryCommandExecuted);

            OkDialogCommand = new()
            {
                Id = MessageResult.OK,
                Caption = Strings.ButtonTextSaveAndClose,
                IsCancel = false,
                IsDefault = true,
            };

            CancelDialogCommand = new()
            {
                Id = MessageResult.Cancel,
                Caption = Strings.ButtonTextCancelAndDiscard,
                IsCancel = true,
                IsDefault = false,
            };
        }

        /// <summary>
        /// A null parent leaves both Parent and LoadParameters null.
        /// </summary>
        public LeistungenBaseViewModel(LeistungenPageViewModel parent) : this()
        {
            Parent = parent;
            LoadParameters = parent?.LoadParameters;
        }

        /// <summary>
        /// In this variant Parent and LoadParameters stay unset. Only flows that avoid Parent, such
        /// as editing through the given dialog service, can be used.
        /// </summary>
        public LeistungenBaseViewModel(IDialogService dialogService) : this()
        {
            SpecificDialogService = dialogService;
        }

        public RelayCommand<string> ActionCommand { get; private set; }

        /// <summary>
        /// Add actions are always enabled. Invoice needs at least one item. Selection actions need
        /// a SelectedItem whose CanEdit is true. DEL checks only SelectedItem even though it
        /// deletes every entry of SelectedItems. Any other parameter disables the command.
        /// </summary>
        internal virtual bool ActionCommandCanExecute(string Parameter)
        {
            return Parameter switch
            {
                "ADD" => true,
                "ADD-ROOT" => true,
                "ADDGROUP" => true,
                "ADDGROUP-ROOT" => true,
                "Invoice" => Items.Any(),
                "DEL" => SelectedItem is { CanEdit: true },
                "COPYTOTN" => SelectedItem is { CanEdit: true },
                "DUPLICATE" => SelectedItem is { CanEdit: true },
                "EDIT" => SelectedItem is { CanEdit: true },
                _ => false
            };
        }

        /// <summary>
        /// Dispatches the same parameter strings that ActionCommandCanExecute accepts. A string not
        /// listed here throws ArgumentException, so a new action must be added to both switches.
        /// </summary>
        internal virtual void ActionCommandExecuted(string Parameter)
        {
            switch (Parameter)
            {
                case "ADD":
                    // The kind of a new entry depends on the concrete subclass: the LBR person
                    // list creates PersonenLeistungMitNachweis, and every other list, including
                    // the GS person list, creates Leistung.
                    StartAdd(SelectedItem, this switch
                    {
                        LbrLeistungenPersonViewModel => Leistungsart.PersonenLeistungMitNachweis,
                        GsLeistungenPersonViewModel => Leistungsart.Leistung,
                        _ => Leistungsart.Leistung
                    });
                    break;

                // The -ROOT variants pass no selected item, so the new entry gets no GruppeId and
                // lands at root level.
                case "ADD-ROOT":
                    StartAdd(null, this switch
                    {
                        LbrLeistungenPersonViewModel => Leistungsart.PersonenLeistungMitNachweis,
                        GsLeistungenPersonViewModel => Leistungsart.Leistung,
                        _ => Leistungsart.Leistung
                    });
                    break;

                case "ADDGROUP":
                    StartAdd(SelectedItem, Leistungsart.Lststammgruppe);
                    break;

                case "ADDGROUP-ROOT":
                    StartAdd(null, Leistungsart.Lststammgruppe);
                    break;

                // Duplicating goes through the template overload, which ignores the selected
                // item's position and uses it only as template.
                case "DUPLICATE":
                    StartAdd(SelectedItem);
                    break;

                case "EDIT":
                    StartEdit(SelectedItem);
                    break;

                case "DEL":
                    // The selection is copied to an array, so later selection changes do not
                    // affect the deletion.
                    StartDelete(SelectedItems.ToArray());
                    break;

                case "COPYTOTN":
                    StartCopySelectedItemsToTn();
                    break;

                case "Invoice":
                    StartProcessInvoices();
                    break;

                default:
                    throw new ArgumentException("LeistungenBaseViewModel::ActionCommandExecuted - Parameter is not supported!");
            }
        }


        /// <summary>
        /// Builds the contingent rows for a flexible monthly contingent group being saved. It
        /// queues new Leistungen rows in db and redirects existing rows to them, but saves nothing
        /// itself. EditByDialog then calls UpdateItemAsync with the same context, so everything is
        /// written in one SaveChangesAsync. The result is true when any row was created or
        /// relinked, which makes EditByDialog reload the whole list.
        /// </summary>
        private bool HandleContingents(QlDataContext db, AsaFlexLeistungGroupEditViewModel editItem)
        {
            //Prüfen, ob eine neue Teilnahmehistorie für die Kontingente angelegt wirden muss

            AsaFlexTnKontingentGroupViewModel rootItem = editItem.Leistung;

            // Accumulates whether existing contingent rows were relinked. At the end it is
            // combined with whether any new row was queued.
            bool UebungAngelegt = false;
            // In edit mode, collects the parts of the original period that the new period no
            // longer covers.
            List<ZeitraumType> contRangesToDelete = new List<ZeitraumType>();
            if (editItem.IsEdit)
            {
                //Prüfen, ob sich der Zeitraum ändert und Kontingente gelöscht werden müssen
                ZeitraumType currentRange = rootItem.Zeitraum;
                ZeitraumType initialRange = rootItem.OriginalItem.Zeitraum;
                if (currentRange != initialRange)
                {
                    // A new period that shares no day with the original one drops the whole
                    // original range.
                    if (!currentRange.Intersect(initialRange))
                    {
                        contRangesToDelete.Add(initialRange);
                    }
                    else
                    {
                        // Starts are compared month-aligned. Example: original from 10 Jan and new
                        // from 20 Mar give 1 Jan and 1 Mar, so 1 Jan to the end of February is
                        // collected.
                        var curVon = DateTimeHelper.FirstDayInMonth(currentRange.Von.Value);
                        var origVon = DateTimeHelper.FirstDayInMonth(initialRange.Von.Value);
                        if (curVon > origVon)
                        {
                            contRangesToDelete.Add(new ZeitraumType(origVon, curVon.AddDays(-1)));
                        }

                        var curBis = DateTimeHelper.FirstDayInMonth(currentRange.Bis.Value);
                        var origBis = DateTimeHelper.FirstDayInMonth(initialRange.Bis.Value);

                        if (curBis < origBis)
                        {
                            contRangesToDelete.Add(new ZeitraumType(origVon, curVon.AddDays(-1)));
                        }
                    }
                }
            }

            //Teilnehmerkontingente anlegen
            //Kontingentzeitraum ggf in Monatsstücke aufteilen

            ZeitraumType KontZeitraum = rootItem.Zeitraum;
            // Number of monthly rows the loop below creates. The list capacity leaves room for one
            // additional row.
            int monate = KontZeitraum.GetTotalMonths();
            Managers.LeistungenManager lm = Managers.LeistungenManager.Instance;
            List<Leistungen> dbDatesToCreate = new List<Leistungen>(monate + 1);

            bool IsSbb = rootItem.IsSbb;
            bool IsUb = rootItem.IsUb;

            Raldero.Types.Enums.AufwandEinheiten KontingentEinheit = rootItem.DauerEinheit;
            double? KontingentDauer = rootItem.DauerWert;

            // Requires a selected participant; Value throws when SelectedTnId is null.
            int TnId = rootItem.SelectedTnId.Value;
            // Runs the async lookup synchronously. Ub takes precedence over Sbb, and Suf is the
            // fallback; every creation call below keeps the same precedence.
            var existingKontingente = AsyncHelper.RunSync(() =>
            {
                if (IsUb)
                {
                    return lm.GetTnUbKontingenteAsync(TnId);
                }
                if (IsSbb)
                {
                    return lm.GetTnSbbKontingenteAsync(TnId);
                }
                return lm.GetTnSufKontingenteAsync(TnId);
            });
            // Only contingents of this group's CoSachId are candidates for orphan handling.
            // Entries matched by a monthly range in the loop are removed from this list again.
            var existingConts = existingKontingente
                .Where(x => x.CoSachId == rootItem.CoSachId)
                .ToList();

            // For a root whose original row has a non-zero ID, one more contingent is created
            // spanning the whole period and carrying the group's name, unit, duration and remarks.
            // The root row itself is then reset and marked cancelled and duplicate.
            if (rootItem.OriginalItem.ID != 0)
            {
                //Erstkontingent! Wir brauchen noch eins
                AsaFlexTnKontingentViewModel cont;
                if (IsUb)
                {
                    cont = AsyncHelper.RunSync(() => lm.CreateEmawTnUbKontingentAsync(TnId));
                }
                else if (IsSbb)
                {
                    cont = AsyncHelper.RunSync(() => lm.CreateEmawTnSbbKontingentAsync(TnId));
                }
                else
                {
                    cont = AsyncHelper.RunSync(() => lm.CreateEmawTnSufKontingentAsync(TnId));
                }
                cont.CoSachId = rootItem.OriginalItem.CoSachId;
                cont.Zeitraum = KontZeitraum;
                cont.Bezeichnung = rootItem.Bezeichnung;
                cont.DauerEinheit = KontingentEinheit;
                cont.DauerWert = KontingentDauer;
                // Ub contingents keep LbrAnzahlAbs unset; all other types receive the month count
                // of the period.
                if (!IsUb)
                {
                    //Für alle anderen Typen wird die Anzahl der Monate des Zeitraums verwendet
                    cont.LbrAnzahlAbs = KontZeitraum.GetTotalMonths();
                }
                cont.State = ContingentState.Active;
                cont.Bemerkungen = rootItem.Bemerkungen;
                // With a SendLater save action, the new contingent is flagged so its changes are
                // sent later.
                if (editItem.Leistung.InitialSaveAction == InitialSaveAction.SendLater)
                    cont.HasPendingKontingentChanges = true;

                // The row queued for insertion is cont.OriginalItem, taken after AcceptValues.
                cont.AcceptValues();
                dbDatesToCreate.Add(cont.OriginalItem);

                //Leistung Originalzustand überschreiben (Datenbankzustand)
                rootItem.RestoreOriginalValues();
                rootItem.State = ContingentState.Storniert | ContingentState.Dublette;
                rootItem.OriginalLeistungId = rootItem.Id;
            }

            // The range is split into one quota per month. Month 0 starts on the real start day;
            // later months start on the first day of the month. For example, a start on 15 Mar
            // gives 15 Mar–31 Mar, then 1 Apr–30 Apr, and so on. Each end is the last day of its
            // month unless the overall end lies before that day. If monate is 0, no
            // monthly rows are created.
            for (int monat = 0; monat < monate; monat++)
            {
                // For later months, AddMonths works from the first of the start month. Month 2 of
                // a start on 15 Mar is therefore 1 May, not 15 May.
                DateTime from = (monat == 0) ? KontZeitraum.Von.Value : DateTimeHelper.FirstDayInMonth(KontZeitraum.Von.Value);
                var von = from.AddMonths(monat);
                var bis = DateTimeHelper.FirstDayInMonth(von).AddMonths(1).AddDays(-1);
                // Clips the last month. Example: a period from 15 Mar to 10 May gives 15–31 Mar,
                // 1–30 Apr and 1–10 May.
                if (KontZeitraum.Bis.Value < bis) { bis = KontZeitraum.Bis.Value; }

                ZeitraumType KontingentZeitraum = new ZeitraumType(von, bis);

                AsaFlexTnKontingentViewModel newcont;
                if (IsUb)
                {
                    newcont = AsyncHelper.RunSync(() => lm.CreateTnUbKontingentAsync(TnId));
                }
                else if (IsSbb)
                {
                    newcont = AsyncHelper.RunSync(() => lm.CreateTnSbbKontingentAsync(TnId));
                }
                else
                {
                    newcont = AsyncHelper.RunSync(() => lm.CreateTnSufKontingentAsync(TnId));
                }

                newcont.CoSachId = rootItem.CoSachId;
                newcont.Zeitraum = KontingentZeitraum;
                newcont.EreignisIdInitial = null;
                newcont.DauerEinheit = KontingentEinheit;
                newcont.Bezeichnung = AsaHelper.GenerateTnContingentName(KontingentZeitraum);
                // Ub spreads the total over the months: 30 over 3 months gives 10 per row. The
                // other types repeat the full value in every month. monate is at least 1 inside
                // the loop, and a null value stays null.
                newcont.DauerWert = IsUb ? KontingentDauer / monate : KontingentDauer;
                newcont.State = ContingentState.Active;
                if (editItem.Leistung.InitialSaveAction == InitialSaveAction.SendLater)
                    newcont.HasPendingKontingentChanges = true;

                newcont.AcceptValues();
                dbDatesToCreate.Add(newcont.OriginalItem);

                // Looks in all of the participant's contingents, not only this CoSachId, for
                // LeistungsrunConfig rows with exactly this monthly range. Matches are taken out
                // of existingConts so they are not also treated as orphans.
                var notinc = existingKontingente.Where(x => x.Zeitraum == KontingentZeitraum && x.Art == Leistungsart.LeistungsrunConfig).ToArray();
                if (notinc.Any())
                {
                    UebungAngelegt = true;
                    foreach (var b in notinc)
                    {
                        existingConts.Remove(b);
                    }

                    //Bestehende Kontingente desselben Zeitraums holen und auf das neue Kontingent verweisen lassen

                    var ids = notinc.Select(x => x.Id).ToArray();

                    // These entities are tracked by db, so the changes are saved with the caller's
                    // SaveChangesAsync. Rows whose status is in NotAcceptableStatus keep their
                    // status but are still redirected to the new contingent and stamped.
                    foreach (Leistungen lstg in db.Leistungen.Where(x => ids.Contains(x.ID)))
                    {
                        //Nicht annehmbare Status nehmen wir ausdrücklich vom Stornieren aus!
                        if (lstg.Status == null || !AsaHelper.NotAcceptableStatus.Contains(lstg.Status.Value))
                        {
                            lstg.Status = ContingentState.Storniert | ContingentState.Dublette;
                        }
                        lstg.OriginalLeistung = newcont.OriginalItem;
                        lstg.TechDaten.GeaendertDatum = DateTime.Now;
                        lstg.TechDaten.GeaendertUser = "SYS";
                    }
                }
            }

            //Verwaiste Kontingente durch technische Kontingente ersetzen
            if (existingConts.Any())
            {
                // Orphans are same-CoSachId contingents still left, without an OriginalLeistungId
                // and not of Art Trainingsrun. Each one gets a zero-duration technical contingent
                // for its own period as the new link target.
                var orphans = existingConts.Where(x => !x.OriginalLeistungId.HasValue && x.Art != Leistungsart.Trainingsrun).ToArray();
                foreach (var cont in orphans)
                {
                    ZeitraumType contZeitraum = new ZeitraumType(cont.Zeitraum);

                    AsaFlexTnKontingentViewModel techCont;
                    if (IsUb)
                    {
                        techCont = AsyncHelper.RunSync(() => lm.CreateTnUbKontingentAsync(TnId));
                    }
                    else if (IsSbb)
                    {
                        techCont = AsyncHelper.RunSync(() => lm.CreateTnSbbKontingentAsync(TnId));
                    }
                    else
                    {
                        techCont = AsyncHelper.RunSync(() => lm.CreateTnSufKontingentAsync(TnId));
                    }

                    techCont.CoSachId = rootItem.CoSachId;
                    techCont.Zeitraum = contZeitraum;
                    techCont.EreignisIdInitial = null;
                    techCont.DauerEinheit = KontingentEinheit;
                    techCont.Bezeichnung = AsaHelper.GenerateTnContingentName(contZeitraum);
                    techCont.DauerWert = 0.0;
                    techCont.State = ContingentState.Storniert | ContingentState.Technisch;
                    // The pending flag is only cleared, and only when the save action is not
                    // SendLater. With SendLater it stays as the manager created it.
                    if (editItem.Leistung.InitialSaveAction != InitialSaveAction.SendLater)
                        techCont.HasPendingKontingentChanges = false;

                    techCont.AcceptValues();
                    dbDatesToCreate.Add(techCont.OriginalItem);

                    // Redirects the orphan itself and every row that points to it, newest ID
                    // first. Any match counts as a relink for the return value.
                    foreach (Leistungen curCont in db.Leistungen.Where(x => x.ID == cont.Id || x.OriginalLeistungId == cont.Id).OrderByDescending(x => x.ID).ToArray())
                    {
                        UebungAngelegt = true;
                        if (!curCont.Status.HasValue || !AsaHelper.NotAcceptableStatus.Contains(curCont.Status.Value))
                        {
                            curCont.Status = ContingentState.Storniert | ContingentState.Dublette;
                        }
                        curCont.OriginalLeistung = techCont.OriginalItem;
                        curCont.TechDaten.GeaendertDatum = DateTime.Now;
                        curCont.TechDaten.GeaendertUser = "SYS";
                    }
                }
            }

            // Queues every created row: the extra whole-period row, the monthly rows and the
            // technical rows.
            foreach (Leistungen item in dbDatesToCreate)
            {
                db.Leistungen.AddObject(item);
            }
            UebungAngelegt = UebungAngelegt || dbDatesToCreate.Any();
            return UebungAngelegt;
        }

        /// <summary>
        /// Copies the selected services into the documentation of the participants chosen in the
        /// selection dialog, without their group; all copies are saved together.
        /// </summary>
        private void StartCopySelectedItemsToTn()
        {
            // The selection is captured when the command runs, so the dialog callback copies
            // exactly these entries.
            var Items = SelectedItems.ToArray();
            // The callback copies every selected entry into every chosen participant. Two
            // participants and three entries give six new rows, written with a single
            // SaveChangesAsync.
            Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(typeof(TeilnehmerPage), "Tn auswählen (Liste gem. Personenfilter)", async x =>
            {
                await using var db = ConnectionManager.NewDataContext(nameof(StartCopySelectedItemsToTn));
                foreach (var Tn in x)
                    foreach (var Item in Items)
                    {
                        var Copy = new Leistungen();
                        Item.WriteValues(Copy);
                        // Each copy moves to the chosen participation. It gets no group, so it
                        // appears at root level there.
                        Copy.TeilnahmeverlaufID = Tn.TvID;
                        Copy.GruppeId = null;
                        db.Leistungen.Add(Copy);
                    }
                await db.SaveChangesAsync();
            }, 0, new[] { LoadParameters.Tn.ID }, new Teilnahmestatus[1]);
        }

        #region Process Invoice
        /// <summary>
        /// The permission check uses the scope of the page mode. Auftrag and Project mode require
        /// exactly one AuftragId, because Single throws otherwise. An unknown mode throws
        /// ArgumentException.
        /// </summary>
        private void StartProcessInvoices()
        {
            var hasPrerequisite = Parent.PageMode switch
            {
                LeistungenPageMode.Intern => PermissionManager.AllowCommand(nameof(LeistungenPage), "ProcessInvoices", PageRightZuständigkeitart.Teilnehmer, LoadParameters.Tn.TeilnehmerID ?? 0, LoadParameters.Tn.ID, LoadParameters.Tn.AuftragID),
                LeistungenPageMode.Auftrag or LeistungenPageMode.Project => PermissionManager.AllowCommand(nameof(LeistungenPage), "ProcessInvoices", PageRightZuständigkeitart.Auftrag, LoadParameters.AuftragIds.Single()),
                LeistungenPageMode.Global => PermissionManager.AllowCommand(nameof(LeistungenPage), "ProcessInvoices", PageRightZuständigkeitart.Keine),
                _ => throw new ArgumentException()
            };

            if (!hasPrerequisite)
            {
                Msg.Show(
                    "Berechtigungen",
                    "Fehlende Berechtigungen",
                    "Ihre Berechtigungen reichen nicht aus, um Leistungen an die Rechnungsschreibung zu übergeben und/oder sie festzuschreiben.<br/><br/>" +
                    "Kontaktieren Sie ggfs. Ihren Administrator." +
                    "<br/>Der Vorgang wird abgebrochen.",
                    MsgButtons.Ok,
                    MsgIcons.Attention,
                    MsgResult.Ok);

                return;
            }

            // The preview warning defaults to No; any answer other than Yes stops the flow.
            if (Msg.Show(
                    "Leistungsabrechnung",
                    "Leistungen abrechnen",
                    "Diese Funktion dient der Erstellung von Belegen, d.h. Sammel- oder Einzelrechnungen an Bedarfsträger.<br/><br/>" +
                    "Aus den generierten Belegen können nach der Weiterverarbeitung in der Rechnungsschreibung Buchungssätze erstellt und für die Buchhaltung exportiert werden.<br/><br/>" +
                    "<b>Diese Funktion befindet sich zurzeit in der VORSCHAUPHASE. Die Nutzung geschieht auf eigene Gefahr.</b>" +
                    "<br/>Prüfen Sie die gebuchten Belege in der Buchführung sorgfältig.<br/><br/>" +
                    "Fortfahren? ",
                    MsgButtons.YesNo,
                    MsgIcons.Question,
                    MsgResult.No) != MsgResult.Yes)
            {
                return;
            }

            // Strg-Filter
            var items = KeyboardManager.HoldsShortcutForReportDesigner() ? SelectedItems.ToArray() : Items.ToArray();
            // Entries flagged Erledigt and group rows are never passed on.
            items = items.Where(x => !x.Status.HasFlag(LeistungserfassungStatus.Erledigt) && !x.IsGruppe).ToArray();
            StartProcessInvoiceDialog(items);
        }

        /// <summary>
        /// The parameter dialog starts with the current Period and today's date. After a failure,
        /// Retry reopens the dialog with the same model so the entered values stay, and Cancel at
        /// any step ends the flow. Period must be set, because its Start and End are read directly.
        /// </summary>
        internal async void StartProcessInvoiceDialog(TViewModel[] items)
        {
            var dlg = Parent.GetDialogService("ExecuteTemplateDialog");

            var model = new ExecuteTemplateDialogViewModel(ExecutionSources.Leistungen);
            model.PerformancePeriod = new ZeitraumType(Period.Start, Period.End);
            model.ReferenceDate = DateTime.Now.Date;

            while (true)
            {
                var result = DevExpress.Mvvm.DialogServiceExtensions.ShowDialog(
                            dlg,
                            new[]
                            {
                                EditOkDialogCommand,
                                EditCancelDialogCommand
                            }
                            , "Ausführungsparameter erfassen", model);

                if (result != EditOkDialogCommand)
                {
                    return;
                }

                try
                {
                    await StartProcessInvoice(items, model);
                }
                catch (Exception e)
                {
                    if (Msg.Show("Belege",
                                 "Fehler bei der Ausführung",
                                 $"Es trat folgender Fehler bei der Ausführung der Vorlage(n) auf:<br/><br/>{e.Message}<br/><br/>" +
                                 "Etwaige detailliertere Informationen finden Sie in der Fehleranalyse.", MsgButtons.CancelRetry, MsgIcons.Error, MsgResult.Retry, e) == MsgResult.Cancel)
                    {
                        return;
                    }

                    continue;
                }

                return;
            }
        }

        private async Task StartProcessInvoice(TViewModel[] Tn, ExecuteTemplateDialogViewModel Settings)
        {
            SetBusy("Leistungen werden geprüft...");

        }
        #endregion

        public ICommand<NodeSummaryArgs> CustomSummaryCommand { get; }

        /// <summary>
        /// Custom summaries for the tree grid. DauerAuto sums only nodes whose Path has one element
        /// and skips null and NaN values. At Finalize the total is rounded to two places: 1.005 and
        /// 2.3333 give 3.3383, shown as 3.34.
        /// </summary>
        internal virtual void CustomSummaryCommandExecuted(NodeSummaryArgs e)
        {
            switch (e.SummaryItem?.PropertyName)
            {
                case "DauerAuto":
                    if (e.SummaryProcess == SummaryProcess.Start)
                    {
                        e.TotalValueReady = false;
                    }
                    else if (e.SummaryProcess == SummaryProcess.Calculate
                             && e.Path.Count() == 1
                             && e.FieldValue is not null
                             && (e.FieldValue is not double q || !double.IsNaN(q)))
                    {
                        e.TotalValue = ((double?)e.TotalValue).GetValueOrDefault() + (double)e.FieldValue;
                    }

                    if (e.SummaryProcess == SummaryProcess.Finalize)
                    {
                        e.TotalValue = Math.Round(((double?)e.TotalValue).GetValueOrDefault(), 2);
                    }
                    return;
                // These three columns leave the event untouched, so their totals come from the
                // grid's expression.
                case "LstDauerMinutenIst":
                case "LstDauerStundenIst":
                case "LstDauerUEIst":
                    // wird über Expression berechnet
                    return;
            }

            // Other columns reset at Start. Group summaries add the values at every level; total
            // summaries add only one-element paths. Finalize is not handled, so these totals are
            // not rounded.
            switch (e.SummaryProcess)
            {
                case SummaryProcess.Start:
                    {
                        e.TotalValueReady = false;
                        break;
                    }

                case SummaryProcess.Calculate:
                    if (!e.IsTotalSummary || e.Path.ToArray().Length == 1)
                    {
                        if (e is { FieldValue: not null }
                            && (e.FieldValue is not double t || !double.IsNaN(t)))
                        {
                            e.TotalValue = ((double?)e.TotalValue).GetValueOrDefault() + (double)e.FieldValue;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Subclasses override these two base names. The add, edit and delete captions and
        /// GetDialogTitle are built from them.
        /// </summary>
        public virtual string ItemDisplayName => "Leistung";

        public virtual string GroupDisplayName => "Leistungsgruppe";

        public string AddItemDisplayName => ItemDisplayName + " hinzufügen";
        public string EditItemDisplayName => ItemDisplayName + " bearbeiten";
        public string DeleteItemDisplayName => ItemDisplayName + " löschen";

        public string AddGroupDisplayName => GroupDisplayName + " hinzufügen";
        public string EditGroupDisplayName => GroupDisplayName + " bearbeiten";
        public string DeleteGroupDisplayName => GroupDisplayName + " löschen";

        #region Period

        /// <summary>
        /// The last period for which data was reloaded. The getter falls back to it, and assigning
        /// null restores it instead of clearing the filter.
        /// </summary>
        private TimeInterval lastPeriod;

        public TimeInterval? Period
        {
            get => GetValue<TimeInterval?>() ?? lastPeriod;
            set
            {
                // The very first assignment, while nothing is stored and lastPeriod is null, only
                // stores the value. Every later assignment reloads, even when the value is equal.
                bool isFirst = Period == null;
                SetValue(value ?? lastPeriod);

                if (!isFirst)
                {
                    OnPeriodChanged();
                }
            }
        }

        public DateTime PeriodStart => Period?.Start ?? DateTime.MinValue;
        /// <summary>
        /// The end becomes the last second of its date: an end of 31 Mar 14:00 gives 31 Mar
        /// 23:59:59. Without a Period, start and end fall back to MinValue and MaxValue, so
        /// BeforeUpdate then sees no bounds.
        /// </summary>
        public DateTime PeriodEnd => Period?.End.Date.AddDays(1).AddSeconds(-1) ?? DateTime.MaxValue;

        private void OnPeriodChanged()
        {
            // LoadData is async void, so lastPeriod is updated before the reload has finished.
            LoadData(null);
            lastPeriod = Period;
        }

        #endregion

        #region AdditionalFilterCriteria

        public TimeSpanComboEditItemViewModel? TimeSpanEditValue
        {
            get => GetValue<TimeSpanComboEditItemViewModel>();
            set => SetValue(value);
        }
        #endregion

        #region Groups

        public ObservableCollection<TGroupViewModel>? Groups
        {
            get => GetValue<ObservableCollection<TGroupViewModel>>();
            set => SetValue(value);
        }

        public TGroupViewModel SelectedGroup
        {
            get => GetValue<TGroupViewModel>();
            set => SetValue(value);
        }

        public int? SelectedGroupId
        {
            get => GetValue<int?>();
            set => SetValue(value, OnSelectedGroupIdChanged);
        }

        /// <summary>
        /// Single requires Groups to be set and exactly one group with the chosen ID. After that
        /// the list reloads for the group view.
        /// </summary>
        private void OnSelectedGroupIdChanged()
        {
            RaisePropertyChanged(nameof(IsGroupView));

            SelectedGroup = SelectedGroupId == null
                ? default
                : Groups.Single(x => x.Id == SelectedGroupId.Value);

            LoadData(null);
        }

        public bool IsGroupView => SelectedGroupId != null;

        #endregion

        #region Providers
        public ObservableCollection<PersonenBaseViewModel> Providers
        {
            get => GetValue<ObservableCollection<PersonenBaseViewModel>>();
            set => SetValue(value);
        }

        public PersonenBaseViewModel SelectedProvider
        {
            get => GetValue<PersonenBaseViewModel>();
            set => SetValue(value, SelectedProviderChanged);
        }

        private void SelectedProviderChanged()
        {
            // der Filter wird auf jeden Fall abgefragt, auch wenn null
            ApplyFilter();
        }

        #endregion

        /// <summary>
        /// Without a selected provider every entry passes. Otherwise an entry passes when its main
        /// provider matches, when an additional provider of Quelle Person has the provider's ID,
        /// or, for a group, when any child passes, checked recursively.
        /// </summary>
        public override bool FilterPredicate(TViewModel data)
        {
            return SelectedProvider == null 
                || (data.Leistungserbringer != null && data.Leistungserbringer.ID == SelectedProvider.ID)
                || (data.AdditionalLeistungserbringer != null && data.AdditionalLeistungserbringer.Any(x => x.Quelle == EintragGespächspartnerArt.Person && x.QuelleId == SelectedProvider.ID)
                || data is ILeistungsgruppe<TViewModel> icL && icL.Children.Any(FilterPredicate));
        }

        /// <summary>
        /// UE minutes per project ID, filled by LoadProjectSettingsAsync and read by
        /// GetLeistungVmParameters.
        /// </summary>
        public Dictionary<int, int>? OrderUeMinutes
        {
            get => GetValue<Dictionary<int, int>>();
            set => SetValue(value);
        }

        /// <summary>
        /// LBR flag per project ID, filled by LoadProjectSettingsAsync. A missing project counts as
        /// false in GetLeistungVmParameters.
        /// </summary>
        public Dictionary<int, bool>? ProjectLbrStates
        {
            get => GetValue<Dictionary<int, bool>>();
            set => SetValue(value);
        }

        public ObservableCollection<FormatConditionModel> FormatConditions
        {
            get => GetValue<ObservableCollection<FormatConditionModel>>();
            set => SetValue(value);
        }

        public virtual string? HelpUrl => nameof(LeistungenPage);

        /// <summary>
        /// Switches the multi-participant behaviour of SortRootGroups and EnsureExpandAllNodes, and
        /// the virtual-group assignment of new entries in SuccessfulUpdateCallback.
        /// </summary>
        public bool IsMultipleTnMode { get; internal set; }

        #region Data loading

        public LeistungenLoadParameters LoadParameters { get; internal set; }

        /// <summary>
        /// The services of the participations tnIds that start in the period; an open bound takes
        /// the participation's own.
        /// </summary>
        protected IQueryable<Leistungen> GetLeistungenQuery(QlDataContext db, IEnumerable<int> tnIds, DateTime? start, DateTime? end) =>
            db.Leistungen.AsNoTracking().Include(x => x.Teilnahmeverlauf)
                .Where(a => a.TeilnahmeverlaufID != null && tnIds.Contains(a.TeilnahmeverlaufID.Value) && a.Zeitraum.Von != null
                            && a.Zeitraum.Von >= (start == null ? a.Teilnahmeverlauf!.Zeitraum.Von : start)
                            && a.Zeitraum.Von <= (end == null ? a.Teilnahmeverlauf!.Zeitraum.Bis : end));

        /// <summary>
        /// Null when LoadParameters is null, for example in the dialog-service constructor.
        /// </summary>
        public Teilnahmeverlauf? Tn => LoadParameters?.Tn;

        /// <summary>
        /// Virtuelle Groups werden in diesem Modus gesondert sortiert nach den Projekt-Bezeichnungen
        /// </summary>
        internal TViewModel[] SortRootGroups(List<TViewModel> items)
        {
            // With a single participant, the incoming order is kept unchanged.
            if (!IsMultipleTnMode)
            {
                return items.ToArray();
            }

            // Entries with GruppeId 0 come first, ordered by Bezeichnung. All others, including
            // entries with a null GruppeId, follow in their incoming order.
            var virt = items.Where(x => x.GruppeId == 0).OrderBy(x => x.Bezeichnung);
            var oth = items.Where(x => x.GruppeId != 0);

            return virt.Concat(oth)
                .ToArray();
        }

        /// <summary>
        /// Im Einzelpersonen-Modus werden alle Gruppen explizit expanded.
        /// </summary>
        internal TGroupViewModel[] EnsureExpandAllNodes(List<TViewModel> LeistungenVm)
        {
            // All groups are returned in both modes; they are expanded only in single-participant
            // mode.
            var groups = LeistungenVm.OfType<TGroupViewModel>().ToArray();

            if (IsMultipleTnMode)
            {
                return groups;
            }

            foreach (var grp in groups)
            {
                grp.IsExpanded = true;
            }

            return groups;
        }

        /// <summary>
        /// With no persons and no project, the UE minutes fall back to the client default and the
        /// LBR flag is false. The current user's ID finds no provider, because the person array is
        /// null.
        /// </summary>
        public LeistungParameters DefaultVmParameters => GetLeistungVmParameters(null, null, IdentityManager.User.UserId, null);
        #endregion
        #region Action-methods

        /// <summary>
        /// Parameters come from the project of the selected entry, or default when nothing is
        /// selected. For the participation, the selected entry's one is tried first, then the
        /// loaded one, then the active registration.
        /// </summary>
        public void StartAdd(TViewModel SelectedItem, Leistungsart type, TViewModel template = null, bool CanEditDate = false, bool hasDefaultZeitraum = false)
        {
            var ac = SelectedItem?.Teilnahme?.AuftragID;

            var Parameter = SelectedItem != null
                ? GetLeistungVmParameters(null, ac ?? SelectedItem.AuftragId, IdentityManager.User.UserId, SelectedItem.Teilnahme?.TeilnehmerID)
                : DefaultVmParameters;

            // Wird gesetzt in beiden Fällen
            var Tn = SelectedItem?.Teilnahme
                     ?? LoadParameters?.Tn
                     ?? MainModule.TeilnehmerOperations.GetActiveRegistration();

            // Only a participation with a participant makes the entry personal, filling the
            // selected participant and the receiver.
            bool IsPersonalLeistung = Tn?.Teilnehmer != null;

            TViewModel NewItem;
            if (template == null)
            {
                NewItem = CreateNewLeistungViewModel(Tn, type, Parameter);

                // A selected group becomes the parent, a selected plain entry gives its own group
                // so the new one becomes a sibling, and no selection means root level.
                NewItem.GruppeId = SelectedItem is TGroupViewModel ? SelectedItem.Id : SelectedItem?.GruppeId;
            }
            else
            {
                NewItem = CreateNewLeistungViewModel(Tn, type, Parameter, template.OriginalItem);
                // Resetting Id to 0 and the technical data makes EditByDialog and UpdateItemAsync
                // treat the copy as a new row.
                NewItem.Id = 0;
                NewItem.TechDaten = new TechDatenType();
            }
            NewItem.Teilnahme = Tn;
            if (IsPersonalLeistung)
            {
                NewItem.SelectedTnId = Tn.ID;
                NewItem.Leistungsempfänger = Tn.Teilnehmer;
            }

            // A default period is the participation's own.
            if (hasDefaultZeitraum && Tn != null)
                NewItem.Zeitraum = new ZeitraumType(Tn.Zeitraum);

            // The title is always the add variant. Types other than the four handled in
            // GetDialogTitle throw NotSupportedException here.
            EditByDialog(GetDialogTitle(type, true), NewItem, null, null, CanEditDate);
        }

        /// <summary>
        /// Because no entry is passed as selected, the copy uses default parameters and the
        /// fallback participation, not the template's position.
        /// </summary>
        public void StartAdd(TViewModel Template)
        {
            // GruppeId wird ggfs. von der Vorlage ausgehend gesetzt.

            StartAdd(null, Template.Art, Template);
        }

        /// <summary>
        /// The read-only state is evaluated before the dialog opens. An Id of 0 selects the add
        /// title.
        /// </summary>
        public async void StartEdit(TViewModel Item, Func<QlDataContext, Task> AdditionalUpdateProcess = null, object parameter = null)
        {
            await Item.EvaluateReadOnlyStateAsync();

            EditByDialog(GetDialogTitle(Item.Art, Item.Id == 0), Item, AdditionalUpdateProcess, parameter);
        }

        /// <summary>
        /// The lock is held until the method ends, so it covers the whole dialog loop. A lock held
        /// elsewhere aborts editing of existing entries; new entries go on regardless.
        /// </summary>
        private async void EditByDialog(string Title, TViewModel Item, Func<QlDataContext, Task> AdditionalUpdateProcess = null, object parameter = null, bool CanEditDate = false)
        {
            bool isAdding = Item.Id == 0;

            await using var _Lock = await DataManager.LockAsync(Item.OriginalItem, Title);

            if (!isAdding && _Lock.IsFakeLock)
            {
                Msg.Show(
                    "Leistungserfassung",
                    "Eintrag in Bearbeitung",
                    $"Dieser Eintrag ist zurzeit gesperrt:<br/><br/>{_Lock.Reason}<br/><br/>Der Vorgang wird abgebrochen.",
                    MsgButtons.Ok,
                    MsgIcons.Information,
                    MsgResult.Ok);

                return;
            }

            var dlg = SpecificDialogService ?? Parent.GetDialogService("EditDialog");

            // These values are captured before the dialog so that flexible contingents can tell
            // whether duration or period changed.
            var OriginalDauerWert = Item.DauerWert;
            var OriginalZeitraum = new ZeitraumType(Item.Zeitraum);

            var ItemNew = CreateNewEditViewModel(Item, parameter);
            ItemNew.CanEditDate = CanEditDate;

            // A validation error, a declined warning, a declined BeforeUpdate or a failed save
            // reopens the dialog with the same edit model and keeps the user's input.
            while (true)
            {
                var result = (MessageResult)dlg.ShowDialog(
                    new[]
                    {
                        OkDialogCommand,
                        CancelDialogCommand
                    }
                    , Title
                    , ItemNew).Id;

                switch (result)
                {
                    case MessageResult.OK:
                        {
                            SetBusy("Validierung...", true);
                            var validation = await ValidateUpdatePrerequisitesAsync(Item);
                            if (!validation.IsValid)
                            {
                                ClearBusy();

                                Msg.Show("Leistungen",
                                    "Validierungsfehler",
                                    $"Die gewünschte Änderung kann nicht vorgenommen werden.<br/><br/>{validation.ErrorContent}<br/><br/>Sie können Korrekturen vornehmen oder den Vorgang abbrechen.",
                                    MsgButtons.Ok,
                                    MsgIcons.Information,
                                    MsgResult.Ok
                                );
                                continue;
                            }

                            // A valid result that still carries ErrorContent is a warning, and it
                            // needs an explicit Yes.
                            if (validation.IsValid && validation.ErrorContent is not null)
                            {
                                var r = Msg.Show("Leistungen",
                                    "Validierung",
                                    $"Die gewünschte Änderung kann vorgenommen werden.<br/><br/>{validation.ErrorContent}<br/><br/>Wollen Sie fortfahren?", MsgButtons.YesNo, MsgIcons.None, MsgResult.Ok);

                                if (r != MsgResult.Yes)
                                {
                                    ClearBusy();
                                    continue;
                                }
                            }


                            var needsRefresh = false;
                            if (!(await BeforeUpdate(ItemNew, isAdding)))
                            {
                                ClearBusy();

                                continue;
                            }

                            // A new flexible contingent gets a fresh CoSachId, which groups all
                            // its generated rows, and starts in state Initial.
                            if (Item.Art == Leistungsart.MonatskontigentFlexible)
                            {
                                if (isAdding)
                                {
                                    Item.CoSachId = Guid.NewGuid();
                                    Item.State = ContingentState.Initial;
                                }

                                // Rows are regenerated when adding, or when an entry without
                                // EreignisIdInitial changed its duration or period. Otherwise only
                                // the list callback runs, and the entry is not written to the
                                // database in that branch.
                                if (isAdding || !Item.EreignisIdInitial.HasValue && (!Equals(OriginalDauerWert, Item.DauerWert) || OriginalZeitraum != Item.Zeitraum))
                                {
                                    SetBusy("Monatskontingente werden angepasst...");

                                    // Sharing one context makes HandleContingents' queued rows and
                                    // the entry itself save together. UpdateItemAsync leaves a
                                    // passed-in context open, so this using block disposes it.
                                    await using (var db = ConnectionManager.NewDataContext())
                                    {
                                        needsRefresh = HandleContingents(db, ItemNew as AsaFlexLeistungGroupEditViewModel);

                                        if (!await UpdateItemAsync(Item, SuccessfulUpdateCallback, AdditionalUpdateProcess, db))
                                        {
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                    SuccessfulUpdateCallback(Item, isAdding);
                                }
                            }
                            else
                            {
                                SetBusy("Speichern...");

                                if (!await UpdateItemAsync(Item, SuccessfulUpdateCallback, AdditionalUpdateProcess))
                                {
                                    ClearBusy();
                                    continue;
                                }
                            }

                            // After saving, the subclass hook runs first. Then display values
                            // refresh, contingent target and actual values are recalculated, and
                            // non-group LBR person entries get their code.
                            await AfterSuccessfulUpdate(ItemNew, isAdding);

                            await Item.UpdateDisplayValuesAsync();

                            if (Item is AsaFlexTnKontingentGroupViewModel xt)
                            {
                                xt.CalculateSollIst();
                            }

                            if (Item is LbrLeistungPersonViewModel xl && !Item.IsGruppe)
                            {
                                xl.GenerateLbrCode();
                            }

                            // A reload through LoadData clears the busy state itself; otherwise it
                            // is cleared here.
                            if (needsRefresh)
                            {
                                LoadData(null);
                            }
                            else
                            {
                                ClearBusy();
                            }

                            break;
                        }

                    case MessageResult.Cancel:

                        // Cancel discards the dialog edits on the list item.
                        Item.RestoreOriginalValues();
                        break;
                }

                // Leaves the loop after a successful save, after Cancel, and for any other dialog
                // result.
                break;
            }
        }

        #endregion
        #region Update-functions

        /// <summary>
        /// Wird bei Add und im Bearbeitungsmodus aufgerufen. Ermöglicht Validierung z. B. auf aktuell eingefrorenen Tn-Zeitraum
        /// </summary>
        internal virtual async Task<ValidationResult> ValidateUpdatePrerequisitesAsync(LeistungBaseViewModel item)
        {
            // The project comes from the participation, or else from the entry. Without a project
            // no freeze check is made.
            var aufsucheId = item.Teilnahme?.AuftragID ?? item.AuftragId;
            if (aufsucheId == null)
            {
                return ValidationResult.ValidResult;
            }

            // Only the end of the entry's period is checked against the freeze of that project.
            var frozen = await LeistungenManager.Instance.CheckIsFrozenAsync(item.Zeitraum.Bis, aufsucheId.Value);
            if (frozen)
            {
                return new ValidationResult(false, "Der angegebene Leistungszeitraum liegt in einem Zeitraum, der bereits eingefroren wurde. Hier können keine Leistungen hinzugefügt bzw. bearbeitet werden.");
            }

            return ValidationResult.ValidResult;
        }

        internal virtual Task AfterSuccessfulUpdate(TEditViewModel item, bool isAdding) => Task.CompletedTask;

        /// <summary>
        /// An entry that does not overlap the filter period asks for confirmation. Example: with a
        /// March filter and a service on 5 April, PeriodEnd 31 Mar 23:59:59 is not after 5 Apr.
        /// Missing bounds count as open. The provider check runs only when the period check raised
        /// no question.
        /// </summary>
        internal virtual Task<bool> BeforeUpdate(TEditViewModel item, bool isAdding)
        {
            bool isPeriodChanged = !item.IsGruppe
                                   && !(PeriodStart < item.Leistung.Zeitraum.Bis.GetValueOrDefault(DateTime.MaxValue)
                                        && PeriodEnd > item.Leistung.Zeitraum.Von.GetValueOrDefault(DateTime.MinValue));

            if (isPeriodChanged)
            {
                return Task.FromResult(Msg.Show("Leistungserfassung",
                    "Vorgehensweise bestätigen",
                    "Der Leistungszeitraum liegt außerhalb des aktuell ausgewählten Filters.<br/><br/>Die Leistung wird nach der Bestätigung nicht in der aktuellen Ansicht zu sehen sein.<br/><br/>Wollen Sie fortfahren?",
                    MsgButtons.YesNo,
                    MsgIcons.Information,
                    MsgResult.Ok
                ) == MsgResult.Yes);
            }

            // Reuses FilterPredicate on the edited entry, so the question appears only while a
            // provider filter is active.
            bool isProviderChanged = SelectedProvider != null
                                     && !item.Leistung.IsGruppe
                                     && !FilterPredicate(item.Leistung);

            if (isProviderChanged)
            {
                return Task.FromResult(Msg.Show("Leistungserfassung",
                    "Vorgehensweise bestätigen",
                    "Sie haben den Eintrag so geändert, dass er nach dem Speichern nicht mehr zur aktuellen Filtereinstellung passt.<br/><br/>Die Leistung wird daher nach der Bestätigung nicht in der aktuellen Ansicht zu sehen sein.<br/><br/>Wollen Sie fortfahren?",
                    MsgButtons.YesNo,
                    MsgIcons.Information,
                    MsgResult.Ok
                ) == MsgResult.Yes);
            }

            return Task.FromResult(true);
        }




        /// <summary>
        /// A new entry is added to Items, and to Groups when it is a group. In multi-participant
        /// mode, an entry without a group goes into its participation's virtual group. Then its
        /// ancestors are expanded and it is selected. Edits only rerun the subclass hook. Both
        /// paths then refresh the parent groups' totals.
        /// </summary>
        internal virtual void SuccessfulUpdateCallback(TViewModel item, bool isAdding)
        {
            if (isAdding)
            {
                // die UI ist an der Reihe
                Items.Add(item);
                if (item is TGroupViewModel grpItem)
                {
                    Groups.Add(grpItem);
                }

                if (IsMultipleTnMode)
                {
                    if (!item.GruppeId.HasValue)
                    {
                        // Single requires exactly one virtual group for the entry's participation.
                        item.GruppeId = Groups.Single(x => x.IsVirtualGruppe && x.Teilnahme.ID == item.Teilnahme.ID).Id;
                    }
                }

                AfterChangeItemsProcess();

                foreach (var grpParent in GetParentGroups(item).ToArray())
                {
                    grpParent.IsExpanded = true;
                }

                SelectedItem = item;
            }
            else
            {
                AfterChangeItemsProcess();
            }

            RaisePropertyChangedForGroupsRecursive(item);
        }


        /// <summary>
        /// Returns the direct parent first, then its ancestors. Single assumes an entry has at most
        /// one parent group. If Groups is null, the result is empty.
        /// </summary>
        TGroupViewModel[] GetParentGroups(TViewModel item)
        {
            var groups = Groups?.Where(g => g.Children?.Contains(item) == true).ToArray() 
                         ?? Array.Empty<TGroupViewModel>();

            if (groups.Any())
            {
                var parentGroups = GetParentGroups(groups.Single()); // Rekursion
                if (parentGroups.Any())
                {
                    // erst die direkte Gruppe dann die übergeordneten
                    return groups.Concat(parentGroups).ToArray();
                }

                return groups;
            }

            return [];
        }

        /// <summary>
        /// Walks up GruppeId and notifies each parent of its total-duration properties, so the
        /// displayed totals update. It stops at an ID that matches no group; more than one match
        /// throws.
        /// </summary>
        private void RaisePropertyChangedForGroupsRecursive(TViewModel item)
        {
            // Groups-Objekt benachrichtigen
            if (item.GruppeId.HasValue)
            {
                var parent = Groups.SingleOrDefault(x => x.Id == item.GruppeId);
                if (parent != null)
                {
                    parent.Changed(new string[] {
                        "GesamtDauerMinuten",
                        "GesamtDauerMinutenIst",
                        "GesamtDauerMinutenSoll",
                        "GesamtDauerMinutenSollIst",

                        "GesamtDauerStunden",
                        "GesamtDauerStundenIst",
                        "GesamtDauerStundenSoll",

                        "GesamtDauerUE",
                        "GesamtDauerUEIst",
                        "GesamtDauerUESoll",
                    });

                    RaisePropertyChangedForGroupsRecursive(parent);
                }
            }
        }

        /// <summary>
        /// Hook that lets subclasses veto a deletion before the user is asked.
        /// </summary>
        internal virtual bool BeforeDeletionCallback(TViewModel[] ItemsToDelete)
        {
            return true;
        }

        /// <summary>
        /// Removes the entries from Items only; a deleted group stays in Groups.
        /// </summary>
        internal virtual void SuccessfulDeletionCallback(TViewModel[] items)
        {
            foreach (var item in items)
            {
                Items.Remove(item);
            }
        }

        /// <summary>
        /// The question defaults to No. It names the entry when only one is selected and the count
        /// otherwise.
        /// </summary>
        internal virtual async void StartDelete(TViewModel[] ItemsToDelete)
        {
            bool hasOneItem = ItemsToDelete.Length == 1;

            if (!(BeforeDeletionCallback(ItemsToDelete)))
            {
                return;
            }

            if (Msg.Show("Leistungen",
                "Vorgehensweise bestätigen",
                $"Wollen Sie {(hasOneItem ? $"den Eintrag \"{ItemsToDelete.First().Bezeichnung}\"" : $"die {ItemsToDelete.Length} gewählten Einträge")} wirklich löschen?",
                MsgButtons.YesNo,
                MsgIcons.Auftrag,
                MsgResult.No) == MsgResult.Yes)
            {
                SetBusy("Einträge werden gelöscht...");
                await DeleteItemAsync(ItemsToDelete);
                ClearBusy();
            }
        }

        /// <summary>
        /// Deletion marks the technical data as deleted and saves each entry separately, so rows
        /// are not removed from the table. All entries are then taken out of the list, whether or
        /// not their save succeeded.
        /// </summary>
        internal virtual async Task DeleteItemAsync(IEnumerable<TViewModel> ItemsToDelete)
        {
            var itemsArray = ItemsToDelete.ToArray();

            foreach (var item in itemsArray)
            {
                item.TechDaten.DeletedNow();
                var res = await UpdateItemAsync(item, SuccessfulUpdateCallback);

                if (res)
                {
                    Log.Info($"Leistung gelöscht: Id {item.Id}");
                }
            }

            SuccessfulDeletionCallback(itemsArray);
        }



        /// <summary>
        /// Uses the given context or creates its own, and runs the extra process first. If that
        /// process replaced Item.OriginalItem, the method returns true without writing. Retry on an
        /// error repeats the whole attempt, including the extra process; any other answer returns
        /// false.
        /// </summary>
        internal async Task<bool> UpdateItemAsync(TViewModel Item, Action<TViewModel, bool> successfulUpdateCallback = null, Func<QlDataContext, Task> AdditionalUpdateProcess = null, QlDataContext dbExist = null)
        {
            while (true)
            {
                try
                {
                    // Speichern in der Datenbank
                    var db = dbExist ?? ConnectionManager.NewDataContext();

                    var originalItem = Item.OriginalItem;
                    if (AdditionalUpdateProcess != null)
                    {
                        await AdditionalUpdateProcess(db);
                    }

                    if (originalItem != Item.OriginalItem)
                    {
                        return true ;
                    }

                    bool isAdding = Item.Id == 0;

                    Leistungen DbItem;

                    if (isAdding)
                    {
                        // When adding, the view model's own OriginalItem entity is inserted with
                        // ID 0, so the database assigns the key.
                        DbItem = Item.OriginalItem;
                        DbItem.ID = 0;
                        db.Leistungen.Add(DbItem);
                    }
                    else
                    {
                        DbItem = await db.Leistungen.SingleAsync(b => b.ID == Item.Id);
                    }

                    Item.WriteValues(DbItem);

                    // When nothing differs, no validation, save or callback happens, but the
                    // result is still true.
                    if (db.HasChanges())
                    {
                        LeistungenManager.ValidateDbItem(DbItem);

                        DbItem.TechDaten.ChangedNow();

                        await db.SaveChangesAsync();

                        Log.Info($"LeistungenBaseViewModel::UpdateItemAsync - Leistung {(isAdding ? "hinzugefügt" : "aktualisiert")}: Id {DbItem.ID}");

                        // The row is reloaded with participation, participant and person, so the
                        // view model reads back the stored values including the generated ID.
                        var dbItemReloaded =
                            await
                                db.Leistungen.Include(l => l.Teilnahmeverlauf).ThenInclude(tn => tn.Teilnehmer).Include(l => l.Person).SingleAsync(b => b.ID == DbItem.ID);

                        Item.ReadValues(dbItemReloaded);
                        Item.OriginalItem = dbItemReloaded;
                        successfulUpdateCallback?.Invoke(Item, isAdding);
                    }


                    // Only a context created here is disposed; a passed-in context belongs to the
                    // caller.
                    if (dbExist is null)
                    {
                        await db.DisposeAsync();
                    }

                    return true;
                }
                catch (Exception e)
                {
                    Log.Info("LeistungenBaseViewModel::UpdateItemAsync - Exception: " + e.Message);

                    if (Msg.Show("Leistung"
                                , "Fehler beim Speichern"
                                , "Es trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support."
                                , MsgButtons.CancelRetry
                                , MsgIcons.Error
                                , MsgResult.Retry
                                , e) != MsgResult.Retry)
                    {
                        break;
                    }
                }
            }

            return false;
        }

        #endregion
        #region ILeistungenViewModel Members

        /// <summary>
        /// The explicit interface members forward to the typed members. CreateNewEditViewModel
        /// casts, so an item that is not a TViewModel throws InvalidCastException.
        /// </summary>
        LeistungBaseViewModel ILeistungenViewModel.CreateNewLeistungViewModel(Teilnahmeverlauf? Tn
            , Leistungsart Type
            , LeistungParameters Parameter
            , Leistungen? TemplateItem)
        {
            return CreateNewLeistungViewModel(Tn, Type, Parameter, TemplateItem);
        }

        IEnumerable<LeistungBaseViewModel> ILeistungenViewModel.GetItems()
        {
            return Items;
        }

        public IEnumerable<TViewModel> GetItems()
        {
            return Items;
        }

        LeistungBaseViewModel ILeistungenViewModel.GetLeistungViewModel(Leistungen OriginalItem, LeistungParameters Parameter)
        {
            return GetLeistungViewModel(OriginalItem, Parameter);
        }

        LeistungEditBaseViewModel ILeistungenViewModel.CreateNewEditViewModel(LeistungBaseViewModel item, object parameter)
        {
            return CreateNewEditViewModel((TViewModel)item, parameter);
        }

        public LeistungParameters GetLeistungVmParameters(
            PersonenBase[]? persons,
            int? projectId,
            int? leistungserbringerId,
            int? tnPersonId)
        {
            // The project's entry wins, and otherwise the client default applies; a null project
            // looks up key 0. Example: with the map {7: 60}, project 7 gives 60, and project 8
            // gives the default.
            var ueMinutes = OrderUeMinutes?.GetValueOrDefault(projectId ?? 0, App.ClientDbSettings.UEMinutes) ?? App.ClientDbSettings.UEMinutes;

            // True only when the project has an entry and that entry is true.
            var lbrStateFlag = projectId.HasValue && (ProjectLbrStates?.ContainsKey(projectId.Value) ?? false) && ProjectLbrStates[projectId.Value];

            // Provider and participant person are taken from persons by ID. A null array or an ID
            // without a match gives null, and a duplicate ID makes SingleOrDefault throw.
            var leistungserbringer = leistungserbringerId != null ? persons?.SingleOrDefault(x => x.ID == leistungserbringerId.Value) : null;
            var person = tnPersonId != null ? persons?.SingleOrDefault(x => x.ID == tnPersonId.Value) : null;

            return new LeistungParameters(lbrStateFlag, ueMinutes, leistungserbringer, person, tnPersonId);
        }

        /// <summary>
        /// Plain and personal services use the item captions, group types use the group captions.
        /// Any other type throws.
        /// </summary>
        internal virtual string GetDialogTitle(Leistungsart type, bool isAdding)
        {
            switch (type)
            {
                case Leistungsart.Leistung:
                case Leistungsart.PersonenLeistungMitNachweis:
                    return isAdding
                        ? AddItemDisplayName
                        : EditItemDisplayName;
                case Leistungsart.Lststammgruppe:
                case Leistungsart.MonatskontigentFlexible:
                    return isAdding
                        ? AddGroupDisplayName
                        : EditGroupDisplayName;
            }
            throw new NotSupportedException($"LeistungenBaseViewModel::GetDialogTitle - {type} not supported!");
        }

        internal async Task LoadProjectSettingsAsync(Leistungen[] leistungen)
        {
            // Collects the projects of the loaded services and adds the current participation's
            // project, so new entries there also get settings.
            var projectIds = leistungen.Where(x => x.Teilnahmeverlauf?.AuftragID != null).Select(x => x.Teilnahmeverlauf.AuftragID.Value).Distinct().ToList();
            var settingsProjectId = LoadParameters.Tn?.AuftragID;
            if (settingsProjectId.HasValue)
            {
                if (!projectIds.Contains(settingsProjectId.Value))
                {
                    projectIds.Add(settingsProjectId.Value);
                }
            }
            var ueMin = await MerkmaleManager.GetUeFaktorAufträge(projectIds);
            OrderUeMinutes = ueMin;

            var acStates = await AufträgeManager.GetLbrStatesAsync(projectIds);
            ProjectLbrStates = acStates;
        }

        /// <summary>
        /// Collects person IDs from PersonID and from additional providers of Quelle Person, plus
        /// the participation IDs. The result joins the participants of those participations with
        /// the persons using Concat, so a person can appear twice.
        /// </summary>
        internal async Task<PersonenBase[]> LoadReferencePersonsAsync(QlDataContext db, Leistungen[] leistungen)
        {
            // Projekte bzw. Keys aller Verlaufsdaten der gelesenen Leistungen
            var personIds = leistungen.Where(x => x.PersonID.HasValue).Select(x => x.PersonID.Value)
                .Concat(leistungen.Where(x => x.EnhancedProps.Leistungserbringer != null)
                    .SelectMany(x => x.EnhancedProps.Leistungserbringer)
                    .Where(x => x.Quelle == EintragGespächspartnerArt.Person)
                    .Select(x => x.QuelleId))
                .Distinct().ToArray();

            var tnIds = leistungen.Where(x => x.TeilnahmeverlaufID.HasValue).Select(x => x.TeilnahmeverlaufID.Value).Distinct().ToArray();

            // With no IDs at all, the database is not queried.
            return !personIds.Any() && !tnIds.Any()
                ? []
                : await db.Teilnahmeverlauf
                    .AsNoTracking()
                    .Where(x => tnIds.Contains(x.ID))
                    .Select(x => x.Teilnehmer)
                    .Concat(db.PersonenBase
                        .AsNoTracking()
                        .Where(x => personIds.Contains(x.ID)))
                    .ToArrayAsync();
        }

        internal async Task<Produkte[]> LoadProductsAsync(QlDataContext db, Leistungen[] leistungen)
        {
            // Duplicates are removed before the query; an empty list of IDs yields an empty
            // result.
            var productIds = leistungen.Where(x => x.ProduktId.HasValue).Select(x => x.ProduktId.Value).Distinct().ToArray();
            var res = await db.Produkte
                .AsNoTracking()
                .Where(x => productIds.Contains(x.ID))
                .ToArrayAsync();

            return res;
        }

        internal async Task<ILookup<int, Auftraege>> LoadAufträgeAsync(QlDataContext db, Leistungen[] leistungen)
        {
            var auftragIds = leistungen.Where(x => x.Teilnahmeverlauf?.AuftragID != null)
                .Select(x => x.Teilnahmeverlauf.AuftragID.Value)
                .Distinct();

            // Deleted projects are left out, so a lookup for their ID is empty.
            var auftraege = await db.Auftraege.AsNoTracking()
                .Where(x => auftragIds.Contains(x.ID) && !x.TechDaten.Geloescht)
                .ToArrayAsync();

            return auftraege.ToLookup(x => x.ID, x => x);
        }

        /// <summary>
        /// Async void: it shows the busy state around LoadDataAsync. The base LoadDataAsync does
        /// nothing, so subclasses load their data by overriding it.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            SetBusy("Leistungen werden abgerufen...");
            
            await LoadDataAsync(data);

            ClearBusy();
        }

        /// <summary>
        /// Prüft, ob die Funktion alle Lade-Voraussetzungen erfüllt.
        /// </summary>
        public virtual bool CheckLoadPrerequisites()
        {
            return true;
        }

        public void EnsureOrderType()
        {
        }

        public virtual Task LoadDataAsync(LoadEventMessage data) => Task.CompletedTask;

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            return true;
        }

        #endregion
    }
}
