/*
 * Decides whether an element and its visible visual descendants are valid. The checks run in
 * order: a validation interface, an error-reporting data context, a reflected IsValid property,
 * the rules of locally set bindings, then recursion into children. A failing binding rule is also
 * marked on its binding, so checking can switch on an element's error display.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

using Raldero.Components.Interfaces;

namespace Raldero.Components.Windows;

public static class ValidationExtention
{
    public static bool IsValid(this DependencyObject Objekt)
    {
        if (Objekt == null)
        {
            return (true);
        }
        try
        {
            // Either of these checks returns at once, skipping the element's bindings and
            // children; exceptions in them fall through to the later checks.
            if (Objekt is ISupportsValidation cValidatableObject)
            {
                return (((cValidatableObject.AlwaysNotifyIsValid)) || cValidatableObject.IsControlValid);
            }
            if (Objekt is FrameworkElement asFrameworkElement)
            {
                if (asFrameworkElement.DataContext is INotifyDataErrorInfo inpc)
                    return !inpc.HasErrors;
            }
        }
        catch
        {

        }
        if ((Objekt.GetType().GetProperty("IsValid") != null) && (!(bool)Objekt.GetType().GetProperty("IsValid").GetValue(Objekt, null)))
        {
            return (false);
        }

        //nun der WPF Check
        LocalValueEnumerator lv = Objekt.GetLocalValueEnumerator();
        while (lv.MoveNext())
        {
            LocalValueEntry entry = lv.Current;

            if (BindingOperations.IsDataBound(Objekt, entry.Property))
            {
                Binding binding = BindingOperations.GetBinding(Objekt, entry.Property);
                if (binding != null)
                {
                    foreach (ValidationRule rule in binding.ValidationRules)
                    {
                        // Each rule gets the current value and a null culture; the first failure
                        // marks the binding invalid and ends the walk.
                        ValidationResult result = rule.Validate(Objekt.GetValue(entry.Property), null);
                        if (!result.IsValid)
                        {
                            BindingExpression expression = BindingOperations.GetBindingExpression(Objekt, entry.Property);
                            Validation.MarkInvalid(expression, new ValidationError(rule, expression, result.ErrorContent, null));
                            return (false);
                        }
                    }
                }
            }
        }

        //Chhild Validierung
        for (int cnter = 0; cnter != VisualTreeHelper.GetChildrenCount(Objekt); cnter++)
        {
            DependencyObject lDo = VisualTreeHelper.GetChild(Objekt, cnter);
            // A failing child counts only when it is a visible UIElement, so collapsed parts are
            // ignored even though their bindings may already be marked.
            if (!IsValid(lDo))
            {
                var asUiElement = lDo as UIElement;
                if (asUiElement != null && asUiElement.IsVisible)
                {
                    return false;
                }
            }
        }
        return true;
    }
}
