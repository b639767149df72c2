/*
 * Wraps a DevExpress WPF RichEditControl in a templated WPF control that exposes the document as
 * plain-text, HTML, RTF and WordML dependency properties, along with selection-formatting
 * properties and spell-checking settings. Assigning one of the four text properties loads that
 * content into the inner editor. Edits flow back through UpdateTextProperties, which runs when
 * focus is lost or, for bindings whose UpdateSourceTrigger is PropertyChanged, on each change; the
 * SettingTextInternal flag stops that write-back from reloading the editor. Editor event handlers
 * are attached on Loaded and detached on Unloaded. A static event lets one call refresh the
 * spell-check options of every loaded instance.
 */
using DevExpress.Portable;
using DevExpress.Xpf.SpellChecker;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraSpellChecker;
using DevExpress.XtraSpellChecker.Native;
using Raldero.Components.Interfaces;
using Raldero.Components.Spelling;
using Raldero.Infrastructure.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using static Raldero.Components.Editors.TextEdit;

namespace Raldero.Components.RichEdit
{
    /// <summary>
    /// Validation state is read through the WPF Validation attached properties, and
    /// INotifyPropertyChanged reports the selection-formatting properties, which are plain CLR
    /// properties rather than dependency properties.
    /// </summary>
    public class AdvancedRichEditControl : Control, ISupportsValidation, INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the last spell-check state that SetSpellcheck applied. Null means nothing has been
        /// applied yet, so the first SetSpellcheck call always takes effect, whatever value it is
        /// given.
        /// </summary>
        private bool? IsSpellingEnabled = null;

        /// <summary>
        /// The inner RichEditControl is created here, so TextEditor is non-null from construction
        /// onward unless a caller replaces it. The spell checker is created only when
        /// SpellCheckerHelper allows spell checking at the moment of construction.
        /// </summary>
        public AdvancedRichEditControl()
        {

            Loaded += this_Loaded;
            MouseDoubleClick += this_MouseDoubleClick;
            Unloaded += this_UnLoaded;
            if (SpellCheckerHelper.IsSpellCheckingAllowed && SpellChecker == null)
            {
                // The instance subscribes to the shared options event at once; this_Loaded later
                // removes and re-adds the subscription so that it is never registered twice.
                SpellChecker = InitializeSpellCheckerControl();
                ApplySpellcheckOptionsEvent += ApplySpellcheckingOptionsDo;
            }

            // Both handlers for ExecuteCommand are empty, so the binding only makes the command
            // routable through this control.
            CommandBindings.Add(new CommandBinding(ExecuteCommand, ExecuteCommandExecuted, ExecuteCommandCanExecute));

            // These capabilities are hidden, so the inner editor's UI offers no comments,
            // bookmarks, fields, footnotes, headers and footers, or sections.
            TextEditor = new RichEditControl { ShowBorder = false };
            TextEditor.DocumentCapabilitiesOptions.Comments = DocumentCapability.Hidden;
            TextEditor.DocumentCapabilitiesOptions.Bookmarks = DocumentCapability.Hidden;
            TextEditor.DocumentCapabilitiesOptions.Fields = DocumentCapability.Hidden;
            TextEditor.DocumentCapabilitiesOptions.FootNotes = DocumentCapability.Hidden;
            TextEditor.DocumentCapabilitiesOptions.HeadersFooters = DocumentCapability.Hidden;
            TextEditor.DocumentCapabilitiesOptions.Sections = DocumentCapability.Hidden;
        }


        /// <summary>
        /// The event is static, so one ApplySpellcheckingOptions call reaches every instance that
        /// is subscribed while loaded. Only instances created while spell checking was allowed
        /// subscribe.
        /// </summary>
        private static event ApplySpellcheckOptionsEventEventHandler ApplySpellcheckOptionsEvent;

        /// <summary>
        /// Reloads the stored options into this instance's SpellChecker and mirrors its six ignore
        /// flags onto this control's SpellingSettings attached properties. It is only reached
        /// through ApplySpellcheckOptionsEvent, which is subscribed only when SpellChecker exists.
        /// </summary>
        private void ApplySpellcheckingOptionsDo()
        {
            SpellCheckerHelper.LoadSpellingOptions(SpellChecker);
            SpellingSettings.SetIgnoreEmails(this, SpellChecker.OptionsSpelling.IgnoreEmails);
            SpellingSettings.SetIgnoreMixedCaseWords(this, SpellChecker.OptionsSpelling.IgnoreMixedCaseWords);
            SpellingSettings.SetIgnoreRepeatedWords(this, SpellChecker.OptionsSpelling.IgnoreRepeatedWords);
            SpellingSettings.SetIgnoreUpperCaseWords(this, SpellChecker.OptionsSpelling.IgnoreUpperCaseWords);
            SpellingSettings.SetIgnoreUri(this, SpellChecker.OptionsSpelling.IgnoreUri);
            SpellingSettings.SetIgnoreWordsWithNumbers(this, SpellChecker.OptionsSpelling.IgnoreWordsWithNumbers);
        }

