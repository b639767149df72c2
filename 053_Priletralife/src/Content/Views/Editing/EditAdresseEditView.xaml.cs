/*
 * Code-behind for an address editing control. It loads its XAML layout and, when the country
 * editor's value changes, raises a global refresh event for the Laender data type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Raldero.Components.Editors;
using Raldero.Components.Miscellaneous;
using Raldero.Types.Enums;
using Priletra.life.Components.Collections;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure.XAML.Converters;

namespace Priletra.life.Content.Views.Editing
{
    public partial class EditAdresseEditView : UserControl
    {
        public EditAdresseEditView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sender and event arguments are ignored; the only payload sent is the Laender type.
        /// </summary>
        private void OnLandEditValueChanged(object sender, EventArgs e)
        {
            MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.RefreshSpecialDataType, typeof(Laender));
        }
    }
}
