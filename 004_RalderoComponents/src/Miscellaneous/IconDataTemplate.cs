/*
 * Markup extension that turns IconKey into a DataTemplate through IconHelper.BuildIconTemplate and
 * writes it directly into the target dependency property or Setter. ProvideValue returns null when
 * there is no target service or the target is unsupported. It throws for a null key, or for a
 * property that is not a DataTemplate when no template could be built.
 */
namespace Raldero.Components.Miscellaneous
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using IconKeyString = System.String;

    [MarkupExtensionReturnType(typeof(DataTemplate))]
    [ContentProperty(nameof(IconKey))]
    public class IconDataTemplate : MarkupExtension
    {
        public Size Size { get; set; } = new Size(16, 16);
        public Thickness Margin { get; set; } = new Thickness(2);
        /// <summary>
        /// The ActualHeight below which the built template switches to the small variant; it only
        /// matters when neither UseSmallIcon nor UseLargeIcon is set.
        /// </summary>
        public int SwitchThreshold { get; set; } = 24;
        public IconDataTemplate() { }
        public IconDataTemplate(IconKeyString iconKey)
        {
            IconKey = iconKey;
        }
        /// <summary>
        /// Maps IconKey to the iconKey constructor parameter, so XAML serialization can write it
        /// back positionally.
        /// </summary>
        [ConstructorArgument("iconKey")]
        public IconKeyString IconKey { get; set; }
        /// <summary>
        /// UseSmallIcon wins over UseLargeIcon when both are true; with neither set, the template
        /// chooses by height.
        /// </summary>
        public bool UseSmallIcon { get; set; }
        public bool UseLargeIcon { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Without the target service nothing can be set, so the extension yields null.
            var pvt = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (pvt == null)
            {
                return null;
            }

            if (pvt.TargetObject is not null && pvt.TargetObject.GetType().FullName == "System.Windows.SharedDp")
            {
                // resource is shared, we need to return self
                return this;
            }

            DependencyProperty property;
            DependencyObject executeOnTarget;
            Setter targetSetter;
            // Accepts either a dependency property on a DependencyObject or a Setter with a
            // Property; any other target, such as a plain CLR property, returns null below.
            if ((pvt.TargetObject is DependencyObject && pvt.TargetProperty is DependencyProperty) || (pvt.TargetObject is Setter pSetter && pSetter.Property != null))
            {
                property = (pvt.TargetObject is DependencyObject) ? (DependencyProperty)pvt.TargetProperty : ((Setter)pvt.TargetObject).Property;
            }
            else
            {
                return null;
            }
            // At most one of these is non-null, since a Setter is not a DependencyObject.
            executeOnTarget = pvt.TargetObject as DependencyObject;
            targetSetter = pvt.TargetObject as Setter;

            // A null key is rejected with an ArgumentException before any lookup is made.
            if (IconKey == null)
            {
                throw new ArgumentException();
            }

            // Null when the key, after old-key mapping and suffix stripping, is not in
            // IconHelper.Icons.
            var template = IconHelper.BuildIconTemplate(IconKey, UseSmallIcon, UseLargeIcon, SwitchThreshold);
            // A DataTemplate property is written even with a null template, which clears it; any
            // other property type gets the template only when one was built, and otherwise
            // NotSupportedException is thrown.
            if (property.PropertyType == typeof(DataTemplate) || (template != null))
            {
                if (executeOnTarget != null)
                {
                    executeOnTarget.SetValue(property, template);
                }

                if (targetSetter != null)
                {
                    targetSetter.Value = template;
                }
            }
            else
            {
                throw new NotSupportedException($"Property type {property.PropertyType} is not supported.");
            }

            // Reads back what was written. For example, an unknown key on an element's
            // DataTemplate property gives null here, so null is returned; the same case in a
            // Setter leaves Value null and throws InvalidOperationException.
            var value = executeOnTarget?.GetValue(property);
            if (value == null)
            {
                if (targetSetter == null)
                {
                    return null;
                }
                if (targetSetter.Value == null)
                {
                    throw new InvalidOperationException("Value not set");
                }
                value = targetSetter.Value;
            }
            return value;
        }


    }
}
