/*
 * Button whose view model is taken from its resource with key "ViewModel". Initialize is called
 * with the current DataContext at construction and again on each DataContextChanged.
 */
using Priletra.life.Content.ViewModels.Components;
using System.Windows;
using System.Windows.Controls;
namespace Priletra.life.Content.Views.ValueTypes
{
public partial class HandlungsbedarfTypeView : Button
{
private HandlungsbedarfEditViewModel ViewModel;
public HandlungsbedarfTypeView()
{
InitializeComponent();
// FindResource throws if no resource with this key is in scope, so the XAML must define it.
ViewModel = (HandlungsbedarfEditViewModel)FindResource("ViewModel");
ViewModel.Initialize(DataContext);
DataContextChanged += InitializeViewModel;
}
private void InitializeViewModel(object sender, DependencyPropertyChangedEventArgs e)
{
ViewModel.Initialize(DataContext);
}
~HandlungsbedarfTypeView()
{
DataContextChanged -= InitializeViewModel;
}
}
}
