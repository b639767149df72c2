/*
 * Code-behind for a WPF user control that builds its XAML content and offers a bindable
 * ParentContainer dependency property holding an IContainerTool.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.UI;
using Raldero.Components.BaseClasses;
using Priletra.life.Configurator.Tools;
using Priletra.life.Controls;
using Priletra.life.Enumerations;
using Priletra.life.Infrastructure.Services;
using Priletra.life.ViewModels;

namespace Priletra.life.Configurator
{
  /// <summary>
  /// Interaktionslogik für PageViewer.xaml
  /// </summary>
  public partial class PageViewer : UserControl
  {
    public PageViewer()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The metadata default is null, so nothing is available until the property is set or bound;
    /// the wrapper below just casts the stored value back.
    /// </summary>
    public static readonly DependencyProperty ParentContainerProperty = DependencyProperty.Register("ParentContainer", typeof(IContainerTool), typeof(PageViewer), new PropertyMetadata(null));

    public IContainerTool ParentContainer { get { return (IContainerTool)GetValue(ParentContainerProperty); } set { SetValue(ParentContainerProperty, value); } }
  }
}
