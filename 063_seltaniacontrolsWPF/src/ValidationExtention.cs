/*
 * Adds an IsValid extension that walks an element and its visual descendants and returns false at
 * the first failure it finds. Each object is checked in turn by its IValidateControl flag, then by
 * a public IsValid property found through reflection, then by the validation rules of its local
 * bindings. A failing rule also marks its binding invalid as a side effect.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace seltania.controlsWPF
{
    internal static class ValidationExtention
    {
        public static bool IsValid(this DependencyObject Objekt)
        {
            if (Objekt == null)
            {
                // A null object counts as valid.
                return true;
            }

            try
            {
                if (Objekt is IValidateControl)
                {
                    // An IValidateControl answers for itself and its whole subtree. If reading the
                    // flag throws, the exception is dropped and the checks below run instead.
                    return ((IValidateControl)Objekt).IsControlValid;
                }
            }
            catch (Exception)
            {
            }

            // Looks up any public property named IsValid; its value must be a bool or the cast
            // throws.
            if (Objekt.GetType().GetProperty("IsValid") != null && !(bool)Objekt.GetType().GetProperty("IsValid").GetValue(Objekt, null))
            {
                return false;
            }

            LocalValueEnumerator enumerator = Objekt.GetLocalValueEnumerator();
            while (enumerator.MoveNext())
            {
                LocalValueEntry entry = enumerator.Current;
                if (BindingOperations.IsDataBound(Objekt, entry.Property))
                {
                    // The null check skips bindings, such as a MultiBinding, that GetBinding does
                    // not return as a Binding.
                    Binding binding = BindingOperations.GetBinding(Objekt, entry.Property);
                    if (binding != null)
                    {
                        foreach (ValidationRule rule in binding.ValidationRules)
                        {
                            // Rules run against the property's current value with a null culture.
                            // The first failing rule marks the expression invalid so WPF shows its
                            // error, and the walk stops there.
                            ValidationResult result = rule.Validate(Objekt.GetValue(entry.Property), null);
                            if (!result.IsValid)
                            {
                                BindingExpression expression = BindingOperations.GetBindingExpression(Objekt, entry.Property);
                                Validation.MarkInvalid(expression, new ValidationError(rule, expression, result.ErrorContent, null));
                                return false;
                            }
                        }
                    }
                }
            }
            for (int i = 0; i != VisualTreeHelper.GetChildrenCount(Objekt); i++)
            {
                DependencyObject childObject = VisualTreeHelper.GetChild(Objekt, i);
                // IsValid runs on every child before the visibility test, so hidden children can
                // still be marked invalid, but only a visible UIElement makes the parent fail.
                if (!IsValid(childObject) && childObject is UIElement && ((UIElement)childObject).IsVisible)
                {
                    return false;
                }
            }
            return true;
        }

    }
}
