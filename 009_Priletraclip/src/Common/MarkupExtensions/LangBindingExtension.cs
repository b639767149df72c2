/*
 * Supplies localized text to XAML properties. A plain one-time StringID returns the translated
 * string directly with no binding. In all other cases a Binding is built whose converter is the
 * localization controller's string converter, and it can be registered for refresh on language
 * change. Other target contexts fall back to returning the extension itself, a default value, or
 * null.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

using Priletra.clip.Controller;


namespace Priletra.clip.Common.MarkupExtensions;


public class LangBindingExtension : MarkupExtension
{
    #region Public Properties and Constructors

    [ConstructorArgument("path")]
    public PropertyPath Path { get; set; }


    public string ConverterParameter { get; set; }

    public string StringID { get; set; }

    public bool UpdateOnLangChange { get; set; }


    public BindingMode Mode { get; set; }

    public LangBindingExtension()
    {
        // OneTime by default, so the direct-string shortcut applies unless OneWay is chosen.
        Mode = BindingMode.OneTime;
    }

    public LangBindingExtension(PropertyPath path)
        : this()
    {
        Path = path;
    }

    /// <summary>
    /// The values 1 and 2 match WPF's BindingMode.OneWay and OneTime, which the cast at the
    /// path-based binding depends on.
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
        //One time Provide for mem footprint
        if (!string.IsNullOrWhiteSpace(StringID)
            && Mode == BindingMode.OneTime
            && ConverterParameter == null
            && !UpdateOnLangChange)
        {
            // This path creates no binding, so the returned string keeps its language when the
            // language later changes.
            return LocalizationController.Instance.GetString(StringID, null);
        }
        var service = serviceProvider.GetService(typeof(IProvideValueTarget))
            as IProvideValueTarget;

        if (service != null && service.TargetObject is DependencyObject
            && service.TargetProperty is DependencyProperty)
        {
            Binding binding;

            if(!string.IsNullOrWhiteSpace(StringID))
            {
                // The ID string itself becomes the source, and the converter translates it; the
                // mode is forced to OneTime whatever Mode says.
                binding = new() { Source = StringID, Mode = System.Windows.Data.BindingMode.OneTime };
            }
            else
            {
                binding = new(Path?.Path)
                { Mode = (System.Windows.Data.BindingMode)Mode };
            }
            
            binding.Converter = LocalizationController.Instance.StringConverter;
            binding.ConverterParameter = ConverterParameter;

            object retVal = binding.ProvideValue(serviceProvider);

            if (UpdateOnLangChange)
            {
                // The weak reference lets the controller refresh the expression without keeping
                // the target alive; if ProvideValue did not return an expression, the reference
                // wraps null.
                LocalizationController.Instance.AddRef(new WeakReference<BindingExpressionBase>(retVal as BindingExpressionBase));
            }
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
            // Returning the extension itself lets WPF evaluate it again later against the real
            // target.
            return this;
        }
        // Wildcard
        else if (service?.TargetProperty is DependencyProperty property && property.PropertyType.IsValueType == true)
        {
            // Value-type properties get their default, such as 0 for int or false for bool,
            // instead of null.
            return Activator.CreateInstance(property.PropertyType);
        }

        return null;
    }

    #endregion Override Functions
}
