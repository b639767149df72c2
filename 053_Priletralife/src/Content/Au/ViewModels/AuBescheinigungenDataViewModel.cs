/*
 * Holds the list of certificate view models for the page and forwards each user action either to
 * the data controller or to AuFileManager. It then applies the result to Items: added items are
 * appended, and deleted items are removed one by one as the controller yields them. During loading
 * it uses the parent view model to show a busy message and to announce AvailableTags. Tags are
 * stored on the controller.
 */
using DevExpress.Mvvm;
using Priletra.life.Content.Au.Controller;
using Priletra.life.Content.Au.Manager;
using Priletra.life.Content.ViewModels;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Collections;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.Au.ViewModels
{
    public class AuBescheinigungenDataViewModel : ListDataItemsViewModel<AuBescheinigungViewModel>, ISupportsTagsList
    {
        private readonly AuBescheinigungenViewModel Parent;
        internal readonly AuBescheinigungenDataController Controller;

        public AuBescheinigungenDataViewModel(AuBescheinigungenViewModel parent,
            AuBescheinigungenDataController controller)
        {
            Parent = parent;
            Controller = controller;
        }


        #region Commands
        /// <summary>
        /// The template is passed through for follow-up certificates. The list grows only when the
        /// controller returns an item, so a null result, for example from a cancelled dialog,
        /// leaves Items unchanged.
        /// </summary>
        internal async void StartAdd(AuBescheinigungViewModel? template = null)
        {
            var item = await Controller.StartAddAsync(template);

            if (item != null)
            {
                Items.Add(item);
            }
        }

        internal void StartEdit()
        {
            // The returned task is not awaited, and Items is not touched here.
            Controller.StartEditAsync(SelectedItem);
        }

        internal async void StartDelete()
        {
            // Each item the controller yields is removed as soon as it arrives, so a partial run
            // removes only the items already yielded.
            await foreach (var item in Controller.StartDeleteAsync(SelectedItems.ToArray()))
            {
                Items.Remove(item);
            }
        }

        internal void StartCopyToVe()
        {
            Controller.StartCopyToVe(SelectedItem);
        }

        internal void StartOpenFile()
        {
            // These file actions use SelectedItem.Id; the parent enables them only for a selected
            // item that has HasScan set.
            AuFileManager.Instance.OpenFile(SelectedItem.Id);
        }

        internal void StartPrintFile()
        {
            AuFileManager.Instance.PrintFile(SelectedItem.Id);
        }

        internal void StartSendFile()
        {
            AuFileManager.Instance.MailFile(SelectedItem.Id);
        }
        #endregion


        #region Data Loading
        public override async void LoadData(LoadEventMessage data)
        {
            Parent.SetBusy("AU-Bescheinigungen werden abgerufen...");

            try
            {
                var items = await Controller.LoadDataAsync(data);
                // Replaces the whole collection instead of clearing the existing one.
                Items = new(items);

                // Tells the parent that AvailableTags may have changed after the load, since the
                // tags live on the controller.
                Parent.Changed("AvailableTags");
            }
            finally
            {
                // Runs even if loading throws, so the busy state is always cleared.
                Parent.ClearBusy();
            }
        }

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// Declines save requests; editing goes through the controller.
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return false;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            return true;
        }
        #endregion


        #region ISupportsTagsList Members
        /// <summary>
        /// Reads and writes go straight to the controller, so the tags stay shared with it.
        /// </summary>
        public CategoryDisplayViewModel[] AvailableTags
        {
            get => Controller.AvailableTags;
            set => Controller.AvailableTags = value;
        }
        #endregion
    }
}
