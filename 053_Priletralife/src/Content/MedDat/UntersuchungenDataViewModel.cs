/*
 * Holds the examination list and passes add, edit, delete and load to its controller, keeping
 * Items in step with what the controller returns. Saving does nothing here and always reports
 * success.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.MedDat.Controller;

namespace Priletra.life.Content.MedDat
{
    public class UntersuchungenDataViewModel : ListDataItemsViewModel<UntersuchungViewModel>
    {
        /// <summary>
        /// UntersuchungenViewModel reaches this same controller to point it at another person and
        /// registration.
        /// </summary>
        internal readonly UntersuchungenDataController Controller;

        public UntersuchungenDataViewModel(UntersuchungenDataController controller)
        {
            Controller = controller;
        }

        /// <summary>
        /// The method is async void, so callers cannot await it or catch its exceptions. A null
        /// result from the controller leaves the list unchanged.
        /// </summary>
        internal async void StartAdd(UntersuchungViewModel? template = null)
        {
            var item = await Controller.StartAddAsync(template);
            if (item != null) {
                Items.Add(item);
            }
        }

        internal void StartEdit()
        {
            // The returned task is not awaited, and the list is not changed here.
            Controller.StartEditAsync(SelectedItem);
        }

        internal async void StartDelete()
        {
            // A multi-selection takes precedence. Otherwise only the single SelectedItem is sent,
            // wrapped in an array. Items are removed one by one as the controller yields them.
            if (SelectedItems.Any()) {
                await foreach (var item in Controller.StartDeleteAsync(SelectedItems.ToArray()))
                {
                    Items.Remove(item);
                }
            } else {
                await foreach (var item in Controller.StartDeleteAsync([SelectedItem])) {
                    
                    Items.Remove(item);
                }
            }
        }

        public override async void LoadData(LoadEventMessage data)
        {
            var dataEntities = await Controller.LoadDataAsync(data);

            // The whole collection is replaced and the selection cleared before the callback
            // signals that loading is done.
            Items = new ObservableCollection<UntersuchungViewModel>(dataEntities);
            SelectedItem = null;

            data.Callback();
        }

        public override bool LoadDataRequested(LoadEventMessage data) => true;

        public override bool SaveDataRequested(SaveEventMessage data) => true;
        public override bool SaveData(SaveEventMessage data) => true;

    }
}
