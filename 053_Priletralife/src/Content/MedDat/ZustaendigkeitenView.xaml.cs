/*
 * Shows and edits one person's responsibilities. The view creates its view model, hooks the
 * responsibilities control's add, change and edit events, and forwards each to the parent page
 * view model. LoadData takes the person ID and the parent view model from the navigation parameter
 * tuple, then loads the person's entries and the selectable responsibility types. The add, edit
 * and removal handlers save through the db context field and keep the observable list in step with
 * what was saved.
 */
using DevExpress.Xpf.Bars;
using Raldero.Infrastructure.BaseClasses;
using Priletra.life.Components;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Responsibilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Raldero.Infrastructure.Messages;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.ObjectModel;

namespace Priletra.life.Content.MedDat
{
    /// <summary>
    /// The handlers below use personId and ParentVM. LoadData sets both from the navigation
    /// parameter.
    /// </summary>
    internal class ZustaendigkeitenViewModel : NavigationAwareDataViewModelBase
    {
        private QlDataContext db;
        public MedDatPageViewModel ParentVM;

        public ObservableCollection<MedDatZuständigkeiten> MedZustaendigkeiten { get => GetValue<ObservableCollection<MedDatZuständigkeiten>>(); set => SetValue(value); }
        public List<Zustaendigkeiten> Zustaendigkeitsarten { get => GetValue<List<Zustaendigkeiten>>(); set => SetValue(value); }

        private int personId;

        public ZustaendigkeitenViewModel()
        {
            MedZustaendigkeiten = new ObservableCollection<MedDatZuständigkeiten>();
            Zustaendigkeitsarten = new List<Zustaendigkeiten>();
        }

        /// <summary>
        /// The override is async void, so exceptions do not reach the caller as a task. The busy
        /// text is cleared in finally even when the load throws. NavigationParameter must be an
        /// (int, MedDatPageViewModel) tuple; the explicit cast throws for any other shape.
        /// </summary>
        public async override void LoadData(LoadEventMessage data)
        {
            base.SetBusy("Zuständigkeiten werden geladen...");

            try
            {
                var navigationParameters = ((int, MedDatPageViewModel))NavigationParameter;
                this.personId = navigationParameters.Item1;
                this.ParentVM = navigationParameters.Item2;

                await LoadDataAsync();
            }
            finally
            {
                ClearBusy();
            }
        }

        /// <summary>
        /// Clearing and refilling keeps the same collection instances, so bindings stay attached
        /// and a reload replaces entries instead of appending. The removal loops at the end copy
        /// their matches with ToArray, because removing from the collection while enumerating it
        /// would throw. Entries already flagged as deleted are not removed there.
        /// </summary>
        private async Task LoadDataAsync()
        {                
            MedZustaendigkeiten.Clear();
            Zustaendigkeitsarten.Clear();

            var meddatZustaendigkeiten = await new MedDatZuständigkeiten().GetByIdFilteredAsync(PersonId: personId);
            foreach (var ztkeit in meddatZustaendigkeiten)
            {
                MedZustaendigkeiten.Add(ztkeit);
            }

            var zustaendigkeiten = await new Zustaendigkeiten().GetAllAsync();
            // Only internal types with InternArt 0 or 1 are taken, ordered 0 before 1. After them
            // come all non-internal types in the order returned. Other internal types never reach
            // the selectable list.
            var itemsInterneZtkeit = zustaendigkeiten.Where(x => x.IstIntern && (x.InternArt == 0 || x.InternArt == 1)).OrderBy(x => x.InternArt); //Berater und Ansprechpartner stehen an erster Stelle
            foreach (var itemInterneZtkeit in itemsInterneZtkeit)
            {
                Zustaendigkeitsarten.Add(itemInterneZtkeit);
            }
            var itemsKundenZtkeit = zustaendigkeiten.Where(x => !x.IstIntern);
            foreach (var itemKundenZtkeit in itemsKundenZtkeit)
            {
                Zustaendigkeitsarten.Add(itemKundenZtkeit);
            }

            //Zuständigkeiten ohne Kontakt werden entfernt
            foreach (var ztkeit in MedZustaendigkeiten.Where(x => !x.KontaktID.HasValue && !x.TechDaten.Geloescht).ToArray())
                MedZustaendigkeiten.Remove(ztkeit);

            //Zuständigkeiten von Kontakten, die nicht mehr existieren, werden entfernt
            foreach (var ztkeit in MedZustaendigkeiten.Where(x => x.Kontakt == null && x.KontaktID.HasValue && !x.TechDaten.Geloescht).ToArray())
                MedZustaendigkeiten.Remove(ztkeit);
        }

        /// <summary>
        /// Load and save requests are always accepted.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {

            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {

            return true;
        }

        /// <summary>
        /// Does nothing, because each handler calls SaveChanges itself right after its change.
        /// </summary>
        public override bool SaveData(SaveEventMessage data)
        {

            return true;
        }

