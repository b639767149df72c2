/*
 * Shows the transfer protocol as a list of KursProtocolModel entries, newest first, and opens the
 * selected entry in a dialog. LoadData sets the busy message, empties Items and starts
 * LoadDataAsync. LoadDataAsync fetches the entries through a ProtocolManager it creates on first
 * use and clears the busy state when it finishes. The load is not awaited, so LoadData returns
 * before any entry is added. The save hooks report success without storing anything.
 */
using Priletra.life.Kursnet;
using DevExpress.Xpf.Core.ConditionalFormatting;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using evrilix.Reporting.DataProviders;
using Priletra.life.data;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.UI;
using Priletra.life.Infrastructure.UI.Forms;
using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.ServiceClient;
using Priletra.life.Code;
using Raldero.Components;
using Priletra.life.Interfaces.Ref;
using Priletra.life.Resources;
using Priletra.life.Types.BaseClasses;
using DevExpress.Mvvm;
using DevExpress.Printing.ReportServiceClient;
using DevExpress.Xpf.Core.ControlsFactories;
using DevExpress.Xpf.Core.Serialization;
using DevExpress.Xpf.Docking2010.Customization;
using Microsoft.Win32;
using Raldero.Components.Miscellaneous;
using DevExpress.Xpf.Scheduling;
using Priletra.life.data.ValueTypeClasses;
using Priletra.ai.Desktop.Miscellaneous;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Interfaces.Web.Meta;
using Priletra.life.Interfaces.Ref.Entities;
using Raldero.Infrastructure.Extensions;
using System.Linq;

namespace Priletra.life
{
    public class KursnetProtocolViewModel : ListDataItemsViewModel<KursProtocolModel>
    {
        #region Members

        /// <summary>
        /// Null until the first LoadDataAsync run creates it; the same instance is used for every
        /// later reload.
        /// </summary>
        private ProtocolManager ProtocolManager;

        #endregion
        #region C'Tors

        public KursnetProtocolViewModel() : base()
        {
            EditCommand = new RelayCommand(EditCommandExecuted, EditCommandCanExecute);
        }

        public override void LoadData(LoadEventMessage data)
        {
            SetBusy("Protokoll wird abgerufen...");
            // Items is emptied before the fetch starts, so a reload never shows old entries next
            // to new ones; the busy message set above stays until LoadDataAsync clears it.
            Items.Clear();
            this.LoadDataAsync();
        }

        /// <summary>
        /// Runs as async void, so a failure in GetTransferProtocols is not returned to LoadData: it
        /// is shown here, and ClearBusy always runs. The manager is created once and reused on
        /// later reloads.
        /// </summary>
        private async void LoadDataAsync()
        {
            if (this.ProtocolManager == null)
            {
                this.ProtocolManager = new ProtocolManager();
            }

            try
            {
                // OrderByDescending on Datum puts the newest entry first: entries dated the 3rd
                // and the 5th are added as the 5th, then the 3rd.
                foreach (KursProtocolModel model in (await ProtocolManager.GetTransferProtocols()).OrderByDescending(x => x.Datum))
                {
                    Items.Add(model);
                }
            }
            catch (Exception ex)
            {
                Raldero.Components.Dialogs.Msg.Show("Übertragungsprotokoll", "Laden nicht möglich", ex.Message, MsgIcons.Error, ex);
            }
            finally
            {
                ClearBusy();
            }
        }

        #endregion
        #region Validation

        /// <summary>
        /// Loading is always allowed; this hook and the two save hooks below return true
        /// unconditionally, and SaveData writes nothing.
        /// </summary>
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
        #region Commands

        public RelayCommand EditCommand { get; private set; }
        /// <summary>
        /// The edit command can run only while a row is selected, because EditByDialog passes
        /// SelectedItem to the dialog.
        /// </summary>
        private bool EditCommandCanExecute(object Arg) { return this.SelectedItem != null; }
        private void EditCommandExecuted(object Arg) { EditByDialog(); }

        private void EditByDialog()
        {
            // The dialog gets only the shared close command, so its one button closes it; the
            // selected model instance itself is handed to KursnetProtocolEditViewModel.
            this.DialogService.ShowDialog(new[] { CancelDialogCommand }, "Übertragungsprotokoll",
                new KursnetProtocolEditViewModel(this.SelectedItem));
        }

        #region Special Commands for Navigation

        /// <summary>
        /// One static instance shared by every dialog this class opens; it returns
        /// MessageResult.Cancel and is marked as the cancel button, not the default one.
        /// </summary>
        private static readonly UICommand CancelDialogCommand = new UICommand()
        {
            Id = MessageResult.Cancel,
            Caption = "_Schließen",
            IsCancel = true,
            IsDefault = false
        };
        #endregion
        #endregion
    }
}
