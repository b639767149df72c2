namespace Raldero.Components.MarkupExtensions
{
    using Raldero.Components.Miscellaneous;
    using Raldero.Infrastructure.Converters;
    using System;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Windows.Media;

    /// <summary>
    /// Renders a DataTemplate (an icon template) into an ImageSource, as IconImageSource does for an icon key.
    /// A BrushKey names the theme brush the template's content is drawn with.
    /// </summary>
    [MarkupExtensionReturnType(typeof(ImageSource))]
    public class TemplateToImageSourceExtension : MarkupExtension
    {
        public DataTemplate Template { get; set; }
        public string BrushKey { get; set; }
        public Size Size { get; set; } = new Size(16, 16);
        public Thickness Margin { get; set; } = new Thickness(2);

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Template?.LoadContent() is not FrameworkElement content)
                return null;
            if (BrushKey != null && content.TryFindResource(new LWKeyExtension(BrushKey)) is Brush brush)
                content.SetValue(TextElement.ForegroundProperty, brush);
            return UiElementToDrawingImageConverter.CaptureVisual(content, Size.Width, Size.Height, Margin);
        }
    }
}
