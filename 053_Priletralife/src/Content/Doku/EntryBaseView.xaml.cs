using System.Windows.Controls;

namespace Priletra.life.Content.Doku
{
  /// <summary>
  /// Interaction logic for EntryBaseView.xaml
  /// </summary>
  public partial class EntryBaseView : UserControl
  {
    /// <summary>
    /// Empty base view; content comes from derived or templated use.
    /// </summary>
    public EntryBaseView()
    {
      InitializeComponent();
    }
  }
}
