/*
 * Loads and saves the soft-skill entries of one registration, sorted into four competence groups.
 * LoadData reads the registration from the navigation parameter, and SaveData and SaveEigenschaft
 * rely on it later, so LoadData must run before any save. Rows are fetched once, wrapped in
 * EigenschaftViewModel objects, and split by Gruppe into four EigenschaftenGroupViewModel
 * instances that share one add dialog. SaveDataRequested reports whether any entry changed.
 * SaveData writes every entry through SaveEigenschaft, commits once, and rebuilds the groups when
 * new entries were inserted.
 */
using DevExpress.Mvvm;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.MessageBus;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Bewerberprofil.ViewModels.Items;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Bewerberprofil
{
    public class SoftskillsViewModel : NavigationAwareDataViewModelBase
    {
        /// <summary>
        /// Set in LoadData; its ActiveRegistrationId filters the loaded rows and is stamped on each
        /// new row.
        /// </summary>
        private CommonViewParameters parameters;

        public EigenschaftenGroupViewModel Methodenkompetenzen
        {
            get => GetValue<EigenschaftenGroupViewModel>();
            set => SetValue(value);
        }

        public EigenschaftenGroupViewModel UmsetzungsTeilkompetenz
        {
            get => GetValue<EigenschaftenGroupViewModel>();
            set => SetValue(value);
        }

        public EigenschaftenGroupViewModel SozialTeilkompetenz
        {
            get => GetValue<EigenschaftenGroupViewModel>();
            set => SetValue(value);
        }

        public EigenschaftenGroupViewModel PersonaleTeilkompetenz
        {
            get => GetValue<EigenschaftenGroupViewModel>();
            set => SetValue(value);
        }



        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        public override void LoadData(LoadEventMessage data)
        {
            SetBusy("Eigenschaften/Kompetenzen werden abgerufen...");
            // Cast directly, so a navigation parameter of any other type throws here.
            parameters = (CommonViewParameters)NavigationParameter;

            using (var context = ConnectionManager.NewDataContext())
            {
                LoadEigenschaften(context);
                ClearBusy();
            }
        }


        private void LoadEigenschaften(QlDataContext db)
        {
            // ToArray runs the query once, but the Select after it is lazy, so each of the four
            // Where filters below enumerates it again and builds fresh view models, keeping only
            // those of its own group. An entry whose Gruppe matches none of the four groups
            // appears in none of them.
            var Items = db.TeilnehmerprofilEigenschaften
                .Where(x => x.TeilnehmerprofilTeilnahmeverlaufID == this.parameters.ActiveRegistrationId)
                .ToArray()
                .Select(x => new EigenschaftViewModel(x));

            // One dialog service is handed to all four groups.
            var AddSkillDialog = GetDialogService("AddSkillDialog");

            Methodenkompetenzen = new EigenschaftenGroupViewModel(Raldero.Types.Enums.KompetenzGruppen.Methodenkompetenz,
                new System.Collections.ObjectModel.ObservableCollection<EigenschaftViewModel>(Items.Where(x => x.Gruppe == Raldero.Types.Enums.KompetenzGruppen.Methodenkompetenz)), AddSkillDialog);

            UmsetzungsTeilkompetenz = new EigenschaftenGroupViewModel(Raldero.Types.Enums.KompetenzGruppen.Umsetzungskompetenz,
                new System.Collections.ObjectModel.ObservableCollection<EigenschaftViewModel>(Items.Where(x => x.Gruppe == Raldero.Types.Enums.KompetenzGruppen.Umsetzungskompetenz)), AddSkillDialog);

            SozialTeilkompetenz = new EigenschaftenGroupViewModel(Raldero.Types.Enums.KompetenzGruppen.Sozialkompetenz,
                new System.Collections.ObjectModel.ObservableCollection<EigenschaftViewModel>(Items.Where(x => x.Gruppe == Raldero.Types.Enums.KompetenzGruppen.Sozialkompetenz)), AddSkillDialog);

            PersonaleTeilkompetenz = new EigenschaftenGroupViewModel(Raldero.Types.Enums.KompetenzGruppen.Personalkompetenz,
                new System.Collections.ObjectModel.ObservableCollection<EigenschaftViewModel>(Items.Where(x => x.Gruppe == Raldero.Types.Enums.KompetenzGruppen.Personalkompetenz)), AddSkillDialog);
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            // Returns true as soon as any entry in any group reports HasChanges; for example, one
            // edited Sozialkompetenz entry on its own is enough to trigger a save.
            if(Methodenkompetenzen.TeilkompetenzenListe.Any(x => x.HasChanges) ||
                UmsetzungsTeilkompetenz.TeilkompetenzenListe.Any(x => x.HasChanges) ||
                SozialTeilkompetenz.TeilkompetenzenListe.Any(x => x.HasChanges) ||
                PersonaleTeilkompetenz.TeilkompetenzenListe.Any(x => x.HasChanges))
            {
                return true;
            }
            return false;
        }
        public override bool SaveData(SaveEventMessage data)
        {
            SetBusy("Softskills werden gespeichert...");
            using (var context = ConnectionManager.NewDataContext())
            {
                // Runs before any entry is written, using the same context.
                BewerberprofilPageViewModel.EnsureTnProfil(context, this.parameters.ActiveRegistrationId);

                // Computed before the loops, where an ID of 0 marks an entry that is not yet
                // stored. When any such entry exists, the groups are rebuilt after the commit, so
                // these entries are replaced by view models read from their stored rows.
                bool Reload = Methodenkompetenzen.TeilkompetenzenListe.Any(x => x.ID == 0) ||
                    UmsetzungsTeilkompetenz.TeilkompetenzenListe.Any(x => x.ID == 0) ||
                    SozialTeilkompetenz.TeilkompetenzenListe.Any(x => x.ID == 0) ||
                    PersonaleTeilkompetenz.TeilkompetenzenListe.Any(x => x.ID == 0);

                // Each loop walks a copy because SaveEigenschaft may remove entries from the live
                // list while the loop runs.
                foreach (var Item in Methodenkompetenzen.TeilkompetenzenListe.ToList())
                    SaveEigenschaft(context, Item, Methodenkompetenzen);

                foreach (var Item in UmsetzungsTeilkompetenz.TeilkompetenzenListe.ToList())
                    SaveEigenschaft(context, Item, UmsetzungsTeilkompetenz);

                foreach (var Item in SozialTeilkompetenz.TeilkompetenzenListe.ToList())
                    SaveEigenschaft(context, Item, SozialTeilkompetenz);

                foreach (var Item in PersonaleTeilkompetenz.TeilkompetenzenListe.ToList())
                    SaveEigenschaft(context, Item, PersonaleTeilkompetenz);

                try
                {
                    // A single commit covers all four groups, so the inserts and updates from
                    // every group are saved together, and the rebuild below reads the rows back
                    // through the same context.
                    context.SaveChanges();

                    if (Reload)
                        LoadEigenschaften(context);
                }
                catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException Ex)
                {
                    // When the retry limit is reached, the underlying exception is thrown instead,
                    // if there is one.
                    if (Ex.InnerException != null) throw Ex.InnerException;
                    throw;
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // Runs on success and on any exception, so the busy state is cleared after
                    // every save attempt.
                    ClearBusy();
                }

                return true;
            }
        }
        /// <summary>
        /// Maps one view model to its row: an ID of 0 creates a row for the active registration,
        /// and any other ID fetches the row by ID. For example, entries with IDs 0, 5 and 7, where
        /// row 7 no longer exists, give one insert, one update of row 5, and the removal of entry 7
        /// from its group without writing anything.
        /// </summary>
        private void SaveEigenschaft(QlDataContext db, EigenschaftViewModel item, EigenschaftenGroupViewModel groupVm)
        {
            TeilnehmerprofilEigenschaften innerItem;
            bool flag = item.ID == 0;

            if (flag)
            {
                innerItem = new TeilnehmerprofilEigenschaften();
                innerItem.TeilnehmerprofilTeilnahmeverlaufID = this.parameters.ActiveRegistrationId;
            }
            else
            {
                innerItem = (from x in db.TeilnehmerprofilEigenschaften
                             where x.ID == item.ID
                             select x).SingleOrDefault();

                if (innerItem == null)
                {
                    groupVm.TeilkompetenzenListe.Remove(item);
                    return;
                }
            }

            // Values are copied before a new row is added to the set, while a fetched row is
            // updated in place.
            item.WriteValues(innerItem);

            if (flag)
                db.TeilnehmerprofilEigenschaften.Add(innerItem);
        }
    }
}
