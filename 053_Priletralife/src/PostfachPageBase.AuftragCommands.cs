/*
 * Handles the mailbox page commands that tie EMAW data to an order: it decides when linking
 * participants and creating an order are enabled, and it creates an order from a chosen EMAW
 * measure. Two page layouts are served. In the newer one, the view model's selected event is the
 * source. In the other, it is the EMAW group bound to the element that raised the command.
 * AddAuftragCommandExecuted reads the EMAW data, prefills an order and its reference numbers, and
 * lets the user complete it in a wizard. Then, under the shared database lock, it either stores
 * the order and moves to the new-measures page, or it discards the order.
 */
namespace Priletra.life
{
    #region Using Directives
    // Begin: Automatically generated code! Do not change or remove following code fragment!
    using Raldero.Components.Dialogs;
    using Raldero.Components.GridControl;
    using Raldero.Components.Lib;
    using Raldero.Components.Threading;
    using Raldero.Reporting;
    using Raldero.Reporting.Reporting;
    using Raldero.Types.Enums;
    using Priletra.connect.core;
    using Priletra.connect.core.ViewModels;
    using Priletra.life.Components;
    using Priletra.life.Dialoge;
    using Priletra.life.Duplicates;
    using Priletra.life.emawUi;
    using Priletra.life.Enumerations;
    using Priletra.life.Exporter;
    using Priletra.life.Identity;
    using Priletra.life.Infrastructure;
    using Priletra.life.Infrastructure.Caching;
    using Priletra.life.Infrastructure.Misc;
    using Priletra.life.Infrastructure.Mitarbeite;
    using Priletra.life.Infrastructure.Navigation;
    using Priletra.life.Infrastructure.Setup;
    using Priletra.life.Infrastructure.Tags;
    using Priletra.life.Infrastructure.Taskscheduler;
    using Priletra.life.Infrastructure.Updating;
    using Priletra.life.Infrastructure.Webservices;
    using Priletra.life.mWorkflow;
    using Priletra.life.Updating;
    using Priletra.life.Widgets;
    using Priletra.life.Infrastructure.Context;
    using Priletra.life.Models.PartialEntityClasses;
    using Priletra.life.data;
    using Priletra.life.data.EntityClasses;
    using Priletra.life.data.TypedListClasses;
    using Priletra.life.data.ValueTypeClasses;
    using Priletra.life.Infrastructure.Context;
    using Priletra.life.ModelExtensions;
    using Priletra.life.Models.ModelInterfaces;
    using Priletra.life.Models.PartialEntityClasses;
    using Priletra.life.Properties;
    using Priletra.life.Services;
    using System;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.Versioning;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Xml.Serialization;
    using html5_update;
    using Microsoft.WindowsAPICodePack.Dialogs;
    using ModelExtensions;
    using Models.ModelInterfaces;
    using seltania.controlsWPF;

    using CollectionViewSource = System.Windows.Data.CollectionViewSource;
    using Image = System.Windows.Controls.Image;
    using Msg = Raldero.Components.Dialogs.Msg;
    using MsgButtons = Raldero.Components.Dialogs.MsgButtons;
    using MsgIcons = Raldero.Components.Dialogs.MsgIcons;
    using MsgResult = Raldero.Components.Dialogs.MsgResult;

    // End: Automatically generated code! Do not change or remove preceding code fragment!
    #endregion Using Directives
    using Priletra.life.data.EntityClasses;
    using Priletra.life;
    using Priletra.life.emawUi;
    using Priletra.life.data;
    using Priletra.life.Infrastructure;
    using Priletra.life.Resources;
    using Priletra.life.Services.FileGeneratorService;
    using Priletra.emaw.Core;
    using System;
    using System.Linq;
    using Priletra.life.Components;
    using Priletra.life.Enumerations;
    using Priletra.life.Identity;
    using Priletra.life.Infrastructure.Navigation;
    using Priletra.life.Widgets;
    using Priletra.life.ControlWindows.WebSearch;
    using Priletra.life.Infrastructure.Caching;
    using Priletra.life.ModelExtensions;
    using Priletra.life.Services;
    using System.Windows.Input;
    using Priletra.life.Infrastructure.Security;
    using Priletra.life.Infrastructure.Context;
    using Raldero.Types.Enums;
    using Priletra.life.data.ValueTypeClasses;

    public abstract partial class PostfachPageBase : BasePage
    {

        /// <summary>
        /// Decides whether participants can be linked. In the newer layout this depends only on the
        /// view model: the archive view must be off and the selected event must need participants.
        /// A null selection makes the null-conditional comparison false, so the command stays
        /// disabled.
        /// </summary>
        internal void LinkUserCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var vm = this.ViewModel;

