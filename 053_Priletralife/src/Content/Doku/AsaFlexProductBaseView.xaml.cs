/*
 * Code-behind for a WPF user control whose constructor only builds the XAML layout. The class
 * declares no fields, handlers or other logic of its own.
 */
using DevExpress.XtraRichEdit.Fields;
using Raldero.Components.GridControl;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku
{
    /// <summary>
    /// Interaktionslogik für AsaFlexProduktBase
    /// </summary>
    public partial class AsaFlexProductBaseView : UserControl
    {
        #region Constructors

        public AsaFlexProductBaseView()
        {
            InitializeComponent();
        }

        #endregion Constructors
    }
}
