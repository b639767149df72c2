/*
 * Code-behind for a WPF user control that loads its XAML content and exposes an IContainerTool
 * through the ParentContainer dependency property, so markup can bind a container into the
 * control.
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
  /// Interaktionslogik für PageConfigurator.xaml
  /// </summary>
  public partial class PageConfigurator : UserControl
  {
    public PageConfigurator()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Registered with a null default, so ParentContainer reads null until a binding or caller
    /// assigns it; the CLR wrapper only forwards to GetValue and SetValue.
    /// </summary>
    public static readonly DependencyProperty ParentContainerProperty = DependencyProperty.Register("ParentContainer", typeof(IContainerTool), typeof(PageConfigurator), new PropertyMetadata(null));

    public IContainerTool ParentContainer { get { return (IContainerTool)GetValue(ParentContainerProperty); } set { SetValue(ParentContainerProperty, value); } }
  }
}