            if (IsNewPageType)
            {
                e.CanExecute = vm != null && !vm.ShowArchiv && vm.SelectedEreignis?.NeedsTeilnehmer == true;
                return;
            }

            // For the other layout the check rests on the element that raised the command. Only an
            // element bound to an EmawTnGroup enables it, so the command is disabled on every
            // other row.
            e.CanExecute = vm != null && ((
                IsNewPageType && vm.SelectedEreignis != null && vm.SelectedEreignis.Data?.KundeCosachID != null
            ) || (
                !IsNewPageType && e.OriginalSource is FrameworkElement tmp && tmp.DataContext is EmawTnGroup
            ));
        }
        /// <summary>
        /// Creates an order from EMAW data. It builds the order in memory, shows it in the wizard,
        /// and only writes to db after confirmation and a fresh check under dbLock. Cancelling
        /// rolls back pending changes in db.
        /// </summary>
        internal void AddAuftragCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Clears the choose window's bindings and closes it before the wizard opens. The same
            // three steps run again on each exit path below.
            this.InternalAuftragChooseGrid.DataContext = null;
            this.InternalAuftragChooseWindow.DataContext = null;
            this.InternalAuftragChooseWindow.Close();

            LoadEmawEreignis ergebnis;
            // The source event is picked with the same layout split as
            // AddAuftragCommandCanExecute. The cast in the else branch relies on that CanExecute
            // admitting only elements bound to an EmawMnGroup.
            if (IsNewPageType)
            {
                ergebnis = ViewModel.SelectedEreignis.Data;
            }
            else ergebnis = ((EmawMnGroup)((FrameworkElement)e.OriginalSource).DataContext).Data;

            // emawMessageData turns the event into IEmawData using the EMAW library and the page's
            // context. Its measure, carrier and procedure branch fill the EMAW number record that
            // is linked to the order.
            emawMessageData s = new emawMessageData(ergebnis, EmawLibrary) { db= db };
            IEmawData emawDaten = s.getEmawData();
            AuftraegeEmawNummern emawN = new AuftraegeEmawNummern()
            {
                Massnahme = emawDaten.Maßnahme,
                Traeger = emawDaten.Träger,
                VerfahrenszweigNummer = emawDaten.Verfahrenszweig,
            };

            // The order is prefilled with the current client ID, the measure's name as display
            // name, today's date with the time part cut off, and the funding period as its period.
            Auftraege auftraege = new Auftraege()
            {
                MandantenID = IdentityManager.ClientId,
                Anzeigename = emawDaten.Maßnahme.Bezeichnung,
                Auftragsdatum = DateTime.Now.Date,
                Zeitraum = new ZeitraumType(emawDaten.GetFörderzeitraum()),
            };

            // Order types are matched on the procedure branch. With none, the user is warned and
            // nothing is written. With exactly one, its ID becomes TypID. With two or more, TypID
            // keeps its default.
            var mTypen = db.AuftraegeTypen.Where(x => x.Verfahrenszweig == emawDaten.Verfahrenszweig).ToArray();
            // Uses the ID of the active client's first main address. If there is none,
            // FirstOrDefault yields the default value.
            auftraege.StandortID = MainModule.ActMandant.Adressen.Where(x => x.IstHauptanschrift).Select(x => x.ID).FirstOrDefault();
            switch (mTypen.Length)
            {
                case 0:
                    Msg.Show("Neue Maßnahme", "Verfahrenszweig nicht unterstützt", "Der Verfahrenszweig " + emawDaten.Verfahrenszweig + " wird von dieser Version von Priletra.life nicht unterstützt. Führen Sie ein Update durch oder verwenden Sie sich an den Support.", MsgButtons.OK, MsgIcons.Warning);
                    return;
                case 1:
                    auftraege.TypID = mTypen.First().ID;
                    break;
                default:
                    break;
            }

            // Each of the three reference numbers looks up its kind in Listings by enum value. If
            // a kind is missing from Listings, ArtID gets the default value instead of failing.
            auftraege.EmawNummern.Add(emawN);
            auftraege.Referenznummern.Add(new Referenznummern()
            {
                ArtID = Listings.ReferenzNrArten
                    .Where(r => r.EnumID == (int)Raldero.Types.Enums.RefNrArten.VergabeNr)
                    .Select(r => r.ID)
                    .FirstOrDefault(),
                Wert = emawDaten.Maßnahme.VergabeNr
            });

