/*
 * Declares a holder of four glyph factories for half-day and full-day sizes, with and without
 * time. Also holds the code-behind of a user control whose constructor only loads its XAML.
 */
using System.Windows.Controls;

using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Grid;

using Priletra.life.Aw;

using static DevExpress.Printing.Native.PageFooter;

namespace Priletra.life.Pages.Anwesenheit
{
  internal class KeyFactoryDictionary
  {
    internal TextToGlyphFactory HalfDayTimeSize;
    internal TextToGlyphFactory HalfDaySize;
    internal TextToGlyphFactory FullDayTimeSize;
    internal TextToGlyphFactory FullDaySize;
  }
}

namespace Priletra.life.Pages.Anwesenheit.Views
{
  /// <summary>
  /// Interaction logic for AwSolveView.xaml
  /// </summary>
  public partial class AwSolveView : UserControl
  {
    public AwSolveView()
    {
      InitializeComponent();
    }
  }
}
