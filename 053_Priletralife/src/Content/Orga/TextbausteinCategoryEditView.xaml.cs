/*
 * Code-behind for a WPF user control whose only work is building the content defined in its XAML.
 */
using Priletra.Navigator;
using System.Windows.Controls;
using DevExpress.Xpf.Core;

namespace Priletra.life.Content.Orga
{
   /// <summary>
   /// Interaction logic for TextbausteinCategoryEditView.xaml.
   /// </summary>
   public partial class TextbausteinCategoryEditView : UserControl
   {
      public TextbausteinCategoryEditView()
      {
         InitializeComponent();
      }
   }
}
