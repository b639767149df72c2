/*
 * Loads the documentation log for one participant by fanning out to four data controllers (test
 * results, fine goals, activities and held lessons) and merging their items into one list.
 * LogViewModel sets ActiveTn and the busy message before calling LoadData. The controllers are
 * built once and afterwards only switched to the current participant, and the combined results
 * replace Items in one step.
 */
using DevExpress.Mvvm;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Doku.Feinziele.Controller;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.Doku.Praktika.Controller;
using Priletra.life.Content.Doku.Testergebnisse.Controller;
using Priletra.life.Content.Doku.Unterrichte;
using Priletra.life.Content.Ziele;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Doku.Overview.ViewModels
{
    public class LogDataViewModel : ListDataItemsViewModel<IDokuDataItem>
    {
        #region Constructors
        public LogDataViewModel(LogViewModel parent)
        {
            Parent = parent;
        }
        #endregion

        #region Fields
        private readonly LogViewModel Parent;
        private List<IDataControllerBase<IDokuDataItem>> Controllers;
        #endregion
        #region Methods

        public override void LoadData(LoadEventMessage data)
        {
            // DialogService is passed as a delegate, so it is read from the parent when a
            // controller invokes it rather than here.
            InitializeControllers(Parent.ActiveTn, () => Parent.DialogService);
            LoadDataAsync(data);
            Parent.ClearBusy();
        }
        async void LoadDataAsync(LoadEventMessage data)
        {
            // All controllers load concurrently. Task.WhenAll returns their lists in controller
            // order, so the merged Items list holds test results first and held lessons last.
            var results = await Task.WhenAll(Controllers.Select(x => x.LoadDataAsync(data)));
            Items = new ObservableCollection<IDokuDataItem>(results.SelectMany(list => list));
        }
        void InitializeControllers(Teilnahmeverlauf tn, Func<IDialogService> getDialogAction)
        {
            if (Controllers == null)
            {
                Controllers = [.. new IDataControllerBase<IDokuDataItem>[]
                {
                    new TestergebnisseDataController(tn, getDialogAction).GetAdapter(),
                    new FeinzieleDataController(tn, getDialogAction).GetAdapter(),
                    new TätigkeitenDataController(tn, getDialogAction).GetAdapter(),
                    new DurchgeführteUnterrichteDataController(tn, getDialogAction).GetAdapter(),
                }];
                // On the first call the controllers get tn through their constructors, so
                // ActivateTn is skipped; later calls reuse them and only switch the participant.
                return;
            }
            foreach (var controller in Controllers)
                controller.ActivateTn(tn);
        }
        #endregion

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
    }

}