        /// <summary>
        /// Saves the pending context changes, then drops every entry flagged as deleted from the
        /// visible list.
        /// </summary>
        public void OnItemRemoved()
        {
            base.SetBusy("Änderungen werden gespeichert...");

            try
            {

                db.SaveChanges();
            }
            catch (System.Data.Entity.Infrastructure.RetryLimitExceededException ex)
            {
                ClearBusy();
                if (ex.InnerException != null)
                {
                    throw ex.InnerException;
                }
                throw;
            }
            catch
            {
                ClearBusy();
                throw;
            }
            
            // Removing only after a successful save keeps deleted entries visible if saving
            // throws; in that case the busy state is cleared before the exception is rethrown.
            foreach (var ztkeit in MedZustaendigkeiten.Where(x => x.TechDaten.Geloescht).ToArray())
                MedZustaendigkeiten.Remove(ztkeit);                                

            ClearBusy();
        }

        /// <summary>
        /// If the dialog is confirmed, the changes are saved and contact names reloaded. If it is
        /// cancelled, the entry's pending changes are rejected in the context. Save errors are
        /// rethrown the same way as in OnItemRemoved, but no busy state is set here.
        /// </summary>
        public void OnEditRequired(MedDatZuständigkeiten Entry, IEnumerable<Zustaendigkeiten> zustaendigkeitsarten)
        {
            if (ParentVM.EditResponsibilityByDialog(Entry, zustaendigkeitsarten))
            {
                try
                {
                    db.SaveChanges();
                    ReloadContactNames();
                }
                catch (System.Data.Entity.Infrastructure.RetryLimitExceededException ex)
                {
                    if (ex.InnerException != null)
                    {
                        throw ex.InnerException;
                    }
                    throw;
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

        /// <summary>
        /// Returns silently when the manager refuses a new responsibility. The entry starts with
        /// the first allowed type, status 0 and a period from now; First throws if the allowed
        /// selection is empty.
        /// </summary>
        public void OnAddRequired(IEnumerable<Zustaendigkeiten> zustaendigkeitsarten)
        {
            if (!ZuständigkeitenManager.Instance.CanAddZuständigkeit(zustaendigkeitsarten)) 
                return;

            var validSelection = ZuständigkeitenManager.Instance.GetAllowedZuständigkeiten(zustaendigkeitsarten, null);

            var Entry = new MedDatZuständigkeiten() { 
                PersonID = personId, 
                Zustaendigkeit = validSelection.ToList().First(), 
                Status = 0, 
                Zeitraum = new ZeitraumType() { Von = DateTime.Now } 
            };

            if (ParentVM.AddResponsibilityByDialog(Entry, zustaendigkeitsarten))
            {
                // The entry joins the context only after the dialog is confirmed. It joins the
                // visible list only after SaveChanges succeeds, so a failed save leaves it out of
                // the list.
                db.ZustaendigkeitenBase.AddObject(Entry);

                try
                {
                    db.SaveChanges();
                    MedZustaendigkeiten.Add(Entry);
                    ReloadContactNames();
                }
                catch (System.Data.Entity.Infrastructure.RetryLimitExceededException ex)
                {
                    if (ex.InnerException != null)
                    {
                        throw ex.InnerException;
                    }
                    throw;
                }
                catch
                {
                    throw;
                }
            }
        }
        
    }        

    public partial class ZustaendigkeitenView : UserControl
    {
        private ZustaendigkeitenViewModel viewModel;

        /// <summary>
        /// The view model becomes DataContext before InitializeComponent, so bindings resolve
        /// against it at once. The control events are wired afterwards because
        /// ZuständigkeitenControl exists only once the XAML has loaded.
        /// </summary>
        public ZustaendigkeitenView()
        {
            viewModel = new ZustaendigkeitenViewModel();
            DataContext = viewModel;

            InitializeComponent();

            ZuständigkeitenControl.AddRequired += ZuständigkeitenControl_AddRequired;
            ZuständigkeitenControl.DataChanged += ZuständigkeitenControl_ItemRemoved;
            ZuständigkeitenControl.EditMedDatRequired += ZuständigkeitenControl_EditRequired;
        }

        /// <summary>
        /// Forwards to the parent together with the loaded types, which limit what can be chosen.
        /// </summary>
        private void ZuständigkeitenControl_AddRequired()
        {
            viewModel.ParentVM.StartAddResponsibility(viewModel.Zustaendigkeitsarten);
        }

        /// <summary>
        /// DataChanged is treated as a removal: the parent is told first, then the control is
        /// refreshed to show the current list.
        /// </summary>
        private void ZuständigkeitenControl_ItemRemoved()
        {
            viewModel.ParentVM.ItemRemovedResponsibility();

            ZuständigkeitenControl.Refresh();
        }

        private void ZuständigkeitenControl_EditRequired(MedDatZuständigkeiten Entry)
        {
            viewModel.ParentVM.StartEditResponsibility(Entry, viewModel.Zustaendigkeitsarten);
        }        
    }
}