        /// <summary>
        /// Builds the per-instance spell checker. Handlers are wired before the options are loaded,
        /// so the OptionChanged events raised during loading reach SpellcheckerOptionChanged, which
        /// skips them while the helper reports that it is loading.
        /// </summary>
        private DevExpress.Xpf.SpellChecker.SpellChecker InitializeSpellCheckerControl()
        {
            DevExpress.Xpf.SpellChecker.SpellChecker spellChecker = new DevExpress.Xpf.SpellChecker.SpellChecker();

            spellChecker.UnhandledException += SpellCheckerUnhandledException;
            spellChecker.WordAdded += SpellCheckerWordAdded;
            spellChecker.OptionsFormShowing += SpellCheckerOptionsFormShowing;
            spellChecker.CheckCompleteFormShowing += SpellCheckerCheckCompleteFormShowing;
            spellChecker.FinishCheckingMainPart += SpellCheckerFinishCheckingMainPart;
            spellChecker.OptionsSpelling.OptionChanged += SpellcheckerOptionChanged;

            SpellCheckerHelper.RegisterDefaultDictionaries(spellChecker);

            // The mode is read from the helper only once, at creation. SetSpellcheck passes the
            // same helper flag to the editor again whenever it switches spell checking on.
            spellChecker.SpellCheckMode = SpellCheckerHelper.IsSpellCheckingAsYouType ? SpellCheckMode.AsYouType : SpellCheckMode.OnDemand;
            // The checker culture is fixed to German (Germany), whatever the UI culture is.
            spellChecker.Culture = new System.Globalization.CultureInfo("de-DE");
            spellChecker.SpellingFormType = SpellingFormType.Outlook;
            spellChecker.KeepFocusOnControl = true;

            SpellCheckerHelper.LoadSpellingOptions(spellChecker);

            return spellChecker;
        }

        /// <summary>
        /// Persists option changes made by the user and re-applies them through the helper. Changes
        /// raised while the helper is itself loading options are ignored, so loading does not write
        /// the options straight back.
        /// </summary>
        private void SpellcheckerOptionChanged(object sender, EventArgs e)
        {
            if (!SpellCheckerHelper.IsLoadingSpellcheckingOptions)
            {
                SpellCheckerHelper.SaveSpellingOptions(SpellChecker);
                SpellCheckerHelper.SpellcheckerApplyOptions(SpellChecker);
            }
        }

        /// <summary>
        /// Asks the checker to go on with the rest of the document after it finishes the main part,
        /// rather than stopping there.
        /// </summary>
        private void SpellCheckerFinishCheckingMainPart(object sender, DevExpress.XtraSpellChecker.FinishCheckingMainPartEventArgs e)
        {
            e.NeedCheckRemainingPart = true;
        }

        /// <summary>
        /// Marking the form event as handled keeps the check-complete dialog from being shown when
        /// a check finishes.
        /// </summary>
        private void SpellCheckerCheckCompleteFormShowing(object sender, DevExpress.XtraSpellChecker.FormShowingEventArgs e)
        {
            e.Handled = true;
        }

        private void SpellCheckerOptionsFormShowing(object sender, DevExpress.XtraSpellChecker.FormShowingEventArgs e)
        {
        }

        private void SpellCheckerWordAdded(object sender, DevExpress.XtraSpellChecker.WordAddedEventArgs e)
        {
        }

