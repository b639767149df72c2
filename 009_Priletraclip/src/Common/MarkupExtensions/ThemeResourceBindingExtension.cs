/*
 * Resolves theme resources into XAML properties through a binding whose converter is the theme
 * controller's string converter. Unlike the localization extension, it has no direct-value
 * shortcut, and every created expression is registered with the theme controller. Other target
 * contexts use the same fallbacks: returning the extension itself, a default value, or null.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Priletra.clip.Controller;

namespace Priletra.clip.Common.MarkupExtensions;


public class ThemeResourceBindingExtension : MarkupExtension
{
    #region Public Properties and Constructors

    [ConstructorArgument("path")]
    public PropertyPath Path { get; set; }

    /// <summary>
    /// Im bevorzugtem Fall kann statt eines Pfad auch ein StringKey hier abgelegt werden.
    /// </summary>
    public string KeyString { get; set; }

    public BindingMode Mode { get; set; }

    public ThemeResourceBindingExtension()
    {
        // OneTime is only the default for path-based bindings; a KeyString binding is always
        // OneTime.
        Mode = BindingMode.OneTime;
    }

    public ThemeResourceBindingExtension(PropertyPath path)
        : this()
    {
        Path = path;
    }

    /// <summary>
    /// The numeric values mirror WPF's BindingMode so the cast to it yields OneWay or OneTime.
    /// </summary>
    public enum BindingMode
    {
        OneWay = 1,
        OneTime = 2
    }

    #endregion



    #region Override Functions

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        var service = serviceProvider.GetService(typeof(IProvideValueTarget))
            as IProvideValueTarget;

        if (service != null && service.TargetObject is DependencyObject
            && service.TargetProperty is DependencyProperty)
        {
            Binding binding;
            if (!string.IsNullOrWhiteSpace(KeyString))
            {
                // The key string is the binding source, and the converter maps it to the theme
                // resource.
                binding = new() { Source = KeyString, Mode = System.Windows.Data.BindingMode.OneTime };
            }
            else
            {
                binding = new(Path?.Path)
                { Mode = (System.Windows.Data.BindingMode)Mode };
            }
            binding.Converter = ThemeController.Instance.StringConverter;

            object retVal = binding.ProvideValue(serviceProvider);
            // Registration happens on every binding, so the theme controller can refresh each
            // expression after a theme change while holding it only weakly.
            ThemeController.Instance.AddRef(new WeakReference<BindingExpressionBase>(retVal as BindingExpressionBase));

            return retVal;
        }
        // Used as Source in a Binding e.g, for Tooltip with Text=StringID
        else if (service?.TargetObject is Binding)
        {
            throw new NotImplementedException("Not usable as Source of Binding");
        }
        // Used in Code e.g., Title={i:Loc Test1}
        // Only call ResourceController here for Strings not for e.g. converters
        else if (service is not null && service.TargetObject?.GetType()?.Assembly?.FullName?.Contains("PresentationFramework") == true)
        {
            // Returning the extension defers resolution until WPF applies it to a real target.
            return this;
        }
        // Wildcard
        else if (service?.TargetProperty is DependencyProperty property && property.PropertyType.IsValueType == true)
        {
            // Falls back to the type's default, for example 0 for an int property, so a value-type
            // property never receives null.
            return Activator.CreateInstance(property.PropertyType);
        }

        return null;
    }

    #endregion Override Functions
}
