/*
 * Builds DataTemplates that host an Icon control for a named entry of the shared Icons table, and
 * renders such templates into ImageSources. BuildIconTemplate normalizes the key, then either
 * fixes the large or small template or adds a height trigger that switches between them.
 * IconDataTemplate uses the built template directly, while IconImageSource passes it on to
 * CreateImageFromDataTemplate.
 */
using Raldero.Infrastructure.Converters;
using Raldero.Components.Converters;
using Raldero.Images;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Raldero.Components.Miscellaneous
{
    using IconKeyString = String;

    public static class IconHelper
    {
        /// <summary>
        /// Keyed by icon resource key; BuildIconTemplate uses Item1 for the large case and Item2
        /// for the small one.
        /// </summary>
        public static Dictionary<string, Tuple<DataTemplate, DataTemplate>> Icons = new Dictionary<string, Tuple<DataTemplate, DataTemplate>>();

        public static DataTemplate BuildIconTemplate(IconKeyString iconKey, bool UseSmallIcon, bool UseLargeIcon, int SwitchThreshold)
        {
            if (iconKey is null)
            {
                return null;
            }

            // Adjust icon key for old icons
            if (IconUpgradeHelper.OldToNewIconResourceKeys.TryGetValue(iconKey, out string mappedIconKey))
            {
                iconKey = mappedIconKey;
            }

            // Adjust for suffixes
            if (iconKey.EndsWith("-small"))
            {
                // Lets a small-suffixed key find its base entry: "save-small" becomes "save", and
                // size is then chosen by the flags or the trigger.
                iconKey = Regex.Replace(iconKey, "-small$", "");
            }

            // Unknown keys produce null rather than an exception.
            if (!Icons.ContainsKey(iconKey))
            {
                return null;
            }

            var icon = new FrameworkElementFactory(typeof(Icon));
            // IconHost is the name that the trigger binding's ElementName and the Setter's target
            // name resolve against, so all of them must match.
            icon.SetValue(Icon.NameProperty, "IconHost");

            icon.Name = "IconHost";
            var template = new DataTemplate
            {
                VisualTree = icon
            };
            // UseSmallIcon is checked first, so it wins when both flags are set.
            if (UseSmallIcon)
            {
                // use small if enforced
                icon.SetValue(Icon.IconTemplateProperty, Icons[iconKey].Item2);
            }
            else if (UseLargeIcon)
            {
                // use large if enforced
                icon.SetValue(Icon.IconTemplateProperty, Icons[iconKey].Item1);
            }
            else
            {
                // default large icon
                icon.SetValue(Icon.IconTemplateProperty, Icons[iconKey].Item1);
                // When IsSmallerThanConverter reports IconHost's ActualHeight as below
                // SwitchThreshold, the trigger swaps in Item2. A null binding value also counts as
                // true and selects the small template.
                var newTrigger = new DataTrigger
                {
                    Binding = new Binding
                    {
                        ElementName = "IconHost",
                        Path = new PropertyPath("ActualHeight"),
                        Converter = new IsSmallerThanConverter(),
                        ConverterParameter = SwitchThreshold,
                        TargetNullValue = true
                    },
                    Value = true
                };
                var newSetter = new Setter(Icon.IconTemplateProperty, Icons[iconKey].Item2, "IconHost");
                newTrigger.Setters.Add(newSetter);
                template.Triggers.Add(newTrigger);
            }
            // Sealing freezes the template against further changes before it is handed out.
            template.Seal();
            return template;
        }



        /// <summary>
        /// LoadContent instantiates the template, and its root, cast to UIElement, is captured at
        /// the given size and margin; a root that is not a UIElement passes null to CaptureVisual.
        /// </summary>
        public static ImageSource CreateImageFromDataTemplate(DataTemplate IconTemplate, Size Size, Thickness Margin)
        {
            var content = IconTemplate.LoadContent() as UIElement;
            return UiElementToDrawingImageConverter.CaptureVisual(content, Size.Width, Size.Height, Margin);
        }

    }
}
