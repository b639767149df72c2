/*
 * Fills the display-name combo box of a company name editor whenever the combo gains focus or a
 * parent calls CreateAnzeigename. The bound company comes from the current item of a
 * CollectionViewSource or directly from the DataContext. MainModule rebuilds the combo's items,
 * and blank text is then replaced with the first suggestion.
 */
using DevExpress.Xpf.Editors;
using Raldero.Components.Editors;
using Priletra.life.data.EntityClasses;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für FirmennamenType.xaml
    /// </summary>
    public partial class FirmennameTyp : UserControl
    {

        public FirmennameTyp()
        {
            this.InitializeComponent();
            AnzeigenameComboBox.GotFocus += AnzeigenameComboBox_GotFocus;
            FirmenBase ff = (FirmenBase)this.DataContext;
        }

        private void AnzeigenameComboBox_GotFocus(object sender, RoutedEventArgs e)
        {
            CreateAnzeigename();
        }

        public void CreateAnzeigename()
        {
            FirmenBase? boundEntry;
            if (this.DataContext is System.Windows.Data.CollectionViewSource)
                boundEntry = (FirmenBase?)((System.Windows.Data.CollectionViewSource)this.DataContext).View.CurrentItem;
            else
                boundEntry = (FirmenBase?)DataContext;

            var combo = AnzeigenameComboBox;
            // The combo is passed by ref, so the instance it returns is written back to the field.
            MainModule.PopulateAnzeigenameCombo(ref combo, boundEntry);
            AnzeigenameComboBox = combo;

            // Text is filled only when blank and suggestions exist, so a display name the user has
            // chosen is kept.
            if (boundEntry != null && (string.IsNullOrWhiteSpace(this.AnzeigenameComboBox.Text) && this.AnzeigenameComboBox.Items.Count > 0))
                this.AnzeigenameComboBox.Text = this.AnzeigenameComboBox.Items[0]?.ToString() ?? string.Empty;
        }
    }
}
