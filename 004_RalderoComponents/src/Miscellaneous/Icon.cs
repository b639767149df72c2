namespace Raldero.Components.Miscellaneous
{
    using Raldero.Images;
    using Raldero.Images.Theming;
    using Raldero.Types.Attributes;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;

    /// <summary>
    /// Icon, das es erlaubt, die Farbe den Hauptfarben der Plattform anzupassen.
    /// </summary>
    public class Icon : ContentControl, ICommandSource
    {
        #region private fields

        /// <summary>
        /// Matches Stroke, BorderBrush or Foreground attributes in serialized XAML, with optional
        /// spaces or pipes around the equals sign; the Color group captures the quoted value.
        /// Matching is case-insensitive.
        /// </summary>
        const string ForegroundRegExPattern = "(?<Tag>(Stroke|Borderbrush|Foreground))[| ]*\\=[| ]*\"(?<Color>[^\"]*)\"";
        /// <summary>
        /// Same shape as the foreground pattern but for Fill and Background, which receive the
        /// monochrome background colour.
        /// </summary>
        const string BackgroundRegExPattern = "(?<Tag>(Fill|Background))[| ]*\\=[| ]*\"(?<Color>[^\"]*)\"";

        private readonly Regex ChangeForegroundRegex = new Regex(ForegroundRegExPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
        private readonly Regex ChangeBackgroundRegex = new Regex(BackgroundRegExPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
        /// <summary>
        /// Static and shared by every Icon: while true, CreateMonochromeTemplate rebuilds even when
        /// a cached monochrome template exists.
        /// </summary>
        public static bool IsThemeSwitching = false;

        /// <summary>
        /// Weak references, so a registered icon can still be collected; dead entries stay in the
        /// list until removed elsewhere.
        /// </summary>
        private static readonly List<WeakReference<Icon>> Instances = new List<WeakReference<Icon>>();

        #endregion

        #region Konstruktor und überschriebene Methoden
        /// <summary>
        /// Konstruktor
        /// </summary>
        static Icon()
        {
            // Colour defaults to white; its change handler only replaces Brush when a Brush is
            // already set.
            ColorProperty = DependencyProperty.Register(nameof(Color), typeof(Color), typeof(Icon), new PropertyMetadata(Colors.White, ColorChanged));
            IsMonochromeProperty = DependencyProperty.Register(nameof(IsMonochrome), typeof(bool), typeof(Icon), new PropertyMetadata(false, IsMonochromeChanged));
            IsMonochromeInvertedProperty = DependencyProperty.Register(nameof(IsMonochromeInverted), typeof(bool), typeof(Icon), new PropertyMetadata(false));

            MonochromeBackgroundProperty = DependencyProperty.Register(nameof(MonochromeBackground), typeof(Brush), typeof(Icon), new FrameworkPropertyMetadata(Brushes.Transparent, MonochromeBackgroundChanged));
            // Inherits, so a parent Icon's monochrome foreground flows down to nested icons unless
            // set locally.
            MonochromeForegroundProperty = DependencyProperty.Register(nameof(MonochromeForeground), typeof(Brush), typeof(Icon), new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.Inherits, MonochromeForegroundChanged));
            BrushProperty = DependencyProperty.Register(nameof(Brush), typeof(Brush), typeof(Icon), new PropertyMetadata(null, BrushChanged));
            BrushKeyProperty = DependencyProperty.Register(nameof(BrushKey), typeof(string), typeof(Icon), new PropertyMetadata(null, BrushKeyChanged));
            SourceProperty = DependencyProperty.Register(nameof(Source), typeof(object), typeof(Icon), new PropertyMetadata(null, SourceChanged));
            IconTemplateProperty = DependencyProperty.Register(nameof(IconTemplate), typeof(DataTemplate), typeof(Icon), new FrameworkPropertyMetadata(null, IconTemplateChanged));
            CommandProperty = DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(Icon), new PropertyMetadata(null, OnCommandChanged));
            HasCommandProperty = DependencyProperty.Register(nameof(HasCommand), typeof(bool), typeof(Icon), new PropertyMetadata(false));
            CommandParameterProperty = DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(Icon), new PropertyMetadata(null));
            CommandTargetProperty = DependencyProperty.Register(nameof(CommandTarget), typeof(IInputElement), typeof(Icon), new PropertyMetadata(null));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Icon), new FrameworkPropertyMetadata(typeof(Icon)));
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public Icon()
        {
        }

        /// <summary>
        /// refresh the Icon
        /// </summary>
        private void RefreshIcon()
        {
            // Source takes precedence over IconTemplate; the template is only reapplied when no
            // Source is set.
            if (Source != null)
            {
                ApplyIcon(this, Source);
            }
            else
            {
                if (IconTemplate != null)
                {
                    ApplyIcon(this, IconTemplate);
                }
            }
        }

        /// <summary>
        /// Registriert eine neue Instanz
        /// </summary>
        /// <param name="imageControl"></param>
        private static void RegisterInstance(Icon imageControl)
        {
            Instances.Add(new WeakReference<Icon>(imageControl));
        }

        #endregion


        #region Abhängigkeitseigenschaften
        /// <summary>
        /// Color DependencyProperty
        /// </summary>
        public static readonly DependencyProperty ColorProperty;
        /// <summary>
        ///  CLR Wrapper für ColorProperty
        /// </summary>
        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }
        /// <summary>
        /// Changed-Event des ColorProperty
        /// </summary>
        /// <param name="d">Dependency object containing this property's value</param>
        /// <param name="e">Event arguments gievn by WPF</param>
        private static void ColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var IconImage = (Icon)d;

            // Boxed values are compared by reference, so an equal colour boxed anew still counts
            // as a change and replaces the brush.
            if (e.NewValue != e.OldValue)
            {
                // A null Brush stays null; Color alone never creates a brush.
                if (IconImage.Brush != null)
                {
                    IconImage.Brush = new SolidColorBrush((Color)e.NewValue);
                }
            }
        }

        /// <summary>
        /// Monochrome DependencyProperty
        /// </summary>
        public static readonly DependencyProperty IsMonochromeProperty;
        /// <summary>
        /// CLR Wrapper für MonochromeProperty
        /// </summary>
        public bool IsMonochrome
        {
            get => (bool)GetValue(IsMonochromeProperty);
            set => SetValue(IsMonochromeProperty, value);
        }
        /// <summary>
        /// Changed-Event der IsMonochromeProperty
        /// </summary>
        /// <param name="d">Dependency object containing this property's value</param>
        /// <param name="e">Event arguments gievn by WPF</param>
        private static void IsMonochromeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                CheckUnappliedMonochromeValues(d as Icon, true);
            }
        }

        /// <summary>
        /// Monochrome DependencyProperty
        /// </summary>
        public static readonly DependencyProperty IsMonochromeInvertedProperty;
        /// <summary>
        /// CLR Wrapper für MonochromeProperty
        /// </summary>
        public bool IsMonochromeInverted
        {
            get => (bool)GetValue(IsMonochromeInvertedProperty);
            set => SetValue(IsMonochromeInvertedProperty, value);
        }

        /// <summary>
        /// MonochromeBackground DependencyProperty
        /// </summary> 
        public static readonly DependencyProperty MonochromeBackgroundProperty;
        /// <summary>
        ///  CLR Wrapper für MonochromeBackgroundProperty
        /// </summary>
        public Brush MonochromeBackground
        {
            get => (Brush)GetValue(MonochromeBackgroundProperty);
            set => SetValue(MonochromeBackgroundProperty, value);
        }
        /// <summary>
        /// Changed-Event der MonochromeBackgroundProperty
        /// </summary>
        /// <param name="d">Dependency object containing this property's value</param>
        /// <param name="e">Event arguments gievn by WPF</param>
        private static void MonochromeBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Skips the first assignment from a null old value, so no template rebuild runs for
            // it; reference comparison means an equal brush instance passed again is ignored.
            if ((e.OldValue != null) && (e.OldValue != e.NewValue))
            {
                CheckUnappliedMonochromeValues(d as Icon, true);
            }
        }

        /// <summary>
        /// MonochromeForeground DependencyProperty
        /// </summary> 
        public static readonly DependencyProperty MonochromeForegroundProperty;
        /// <summary>
        ///  CLR Wrapper für MonochromeForegroundProperty
        /// </summary>
        public Brush MonochromeForeground
        {
            get => (Brush)GetValue(MonochromeForegroundProperty);
            set => SetValue(MonochromeForegroundProperty, value);
        }
        /// <summary>
        /// Changed-Event der MonochromeForegroundProperty
        /// </summary>
        /// <param name="d">Dependency object containing this property's value</param>
        /// <param name="e">Event arguments gievn by WPF</param>
        private static void MonochromeForegroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((e.OldValue != null) && (e.OldValue != e.NewValue))
            {
                CheckUnappliedMonochromeValues(d as Icon, true);
            }
        }

        /// <summary>
        /// Brush DependencyProperty
        /// </summary>
        public static readonly DependencyProperty BrushProperty;
        /// <summary>
        /// CLR Wrapper für BrushProperty
        /// </summary>
        public Brush Brush
        {
            get => (Brush)GetValue(BrushProperty);
            set => SetValue(BrushProperty, value);
        }

        /// <summary>
        /// Changed-Event für die BrushProperty-Property
        /// </summary>
        /// <param name="d">Dependency object containing this property's value</param>
        /// <param name="e">Event arguments gievn by WPF</param>
        private static void BrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var IconImage = (Icon)d;
            // The brush itself becomes the content, replacing any Image content from an
            // ImageSource source.
            IconImage.Content = e.NewValue;
        }

        /// <summary>
        /// BrushKey DependencyProperty
        /// </summary>
        public static readonly DependencyProperty BrushKeyProperty;
        /// <summary>
        /// CLR Wrapper für BrushKeyProperty
        /// </summary>
        public string BrushKey
        {
            get => (string)GetValue(BrushKeyProperty);
            set => SetValue(BrushKeyProperty, value);
        }

        /// <summary>
        /// Changed-Event für die BrushKeyProperty-Property
        /// </summary>
        /// <param name="d">Dependency object containing this property's value</param>
        /// <param name="e">Event arguments gievn by WPF</param>
        private static void BrushKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var IconImage = (Icon)d;

            // Clearing the key to null keeps the previously resolved Brush.
            if ((e.NewValue != null) && (e.NewValue != e.OldValue))
            {
                ApplyBrushKey(IconImage, e.NewValue.ToString());
            }
        }

        private static void ApplyBrushKey(Icon IconControl, string BrushKey)
        {
            // The key is wrapped in LWKeyExtension rather than used directly; a missing resource
            // or a non-brush result leaves Brush unchanged.
            var Brush = IconControl.TryFindResource(new LWKeyExtension(BrushKey));
            if (Brush is Brush brush)
            {
                IconControl.Brush = brush;
            }
        }

        /// <summary>
        /// Source DependencyProperty
        /// </summary>
        public static readonly DependencyProperty SourceProperty;
        /// <summary>
        /// CLR Wrapper für SourceProperty
        /// </summary>
        public object Source
        {
            get => GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        /// <summary>
        /// Changed-Event für die SourceProperty-Property
        /// </summary>
        /// <param name="d">Dependency object containing this property's value</param>
        /// <param name="e">Event arguments gievn by WPF</param>
        private static void SourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var IconImage = (Icon)d;
            if (e.NewValue != null)
            {
                // Reassigning the same instance does nothing; use RefreshIcon to force
                // reapplication.
                if (e.NewValue != e.OldValue)
                {
                    ApplyIcon(IconImage, e.NewValue);
                }
            }
            else
            {
                // Null Source clears both templates but leaves Content and Brush as they were.
                ClearIcon(IconImage);
            }
        }


        /// <summary>
        /// IconTemplate DependencyProperty
        /// </summary>
        public readonly static DependencyProperty IconTemplateProperty;
        /// <summary>
        /// Flag ob gerade interner Datentyp gesetzt wird
        /// </summary>
        private bool IsChangingIconTemplateInternal = false;
        /// <summary>
        /// CLR Wrapper für IconTemplateProperty
        /// </summary>
        public DataTemplate IconTemplate
        {
            get => (DataTemplate)GetValue(IconTemplateProperty);
            set => SetValue(IconTemplateProperty, value);
        }
        /// <summary>
        /// Changed-Event der IconTemplateProperty
        /// </summary>
        /// <param name="d">Dependency object containing this property's value</param>
        /// <param name="e">Event arguments gievn by WPF</param>
        private static void IconTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Ignores the change this control makes itself in CheckUnappliedMonochromeValues,
            // which would otherwise recurse endlessly.
            if (!(d as Icon).IsChangingIconTemplateInternal)
            {
                CheckUnappliedMonochromeValues(d as Icon, true);
            }
        }

        /// <summary>
        /// Methode zum Anwenden der monochromen Änderungen am Template
        /// </summary>
        /// <param name="IconControl">Das zu monochrom zu ändernde Icon</param>
        /// <param name="HasChanges">Ident, ob durch die Änderung ein Neuerstellen des MonochromeTemplates nötig wird</param>
        protected static void CheckUnappliedMonochromeValues(Icon IconControl, bool? HasChanges = null)
        {
            // Non-monochrome icons are left untouched.
            if (IconControl.IsMonochrome)
            {
                if (HasChanges.HasValue && HasChanges.Value)
                {
                    IconControl.MonochromIconTemplate = null;
                }

                IconControl.CreateMonochromeTemplate();
                // The flag must surround the assignment so IconTemplateChanged does not trigger
                // another rebuild.
                IconControl.IsChangingIconTemplateInternal = true;
                IconControl.IconTemplate = IconControl.MonochromIconTemplate;
                IconControl.IsChangingIconTemplateInternal = false;
            }
        }

        /// <summary>
        /// Setzt das Icon, abhängig verschiedener Parameter
        /// </summary>
        /// <param name="IconControl">Das Icon-Control</param>
        /// <param name="Source">Das Quellobjekt</param>
        private static void ApplyIcon(Icon IconControl, object Source)
        {
            // Strings and enums resolve to a resource key; for enums the EnumIconAttribute key
            // wins over the member name.
            if (Source is string || Source is Enum)
            {
                string IconKey;
                if (Source is Enum value)
                {
                    EnumIconAttribute ta = GetEnumIcon(value);
                    if (ta == null)
                    {
                        IconKey = value.ToString();
                    }
                    else
                    {
                        IconKey = ta.TemplateRessourceKey;
                        if (!string.IsNullOrEmpty(ta.IconBrushRessourceKey))
                        {
                            var Brush = IconControl.TryFindResource(new LWKeyExtension(ta.IconBrushRessourceKey));
                            if (Brush is Brush brush)
                            {
                                IconControl.Brush = brush;
                            }
                        }
                    }

                    // An enum's Description attribute, if present, becomes the tooltip; otherwise
                    // the existing tooltip is kept.
                    var description = GetEnumDescription(value);
                    if (description != null)
                    {
                        IconControl.ToolTip = description.Description;
                    }
                }
                else
                {
                    IconKey = Source.ToString();
                }

                // Legacy keys are mapped to current ones before lookup.
                if (IconUpgradeHelper.OldToNewIconResourceKeys.ContainsKey(IconKey))
                {
                    IconKey = IconUpgradeHelper.OldToNewIconResourceKeys[IconKey];
                }

                var im = IconControl.TryFindResource(IconKey);
                // If no DataTemplate is found under the key, the icon keeps its previous template.
                if (im is DataTemplate dt)
                {
                    // Clearing the cache before assigning makes the monochrome path rebuild from
                    // the new template.
                    IconControl.MonochromIconTemplate = null;
                    IconControl.IconTemplate = dt;
                    IconControl.Content = IconControl.Brush;
                }
            }
            else if (Source is DataTemplate value1)
            {
                IconControl.MonochromIconTemplate = null;
                IconControl.IconTemplate = value1;
                IconControl.Content = IconControl.Brush;
            }
            else if (Source is ImageSource value2) // Display the raw image for use by derived controls
            {
                IconControl.MonochromIconTemplate = null;
                IconControl.IconTemplate = null;
                IconControl.Content = new Image
                {
                    Source = value2
                };
            }
        }

        private static EnumIconAttribute GetEnumIcon(Enum Value)
        {
            // Combined flag values or undefined numbers have no matching field, so GetField
            // returns null and no attribute is used.
            FieldInfo fi = Value.GetType().GetField(Value.ToString());
            if (fi == null)
            {
                return null;
            }

            return (EnumIconAttribute)Attribute.GetCustomAttribute(fi,
                typeof(EnumIconAttribute));
        }
        private static DescriptionAttribute GetEnumDescription(Enum Value)
        {
            FieldInfo fi = Value.GetType().GetField(Value.ToString());
            if (fi == null)
            {
                return null;
            }

            return (DescriptionAttribute)Attribute.GetCustomAttribute(fi,
                typeof(DescriptionAttribute));
        }

        private void CreateMonochromeTemplate()
        {
            // Builds at most once per template unless a theme switch is in progress.
            if (IsThemeSwitching || (MonochromIconTemplate == null))
            {
                if (IconTemplate != null)
                {
                    // The template is round-tripped through XAML text so attribute colours can be
                    // rewritten with regular expressions.
                    string template = System.Windows.Markup.XamlWriter.Save(IconTemplate);
                    var ColorsForeground = ChangeForegroundRegex.Matches(template);

                    // Both monochrome brushes must be SolidColorBrush; any other brush type throws
                    // InvalidCastException here.
                    string monochromForegroundColor = ColorStringToColorConverter.Instance.ConvertBack(((SolidColorBrush)this.MonochromeForeground).Color);
                    string monochromBackroundColor = ColorStringToColorConverter.Instance.ConvertBack(((SolidColorBrush)this.MonochromeBackground).Color);

                    foreach (Match item in ColorsForeground)
                    {
                        if (item.Success)
                        {
                            string colorStr = item.Groups["Color"].Value;

                            // Empty and Transparent values keep their transparency; every other
                            // match is recoloured.
                            if (!string.IsNullOrEmpty(colorStr) && colorStr != "Transparent")
                            {
                                // Replaces only attributes identical to this match, so
                                // transparent attributes with the same tag name keep their value.
                                var RegexColor = new Regex(Regex.Escape(item.Value), RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                template = RegexColor.Replace(template, item.Groups["Tag"].Value + "=\"" + monochromForegroundColor + "\"");
                            }
                        }
                    }
                    // Runs on the already recoloured text, so foreground replacements are visible
                    // to this pass.
                    ColorsForeground = ChangeBackgroundRegex.Matches(template);
                    foreach (Match item in ColorsForeground)
                    {
                        if (item.Success)
                        {
                            string colorStr = item.Groups["Color"].Value;

                            if (!string.IsNullOrEmpty(colorStr) && colorStr != "Transparent")
                            {
                                var RegexColor = new Regex(Regex.Escape(item.Value), RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                template = RegexColor.Replace(template, item.Groups["Tag"].Value + "=\"" + monochromBackroundColor + "\"");
                            }
                        }
                    }

                    MonochromIconTemplate = new DataTemplate();
                    // ASCII encoding turns non-ASCII characters in the XAML into question marks
                    // before it is parsed again.
                    byte[] DataTemplateBytes = Encoding.ASCII.GetBytes(template);
                    using (var stream = new MemoryStream(DataTemplateBytes))
                    {
                        MonochromIconTemplate = (DataTemplate)System.Windows.Markup.XamlReader.Load(stream);
                    }
                }
            }
        }

        /// <summary>
        /// Löscht die Icons
        /// </summary>
        /// <param name="IconControl">Das Icon, das gelescht werden soll</param>
        private static void ClearIcon(Icon IconControl)
        {
            IconControl.IconTemplate = null;
            IconControl.MonochromIconTemplate = null;
        }

        private DataTemplate MonochromIconTemplate;
        #endregion

        #region ICommandSource Members

        /// <summary>
        /// DependencyProperty für das Ausführungskommando
        /// </summary>
        public static readonly DependencyProperty CommandProperty;
        /// <summary>
        /// Clr Property Wrapper für das Ausführungskommando
        /// </summary>
        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }
        /// <summary>
        /// Event-Handler bei Änderung Eigenschaft Command
        /// </summary>
        /// <param name="d">DependencyObject, in dem diese DependencyProeprty registriert ist</param>
        /// <param name="e">Eventargs für das Ereignis</param>
        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (Icon)d;

            // Mirrors whether a command is set, for use by styles and triggers.
            control.HasCommand = (e.NewValue != null);
        }

        /// <summary>
        /// DependencyProperty für den Parameter, der an das Kommando weitergegeben wird.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty;
        /// <summary>
        /// Clr Wrapper für die Eigenschaft CommandParameter
        /// </summary>
        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }


        /// <summary>
        /// DependencyProperty die anzeigt, ob das Kommando einen Ausführungshandler hat
        /// </summary>
        public static readonly DependencyProperty HasCommandProperty;
        /// <summary>
        /// Clr Wrapper für die Eigenschaft HasCommand
        /// </summary>
        public bool HasCommand
        {
            get => (bool)GetValue(HasCommandProperty);
            set => SetValue(HasCommandProperty, value);
        }

        /// <summary>
        /// DependencyProperty für das Ziel des Kommandos.
        /// </summary>
        public static readonly DependencyProperty CommandTargetProperty;
        /// <summary>
        /// Clr Wrapper für die Eigenschaft CommandTarget
        /// </summary>
        public IInputElement CommandTarget
        {
            get => (IInputElement)GetValue(CommandTargetProperty);
            set => SetValue(CommandTargetProperty, value);
        }
        #endregion
        #region ICommandSource Implementation

        /// <summary>
        /// On Mouse Up
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            // Runs on release of any mouse button, after base handling.
            ExecuteCommand();
        }

        /// <summary>
        /// Wird bei einem Klick auf das Icon ausgeführt und führt das Kommando aus.
        /// </summary>
        protected void ExecuteCommand()
        {
            // Clicks without a command do nothing.
            if (Command != null)
            {
                // Routed commands are executed without a CanExecute check; other commands are
                // checked first.
                if (Command is RoutedCommand routed)
                {
                    routed.Execute(CommandParameter, CommandTarget);
                }
                else if (Command.CanExecute(CommandParameter))
                {
                    Command.Execute(CommandParameter);
                }
            }
        }

        #endregion
    }
}
