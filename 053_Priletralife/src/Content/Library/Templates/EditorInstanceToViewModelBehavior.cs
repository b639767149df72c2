/*
 * Hands the attached FrameworkElement to a view model by writing it, via reflection, into the view
 * model property named by Property. The write repeats whenever ViewModel or Property changes and
 * once more on attach.
 */
using DevExpress.Mvvm.UI.Interactivity;

using System.Windows;

namespace Priletra.life.Content.Library.Templates
{

  public class EditorInstanceToViewModelBehavior : Behavior<FrameworkElement>
  {
    public object ViewModel { get => GetValue(ViewModelProperty); set => SetValue(ViewModelProperty, value); }
    public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register("ViewModel", typeof(object), typeof(EditorInstanceToViewModelBehavior), new PropertyMetadata(null, ViewModelChanged));
    private static void ViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((EditorInstanceToViewModelBehavior)d).AssignUiElement();


    public string Property { get => GetValue(PropertyProperty)?.ToString(); set => SetValue(PropertyProperty, value); }
    public static readonly DependencyProperty PropertyProperty = DependencyProperty.Register("Property", typeof(string), typeof(EditorInstanceToViewModelBehavior), new PropertyMetadata(null, PropertyChanged));
    private static void PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((EditorInstanceToViewModelBehavior)d).AssignUiElement();

    protected override void OnAttached()
    {
      // This runs before base.OnAttached, when AssociatedObject is already set. A write triggered
      // by a change before attach stores the still-null AssociatedObject.
      AssignUiElement();
      base.OnAttached();
    }

    private void AssignUiElement()
    {
      // Does nothing until both values are set. If the view model has no public property with that
      // name, GetProperty returns null and SetValue throws.
      if (ViewModel != null && Property != null)
        ViewModel.GetType().GetProperty(Property).SetValue(ViewModel, AssociatedObject);
    }
  }
}
