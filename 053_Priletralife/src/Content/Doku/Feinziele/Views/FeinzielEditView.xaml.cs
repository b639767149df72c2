/*
 * Code-behind for the Feinziel edit control; it only loads its markup.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Feinziele.Views
{
    public partial class FeinzielEditView : UserControl
    {
        public FeinzielEditView()
        {
            this.InitializeComponent();
        }
    }
}
