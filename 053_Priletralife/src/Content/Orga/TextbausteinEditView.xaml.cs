/*
 * Code-behind for a WPF user control whose constructor does nothing beyond loading its
 * XAML-defined content.
 */
using Priletra.Navigator;
using System.Windows.Controls;
using DevExpress.Xpf.Core;

namespace Priletra.life.Content.Orga
{
   /// <summary>
   /// Interaction logic for TextbausteinEditView.xaml.
   /// </summary>
   public partial class TextbausteinEditView : UserControl
   {
      public TextbausteinEditView()
      {
         InitializeComponent();
      }
   }
}
