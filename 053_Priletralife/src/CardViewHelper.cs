/*
 * Defines an attached Visibility property, default Visible, whose change handler copies the new
 * value to the element's logical parent, so hiding an element inside a card also hides its
 * container.
 */
using System.ComponentModel.Design.Serialization;
using System.Windows;
using DevExpress.Xpf.Grid;

namespace Priletra.life;

public class CardViewHelper
{
  public static readonly DependencyProperty ColumVisibilityProperty =
      DependencyProperty.RegisterAttached(
          "ColumVisibility",
          typeof(Visibility),
          typeof(CardViewHelper),
          new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.AffectsRender, VisibilityChanged));

  public static void SetColumVisibility(UIElement element, Visibility value)
  {
    element.SetValue(ColumVisibilityProperty, value);
  }

  public static Visibility GetColumVisibility(UIElement element)
  {
    return (Visibility)element.GetValue(ColumVisibilityProperty);
  }
  private static void VisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
  {
    // Elements without a logical parent are left unchanged; the parent must be a UIElement for the
    // cast to succeed.
    if (((FrameworkElement)d).Parent != null)
    {
      ((UIElement)((FrameworkElement)d).Parent).Visibility = (Visibility)e.NewValue;
    }
  }
}
