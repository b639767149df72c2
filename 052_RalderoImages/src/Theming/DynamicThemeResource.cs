/*
 * XAML markup extension that looks up an application resource by key when the markup is evaluated,
 * returning that value once rather than tracking later changes.
 */
using System;
using System.Security;
using System.Windows;
using System.Windows.Markup;

namespace Raldero.Images.Theming;
[MarkupExtensionReturnType(typeof(object))]
[Localizability(LocalizationCategory.NeverLocalize)]
public class DynamicThemeResource(object resourceKey) : MarkupExtension
{
    /// <summary>
    /// A null key is rejected at construction.
    /// </summary>
    private readonly object _resourceKey = resourceKey ?? throw new ArgumentNullException(nameof(resourceKey));

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return Application.Current.FindResource(_resourceKey);
    }
}
