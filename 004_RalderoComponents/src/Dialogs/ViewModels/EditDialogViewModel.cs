/*
 * Dialog view model that fills the base dialog's description, window title, heading, icon and
 * default result from a Message.
 */
using System.ComponentModel;
using System.Windows;

using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using Raldero.Components;
using Raldero.Components.Dialogs.Controls;
using Raldero.Components.Dialogs.Views;

using Raldero.Infrastructure.Contollers;
using Raldero.Components.Commands;
using Raldero.Components.BaseClasses;

namespace Raldero.Components.Dialogs.ViewModels
{
    public class EditDialogViewModel : DialogViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;

        public EditDialogViewModel() : base()
        {
        }

        /// <summary>
        /// Details maps to Description and DialogTitle to Title; the parameterless constructor
        /// leaves all of these unset.
        /// </summary>
        public EditDialogViewModel(Message Data)
            : base()
        {
            Description = Data.Details;
            WindowTitle = Data.WindowTitle;
            Title = Data.DialogTitle;
            Icon = Data.Icon;
            DefaultResult = Data.DefaultResult;
        }
    }
}
