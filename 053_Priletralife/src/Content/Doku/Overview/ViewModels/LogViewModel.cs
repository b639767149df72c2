/*
 * Drives the documentation log view. LoadData shows a busy message, resolves the active
 * registration and its order type, and then hands over to the LogDataViewModel it created with
 * itself as parent; that child clears the busy state. Load and save requests are all accepted, and
 * saving persists nothing.
 */
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku.Feinziele.Controller;
using Priletra.life.Content.Doku.Testergebnisse.Controller;
using Priletra.life.Content.Ziele;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.TeilnehmerManagement.Operations;
using System.Collections;
using System.Collections.Generic;

namespace Priletra.life.Content.Doku.Overview.ViewModels
{
    public class LogViewModel : NavigationAwareDataViewModelBase
    {

        public LogViewModel()
        {
            this.Data = new LogDataViewModel(this);
        }


        #region Properties
        public LogDataViewModel Data
        {
            get => GetValue<LogDataViewModel>();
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
            // Order matters: LogDataViewModel.LoadData reads Parent.ActiveTn to set up its
            // controllers, so the registration must be stored before the call below.
            ActiveTn = MainModule.TeilnehmerOperations.GetActiveRegistration();
            // Auftragstyp comes from the short code of the registration's order type, so the
            // registration must have an order with a type.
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