        /// <summary>
        /// Marks exceptions raised inside the spell checker as handled, so they do not propagate
        /// out of the checker.
        /// </summary>
        private void SpellCheckerUnhandledException(object sender, DevExpress.XtraSpellChecker.SpellCheckerUnhandledExceptionEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Raises the static event, which runs ApplySpellcheckingOptionsDo on each subscribed
        /// instance. If no instance is subscribed, nothing happens.
        /// </summary>
        public static void ApplySpellcheckingOptions()
        {
            ApplySpellcheckOptionsEvent?.Invoke();
        }

        /// <summary>
        /// The CLR wrapper forwards this value to TextEditor only when it is assigned through the
        /// wrapper. this_Loaded does not copy this property across.
        /// </summary>
        public static readonly DependencyProperty HorizontalRulerOptionsProperty =
            DependencyProperty.Register("HorizontalRulerOptions", typeof(DevExpress.Xpf.RichEdit.DXRichEditHorizontalRulerOptions), typeof(AdvancedRichEditControl), new PropertyMetadata(null));

        public static readonly DependencyProperty VerticalRulerOptionsProperty =
            DependencyProperty.Register("VerticalRulerOptions", typeof(DevExpress.Xpf.RichEdit.DXRichEditVerticalRulerOptions), typeof(AdvancedRichEditControl), new PropertyMetadata(null));

        /// <summary>
        /// The setter is private, so only the constructor assigns the checker. The value stays null
        /// when spell checking was not allowed at construction.
        /// </summary>
        public static readonly DependencyProperty SpellCheckerProperty =
            DependencyProperty.Register("SpellChecker", typeof(DevExpress.Xpf.SpellChecker.SpellChecker), typeof(AdvancedRichEditControl), new PropertyMetadata(null));


        /// <summary>
        /// The four text properties share one change callback, parameterised by the format that the
        /// new string is parsed as. Only HtmlText binds two-way by default; the other three need
        /// Mode=TwoWay set explicitly to push edits back to a source.
        /// </summary>
        static AdvancedRichEditControl()
        {
            ActiveViewTypeProperty = DependencyProperty.Register("ActiveViewType", typeof(RichEditViewType), typeof(AdvancedRichEditControl), new PropertyMetadata(RichEditViewType.Simple));
            TextEditorProperty = DependencyProperty.Register("TextEditor", typeof(RichEditControl), typeof(AdvancedRichEditControl), new PropertyMetadata(null));
            DocumentSourceProperty = DependencyProperty.Register("DocumentSource", typeof(object), typeof(AdvancedRichEditControl), new PropertyMetadata(null, DocumentSourceChanged));
            TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(AdvancedRichEditControl), new PropertyMetadata(null, (d, e) => LoadTextInternal(d, e, DocumentFormat.PlainText)));
            HtmlTextProperty = DependencyProperty.Register("HtmlText", typeof(string), typeof(AdvancedRichEditControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => LoadTextInternal(d, e, DocumentFormat.Html)));
            RtfTextProperty = DependencyProperty.Register("RtfText", typeof(string), typeof(AdvancedRichEditControl), new PropertyMetadata(null, (d, e) => LoadTextInternal(d, e, DocumentFormat.Rtf)));
            WordMLTextProperty = DependencyProperty.Register("WordMLText", typeof(string), typeof(AdvancedRichEditControl), new PropertyMetadata(null, (d, e) => LoadTextInternal(d, e, DocumentFormat.WordML)));
            SimpleViewInnerPaddingProperty = DependencyProperty.Register("SimpleViewInnerPadding", typeof(Thickness), typeof(AdvancedRichEditControl), new PropertyMetadata(new Thickness(0), SimpleViewInnerPaddingChanged));
            IsSpellCheckingEnabledProperty = DependencyProperty.Register("IsSpellCheckingEnabled", typeof(bool), typeof(AdvancedRichEditControl), new UIPropertyMetadata(true, OnIsSpellCheckingEnabledChanged));

            BorderTemplateProperty = DependencyProperty.Register(
                "BorderTemplate",
                typeof(ControlTemplate),
                typeof(AdvancedRichEditControl),
                new PropertyMetadata(null));
            ToolbarVisibilityProperty = DependencyProperty.Register(
                "ToolbarVisibility",
                typeof(Visibility),
                typeof(AdvancedRichEditControl),
                new PropertyMetadata(Visibility.Visible));

            ToolbarModeProperty = DependencyProperty.Register(
                "ToolbarMode",
                typeof(ToolbarModes),
                typeof(AdvancedRichEditControl),
                new PropertyMetadata(ToolbarModes.ContextSensitive));
            AiCommandProperty = DependencyProperty.Register("AiCommand", typeof(ICommand), typeof(AdvancedRichEditControl), new PropertyMetadata(null));
            IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(AdvancedRichEditControl), new PropertyMetadata(false, ReadOnlyChanged));
            AlwaysNotifyIsValidProperty = DependencyProperty.Register("AlwaysNotifyIsValid", typeof(bool), typeof(AdvancedRichEditControl), new PropertyMetadata(false));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(AdvancedRichEditControl), new FrameworkPropertyMetadata(typeof(AdvancedRichEditControl)));

            // Registers RichEditControl with the DevExpress spell-check text-controller manager,
            // pairing it with this control type, once per AppDomain.
            SpellCheckTextControllersManager.Default.RegisterClass(typeof(RichEditControl), typeof(AdvancedRichEditControl));
        }


        #region attributes
        /// <summary>
        /// The command is static, so every instance shares one RoutedCommand object.
        /// </summary>
        public static RoutedCommand ExecuteCommand { get; set; } = new RoutedCommand();
        private delegate void ApplySpellcheckOptionsEventEventHandler();
        public delegate void GlobalHyperlinkEventEventHandler(object sender, HyperlinkClickEventArgs e);

        public enum RichTextEditorCommandTypeExt
        {
            AddList,
            AddNumberedList,
            AddHyperlink,
            AddImage
        }
        /// <summary>
        /// Each instance creates its own DevExpress command collection for toolbar bindings.
        /// </summary>
        public DevExpress.Xpf.RichEdit.RichEditUICommand Commands { get; private set; } = new DevExpress.Xpf.RichEdit.RichEditUICommand();

        #endregion attributes

        #region validation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Nothing shown reads this flag.
        /// </summary>
        public bool SuppressPreventTextLoadingOnce { get; set; } = false;

        /// <summary>
        /// When this is set, the next text-property change skips loading and clears the flag, so
        /// exactly one load is suppressed.
        /// </summary>
        bool PreventTextLoadingOnce = false;
        /// <summary>
        /// Caches of the last HTML, RTF and plain text read from the editor in
        /// InternalEditControlPropertyChanged. An export is triggered only when the editor's
        /// current value differs from the cached one.
        /// </summary>
        private string htmltext;
        private string rtftext;
        private string plaintext;
        /// <summary>
        /// Is false when either this control or the inner editor carries a WPF validation error.
        /// The inner editor is checked only while it exists.
        /// </summary>
        public bool IsControlValid
        {
            get
            {
                return TextEditor != null ? (!Validation.GetHasError(this) && !Validation.GetHasError(TextEditor)) : !Validation.GetHasError(this);
            }
        }

        #endregion  validation

        #region dependency properties
        public ControlTemplate BorderTemplate
        {
            get { return (ControlTemplate)GetValue(BorderTemplateProperty); }
            set { SetValue(BorderTemplateProperty, value); }
        }
        public Visibility ToolbarVisibility
        {
            get { return (Visibility)GetValue(ToolbarVisibilityProperty); }
            set { SetValue(ToolbarVisibilityProperty, value); }
        }
        public ToolbarModes ToolbarMode
        {
            get { return (ToolbarModes)GetValue(ToolbarModeProperty); }
            set { SetValue(ToolbarModeProperty, value); }
        }
        public ICommand AiCommand
        {
            get { return (ICommand)GetValue(AiCommandProperty); }
            set { SetValue(AiCommandProperty, value); }
        }
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }
        public bool AlwaysNotifyIsValid
        {
            get { return (bool)GetValue(AlwaysNotifyIsValidProperty); }
            set { SetValue(AlwaysNotifyIsValidProperty, value); }
        }
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
        public string HtmlText
        {
            get => (string)GetValue(HtmlTextProperty);
            set => SetValue(HtmlTextProperty, value);
        }
        public string RtfText
        {
            get => (string)GetValue(RtfTextProperty);
            set => SetValue(RtfTextProperty, value);
        }
        public string WordMLText
        {
            get => (string)GetValue(WordMLTextProperty);
            set => SetValue(WordMLTextProperty, value);
        }
        public Thickness SimpleViewInnerPadding
        {
            get => (Thickness)GetValue(SimpleViewInnerPaddingProperty);
            set => SetValue(SimpleViewInnerPaddingProperty, value);
        }
        /// <summary>
        /// Converts the padding to DevExpress's integer padding by rounding each side with
        /// Math.Round, which rounds halves to even by default. For example, a left of 2.5 becomes
        /// 2, while 3.5 becomes 4.
        /// </summary>
        public PortablePadding SimpleViewInnerPaddingForms
        {
            get
            {
                var value = (Thickness)GetValue(SimpleViewInnerPaddingProperty);
                return new PortablePadding((int)Math.Round(value.Left), (int)Math.Round(value.Top), (int)Math.Round(value.Right), (int)Math.Round(value.Bottom));
            }
            set => SetValue(SimpleViewInnerPaddingProperty, new Thickness(value.Left, value.Top, value.Right, value.Bottom));
        }
        /// <summary>
        /// The setter pushes the value to TextEditor right away. Values set by binding or style
        /// bypass this wrapper, and this_Loaded copies ActiveViewType to the editor when the
        /// control loads.
        /// </summary>
        public RichEditViewType ActiveViewType
        {
            get => (RichEditViewType)GetValue(ActiveViewTypeProperty);
            set
            {
                SetValue(ActiveViewTypeProperty, value);
                if (TextEditor != null) TextEditor.ActiveViewType = value;
            }
        }
        public DevExpress.Xpf.RichEdit.DXRichEditHorizontalRulerOptions HorizontalRulerOptions
        {
            get => (DevExpress.Xpf.RichEdit.DXRichEditHorizontalRulerOptions)GetValue(HorizontalRulerOptionsProperty);
            set
            {
                SetValue(HorizontalRulerOptionsProperty, value);
                if (TextEditor != null) TextEditor.HorizontalRulerOptions = value;
            }
        }
        public DevExpress.Xpf.RichEdit.DXRichEditVerticalRulerOptions VerticalRulerOptions
        {
            get => (DevExpress.Xpf.RichEdit.DXRichEditVerticalRulerOptions)GetValue(VerticalRulerOptionsProperty);
            set
            {
                SetValue(VerticalRulerOptionsProperty, value);
                if (TextEditor != null) TextEditor.VerticalRulerOptions = value;
            }
        }
        public DevExpress.Xpf.SpellChecker.SpellChecker SpellChecker
        {
            get => (DevExpress.Xpf.SpellChecker.SpellChecker)GetValue(SpellCheckerProperty);
            private set => SetValue(SpellCheckerProperty, value);
        }
        public bool IsSpellCheckingEnabled
        {
            get => (bool)GetValue(AdvancedRichEditControl.IsSpellCheckingEnabledProperty);
            set => SetValue(AdvancedRichEditControl.IsSpellCheckingEnabledProperty, value);
        }

        #endregion dependency properties

        #region static properties
        public static readonly DependencyProperty ActiveViewTypeProperty;
        public static readonly DependencyProperty TextEditorProperty;
        public static readonly DependencyProperty DocumentSourceProperty;

        public static readonly DependencyProperty TextProperty;
        public static readonly DependencyProperty HtmlTextProperty;
        public static readonly DependencyProperty RtfTextProperty;
        public static readonly DependencyProperty WordMLTextProperty;
        public static readonly DependencyProperty SimpleViewInnerPaddingProperty;
        public static readonly DependencyProperty IsSpellCheckingEnabledProperty;
        public static readonly DependencyProperty BorderTemplateProperty;
        public static readonly DependencyProperty ToolbarVisibilityProperty;
        public static readonly DependencyProperty ToolbarModeProperty;
        public static readonly DependencyProperty AiCommandProperty;
        public static readonly DependencyProperty IsReadOnlyProperty;
        public static readonly DependencyProperty AlwaysNotifyIsValidProperty;



        #endregion

        /// <summary>
        /// Lists the Source names of the installed system font families, enumerated again on every
        /// read.
        /// </summary>
        public IEnumerable<string> AvailableFonts { get => Fonts.SystemFontFamilies.ToList().Select(x => x.Source); }
        /// <summary>
        /// The getter and setter both go through UseCharacters over the current selection. Per
        /// DevExpress's nullable character properties, the getter returns null when the selection
        /// mixes fonts.
        /// </summary>
        public string SelectionFont
        {
            get => UseCharacters(c => c.FontName);
            set
            {
                TextEditor.BeginUpdate();
                UseCharacters(c => c.FontName = value);
                TextEditor.EndUpdate();
            }
        }
        /// <summary>
        /// When the selection's size is not uniform, the getter falls back to the font size this
        /// control inherits through TextBlock.FontSize. Assigning null applies that inherited size
        /// to the selection, and any other value is narrowed to float.
        /// </summary>
        public double? SelectionFontSize
        {
            get => UseCharacters(c => c.FontSize) ?? TextBlock.GetFontSize(this);
            set
            {
                TextEditor.BeginUpdate();
                if (value == null)
                    UseCharacters(c => c.FontSize = (float)TextBlock.GetFontSize(this));
                else
                    UseCharacters(c => c.FontSize = (float)value.Value);
                TextEditor.EndUpdate();
            }
        }
        /// <summary>
        /// A selection with mixed bold state reads as false, because the nullable result is
        /// defaulted.
        /// </summary>
        public bool IsSelectionBold
        {
            get => UseCharacters(c => c.Bold) ?? false;
            set
            {
                TextEditor.BeginUpdate();
                UseCharacters(c => c.Bold = value);
                TextEditor.EndUpdate();
            }
        }
        public bool IsSelectionItalic
        {
            get => UseCharacters(c => c.Italic) ?? false;
            set
            {
                TextEditor.BeginUpdate();
                UseCharacters(c => c.Italic = value);
                TextEditor.EndUpdate();
            }
        }
        public UnderlineType SelectionUnderlineType
        {
            get => UseCharacters(c => c.Underline) ?? default;
            set
            {
                TextEditor.BeginUpdate();
                UseCharacters(c => c.Underline = value);
                TextEditor.EndUpdate();
            }
        }
        /// <summary>
        /// Any underline type other than None counts as underlined. Setting true applies a single
        /// underline, and setting false removes all underlining from the selection.
        /// </summary>
        public bool IsSelectionUnderlined
        {
            get => (UseCharacters(c => c.Underline) ?? default) == UnderlineType.None ? false : true;
            set
            {
                TextEditor.BeginUpdate();
                UseCharacters(c => c.Underline = value ? UnderlineType.Single : UnderlineType.None);
                TextEditor.EndUpdate();
            }
        }
        /// <summary>
        /// A mixed alignment comes back as null and is mapped to the enum's default value before it
        /// is compared with Left. The other three alignment getters instead return false for a
        /// mixed selection.
        /// </summary>
        public bool IsAlignmentLeft
        {
            get => UseParagraphs(p => p.Alignment).GetValueOrDefault() == ParagraphAlignment.Left;
            // Assigning false does nothing, because UpdateAlignment only applies the alignment
            // when it is passed true; the caller has to select another alignment instead.
            set { UpdateAlignment(value, ParagraphAlignment.Left); }
        }
        public bool IsAlignmentRight
        {
            get => UseParagraphs(p => p.Alignment == null ? false : p.Alignment == ParagraphAlignment.Right);
            set { UpdateAlignment(value, ParagraphAlignment.Right); }
        }
        public bool IsAlignmentCenter
        {
            get => UseParagraphs(p => p.Alignment == null ? false : p.Alignment == ParagraphAlignment.Center);
            set { UpdateAlignment(value, ParagraphAlignment.Center); }
        }
        public bool IsAlignmentJustify
        {
            get => UseParagraphs(p => p.Alignment == null ? false : p.Alignment == ParagraphAlignment.Justify);
            set { UpdateAlignment(value, ParagraphAlignment.Justify); }
        }
        public RichEditControl TextEditor
        {
            get => (RichEditControl)GetValue(TextEditorProperty);
            set => SetValue(TextEditorProperty, value);
        }
        public object DocumentSource
        {
            get => GetValue(DocumentSourceProperty);
            set => SetValue(DocumentSourceProperty, value);

        }
        /// <summary>
        /// A serializable pair of fields named Link and Titel, with no behaviour of its own.
        /// </summary>
        [Serializable]
        public class QLLink
        {
            public string Link;
            public string Titel;
            
        }
        /// <summary>
        /// Forwards the new source object straight to the inner editor, which handles the loading.
        /// TextEditor must exist when this runs.
        /// </summary>
        private static void DocumentSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var docEditor = ((AdvancedRichEditControl)d).TextEditor;
            docEditor.DocumentSource = e.NewValue;
        }
        /// <summary>
        /// If the editor's simple view already exposes a padding, it is set at once. Otherwise
        /// ViewChanged is subscribed so the padding is applied the next time the active view
        /// changes; that handler then unsubscribes itself.
        /// </summary>
        private static void SimpleViewInnerPaddingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var docEditor = ((AdvancedRichEditControl)d).TextEditor;
            var padding = docEditor?.Views?.SimpleView?.Padding;
            if (docEditor != null && padding != null)
            {
                var innerPadding = (Thickness)e.NewValue;
                docEditor.Views.SimpleView.Padding = new PortablePadding((int)Math.Round(innerPadding.Left), (int)Math.Round(innerPadding.Top), (int)Math.Round(innerPadding.Right), (int)Math.Round(innerPadding.Bottom));
            }
            else if (docEditor != null)
            {
                docEditor.ActiveViewChanged += ((AdvancedRichEditControl)d).ViewChanged;
            }
        }

        /// <summary>
        /// Mirrors IsReadOnly onto the inner editor whenever the property changes, which needs
        /// TextEditor to be non-null.
        /// </summary>
        private static void ReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var docEditor = ((AdvancedRichEditControl)d).TextEditor;
            docEditor.ReadOnly = (bool)e.NewValue;
        }

        /// <summary>
        /// Skips reloading when the change comes from UpdateTextProperties writing exported text
        /// back into the properties. Without this check, every export would reload the editor with
        /// the text it just produced.
        /// </summary>
        private static void LoadTextInternal(DependencyObject @object, DependencyPropertyChangedEventArgs args, DocumentFormat format)
        {
            var richTextBox = (AdvancedRichEditControl)@object;
            if (richTextBox.SettingTextInternal)
                return;
            richTextBox.LoadTextInternal(args.NewValue?.ToString(), format);
        }

        /// <summary>
        /// Null, empty or whitespace-only text resets the editor to a new blank document. Any other
        /// string is encoded as UTF-8 and parsed in the given format. Loading is wrapped in the
        /// editor's unloaded and loaded signals.
        /// </summary>
        private void LoadText(string Text, DocumentFormat DocumentFormat)
        {
            if (SettingTextInternal) return;
            if (string.IsNullOrWhiteSpace(Text))
            {
                TextEditor.CreateNewDocument(false);
                return;
            }
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(Text)))
            {
                TextEditor.SignalDocumentUnloaded();
                TextEditor.LoadDocument(stream, DocumentFormat);
                TextEditor.SignalDocumentLoaded();
            }
        }

        private void LoadTextInternal(string NewValue, DocumentFormat Format)
        {
            if (!PreventTextLoadingOnce)
            {
                LoadText(NewValue, Format);
            }
            else
                PreventTextLoadingOnce = false;
        }

        /// <summary>
        /// Takes fonts from the document and sets the document's default font. Because
        /// DocumentLoaded calls this too, each newly loaded document gets the same default.
        /// </summary>
        private void SetDefaultSettings()
        {
            if (TextEditor == null) return;
            TextEditor.Options.Behavior.FontSource = DevExpress.XtraRichEdit.RichEditBaseValueSource.Document;
            TextEditor.Document.DefaultCharacterProperties.FontName = "Segoe UI";
        }
        private bool SettingTextInternal = false;
        /// <summary>
        /// Attaches the editor event handlers that RemoveEvents detaches, then applies the current
        /// spell-check state. Both methods do nothing while TextEditor is null.
        /// </summary>
        private void AddEvents()
        {
            if (TextEditor == null) return;
            TextEditor.HyperlinkClick += ExecuteHyperLink;
            TextEditor.SelectionChanged += TextSelectionChanged;
            TextEditor.LostKeyboardFocus += this_LostKeyboardFocus;
            TextEditor.DocumentLoaded += DocumentLoadedHandler;
            TextEditor.LayoutUpdated += InternalEditControlLayoutUpdated;
            TextEditor.PropertyChanged += InternalEditControlPropertyChanged;
            SetSpellcheck(IsSpellCheckingEnabled);
        }

        private void RemoveEvents()
        {
            if (TextEditor == null) return;
            TextEditor.HyperlinkClick -= ExecuteHyperLink;
            TextEditor.SelectionChanged -= TextSelectionChanged;
            TextEditor.LostKeyboardFocus -= this_LostKeyboardFocus;
            TextEditor.DocumentLoaded -= DocumentLoadedHandler;
            TextEditor.LayoutUpdated -= InternalEditControlLayoutUpdated;
            TextEditor.PropertyChanged -= InternalEditControlPropertyChanged;
        }

        /// <summary>
        /// Exports the editor's content in all four formats and writes back only those that
        /// changed. SetCurrentValue is used so that bindings on the properties stay in place, and
        /// SettingTextInternal stays true throughout, so the property callbacks do not reload the
        /// editor.
        /// </summary>
        public void UpdateTextProperties()
        {
            SettingTextInternal = true;
            var exportHtml = TextEditor.ControlThemeHelper.GetExportHtml();
            var exportRtf = TextEditor.ControlThemeHelper.GetExportRtf();
            var exportWordML = TextEditor.ControlThemeHelper.GetExportMLText();
            var exportPlain = TextEditor.ControlThemeHelper.GetExportPlainText();

            if (HtmlText != exportHtml)
                SetCurrentValue(HtmlTextProperty, exportHtml);
            if (RtfText != exportRtf)
                SetCurrentValue(RtfTextProperty, exportRtf);
            if (WordMLText != exportWordML)
                SetCurrentValue(WordMLTextProperty, exportWordML);
            if (Text != exportPlain)
                SetCurrentValue(TextProperty, exportPlain);
            SettingTextInternal = false;
        }
        /// <summary>
        /// The update is wrapped in BeginUpdate and EndUpdate so the editor refreshes once. The
        /// lambda returns the assigned alignment only because UseParagraphs needs a result.
        /// </summary>
        private void UpdateAlignment(bool isTrue, ParagraphAlignment alignment)
        {
            if (isTrue)
            {
                TextEditor.BeginUpdate();
                UseParagraphs(p => ((ParagraphPropertiesBase)p).Alignment = alignment);
                TextEditor.EndUpdate();
            }
        }
        /// <summary>
        /// Opens a character-properties batch over the current selection and runs the delegate on
        /// it. The finally block always closes the batch, even when the delegate throws, and
        /// getters use it as well as setters.
        /// </summary>
        private T UseCharacters<T>(Func<CharacterProperties, T> use)
        {
            var properties = TextEditor.Document.BeginUpdateCharacters(TextEditor.Document.Selection);
            try { return use(properties); }
            finally { TextEditor.Document.EndUpdateCharacters(properties); }
        }
        private T UseParagraphs<T>(Func<ParagraphProperties, T> use)
        {
            var properties = TextEditor.Document.BeginUpdateParagraphs(TextEditor.Document.Selection);
            try { return use(properties); }
            finally { TextEditor.Document.EndUpdateParagraphs(properties); }
        }
        #region private event handler
        /// <summary>
        /// Losing focus is the default moment when edits are exported to the four text properties.
        /// </summary>
        private void this_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            UpdateTextProperties();
        }

        /// <summary>
        /// Marks double-clicks as handled so they do not keep bubbling to the control's ancestors.
        /// </summary>
        private void this_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
        /// <summary>
        /// Detaching from the static event matters because a static event keeps every subscriber
        /// reachable after it is unloaded.
        /// </summary>
        private void this_UnLoaded(object sender, RoutedEventArgs e)
        {
            RemoveEvents();
            ApplySpellcheckOptionsEvent -= ApplySpellcheckingOptionsDo;
        }
        /// <summary>
        /// Loaded can fire more than once, for example after the control is re-parented. Removing
        /// the handlers first keeps them, and the static subscription, from being attached twice.
        /// </summary>
        private void this_Loaded(object sender, RoutedEventArgs e)
        {
            RemoveEvents();
            ApplySpellcheckOptionsEvent -= ApplySpellcheckingOptionsDo;
            if (SpellChecker != null)
                ApplySpellcheckOptionsEvent += ApplySpellcheckingOptionsDo;
            TextEditor.SpellChecker = (DevExpress.XtraSpellChecker.ISpellChecker)SpellChecker;
            // Binds the editor's bar manager to an element named RichTextEditBarManager, which is
            // resolved by name from the editor's position in the tree.
            TextEditor.SetBinding(DevExpress.Xpf.RichEdit.RichEditControl.BarManagerProperty,
            new Binding { ElementName = "RichTextEditBarManager" });
            TextEditor.ActiveViewType = ActiveViewType;
            // Copies the current padding into the simple view. If the editor has no views yet, the
            // null-conditional assignment is skipped.
            TextEditor.Views?.SimpleView.Padding = SimpleViewInnerPaddingForms;
            AddEvents();
            SetDefaultSettings();
        }

        /// <summary>
        /// Raises PropertyChanged for every selection-dependent property, so that bound toolbar
        /// controls read them again for the new selection.
        /// </summary>
        private void TextSelectionChanged(object sender, EventArgs e)
        {
            Changed("IsSelectionBold");
            Changed("IsSelectionItalic");
            Changed("SelectionUnderlineType");
            Changed("IsSelectionUnderlined");
            Changed("IsAlignmentLeft");
            Changed("IsAlignmentRight");
            Changed("IsAlignmentCenter");
            Changed("IsAlignmentJustify");
            Changed("SelectionFont");
            Changed("SelectionFontSize");
        }

        /// <summary>
        /// A change to Views re-applies the padding. A text change pushes edits out immediately
        /// only when the matching property has a Binding whose UpdateSourceTrigger is explicitly
        /// PropertyChanged and the editor's value differs from the cache. For example, binding
        /// HtmlText that way exports all four formats on every edit, while the default trigger
        /// waits for focus loss.
        /// </summary>
        private void InternalEditControlPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Views":
                    TextEditor.Views.SimpleView.Padding = SimpleViewInnerPaddingForms;
                    break;
                case "HtmlText":
                    if (!SettingTextInternal)
                    {
                        var htmlBindingExpression = BindingOperations.GetBinding(this, HtmlTextProperty);
                        if (htmlBindingExpression != null && htmlBindingExpression.UpdateSourceTrigger ==
                            UpdateSourceTrigger.PropertyChanged && htmltext != TextEditor.HtmlText)
                        {
                            htmltext = TextEditor.HtmlText;
                            UpdateTextProperties();
                        }
                    }
                    break;
                case "RtfText":
                    if (!SettingTextInternal)
                    {
                        var rtfBindingExpression = BindingOperations.GetBinding(this, RtfTextProperty);
                        if (rtfBindingExpression != null && rtfBindingExpression.UpdateSourceTrigger ==
                            UpdateSourceTrigger.PropertyChanged && rtftext != TextEditor.RtfText)
                        {
                            rtftext = TextEditor.RtfText;
                            UpdateTextProperties();
                        }
                    }
                    break;
                case "Text":
                    if (!SettingTextInternal)
                    {
                        var plainTextBindingExpression = BindingOperations.GetBinding(this, TextProperty);
                        if (plainTextBindingExpression != null && plainTextBindingExpression.UpdateSourceTrigger ==
                            UpdateSourceTrigger.PropertyChanged && plaintext != TextEditor.Text)
                        {
                            plaintext = TextEditor.Text;
                            UpdateTextProperties();
                        }
                    }
                    break;
            }
        }

        private void DocumentLoadedHandler(object sender, EventArgs e)
        {
            SetDefaultSettings();
        }
        /// <summary>
        /// One-shot handler that applies the stored padding to the simple view and then
        /// unsubscribes itself.
        /// </summary>
        private void ViewChanged(object sender, EventArgs e)
        {
            var padding = SimpleViewInnerPadding;
            TextEditor?.Views?.SimpleView?.Padding = new PortablePadding((int)Math.Round(padding.Left), (int)Math.Round(padding.Top), (int)Math.Round(padding.Right), (int)Math.Round(padding.Bottom));
            if (TextEditor != null)
            {
                TextEditor.ActiveViewChanged -= ViewChanged;
            }
        }
        /// <summary>
        /// Runs on every layout pass. It stays cheap because SetSpellcheck returns early when the
        /// effective state has not changed.
        /// </summary>
        private void InternalEditControlLayoutUpdated(object sender, EventArgs e)
        {
            SetSpellcheck(IsSpellCheckingEnabled);
        }
        /// <summary>
        /// Static, so one subscriber receives hyperlink clicks from every instance.
        /// </summary>
        public static event GlobalHyperlinkEventEventHandler GlobalHyperlinkEvent;

        /// <summary>
        /// The click is marked handled even when nobody subscribes to GlobalHyperlinkEvent, so the
        /// editor never acts on hyperlinks by itself.
        /// </summary>
        private void ExecuteHyperLink(object sender, HyperlinkClickEventArgs e)
        {
            GlobalHyperlinkEvent?.Invoke(sender, e);
            e.Handled = true;
        }
        #endregion private event handler
        #region public event handler
        public void ExecuteCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {

        }

        public void ExecuteCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }


        /// <summary>
        /// Raises PropertyChanged for the named property. The name is not checked against the
        /// members.
        /// </summary>
        protected void Changed(string Propertyname)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Propertyname));
        }

        #endregion public event handler

        /// <summary>
        /// The effective state is the requested flag combined with the helper's global permission.
        /// For example, requesting true while spell checking is disallowed gives false, which
        /// detaches the checker. WPF's built-in spell check is switched off on this control
        /// whenever the state is applied, which happens only on the first call or when the
        /// effective state changes.
        /// </summary>
        void SetSpellcheck(bool IsEnabled)
        {
            bool newValue = IsEnabled && SpellCheckerHelper.IsSpellCheckingAllowed;
            if (IsSpellingEnabled == null || IsSpellingEnabled != newValue)
            {
                SetValue(System.Windows.Controls.SpellCheck.IsEnabledProperty, false);
                if (newValue)
                {
                    SpellingSettings.SetSpellChecker(TextEditor, SpellChecker);
                    SpellingSettings.SetCheckAsYouType(TextEditor, SpellCheckerHelper.IsSpellCheckingAsYouType);
                    SpellingSettings.SetShowSpellCheckMenu(TextEditor, true);
                }
                else
                {
                    SpellingSettings.SetSpellChecker(TextEditor, null);
                }
                IsSpellingEnabled = newValue;
            }
        }

        /// <summary>
        /// Static entry point for the property callback that forwards to the virtual overload, so
        /// that subclasses can override how the change is handled.
        /// </summary>
        private static void OnIsSpellCheckingEnabledChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            AdvancedRichEditControl editNumber = (AdvancedRichEditControl)o;
            if (editNumber != null)
                editNumber.OnIsSpellCheckingEnabledChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        protected virtual void OnIsSpellCheckingEnabledChanged(bool oldValue, bool newValue)
        {
            SetSpellcheck(newValue);
        }


    }
}