            // LosNr and LosLfdNr are nullable and stored as text. For example, 7 becomes "7", and
            // null becomes an empty string.
            auftraege.Referenznummern.Add(new Referenznummern()
            {
                ArtID = Listings.ReferenzNrArten
                    .Where(r => r.EnumID == (int)Raldero.Types.Enums.RefNrArten.LosNr)
                    .Select(r => r.ID)
                    .FirstOrDefault(),
                Wert = emawDaten.Maßnahme.LosNr?.ToString() ?? ""
            });

            auftraege.Referenznummern.Add(new Referenznummern()
            {
                ArtID = Listings.ReferenzNrArten
                    .Where(r => r.EnumID == (int)Raldero.Types.Enums.RefNrArten.LfdLosNr)
                    .Select(r => r.ID)
                    .FirstOrDefault(),
                Wert = emawDaten.Maßnahme.LosLfdNr?.ToString() ?? ""
            });

            // DontSave = true leaves storing to the code below. ShowDialog returns a nullable
            // bool; only true counts as confirmed, while false or null go to the rollback branch.
            var wiz = new NeuerAuftragWizardWindow() { db = db, Auftrag = auftraege, DontSave = true };
            var divi = wiz.ShowDialog(false);
            if (divi == true)
            {
                // The scope on dbLock serializes the existence check and the writes below with
                // other code that takes the same lock.
                using (var __lock = dbLock.EnterScope())
                {
                    // Checks again whether the measure's CoSachID is already linked to an order,
                    // since that can change while the wizard is open. If a link row exists, the
                    // new order is dropped in the else branch. CoSachID.Value throws when the
                    // measure has no ID.
                    if (!LoadAuftragEmawNummern.Any(db, emawN.Massnahme.CoSachID.Value))
                    {
                        if (IsNewPageType)
                        {
                            // Retypes every flat row with the same measure CoSachID, not just the
                            // selected one. For example, three events of one measure all become
                            // Massnahme.
                            foreach (var dx in ViewModel.FlatDaten.Where(x => x.MassnahmeCoSachId.HasValue && x.MassnahmeCoSachId.Value == emawN.Massnahme.CoSachID.Value).ToArray())
                            {
                                dx.Type = EmawEreignis.EreignissType.Massnahme;
                            }
                        }
                        else
                        {
                            var XI = ((EmawMnGroup)((FrameworkElement)e.OriginalSource).DataContext);
                            SetType(
                                 XI.SubItems,
                                 EmawEreignis.EreignissType.Massnahme
                                );
                        }
                        // Starts the view update so the retyped rows are shown.
                        ViewModel.StartUpdateView.Start(null, null);

                        int auftragsId;
                        // When both IDs are zero, the order is not stored yet. It is added only if
                        // db does not already track it, to avoid adding it twice, and then saved
                        // so that its generated ID can be read back.
                        if (emawN.AuftragID == 0 && auftraege.ID == 0)
                        {
                            if (!db.IsInContext(auftraege))
                                db.Auftraege.Add(auftraege);
                            db.SaveChanges();
                            auftragsId = auftraege.ID;
                        }
                        else
                        {
                            // Otherwise the order already exists. If the foreign key is still zero
                            // but the navigation property holds a stored order, that ID is copied
                            // into the foreign key so the link row gets it.
                            if (emawN.AuftragID == 0 && emawN.Auftrag != null && emawN.Auftrag.ID != 0)
                            {
                                emawN.AuftragID = emawN.Auftrag.ID;
                                auftragsId = emawN.Auftrag.ID;
                            }
                            else
                            {
                                auftragsId = emawN.AuftragID;
                            }
                            // The link row copies the EMAW record's measure and carrier fields
                            // into flat columns and is written with InsertSafe.
                            var query = new LoadAuftragEmawNummern()
                            {
                                AuftragID = emawN.AuftragID,
                                VerfahrenszweigNummer = emawN.VerfahrenszweigNummer,
                                Status = emawN.Status,
                                StatusText = emawN.StatusText,
                                MassnahmeBezeichnung = emawN.Massnahme.Bezeichnung,
                                MassnahmeCoSachID = emawN.Massnahme.CoSachID,
                                MassnahmeLosNr = emawN.Massnahme.LosNr,
                                MassnahmeLosLfdNr = emawN.Massnahme.LosLfdNr,
                                MassnahmeVergabeNr = emawN.Massnahme.VergabeNr,
                                MassnahmeAANr = emawN.Massnahme.Massnahmenummer.AANr,
                                MassnahmeLfdNr = emawN.Massnahme.Massnahmenummer.LfdNr,
                                MassnahmeQuelle = emawN.Massnahme.Massnahmenummer.Quelle,
                                MassnahmeJahr = emawN.Massnahme.Massnahmenummer.Jahr,
                                TraegerBezeichnungName = emawN.Traeger.Bezeichnung.Name,
                                TraegerBezeichnungZusatz = emawN.Traeger.Bezeichnung.Zusatz,
                                TraegerCoSachID = emawN.Traeger.CoSachID,
                                TraegerTraegernummerAANr = emawN.Traeger.Traegernummer.AANr,
                                TraegerTraegernummerLfdNr = emawN.Traeger.Traegernummer.LfdNr,
                                TraegerTraegernummerQuelle = emawN.Traeger.Traegernummer.Quelle
                            };
                            query.InsertSafe(db);
                        }
                        // If another order is active, that order is loaded first and navigation
                        // happens in the callback. Either way, the new-measures page opens with
                        // the new order active.
                        if (AuftragContainer.AktivAuftragID != auftragsId)
                            AuftragContainer.LoadAuftragThenAction(auftragsId, () =>
                                {
                                    MainModule.NavigateTo(typeof(emawPostfachPage), new object[] { EmawPostfachPagetyp.NeuenMassnahmen }, GetTitle(new object[] { EmawPostfachPagetyp.NeuenMassnahmen }), false, null);
                                });
                        else MainModule.NavigateTo(typeof(emawPostfachPage), new object[] { EmawPostfachPagetyp.NeuenMassnahmen }, GetTitle(new object[] { EmawPostfachPagetyp.NeuenMassnahmen }), false, null);


                        this.InternalAuftragChooseGrid.DataContext = null;
                        this.InternalAuftragChooseWindow.DataContext = null;
                        this.InternalAuftragChooseWindow.Close();
                    }
                    else
                    {
                        this.InternalAuftragChooseGrid.DataContext = null;
                        this.InternalAuftragChooseWindow.DataContext = null;
                        this.InternalAuftragChooseWindow.Close();
                        // Detaches the abandoned reference numbers, EMAW record and order so that
                        // a later SaveChanges on db does not store them. ToArray copies the
                        // collection before the loop runs.
                        foreach (var r in auftraege.Referenznummern.ToArray())
                            if (db.IsInContext(r)) db.Detach(r);
                        if (db.IsInContext(emawN)) db.Detach(emawN);
                        if (db.IsInContext(auftraege)) db.Detach(auftraege);
                        Msg.Show("EMAW-Massnahme zuweisen", "Vorgang abgebrochen.", "Die EMAW-Daten wurden inzwischen schon einem Auftrag hinzugefügt.<br />Der neue Auftrag wurde nicht angelegt.<br />Der Programmbereich wird neu geladen."
                            , MsgButtons.OK, MsgIcons.Warning);
                        // Reloads the page so it shows the assignment that already exists.
                        RefreshData(null, true);
                    }
                }
            }
            else
            {
                this.InternalAuftragChooseGrid.DataContext = null;
                this.InternalAuftragChooseWindow.DataContext = null;
                this.InternalAuftragChooseWindow.Close();

                // On cancel, every added entity in db is detached and every modified one is reset.
                // This covers all pending changes in the shared context, not only those made in
                // the wizard.
                foreach (var stateEntry in db.ObjectStateManager.GetObjectStateEntries(Microsoft.EntityFrameworkCore.EntityState.Added | Microsoft.EntityFrameworkCore.EntityState.Modified))
                {
                    if (stateEntry.State == Microsoft.EntityFrameworkCore.EntityState.Added)
                    {
                        // Neue Objekte trennen
                        db.Detach(stateEntry.Entity);
                    }
                    else if (stateEntry.State == Microsoft.EntityFrameworkCore.EntityState.Modified)
                    {
                        // Geänderte Objekte zurücksetzen
                        db.RejectChanges((Priletra.life.data.EntityClasses.CommonEntityBase)stateEntry.Entity);
                    }
                }
            }
        }

        /// <summary>
        /// Enables order creation in the newer layout only when the selected event's status is
        /// Maßnahme. In the other layout it is enabled only for elements bound to an EmawMnGroup,
        /// which is what the cast in AddAuftragCommandExecuted expects.
        /// </summary>
        internal void AddAuftragCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var vm = this.ViewModel;
            e.CanExecute = vm != null && ((
                IsNewPageType && vm.SelectedEreignis != null && vm.SelectedEreignis.EreignisStatus == EreignisState.Maßnahme
            ) || (
                !IsNewPageType && e.OriginalSource is FrameworkElement tmp && tmp.DataContext is EmawMnGroup
            ));
        }
    }
}
