/*
 * Hosts the applicant-profile page as a hamburger-menu container whose navigation items lead to
 * sub-views, all sharing the registration parameters received in LoadData. LoadData stores the
 * incoming (CommonViewParameters, AutoLoadPerson) pair, rebuilds the menu so each item carries the
 * new parameters, and then restores or refreshes the selected sub-view. Save forwards to whichever
 * sub-view is current. The copy command copies the Belehrung fields from the active registration's
 * profile onto registrations the user picks, creating profiles where none exist. For printing, the
 * class describes an entity navigation tree and builds a print model from the active
 * registration's profile, its child lists and related registration data; the menu, copy and print
 * paths read receivedParameters, so LoadData has to run first.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.Content.Bewerberprofil.Models.Printing;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Permissions;
using Priletra.life.Printing;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Priletra.life.Content.Bewerberprofil
{
    public class BewerberprofilPageViewModel : HamburgerMenuViewModelBase, ILoadDataAware, ISupportPrinting
    {
        /// <summary>
        /// Holds the pair last unpacked in LoadData; until then both items are default (null), so
        /// anything dereferencing Item1 or Item2 before the first load fails.
        /// </summary>
        private (CommonViewParameters, AutoLoadPerson) receivedParameters;

        public PrintDocument PrintDocument { get; set; } = PrintDocument.TnProfil;
        public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Person;

        public BewerberprofilPageViewModel()
        {
            // The can-execute delegate ties the command's enabled state to the permission check in
            // CopyCommandCanExecute.
            CopyCommand = new RelayCommand<object>(CopyCommandExecuted, CopyCommandCanExecute);
        }

        /// <summary>
        /// No bottom-bar entries are offered, so an empty list is returned.
        /// </summary>
        public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
        {
            return new List<IHamburgerMenuBottomBarItem>();
        }

        public override IList<IHamburgerMenuItem> InitializeMenuItems()
        {
            // Each item passes the same CommonViewParameters to its target view, which is why the
            // menu is rebuilt in LoadData whenever the parameters change.
            List<IHamburgerMenuItem> result = new List<IHamburgerMenuItem>();

            result.Add(new NavigationItem("Nachfrage")
            {
                Glyph = "people-worker",
                NavigationTarget = typeof(NachfrageView),
                NavigationTargetParameter = receivedParameters.Item1
            });

            result.Add(new NavigationItem("Softskills")
            {
                Glyph = "business-intelligence",
                NavigationTarget = typeof(SoftskillsView),
                NavigationTargetParameter = receivedParameters.Item1
            });
            result.Add(new NavigationItem("Hardskills")
            {
                Glyph = "tools",
                NavigationTarget = typeof(HardskillsView),
                NavigationTargetParameter = receivedParameters.Item1
            });

            result.Add(new NavigationItem("Einverständniserklärung")
            {
                Glyph = "vote-up",
                NavigationTarget = typeof(EveView),
                NavigationTargetParameter = receivedParameters.Item1
            });

            return result;
        }

        public RelayCommand<object> CopyCommand { get; set; }

        public bool LoadDataRequested(LoadEventMessage data)
        {
            // Every load request is accepted regardless of the message, so LoadData runs for each
            // one.
            return true;
        }

        public bool IsLoaded { get; set; }

        public void LoadData(LoadEventMessage data)
        {
            SetBusy("Bewerberprofil wird abgerufen...");

            // Parameters must be exactly this tuple type; any other payload makes the cast throw
            // before the busy state is cleared.
            var (commonViewParameters, autoLoadPerson) = ((CommonViewParameters, AutoLoadPerson))data.Parameters!;
            // Computed before receivedParameters is overwritten, because it compares the previous
            // registration with the incoming one. Example: previous ID 5 and incoming ID 5 gives
            // true; previous 5 and incoming 7, or no previous load, gives false.
            bool isReload = receivedParameters.Item1 != null && receivedParameters.Item1.ActiveRegistrationId == commonViewParameters.ActiveRegistrationId;

            receivedParameters = (commonViewParameters, autoLoadPerson);
            // A fresh collection replaces the old menu, so the selected item must be remapped onto
            // the new instances afterwards.
            HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());
            EvaluateSelectedMenuItem(isReload);
            ClearBusy();
        }

        public bool Save()
        {
            // Saving is delegated to the currently displayed sub-view; the page itself holds no
            // editable data.
            var viewmodel = GetCurrentViewModel<NavigationAwareDataViewModelBase>();

            if (viewmodel == null)
            {
                return true;
            }
            var message = new SaveEventMessage(this, SaveReasons.DataChanged);

            // Returns true when the sub-view declines the save request; otherwise the sub-view's
            // own SaveData result decides.
            return !viewmodel.SaveDataRequested(message) || viewmodel.SaveData(message);
        }

        private void EvaluateSelectedMenuItem(bool isReload)
        {
            // determine if we switched from another page to this (or if we are refreshing this page)

            if (HamburgerMenuSelectedItem != null)
            {
                // The old selection belongs to the discarded collection, so the matching new item
                // is found by comparing the Content labels.
                HamburgerMenuSelectedItem = HamburgerMenuItems.First(x => ((NavigationItem)x).Content == ((NavigationItem)HamburgerMenuSelectedItem!).Content);

                if (isReload == true)
                {
                    // On a reload the navigation target stays the same, so the current sub-view is
                    // explicitly asked to refresh with the new parameters.
                    var viewmodel = GetCurrentViewModel<NavigationAwareDataViewModelBase>();
                    var message = new LoadEventMessage(this, LoadReasons.Refresh, receivedParameters.Item1);

                    if (viewmodel != null && viewmodel.LoadDataRequested(message))
                    {
                        viewmodel.LoadData(message);
                    }
                }
            }
            else
            {
                // With nothing selected yet, the first menu item becomes the initial page.
                HamburgerMenuSelectedItem = HamburgerMenuItems.FirstOrDefault();
            }
        }

        private bool CopyCommandCanExecute(object a)
        {
            return PermissionManager.AllowCommand<BewerberprofilPage>(BewerberprofilPage.CopyConfirmationCommand);
        }

        private void CopyCommandExecuted(object a)
        {
            // Offers the person's active registrations for selection; a cancelled dialog yields
            // null, which ends the command at the check below.
            TeilnehmerPage.TeilnehmerAnschrift[]? tns = Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(typeof(TeilnehmerPage), "Dokumentationen auswählen", 0, receivedParameters.Item2.GetActiveRegistrationIDs())?.ToArray();

            using QlDataContext db = ConnectionManager.NewDataContext($"{nameof(CopyCommandExecuted)}");
            // The active registration's profile is the copy source; if it has none, nothing is
            // copied.
            Teilnehmerprofil tnvSource = db.Teilnehmerprofil.SingleOrDefault(x => x.TeilnahmeverlaufID == receivedParameters.Item1.ActiveRegistrationId)!;

            if (tns != null && tnvSource is not null)
            {
                // Selected entries without a TvID are dropped, since a profile is keyed by the
                // registration ID.
                List<int> tnvTargetIDs = tns!.Where(x => x.TvID.HasValue).Select(x => x.TvID!.Value).ToList();
                // Only undeleted profiles are loaded as existing targets; target IDs without a
                // loaded profile get a new one in the loop below.
                List<Teilnehmerprofil> tnvTarget = db.Teilnehmerprofil.Where(x => tnvTargetIDs.Contains(x.TeilnahmeverlaufID) && !x.TechDaten.Geloescht).ToList();
                // Targets that already have Belehrung text are the ones that would be overwritten
                // and are therefore reported to the user.
                Teilnehmerprofil[] withBelehrung = tnvTarget.Where(x => !string.IsNullOrEmpty(x.EveBelehrung)).ToArray();

                if (withBelehrung.Any() == true)
                {
                    int[] existingTnvIDs = withBelehrung.Select(x => x.TeilnahmeverlaufID).ToArray();
                    // Names are looked up from the dialog selection, because the profiles
                    // themselves do not carry the person's name.
                    string existingTnvString = tns!.Where(x => x.TvID.HasValue && existingTnvIDs.Contains(x.TvID.Value)).Select(x => x.Name!).ConcatString(",<br>");
                    MsgResult mr = Msg.Show("Bewerberprofil", "Belehrung kopieren", $"Bei folgenden Personen sind Belehrungsdaten bereits vorhanden:<br><br>{existingTnvString}", new MsgCustomButtons()
                    {
                        MsgButtons = MsgButtons.Custom,
                        Button1Content = "Überschreiben",
                        Button2Content = "Tn ignorieren",
                        Button3Content = "Abbrechen",
                    }, MsgIcons.Information, MsgResult.Button2);

                    // Button2 (also the default) skips the persons who already have data by
                    // removing them from both the ID list and the loaded profiles; Button1
                    // continues and overwrites them.
                    if (mr == MsgResult.Button2) // Behaltene aus der Liste
                    {
                        foreach (var tnp in withBelehrung)
                        {
                            tnvTargetIDs.Remove(tnp.TeilnahmeverlaufID);
                            tnvTarget.Remove(tnp);
                        }
                    }
                    else if (mr != MsgResult.Button1)
                    {
                        // Any other result, including Abbrechen, leaves without changing anything.
                        return;
                    }
                }

                foreach (int tnvTargetID in tnvTargetIDs)
                {
                    // Looks up the loaded profile for this ID; IDs filtered out above no longer
                    // appear here.
                    var tnvTargetProfile = tnvTarget.SingleOrDefault(d => d.TeilnahmeverlaufID == tnvTargetID);

                    if (tnvTargetProfile == null)
                    {
                        // A new profile starts with all three flags false, and the Belehrung
                        // values are then copied over it.
                        tnvTargetProfile = new Teilnehmerprofil { TeilnahmeverlaufID = tnvTargetID, Fuehrerschein = false, Fahrzeug = false, EveLiegtVor = false };
                        db.Teilnehmerprofil.Add(tnvTargetProfile);
                    }
                    tnvTargetProfile.EveBelehrung = tnvSource.EveBelehrung;
                    tnvTargetProfile.EveBelehrungDatum = tnvSource.EveBelehrungDatum;
                    tnvTargetProfile.EveLiegtVor = tnvSource.EveLiegtVor;
                }

                // The log lists the final target IDs, after any skipped persons have been removed.
                Log.Info($"{nameof(Teilnehmerprofil)}: Belehrung kopieren auf TnV-IDs " + string.Join(",", tnvTargetIDs));
                try
                {
                    db.SaveChanges();
                    // Picks singular or plural wording; for example, a count of 1 gives "1 Person"
                    // and a count of 3 gives "3 Personen".
                    string tnCountText = tnvTargetIDs.Count == 1 ? "1 Person" : $"{tnvTargetIDs.Count} Personen";
                    Msg.Show("Bewerberprofil", "Belehrung kopieren", $"Die Belehrung wurde erfolgreich auf {tnCountText} übertragen.");
                }
                catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
                {
                    // When the retry strategy gives up, the underlying database exception is
                    // rethrown instead of the retry wrapper when one is present.
                    if (ex.InnerException != null)
                    {
                        throw ex.InnerException;
                    }
                    else
                    {
                        throw;
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        #region Printing

        public int? PrintSubId { get; set; }

        // Kann VON außerhalb gesetzt werden, muss aber nicht. Vorher nicht initial auf false setzen!
        public bool OneTimeDefinitionRequest { get; set; }
        public bool IsExport { get; set; }

        /// <summary>
        /// Returns a navigation tree rooted at Teilnehmerprofil. Each Add returns the new child
        /// node, so the locals hold branches that deeper properties attach to; for example, Auftrag
        /// hangs under Teilnahmeverlauf, which hangs under the nested Teilnehmerprofil node.
        /// </summary>
        public EntityDataProvider.NavigationProperties? GetPrintNavigationParameter()
        {
            EntityDataProvider.NavigationProperties result = new("Teilnehmerprofil", "", null);
            EntityDataProvider.NavigationProperties teilnehmerprofil = result.Add("Teilnehmerprofil", "", "");
            teilnehmerprofil.Add("Berufsorte");
            teilnehmerprofil.Add("Berufswuensche", "Berufswünsche", "Berufswünsche");
            teilnehmerprofil.Add("Eigenschaften");
            teilnehmerprofil.Add("Kenntnisse");
            EntityDataProvider.NavigationProperties teilnameverlauf = teilnehmerprofil.Add("Teilnahmeverlauf", "Maßnahme_", "Tn_Maßnahme_");
            teilnameverlauf.Add("Auftrag", "Auftrag", "Tn_Maßnahme_");

            EntityDataProvider.NavigationProperties teilnameverlaufAuftragDebitor = teilnameverlauf.Add("Debitor", "", "");
            teilnameverlaufAuftragDebitor.Add("Debitor", "Kostenträger_", "Tn_Maßnahme_Kostenträger_");
            teilnameverlauf.Add("DebitorAnsprechpartner", "Kostenträger_", "Tn_Maßnahme_Kostenträger_Ansprechpartner_");

            EntityDataProvider.NavigationProperties teilnehmer = result.Add("Teilnehmer", "Tn_", "Tn_");
            teilnehmer.Add("Data", "", "Tn_").Add("Name");
            teilnehmer.Add("HauptAdresse");

            EntityDataProvider.NavigationProperties bildungstraeger = result.Add("Bildungstraeger", "Bildungsträger_", "Bildungsträger_");
            bildungstraeger.Add("Anschrift");

            result.Add("Tn_Maßnahme_Betreuer_Name"); // this is a calculated variable - for whatever reason this worked at least in the os, in the mea it wasn't even in the list calculated variables, so included it directly

            return result;
        }

        public Dictionary<string, object?> GetPrintVariables()
        {
            // No extra print variables are supplied; all printed values come from the data model
            // and the navigation tree.
            return new Dictionary<string, object?>();
        }

        public async Task<object> GetPrintDataAsync()
        {
            // Everything printed is keyed by the active registration ID taken from the stored
            // parameters.
            int activeRegId = receivedParameters.Item1.ActiveRegistrationId;

            await using QlDataContext db = ConnectionManager.NewDataContext($"{nameof(GetPrintDataAsync)}");
            // Deleted profiles are excluded here; when none remains, the method returns null and
            // no print model is built.
            Teilnehmerprofil? dbProfil = await db.Teilnehmerprofil.SingleOrDefaultAsync(x => x.TeilnahmeverlaufID == activeRegId && !x.TechDaten.Geloescht);

            if (dbProfil != null)
            {
                // The four child lists are loaded by the same registration ID and passed to the
                // print model as arrays.
                TeilnehmerprofilBerufsorte[] berufsorte = await db.TeilnehmerprofilBerufsorte.Where(x => x.TeilnehmerprofilTeilnahmeverlaufID == activeRegId).ToArrayAsync();
                TeilnehmerprofilBerufswuensche[] berufswuensche = await db.TeilnehmerprofilBerufswuensche.Where(x => x.TeilnehmerprofilTeilnahmeverlaufID == activeRegId).ToArrayAsync();
                TeilnehmerprofilEigenschaften[] eigenschaften = await db.TeilnehmerprofilEigenschaften.Where(x => x.TeilnehmerprofilTeilnahmeverlaufID == activeRegId).ToArrayAsync();
                TeilnehmerprofilKenntnisse[] kenntnisse = await db.TeilnehmerprofilKenntnisse.Where(x => x.TeilnehmerprofilTeilnahmeverlaufID == activeRegId).ToArrayAsync();

                // Zusatzdaten für Printmodel

                Mitarbeiter[] tutor = db.TeilnehmerZustaendigkeiten.Where(x => x.TeilnahmeverlaufID == dbProfil.TeilnahmeverlaufID && !x.TechDaten.Geloescht && x.Zustaendigkeit.InternArt == 1 && x.MitarbeiterID != null).ToArray().Select(x => db.Mitarbeiter.Where(m => m.ID == x.MitarbeiterID)).FirstOrDefault()?.Distinct().ToArray() ?? [];
                // With no matching employee, an empty NameType is passed on instead.
                NameType bebNam = tutor.Length > 0 ? tutor.First().Name : new NameType();
                // The training provider's address and display name come from the current mandant,
                // not from this database context.
                FirmenAdressen bildungstraegerAnschrift = MainModule.ActMandant.Adressen.SingleOrDefault(x => x.IstHauptanschrift && !x.TechDaten.Geloescht)!;
                string bildungstraegerName = MainModule.ActMandant.Anzeigename;

                Teilnahmeverlauf? tnRegistration = db.Teilnahmeverlauf.SingleOrDefault(x => x.ID == activeRegId && !x.TechDaten.Geloescht);
                // Each related property of the registration is loaded explicitly so the print
                // model can read them from the tracked entity.
                db.LoadProperty(tnRegistration!, nameof(Teilnahmeverlauf.Auftrag)); // isn't included in the relevant DataContext.Load methods
                db.LoadProperty(tnRegistration!, nameof(Teilnahmeverlauf.Betreuer));
                db.LoadProperty(tnRegistration!, nameof(Teilnahmeverlauf.EmawDaten));
                db.LoadProperty(tnRegistration!, nameof(Teilnahmeverlauf.Debitor));
                if (tnRegistration!.Debitor != null)
                {
                    // The nested Debitor is loaded only when the registration has a Debitor entry
                    // to load it from.
                    db.LoadProperty(tnRegistration.Debitor, nameof(AuftraegeDebitoren.Debitor));
                }
                db.LoadProperty(tnRegistration!, nameof(Teilnahmeverlauf.DebitorAnsprechpartner));
                db.LoadProperty(tnRegistration!, nameof(Teilnahmeverlauf.Zustaendigkeiten));
                db.LoadProperty(tnRegistration!, nameof(Teilnahmeverlauf.Zustaendigkeiten));

                // Combines the profile, its child lists, the employee name, the person data, the
                // provider details and the registration into one object for printing.
                BewerberprofilPrintModel printingModel = new(dbProfil, berufsorte, berufswuensche, eigenschaften, kenntnisse, bebNam, receivedParameters.Item2, bildungstraegerAnschrift, bildungstraegerName, tnRegistration);
                return printingModel;
            }
            return null!;
        }

        public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
        {
        }

        public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
        {
            return Task.CompletedTask;
        }

        public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
        {
        }

        public void PrintFinished(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the tracked profile for the registration, or adds a new one with only its ID
        /// set. Deleted profiles are not filtered out here, and the caller must call SaveChanges to
        /// persist a newly added profile.
        /// </summary>
        internal static Teilnehmerprofil EnsureTnProfil(QlDataContext db, int TnId)
        {
            Teilnehmerprofil? TnProfil = db.Teilnehmerprofil.FirstOrDefault(x => x.TeilnahmeverlaufID == TnId);

            if (TnProfil == null)
            {
                TnProfil = new Teilnehmerprofil { TeilnahmeverlaufID = TnId };
                db.Teilnehmerprofil.Add(TnProfil);
            }
            return TnProfil;
        }

        #endregion Printing
    }
}
