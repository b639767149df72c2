/*
 * Drives the working-time screen. On navigation it reads the source type and id from the
 * parameter, picks an order or client data view model, and loads it. Save and reject requests from
 * the UI are forwarded to that data view model, which is reused across loads while the source type
 * stays the same.
 */
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Resources;
using System;
using System.Runtime.CompilerServices;

namespace Priletra.life.Managers.Arbeitszeiten
{
    public class WorkingTimeViewModel : NavigationAwareDataViewModelBase
    {
        public WorkingTimeViewModel()
        {
            ArbeitszeitActionRequiredCommand = new RelayCommand<ArbeitszeitActionEventArgs>(ArbeitszeitActionRequiredCommandExecuted);
        }

        /// <summary>
        /// Id from the most recent load; SaveData passes it on.
        /// </summary>
        private int SourceId;

        public WorkingTimeDataViewModelBase Data
        {
            get { return GetValue<WorkingTimeDataViewModelBase>(nameof(Data)); }
            set { SetValue(value, nameof(Data)); }
        }

        public RelayCommand<string> ActionCommand
        {
            // Each read builds a new command; only "ADD" can execute.
            get { return new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute); }
        }

        public void ActionCommandExecuted(string parameter)
        {
            switch (parameter)
            {
                case "ADD": break;
                case "DUPLICATE": break;
                case "EDIT": break;
                case "DEL": break;
            }
        }

        public bool ActionCommandCanExecute(string parameter)
        {
            switch (parameter)
            {
                case "ADD":
                    return true;
                case "DUPLICATE":
                case "EDIT":
                case "DEL":
                default:
                    return false;
            }
        }

        public RelayCommand<ArbeitszeitActionEventArgs> ArbeitszeitActionRequiredCommand { get; }
        internal void ArbeitszeitActionRequiredCommandExecuted(ArbeitszeitActionEventArgs e)
        {
            switch (e.Action)
            {
                case ArbeitszeitArgActions.Save:
                    // Save goes through this view model's SaveData, which ignores its argument and
                    // delegates to Data.
                    this.SaveData(null);
                    break;
                case ArbeitszeitArgActions.RejectChanges:
                    this.Data.RejectChanges(e);
                    break;
            }
        }

        public override async void LoadData(LoadEventMessage data)
        {
            // Busy state is set before the navigation parameter is read and cleared after the
            // awaited load.
            SetBusy("Arbeitszeiten werden abgerufen...");
            var navigationParameter = (WorkingTimeViewParameter)NavigationParameter;
            SourceId = navigationParameter.IdentifierFunction(); 

            // A new data view model is created only on first load or when the source type changes,
            // for example when switching from an order to a client.
            if (this.Data == null || this.Data.EntityType != navigationParameter.SourceType)
                this.Data = EvaluateDataViewModel(navigationParameter.SourceType);
            await this.Data.LoadDataAsync(SourceId);
            ClearBusy();
        }

        private WorkingTimeDataViewModelBase EvaluateDataViewModel(Type sourceEntityType)
        {
            // Matches on the short type name only; any type other than Auftraege or Mandanten
            // throws NotImplementedException.
            switch (sourceEntityType.Name)
            {
                case nameof(Auftraege):
                    return new OrderWorkingTimeDataViewModel();
                case nameof(Mandanten):
                    return new ClientWorkingTimeDataViewModel();
                default: 
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Accepts every load request.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// Accepts every save request.
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            return this.Data.SaveData(SourceId);
        }
    }
}
