/*
 * Loads the non-deleted responsibilities of one person and the responsibility types the current
 * client may assign, keeping one data context open for later edits. The person id and parent page
 * view model come from the navigation parameter in `LoadData`, which must run before any `On…`
 * method because it creates the context they save through. The save overrides do nothing. Instead,
 * add, edit and removal each call `SaveChanges` immediately and keep the bound collection in step
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.ErrorHandling;
using Priletra.life.Identity;
using Priletra.life.Managers.Responsibilities;
using Priletra.life.Types;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace Priletra.life.Content.MedDat
{
    class ZustaendigkeitenViewModel : NavigationAwareDataViewModelBase
    {
        /// <summary>
        /// Replaced on every load; all entities shown here are tracked by it, so later
        /// `SaveChanges` and `RejectChanges` calls act on them.
        /// </summary>
        private QlDataContext db;

        public ObservableCollection<MedDatZuständigkeiten> MedZustaendigkeiten
        {
            get => GetValue<ObservableCollection<MedDatZuständigkeiten>>();
            set => SetValue(value);
        }

        public List<Zustaendigkeiten> Zustaendigkeitsarten
        {
            get => GetValue<List<Zustaendigkeiten>>();
            set => SetValue(value);
        }

        public MedDatPageViewModel ParentVM;
        private int personId;

        public ZustaendigkeitenViewModel()
        {
            MedZustaendigkeiten = new ObservableCollection<MedDatZuständigkeiten>();
            Zustaendigkeitsarten = new List<Zustaendigkeiten>();
        }

        #region Load and Save
        #region Loading

        public override bool LoadDataRequested(LoadEventMessage data) => true;

        public override async void LoadData(LoadEventMessage data)
        {
            SetBusy("Zuständigkeiten werden geladen...");
            try
            {
                // Throws `InvalidCastException` unless the navigation parameter is a `(int,
                // MedDatPageViewModel)` tuple; the busy indicator is still cleared by the
                // `finally`.
                var navigationData = (ValueTuple<int, MedDatPageViewModel>)NavigationParameter;
                this.personId = navigationData.Item1;
                ParentVM = navigationData.Item2;
                await LoadDataAsync();
            }
            finally
            {
                ClearBusy();
            }
        }

        private async Task LoadDataAsync()
        {
            this.db = ConnectionManager.NewDataContext("LoadDataAsync");

            // Es werden nur nicht gelöschte Zuständigkeiten für die ausgewählte Person geladen
            var medZustaendigkeiten = new ObservableCollection<MedDatZuständigkeiten>(
                    await db.ZustaendigkeitenBase.OfType<MedDatZuständigkeiten>().Include("Kontakt")
                    .Where(x => !x.TechDaten.Geloescht && x.PersonID == this.personId).OrderBy(x => x.ID).ToArrayAsync());

            // Only types of the current client flagged `IstRehaZust` and not deleted; the
            // filtering below runs in memory.
            var internalTypesFromDB = await db.Zustaendigkeiten.Where(x => x.MandantID == IdentityManager.ClientId && x.IstRehaZust
                 && !x.TechDaten.Geloescht).OrderBy(x => x.Bezeichnung).ToArrayAsync();
            MedZustaendigkeiten = medZustaendigkeiten;
            // Keeps every non-internal type, plus internal ones whose `InternArt` is above zero
            // and not 1. For example, internal types with `InternArt` 0 or 1 drop out and 2 stays.
            // Sorting descending on `IstIntern` lists internal types first, ordered by `InternArt`
            // and then name.
            Zustaendigkeitsarten = internalTypesFromDB.Where(x => ((x.IstIntern) && (x.InternArt > 0) && (x.InternArt != 1)) || (!x.IstIntern))
                .OrderByDescending(x => x.IstIntern).ThenBy(x=>x.InternArt).ThenBy(x=>x.Bezeichnung)
                .ToList();
        }
        #endregion

        #region Saving 

        public override bool SaveDataRequested(SaveEventMessage data) => true;

        /// <summary>
        /// Always reports success without saving; changes are written by the `On…` methods as they
        /// happen.
        /// </summary>
        public override bool SaveData(SaveEventMessage data) => true;

        /// <summary>
        /// Writes whatever changes are pending in the context. Only if that succeeds does execution
        /// reach the loop, which drops entries flagged `Geloescht` from the bound collection. If
        /// saving fails, the exception propagates and the list stays unchanged.
        /// </summary>
        public void OnItemRemoved()
        {
            SetBusy("Änderungen werden gespeichert...");
            try
            {
                db.SaveChanges(); // Änderungen an Basisklasse
            }
            catch (RetryLimitExceededException e)
            {
                // Rethrows the underlying database exception when the retry wrapper has one, so
                // callers see the real cause.
                if (e.InnerException != null)
                {
                    throw e.InnerException;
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
            finally
            {
                ClearBusy();
            }

            // `ToArray` copies the matches first, because removing from the collection while
            // enumerating it would throw.
            foreach (var t in MedZustaendigkeiten.Where(x => x.TechDaten.Geloescht).ToArray())
            {
                MedZustaendigkeiten.Remove(t);
            }
        }

        public void OnEditRequired(MedDatZuständigkeiten Entry, IEnumerable<Zustaendigkeiten> zustaendigkeitsarten)
        {
            // The dialog edits `Entry` in place. On confirm the edits are saved; on cancel
            // `RejectChanges` reverts that entry in the context.
            if (ParentVM.EditResponsibilityByDialog(Entry, zustaendigkeitsarten))
            {
                try
                {
                    db.SaveChanges(); // Änderungen an Basisklasse
                    ReloadContactNames();
                }
                catch (RetryLimitExceededException e)
                {
                    if (e.InnerException != null)
                    {
                        throw e.InnerException;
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
            else
            {
                db.RejectChanges(Entry);
            }
        }

        public void OnAddRequired(IEnumerable<Zustaendigkeiten> zustaendigkeitsarten)
        {
            // Returns silently when the manager allows no new responsibility for these types.
            if (!ZuständigkeitenManager.Instance.CanAddZuständigkeit(zustaendigkeitsarten))
                return;

            var allowedZustaendigkeiten = ZuständigkeitenManager.Instance.GetAllowedZuständigkeiten(zustaendigkeitsarten).ToList();

            // Defaults to the first allowed type, active status and a period starting now, for the
            // dialog to adjust.
            var newDbEntry = new MedDatZuständigkeiten
            {
                PersonID = this.personId,

                Zustaendigkeit = allowedZustaendigkeiten.First(),
                Status = (int)Raldero.Types.Enums.ResponsibilityState.Active,
                Zeitraum = new ZeitraumType { Von = DateTime.Now }
            };

            if (ParentVM.AddResponsibilityByDialog(newDbEntry, zustaendigkeitsarten))
            {
                // The entity joins the context only after the dialog is confirmed. It is added to
                // the bound collection only after a successful save.
                db.ZustaendigkeitenBase.AddObject(newDbEntry);
                try
                {
                    db.SaveChanges();
                    MedZustaendigkeiten.Add(newDbEntry);
                    ReloadContactNames();
                }
                catch (RetryLimitExceededException e)
                {
                    if (e.InnerException != null)
                    {
                        throw e.InnerException;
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
        #endregion
        #endregion

        private void ReloadContactNames()
        {
            // Entries with a contact id but no loaded contact, such as one just added or switched
            // to another contact in the dialog.
            var contactIds = MedZustaendigkeiten.Where(x => x.Kontakt == null && x.KontaktID.HasValue).Select(x => x.KontaktID).ToList();
            if (!contactIds.Any())
                return;

            // The result is discarded. Loading these contacts into the tracked context lets Entity
            // Framework fill the `Kontakt` navigation properties of the matching entries.
            db.FirmenBase.OfType<Kontakte>().Where(d => contactIds.Contains(d.ID)).ToArraySafe();

            db.DetectChanges();
        }
    }
}
