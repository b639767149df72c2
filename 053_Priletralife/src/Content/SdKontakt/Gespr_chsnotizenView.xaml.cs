/*
 * Code-behind for the conversation-notes control. It builds a GesprächsnotizenViewModel and keeps
 * it in a read-only property. It uses the same instance as the DataContext, so code and bindings
 * share one object.
 */
using Priletra.life.Content.Doku.Gespraechsnotizen.Components;
using Priletra.life.Content.Doku.Gespraechsnotizen.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enums;
using Raldero.Components.BaseClasses;
using Raldero.Components.ContentControlHelper;
using Raldero.Components.UI;
using System.Windows.Controls;

namespace Priletra.life.Content.SdKontakt
{
    /// <summary>
    /// Interaktionslogik für GesprächsnotizenView.xaml
    /// </summary>
    public partial class GesprächsnotizenView : UserControl
    {
        public GesprächsnotizenView()
        {
            // Construction and DataContext assignment come before InitializeComponent; the markup
            // then binds to an existing view model.
            ViewModel = new GesprächsnotizenViewModel();
            DataContext = ViewModel;
            InitializeComponent();
        }

        public GesprächsnotizenViewModel ViewModel { get; }
    }
}
