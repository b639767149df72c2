/*
 * Markup extension that turns an icon key into an ImageSource that follows application theme
 * changes. Each instance owns a view model whose CurrentImage UpdateIcon renders from IconHelper's
 * template. The constructor reruns UpdateIcon on each ApplicationThemeChanged event. ProvideValue
 * binds the target to CurrentImage, either through a private attached property on an element or as
 * the Binding in a Setter, so later re-renders reach the target without calling ProvideValue
 * again.
 */
namespace Raldero.Components.Miscellaneous
{
    using DevExpress.Xpf.Core.Native;
    using Raldero.Components.UI;
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Windows.Media;
    using IconKeyString = System.String;

    [MarkupExtensionReturnType(typeof(ImageSource))]
    [ContentProperty(nameof(IconKey))]
    public class IconImageSource : MarkupExtension
    {
        public Size Size { get; set; } = new Size(16, 16);
        public Thickness Margin { get; set; } = new Thickness(2);
        public int SwitchThreshold { get; set; } = 24;

        /// <summary>
        /// Binding source whose CurrentImage carries the rendered image to this instance's targets.
        /// </summary>
        private IconImageSourceViewModel ViewModel { get; }

        public IconImageSource()
        {
            this.ViewModel = new IconImageSourceViewModel();
            // The handler ignores the event arguments and re-renders from the current IconKey,
            // flags, Size and Margin.
            CommonThemeHelper.ApplicationThemeChanged += (_, _) => UpdateIcon();
        }

        /// <summary>
        /// Chains to the parameterless constructor so that the view model and the theme
        /// subscription exist.
        /// </summary>
        public IconImageSource(IconKeyString iconKey) : this()
        {
            IconKey = iconKey;
        }

        [ConstructorArgument("iconKey")]
        public IconKeyString IconKey { get; set; }
        public bool UseSmallIcon { get; set; }
        public bool UseLargeIcon { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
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
            if ((pvt.TargetObject is DependencyObject && pvt.TargetProperty is DependencyProperty) || (pvt.TargetObject is Setter pSetter && pSetter.Property != null))
            {
                property = (pvt.TargetObject is DependencyObject) ? (DependencyProperty)pvt.TargetProperty : ((Setter)pvt.TargetObject).Property;
            }
            else
            {
                return null;
            }
            executeOnTarget = pvt.TargetObject as DependencyObject;
            targetSetter = pvt.TargetObject as Setter;

            if (IconKey == null)
            {
                throw new ArgumentException();
            }

            // Only ImageSource properties are served. The first render runs before the binding is
            // created, so CurrentImage already holds an image when the binding attaches.
            if (property.PropertyType == typeof(ImageSource))
            {
                UpdateIcon();

                var bindingSource = new Binding(nameof(IconImageSourceViewModel.CurrentImage))
                {
                    Source = this.ViewModel,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                    Mode = BindingMode.OneWay,
                };

                if (executeOnTarget != null)
                {
                    // The target property must be stored before the binding can deliver a value,
                    // because OnResolvedBindingSourceValueChanged reads it. The binding goes to
                    // the attached property, and its callback copies each new image into the
                    // stored property.
                    executeOnTarget.SetValue(TargetPropertyProperty, property);
                    BindingOperations.SetBinding(executeOnTarget, ResolvedBindingSourceValueProperty, bindingSource);
                }

                if (targetSetter != null)
                {
                    // A Setter receives the Binding object itself rather than an image.
                    targetSetter.Value = bindingSource;
                }
            }
            else
            {
                throw new NotSupportedException($"Property type {property.PropertyType} is not supported.");
            }

            // For an element target this reads the image the callback copied in; it is null when
            // nothing was rendered, for example with an unknown key, and then null is returned. A
            // Setter target returns its Binding.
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

        private void UpdateIcon()
        {
            var newTemplate = IconHelper.BuildIconTemplate(IconKey, this.UseSmallIcon, this.UseLargeIcon, this.SwitchThreshold);
            // An unknown key leaves CurrentImage unchanged, so any image from an earlier render
            // stays.
            if (newTemplate == null)
            {
                return;
            }
            // The cast expects CaptureVisual to return a DrawingImage; assigning CurrentImage is
            // how the new image reaches the bound targets.
            this.ViewModel.CurrentImage = (DrawingImage)IconHelper.CreateImageFromDataTemplate(newTemplate, Size, Margin);
        }

        /// <summary>
        /// Attached slot on the target element that receives the view-model binding; its callback
        /// forwards each value it gets.
        /// </summary>
        private static DependencyProperty ResolvedBindingSourceValueProperty = DependencyProperty.RegisterAttached("ResolvedBindingSourceValue", typeof(object), typeof(IconImageSource), new PropertyMetadata(null, OnResolvedBindingSourceValueChanged));
        private static DependencyProperty TargetPropertyProperty = DependencyProperty.RegisterAttached("TargetProperty", typeof(DependencyProperty), typeof(IconImageSource));
        /// <summary>
        /// Copies the bound image into the property saved under TargetPropertyProperty, for example
        /// Image.Source.
        /// </summary>
        private static void OnResolvedBindingSourceValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var property = (DependencyProperty)d.GetValue(TargetPropertyProperty);
            d.SetValue(property, e.NewValue);
        }
    }
}
