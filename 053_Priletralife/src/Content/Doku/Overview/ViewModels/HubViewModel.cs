/*
 * Drives the hub view. On load it shows a busy message, fetches the participant's active
 * registration and derives the order type from that registration's order-type short code. It then
 * hands the load to a HubDataViewModel that was created with this view model as its parent. Load
 * and save requests are always accepted, and saving writes nothing.
 */
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.TeilnehmerManagement.Operations;
using System.Collections;
using System.Collections.Generic;

namespace Priletra.life.Content.Doku.Overview.ViewModels
{
    public class HubViewModel : NavigationAwareDataViewModelBase
    {
        #region Constructors
        public HubViewModel()
        {
            this.Data = new HubDataViewModel(this);
        }
        #endregion

        #region Properties
        public HubDataViewModel Data
        {
            get => GetValue<HubDataViewModel>();
            set => SetValue(value);
        }

        public Teilnahmeverlauf ActiveTn { get; set; }
        public Auftragstyp Auftragstyp { get; set; }
        public IEnumerable FilteredItems
        {
            get => GetValue<IEnumerable>();
            set => SetValue(value);
        }
        #endregion
        #region Methods

        public override void LoadData(LoadEventMessage data)
        {
            base.SetBusy("Ansicht wird vorbereitet...");
            // ActiveTn and Auftragstyp are set before Data.LoadData runs, so they are in place
            // when the child, which holds this view model, loads. The chain Auftrag.Typ.Kuerzel
            // expects a registration that has an order with a type.
            ActiveTn = MainModule.TeilnehmerOperations.GetActiveRegistration();
            this.Auftragstyp = AufträgeManager.GetOrderTypeEnum(ActiveTn.Auftrag.Typ.Kuerzel);
            this.Data.LoadData(data);
        }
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
