/*
 * Abstract view model adding load and save hooks driven by LoadEventMessage and SaveEventMessage,
 * and forwarding UpdateData to the view registered on the base class.
 */
using Raldero.Infrastructure.Messages;

namespace Raldero.Infrastructure
{
    public abstract class DataViewModelBase : ViewModelBase
    {
        public abstract void LoadData(LoadEventMessage data);

        public abstract bool LoadDataRequested(LoadEventMessage data);
        
        public abstract bool SaveDataRequested(SaveEventMessage data);
        
        public abstract void SaveData(SaveEventMessage data);

        public void UpdateData()
        {
            // View is assigned only through ViewModelBase.RegisterView, so a view must be
            // registered before this call.
            base.View.UpdateData();
        }
    }
}
