/*
 * A DevExpress popup editor that holds a date range as two nullable values, EditValueStart and
 * EditValueEnd, which are edited in two inner DateEdit parts and picked in the popup through two
 * DateNavigator parts. Each write to a side first passes a coercion callback that defers to the
 * style settings and DateRangeEditStrategy. A change callback then copies that side into the
 * composite EditValue, refreshes UserFriendlyValueText and queues the side event and
 * EditValueChanged on the dispatcher. DoValidate is called after value, data context, popup,
 * preset and inner-editor changes, and ThisValidate answers the Validate event and stores its
 * result in InternalIsControlValid. The inner editors are looked up only once PART_Root has loaded
 * after OnApplyTemplate, and their Loaded flags keep coercion and inner validation idle until
 * then.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.DateNavigator;
using DevExpress.Xpf.Editors.EditStrategy;
using DevExpress.Xpf.Editors.Validation;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Components.Interfaces;
using Raldero.Types;

namespace Raldero.Components.Editors
{
    /// <summary>
    /// DateRangeEdit
    /// </summary>
    public sealed partial class DateRangeEdit : DevExpress.Xpf.Editors.PopupBaseEdit, ISupportsValidation
    {
        /// <summary>
        /// Re-entrancy guard for UpdatePredefinedValueHeaderVisibility. A header's Visibility
        /// change can come back through OnPredefinedValuePropertyChanged into the same pass, and
        /// the flag makes that nested call return at once.
        /// </summary>
        private bool isUpdatingPredefinedValueHeaderVisibility;
        /// <summary>
        /// Identifies the <see cref="MinValue" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty;
        /// <summary>
        /// Identifies the <see cref="MaxValue" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty;
        /// <summary>
        /// Identifies the <see cref="MinRangeLength" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinRangeLengthProperty;
        /// <summary>
        /// Identifies the <see cref="MaxRangeLength" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxRangeLengthProperty;
        /// <summary>
        /// Identifies the <see cref="Mask" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaskProperty;
        /// <summary>
        /// Identifies the <see cref="NullTextStart" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty NullTextStartProperty;
        /// <summary>
        /// Identifies the <see cref="NullTextEnd" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty NullTextEndProperty;
        /// <summary>
        /// Identifies the <see cref="State" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty StateProperty;
        /// <summary>
        /// Identifies the <see cref="UserFriendlyValueText" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty UserFriendlyValueTextProperty;
        /// <summary>
        /// Identifies the <see cref="IsReadOnlyStart"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyStartProperty;
        /// <summary>
        /// Identifies the <see cref="IsReadOnlyEnd"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyEndProperty;
        /// <summary>
        /// Identifies the <see cref="AlwaysNotifyIsValid"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AlwaysNotifyIsValidProperty;
        /// <summary>
        /// Identifies the <see cref="PredefinedValues"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PredefinedValuesProperty;
        /// <summary>
        /// Only code holding this key can write VisiblePredefinedValuesCount;
        /// UpdateVisiblePredefinedValuesCount is the writer.
        /// </summary>
        private static readonly DependencyPropertyKey VisiblePredefinedValuesCountPropertyKey;
        /// <summary>
        /// Identifies the <see cref="VisiblePredefinedValuesCount"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VisiblePredefinedValuesCountProperty;

        /// <summary>
        /// Result of the most recent ThisValidate run. Each exit path of that handler writes it,
        /// and the constructor starts it at true so the control reads as valid before any
        /// validation.
        /// </summary>
        public bool InternalIsControlValid;
        /// <summary>
        /// Command to show ContextMenu for DateRangeEdit
        /// </summary>
        public static readonly RoutedCommand ShowContextMenuCommand = new("ShowContextMenuCommand", typeof(DateRangeEdit));

        /// <summary>
        /// Unlike ShowContextMenuCommand, these five commands are bound per instance in
        /// CreateCommandBindings, so their CanExecute handlers read that instance's read-only
        /// flags.
        /// </summary>
        public static RoutedCommand MoveFocusCommand = new RoutedCommand();
        public static RoutedCommand GoTodayCommand = new RoutedCommand();
        public static RoutedCommand SetStartValueNullCommand = new RoutedCommand();
        public static RoutedCommand SetEndValueNullCommand = new RoutedCommand();
        public static RoutedCommand SetEndToStartValueCommand = new RoutedCommand();

        /// <summary>
        /// Identifies the <see cref="EditValueStartChanged"/> routed event.
        /// </summary>
        public static readonly RoutedEvent EditValueStartChangedEvent;
        /// <summary>
        /// Identifies the <see cref="EditValueEndChanged"/> routed event.
        /// </summary>
        public static readonly RoutedEvent EditValueEndChangedEvent;

        /// <summary>
        /// Registers every dependency property, both routed events and the class-wide context menu
        /// binding once per type, before any instance exists.
        /// </summary>
        static DateRangeEdit()
        {
            var ownerType = typeof(DateRangeEdit);
            // The look (the start and end editors, the popup's calendars) is in Themes/Generic.xaml.
            DefaultStyleKeyProperty.OverrideMetadata(ownerType, new FrameworkPropertyMetadata(ownerType));

            // Both per-side null flags default to true, so each side may be empty unless a caller
            // sets the flag to false or AllowNullInput is off.
            AllowNullInputStartProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register("AllowNullInputStart",
                typeof(bool), ownerType, new FrameworkPropertyMetadata(true,
                OnAllowNullInputStartChanged));

            AllowNullInputEndProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register("AllowNullInputEnd",
                typeof(bool), ownerType, new FrameworkPropertyMetadata(true,
                OnAllowNullInputEndChanged));

            // Two-way by default, with a coercion callback, and with LostFocus as the default
            // update trigger. A binding on EditValueStart therefore writes back to its source when
            // focus leaves, not on every keystroke.
            EditValueStartProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register("EditValueStart",
                typeof(DateTime?), ownerType, new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnEditValueStartChanged,
                    OnCoerceEditValueStart, true, UpdateSourceTrigger.LostFocus));

            // Same metadata shape as EditValueStart. Its coercion and change callbacks are the End
            // counterparts.
            EditValueEndProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register("EditValueEnd",
                typeof(DateTime?), ownerType, new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnEditValueEndChanged,
                    OnCoerceEditValueEnd, true, UpdateSourceTrigger.LostFocus));

            MinValueProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register("MinValue", typeof(DateTime),
                ownerType, new FrameworkPropertyMetadata(DateTime.MinValue));
            MaxValueProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register("MaxValue", typeof(DateTime),
                ownerType, new FrameworkPropertyMetadata(DateTime.MaxValue));

            NullTextStartProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register("NullTextStart",
                typeof(string), ownerType, new FrameworkPropertyMetadata(null));
            NullTextEndProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register("NullTextEnd", typeof(string),
                ownerType, new FrameworkPropertyMetadata(null));

            // A MinRangeLength of 0 switches the minimum check in ThisValidate off, because that
            // check runs only for values above 0.
            MinRangeLengthProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register("MinRangeLength",
                typeof(int), ownerType, new FrameworkPropertyMetadata(0));
            // The int.MaxValue default is far beyond the day span that two DateTime values can
            // have, so the maximum check never fails until a smaller limit is set.
            MaxRangeLengthProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register("MaxRangeLength",
                typeof(int), ownerType, new FrameworkPropertyMetadata(int.MaxValue));

            MaskProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register("Mask", typeof(string), ownerType,
                new FrameworkPropertyMetadata("d"));

            // Starts at the enum's default value. Later it is moved to Start or End by the
            // keyboard-focus handlers of the inner editors.
            StateProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register("State",
                typeof(DateRangeControlState), ownerType,
                new FrameworkPropertyMetadata((object)default(DateRangeControlState)));

            UserFriendlyValueTextProperty =
                DevExpress.Xpf.Utils.DependencyPropertyManager.Register("UserFriendlyValueText", typeof(string), ownerType,
                    new FrameworkPropertyMetadata(null));

            IsReadOnlyStartProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register("IsReadOnlyStart", typeof(bool), ownerType,
                    new FrameworkPropertyMetadata(false));
            IsReadOnlyEndProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register("IsReadOnlyEnd", typeof(bool), ownerType,
                    new  FrameworkPropertyMetadata(false));

            AlwaysNotifyIsValidProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register("AlwaysNotifyIsValid", typeof (bool), ownerType,
                new FrameworkPropertyMetadata(false));

            // The metadata default is null. The constructor gives each instance its own
            // collection, because a collection placed in metadata would be shared by every
            // DateRangeEdit.
            PredefinedValuesProperty = DevExpress.Xpf.Utils.DependencyPropertyManager.Register(
                nameof(PredefinedValues), typeof(PredefinedValueCollection), ownerType,
                new FrameworkPropertyMetadata(null, OnPredefinedValuesChanged));

            VisiblePredefinedValuesCountPropertyKey = DevExpress.Xpf.Utils.DependencyPropertyManager.RegisterReadOnly(
                nameof(VisiblePredefinedValuesCount), typeof(int), ownerType,
                new FrameworkPropertyMetadata(0));
            VisiblePredefinedValuesCountProperty = VisiblePredefinedValuesCountPropertyKey.DependencyProperty;

            DateRangeEditSettings.Register();
            // Direct routing means only handlers attached to this control itself receive
            // EditValueStartChanged and EditValueEndChanged.
            EditValueStartChangedEvent = EventManager.RegisterRoutedEvent("EditValueStartChanged",
                RoutingStrategy.Direct, typeof(EditValueStartChangedEventHandler), ownerType);

            EditValueEndChangedEvent = EventManager.RegisterRoutedEvent("EditValueEndChanged",
                RoutingStrategy.Direct, typeof(EditValueEndChangedEventHandler), ownerType);

            // A class binding applies to every DateRangeEdit without each instance adding its own
            // CommandBinding.
            CommandManager.RegisterClassCommandBinding(typeof(DateRangeEdit),
                new CommandBinding(ShowContextMenuCommand, OnShowContextMenu));
        }

        public DateRangeEdit()
        {
            // Valid until ThisValidate has run at least once.
            InternalIsControlValid= true;
            // Setting PredefinedValues here runs OnPredefinedValuesChanged with a null old value.
            // That hooks the new empty collection and sets the visible count to 0. A collection
            // assigned later in XAML or through a binding replaces this one and is hooked the same
            // way.
            SetCurrentValue(PredefinedValuesProperty, new PredefinedValueCollection());
            ApplyPredefinedValueCommand = new RelayCommand<object>(nameof(ApplyPredefinedValueCommand), ApplyPredefinedValueCommandExecuted, ApplyPredefinedValueCommandCanExecute);
            // GetStyleSettings casts StyleSettings to DateRangeEditStyleSettingsBase. Coercion,
            // display text and popup setup all dereference it, so the settings must stay of that
            // base type.
            StyleSettings = CreateStyleSettings();
            CreateCommandBindings();
            // These hooks connect the base editor's events to this control's validation, display
            // text and popup handling.
            EditValueChanged += ThisEditValueChanged;
            DataContextChanged += ThisDataContextChanged;
            PopupClosing += OnPopupClosing;
            Validate += ThisValidate;
        }

        private static void OnShowContextMenu(object sender, ExecutedRoutedEventArgs e)
        {
            // The sender test only guards the cast. The menu shown belongs to the element passed
            // as the command parameter.
            if (sender is not DateRangeEdit dateRangeEdit) return;

            if (e.Parameter is UIElement element)
            {
                DevExpress.Xpf.Bars.BarPopupBase.ShowElementContextMenu(element);
                // Marks the command as handled so it is not routed further once a menu has been
                // shown.
                e.Handled= true;
            }
        }

        /// <summary>
        /// Occurs when the <see cref="EditValueStart"/> property value changes.
        /// </summary>
        public event EditValueStartChangedEventHandler EditValueStartChanged
        {
            add { AddHandler(EditValueStartChangedEvent, value); }
            remove { RemoveHandler(EditValueStartChangedEvent, value); }
        }

        /// <summary>
        /// Occurs when the <see cref="EditValueEnd"/> property value changes.
        /// </summary>
        public event EditValueEndChangedEventHandler EditValueEndChanged
        {
            add { AddHandler(EditValueEndChangedEvent, value); }
            remove { RemoveHandler(EditValueEndChangedEvent, value); }
        }

        protected override DevExpress.Xpf.Editors.BaseEditStyleSettings CreateStyleSettings() => new DateRangeEditDefaultStyleSettings();

        protected override Type StyleSettingsType => typeof(DateRangeEditStyleSettingsBase);


        protected override void OnPopupOpened()
        {
            // The popup template must contain both named parts as DateNavigator instances. The
            // casts and the calls below rely on finding them.
            var startDateNavigator = (DateNavigator)PopupElement.FindElementByName("PART_StartDateNavigator");
            var endDateNavigator = (DateNavigator)PopupElement.FindElementByName("PART_EndDateNavigator");

            // An empty side falls back to today's date at midnight. For example, with a null end,
            // the end calendar opens on the current month.
            startDateNavigator.ScrollToDate(EditValueStart ?? DateTime.Now.Date);
            endDateNavigator.ScrollToDate(EditValueEnd ?? DateTime.Now.Date);

            startDateNavigator.FocusedDate = EditValueStart ?? DateTime.Now.Date;
            endDateNavigator.FocusedDate = EditValueEnd ?? DateTime.Now.Date;

            // Picks the calendar granularity by the concrete style settings type. Default and full
            // date-time settings select days in month view, month-year settings select in year
            // view, and any other type leaves the navigators' view as it was.
            switch (GetStyleSettings())
            {
                case DateRangeEditDefaultStyleSettings:
                    startDateNavigator.SelectionView = DateNavigatorCalendarView.Month;
                    endDateNavigator.SelectionView = DateNavigatorCalendarView.Month;
                    break;
                case DateRangeEditFullDateTimeStyleSettings:
                    startDateNavigator.SelectionView = DateNavigatorCalendarView.Month;
                    endDateNavigator.SelectionView = DateNavigatorCalendarView.Month;
                    break;
                case DateRangeEditMonthYearStyleSettings:
                    startDateNavigator.SelectionView = DateNavigatorCalendarView.Year;
                    endDateNavigator.SelectionView = DateNavigatorCalendarView.Year;
                    break;
                default:
                    break;
            }

            // The base method runs only after both navigators have been positioned and configured.
            base.OnPopupOpened();
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, recording the result in
        /// InternalIsControlValid. When AlwaysNotifyIsValid is on, a failure is reported as a
        /// Warning with softer wording; otherwise it is Critical. The end-before-start check is
        /// always Critical.
        /// </summary>
        private void ThisValidate(object sender, ValidationEventArgs e)
        {
            // Starts from a passing state so that a run ending with no failure clears any earlier
            // error.
            e.IsValid = true;
            e.ErrorContent = null;

            // With AllowNullInput off, the range passes this first check only if EditValue exists
            // and at least one side is set. Two null sides fail here before the per-side checks
            // run.
            if (!AllowNullInput)
            {
                if (EditValue is not null &&
                    (EditValueStart != null ||
                    EditValueEnd != null))
                {
                    // Doesn't equal an empty (both the same null) date range.
                }
                // Else we have no input at all and AllowNullInput == False!
                else
                {
                    e.IsValid = false;
                    e.ErrorContent = AlwaysNotifyIsValid
                                        ? "Ein Zeitraum sollte hier angegeben werden."
                                        : "Ein leerer Zeitraum ist hier nicht erlaubt.";
                    e.ErrorType = AlwaysNotifyIsValid
                                    ? ErrorType.Warning
                                    : ErrorType.Critical;
                    InternalIsControlValid = e.IsValid;
                    return;
                }
            }

            // AllowNullInput off forces this check regardless of AllowNullInputStart. Together
            // with the end check below, this means AllowNullInput off requires both sides.
            if (!AllowNullInput ||
                !AllowNullInputStart)
            {
                if (EditValueStart == null)
                {
                    e.IsValid = false;
                    e.ErrorContent = "Der Beginn des Zeitraums " + (AlwaysNotifyIsValid
                                            ? "sollte"
                                            : "muss") + " angegeben werden.";
                    e.ErrorType = AlwaysNotifyIsValid
                                    ? ErrorType.Warning
                                    : ErrorType.Critical;
                    InternalIsControlValid = e.IsValid;
                    return;
                }
            }

            if (!AllowNullInput ||
                !AllowNullInputEnd)
            {
                if (EditValueEnd == null)
                {
                    e.IsValid = false;
                    e.ErrorContent = "Das Ende des Zeitraums " + (AlwaysNotifyIsValid
                                        ? "sollte"
                                        : "muss") + " angegeben werden.";
                    e.ErrorType = AlwaysNotifyIsValid
                                    ? ErrorType.Warning
                                    : ErrorType.Critical;
                    InternalIsControlValid = e.IsValid;
                    return;
                }
            }

            // The order check runs only when both sides are set. A half-open range cannot fail it.
            if (EditValueStart != null &&
                EditValueEnd != null)
            {
                // This failure ignores AlwaysNotifyIsValid and is always Critical.
                if (EditValueEnd < EditValueStart)
                {
                    e.IsValid = false;
                    e.ErrorContent = "Das Ende des Zeitraums darf nicht vor dem Beginn liegen.\nSind die beiden Angaben vertauscht?";
                    e.ErrorType = ErrorType.Critical;
                    InternalIsControlValid = e.IsValid;
                    return;
                }
            }

            if (MinRangeLength > 0)
            {
                if (EditValueStart != null &&
                    EditValueEnd != null)
                {
                    // TimeSpan.Days counts whole days and drops the rest. For example, a span of 2
                    // days and 12 hours gives 2, so with MinRangeLength 3 it fails and the message
                    // reports 2 days. Equal start and end give 0.
                    if ((EditValueEnd.Value - EditValueStart.Value).Days < MinRangeLength)
                    {
                        e.IsValid = false;
                        e.ErrorContent = $"Die Anzahl an Tagen, die Beginn und Ende umfassen, { (AlwaysNotifyIsValid ? "sollte" : "muss") } mindestens {MinRangeLength} betragen.\n" +
                                            $"Es sind jedoch nur {(EditValueEnd.Value - EditValueStart.Value).Days} Tage.";
                        e.ErrorType = AlwaysNotifyIsValid
                                        ? ErrorType.Warning
                                        : ErrorType.Critical;
                        InternalIsControlValid = e.IsValid;
                        return;
                    }
                }
            }

            // A MaxRangeLength of 0 or less switches this check off. Unlike the other checks it
            // does not return, so the final line below records the failure. For example, a 31-day
            // span with MaxRangeLength 30 fails.
            if (MaxRangeLength > 0)
            {
                if (EditValueStart != null &&
                    EditValueEnd != null)
                {
                    if ((EditValueEnd.Value - EditValueStart.Value).Days > MaxRangeLength)
                    {
                        e.IsValid = false;
                        e.ErrorContent = $"Die Anzahl an Tagen, die Beginn und Ende umfassen, darf höchstens {MaxRangeLength} betragen.\n" +
                                            $"Es sind jedoch bereits {(EditValueEnd.Value - EditValueStart.Value).Days} Tage.";
                        e.ErrorType = AlwaysNotifyIsValid
                                        ? ErrorType.Warning
                                        : ErrorType.Critical;
                    }
                }
            }

            // Reached when every check passed, or after a maximum-length failure. In both cases
            // the stored flag matches e.IsValid.
            InternalIsControlValid= e.IsValid;
        }

        /// <summary>
        /// Any change of the composite value refreshes the summary text and revalidates.
        /// </summary>
        private void ThisEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            UpdateUserFriendlyValueText();
            DoValidate();
        }

        /// <summary>
        /// A new data context can bring new bound values, so the text and validation are refreshed
        /// here as well.
        /// </summary>
        private void ThisDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateUserFriendlyValueText();
            DoValidate();
        }

        /// <summary>
        /// These bindings are per instance, so each handler sees this control's own IsReadOnlyStart
        /// and IsReadOnlyEnd when deciding CanExecute.
        /// </summary>
        private void CreateCommandBindings()
        {
            CommandBindings.Add(new CommandBinding(MoveFocusCommand, ExecuteMoveFocusCommand, CanExecuteMoveFocusCommand));
            CommandBindings.Add(new CommandBinding(GoTodayCommand, ExecuteGoTodayCommand, CanExecuteGoTodayCommand));
            CommandBindings.Add(new CommandBinding(SetEndToStartValueCommand, ExecuteSetEndToStartValueCommand, CanExecuteSetEndToStartValueCommand));
            CommandBindings.Add(new CommandBinding(SetStartValueNullCommand, ExecuteSetStartValueNullCommand, CanExecuteSetStartValueNullCommand));
            CommandBindings.Add(new CommandBinding(SetEndValueNullCommand, ExecuteSetEndValueNullCommand, CanExecuteSetEndValueNullCommand));
        }

        /// <summary>
        /// The popup toggle button. Its style is resolved through FindResource, which throws if the
        /// key cannot be found from this control, so CalendarButtonStyle must be reachable in the
        /// resources.
        /// </summary>
        protected override ButtonInfoBase CreateDefaultButtonInfo() => new ImageButtonInfo
        {
            Style = FindResource("CalendarButtonStyle") as Style,
            ButtonKind = ButtonKind.Toggle,
            IsDefaultButton = true,
        }.With(bb =>
        {
            // A one-way binding to IsReadOnly through an inverted converter hides the button while
            // the whole control is read-only.
            var binding = new Binding
            {
                Source = this,
                Path = new PropertyPath("IsReadOnly"),
                Mode = BindingMode.OneWay,
                Converter = new BooleanToVisibilityConverterExtension { Invert = true }
            };
            BindingOperations.SetBinding(bb, ButtonInfoBase.VisibilityProperty, binding);
        });

        /// <summary>
        /// The clear button empties each side on its own. It checks the raw per-side flags rather
        /// than IsReadOnlyStart and IsReadOnlyEnd, while the whole-control read-only case is
        /// covered by the visibility binding below.
        /// </summary>
        protected override ButtonInfoBase CreateNullValueButtonInfo() => new ButtonInfo
        {
            GlyphKind = GlyphKind.Cancel,
            ButtonKind = ButtonKind.Simple,
            IsDefaultButton = false,
            ToolTip = "Gesamten Zeitraum löschen, wenn möglich",
            Command = new RelayCommand("ClearDateRangeEdit", () =>
            {
                if (!(bool)GetValue(IsReadOnlyStartProperty))
                {
                    // Clearing goes through OnCoerceEditValueStart like any other write. The
                    // result still ends up in the change callback, which updates EditValue.
                    SetValue(EditValueStartProperty, null);
                }
                if (!(bool)GetValue(IsReadOnlyEndProperty))
                {
                    SetValue(EditValueEndProperty, null);
                }
            })
        }.With(bb =>
        {
            // The same inverted binding as on the calendar button hides this button while the
            // control is read-only.
            var binding = new Binding
            {
                Source = this,
                Path = new PropertyPath("IsReadOnly"),
                Mode = BindingMode.OneWay,
                Converter = new BooleanToVisibilityConverterExtension { Invert = true }
            };
            BindingOperations.SetBinding(bb, ButtonInfoBase.VisibilityProperty, binding);
        });

        /// <summary>
        /// Enabled only when the parameter can take keyboard focus.
        /// </summary>
        private void CanExecuteMoveFocusCommand(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = e.Parameter is IInputElement;

        /// <summary>
        /// Moves keyboard focus to the parameter element and, if it is a UIElement, makes it
        /// Visible. Focus is requested before the visibility change.
        /// </summary>
        private void ExecuteMoveFocusCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter is IInputElement iElement)
            {
                Keyboard.Focus(iElement);
            }

            if (e.Parameter is UIElement uielement)
            {
                uielement.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Focus is handed on at Background priority, so the current focus change and layout finish
        /// before an inner editor is focused.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            Dispatcher.BeginInvoke(new Action(StartSetFocus), DispatcherPriority.Background);
        }

        private void StartSetFocus()
        {
            // Runs only while the popup is closed and after the inner parts were found. The end
            // editor gets focus if the mouse is over it, otherwise the start editor does.
            if (!IsPopupOpen && partEndEdit is not null)
                SetFocus(partEndEdit.IsMouseOver ? partEndEdit : partStartEdit);
        }

        private void SetFocus(IInputElement e)
        {
            // Sets logical focus within this control's focus scope and also keyboard focus, so
            // both agree on the inner editor.
            FocusManager.SetFocusedElement(this, e);
            Keyboard.Focus(e);
        }

        /// <summary>
        /// Always enabled. A parameter that is not a DateNavigator makes Execute do nothing.
        /// </summary>
        private void CanExecuteGoTodayCommand(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = true;

        private void ExecuteGoTodayCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter is DateNavigator dateNavigator)
            {
                // A navigator showing year or another higher view is switched back to month view
                // first, so scrolling lands on today's day grid.
                if (dateNavigator.CalendarView != DateNavigatorCalendarView.Month)
                {
                    dateNavigator.SetValue(DateNavigator.CalendarViewProperty, DateNavigatorCalendarView.Month);
                }
                dateNavigator.ScrollToDate(DateTime.Now.Date);
            }
        }

        /// <summary>
        /// IsReadOnlyStart includes IsReadOnly, so a read-only control disables clearing the start
        /// as well.
        /// </summary>
        private void CanExecuteSetStartValueNullCommand(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = !IsReadOnlyStart;

        /// <summary>
        /// Clears the start of the DateRangeEdit passed as parameter, which need not be this
        /// instance. The write goes through that control's start coercion.
        /// </summary>
        private void ExecuteSetStartValueNullCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter is DateRangeEdit dateRangeEdit)
            {
                dateRangeEdit.SetValue(EditValueStartProperty, null);
            }
        }

        private void CanExecuteSetEndValueNullCommand(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = !IsReadOnlyEnd;

        private void ExecuteSetEndValueNullCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter is DateRangeEdit dateRangeEdit)
            {
                dateRangeEdit.SetValue(EditValueEndProperty, null);
            }
        }

        /// <summary>
        /// Copying into the end is allowed whenever the end is writable. The start may be
        /// read-only.
        /// </summary>
        private void CanExecuteSetEndToStartValueCommand(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = !IsReadOnlyEnd;

        /// <summary>
        /// The DateNavigator parameter only decides whether the copy happens. The end receives this
        /// control's current start, including null, through end coercion.
        /// </summary>
        private void ExecuteSetEndToStartValueCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter is DateNavigator dateNavigator)
            {
                SetValue(EditValueEndProperty, GetValue(EditValueStartProperty));
            }
        }

        /// <summary>
        /// Enabled only for a PredefinedValue with at least one bound, while at least one side is
        /// writable and the whole control is not read-only.
        /// </summary>
        private bool ApplyPredefinedValueCommandCanExecute(object parameter)
        {
            if (parameter is PredefinedValue predefinedValue &&
                (predefinedValue.Begin != null || predefinedValue.End != null) &&
                (!IsReadOnlyStart || !IsReadOnlyEnd))
            {
                return !IsReadOnly;
            }
            return false;
        }

        /// <summary>
        /// Applies each bound of the preset separately. A null bound or a read-only side leaves
        /// that side as it is; for example, a preset with only Begin on a writable control changes
        /// the start and keeps the end.
        /// </summary>
        private void ApplyPredefinedValueCommandExecuted(object parameter)
        {
            if (parameter is not PredefinedValue predefinedValue)
            {
                return;
            }

            // The start is written first, so end coercion below sees the new start, while start
            // coercion received the end that was still in place.
            if (!IsReadOnlyStart)
            {
                if (predefinedValue.Begin.HasValue)
                {
                    SetValue(EditValueStartProperty, predefinedValue.Begin.Value);
                }
            }

            if (!IsReadOnlyEnd)
            {
                if (predefinedValue.End.HasValue)
                {
                    SetValue(EditValueEndProperty, predefinedValue.End.Value);
                }
            }
            // Validation is requested here as well, because the preset may have changed one or
            // both sides.
            DoValidate();
        }

        /// <summary>
        /// Inner template parts. The two editors are looked up in OnPartRootLoaded, not in
        /// OnApplyTemplate, and stay null until then.
        /// </summary>
        private DateEdit partStartEdit;
        private DateEdit partEndEdit;
        private ContentControl partRoot;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The Loaded handler is removed from the previous root before it is replaced, so a
            // re-applied template does not keep calling back from the discarded root.
            if (partRoot != null)
            {
                partRoot.Loaded -= OnPartRootLoaded;
            }

            // A PART_Root of another type would make this cast throw. A missing part gives null,
            // and nothing is hooked.
            partRoot = (ContentControl)GetTemplateChild("PART_Root");

            if (partRoot != null)
            {
                partRoot.Loaded += OnPartRootLoaded;
            }
        }

        /// <summary>
        /// The new strategy is also stored in EditStrategy as well as returned to the base editor.
        /// </summary>
        protected override EditStrategyBase CreateEditStrategy() =>
            (EditStrategy = new DateRangeEditStrategy(this));

        /// <summary>
        /// Runs after the template root is in the tree, so the named inner editors can be found. It
        /// wires their focus, validation and Loaded events, then validates the whole range once.
        /// </summary>
        private void OnPartRootLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            partStartEdit = (DateEdit)this.FindElementByName("PART_StartEdit");
            if (partStartEdit is not null)
            {
                partStartEdit.GotKeyboardFocus += OnStartGotKeyboardFocus;
                partStartEdit.LostKeyboardFocus += OnStartLostKeyboardFocus;
                partStartEdit.Validate += OnStartEditValidate;
                partStartEdit.Loaded += OnStartEditLoaded;
            }

            partEndEdit = (DateEdit)this.FindElementByName("PART_EndEdit");
            if (partEndEdit is not null)
            {
                partEndEdit.GotKeyboardFocus += OnEndGotKeyboardFocus;
                partEndEdit.LostKeyboardFocus += OnEndLostKeyboardFocus;
                partEndEdit.Validate += OnEndEditValidate;
                partEndEdit.Loaded += OnEndEditLoaded;
            }

            DoValidate();
        }

        /// <summary>
        /// One-shot handler. After the start editor has loaded, start coercion and inner start
        /// validation become active.
        /// </summary>
        private void OnStartEditLoaded(object sender, RoutedEventArgs e)
        {
            partStartEdit.Loaded -= OnStartEditLoaded;
            startEditLoaded = true;
        }

        /// <summary>
        /// One-shot counterpart for the end editor, enabling end coercion and inner end validation.
        /// </summary>
        private void OnEndEditLoaded(object sender, RoutedEventArgs e)
        {
            partEndEdit.Loaded -= OnEndEditLoaded;
            endEditLoaded = true;
        }

        /// <summary>
        /// State records which inner editor last received keyboard focus.
        /// </summary>
        private void OnStartGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
            => State = DateRangeControlState.Start;

        private void OnEndGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
            => State = DateRangeControlState.End;

        private void OnStartLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
        }

        private void OnEndLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
        }

        /// <summary>
        /// Stays false until the start editor's Loaded event. While false, OnCoerceEditValueStart
        /// returns values unchanged and inner start validation is ignored.
        /// </summary>
        private bool startEditLoaded = false;

        /// <summary>
        /// Validation raised by the inner start editor leads to validation of the whole range. The
        /// inner event arguments are not inspected.
        /// </summary>
        private void OnStartEditValidate(object sender, ValidationEventArgs e)
        {
            if (!startEditLoaded)
                return;
            DoValidate();
        }

        /// <summary>
        /// End-side counterpart of startEditLoaded, gating OnCoerceEditValueEnd and
        /// OnEndEditValidate.
        /// </summary>
        private bool endEditLoaded = false;

        private void OnEndEditValidate(object sender, ValidationEventArgs e)
        {
            if (!endEditLoaded)
                return;
            DoValidate();
        }

        public override bool DoValidate()
        {
            return base.DoValidate();
        }

        private void OnPopupClosing(object sender, ClosingPopupEventArgs e)
        {
            // A close that another handler has already cancelled and handled is left alone.
            if (e.Cancel && e.Handled)
            {
                return;
            }
            // Only a normal close validates. Other close modes leave the current validation result
            // as it is.
            if (e.CloseMode == PopupCloseMode.Normal)
            {
                DoValidate();
            }
        }

        /// <summary>
        /// Gets if control is valid.
        /// </summary>
        public bool IsControlValid => this.InternalIsControlValid;

        /// <summary>
        /// Gets or sets whether validation problems are reported as warnings instead of errors.
        /// </summary>
        /// <seealso cref="IsControlValid"/>
        public bool AlwaysNotifyIsValid
        {
            get => (bool)GetValue(AlwaysNotifyIsValidProperty);
            set => SetValue(AlwaysNotifyIsValidProperty, value);
        }

        /// <summary>
        /// Which side is active. Outside this class it can only be read.
        /// </summary>
        internal DateRangeControlState State
        {
            get => (DateRangeControlState)GetValue(StateProperty);
            private set => SetValue(StateProperty, value);
        }

        /// <summary>
        /// Gets or sets whether users can set the editor’s value to a null reference by pressing the CTRL+DEL or CTRL+0 key combinations.
        /// This is a dependency property.
        /// </summary>
        [DescriptionAttribute("Gets or sets whether users can set the editor’s value to a null reference by pressing the CTRL+DEL or CTRL+0 key combinations. This is a dependency property.")]
        [CategoryAttribute("Behavior")]
        public bool AllowNullInputStart
        {
            get
            {
                return (bool)GetValue(AllowNullInputStartProperty);
            }
            set
            {
                SetValue(AllowNullInputStartProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="AllowNullInputStart"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AllowNullInputStartProperty;

        /// <summary>
        /// Called when the <see cref="AllowNullInputStartProperty"/> dependency property is changed.
        /// </summary>
        /// <param name="d">A <see cref="DependencyObject"/> that defines the property.</param>
        /// <param name="e">A <see cref="DependencyPropertyChangedEventArgs"/> object that contains event data.</param>
        private static void OnAllowNullInputStartChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Gets or sets whether users can set the editor’s value to a null reference by pressing the CTRL+DEL or CTRL+0 key combinations.
        /// This is a dependency property.
        /// </summary>
        [DescriptionAttribute("Gets or sets whether users can set the editor’s value to a null reference by pressing the CTRL+DEL or CTRL+0 key combinations. This is a dependency property.")]
        [CategoryAttribute("Behavior")]
        public bool AllowNullInputEnd
        {
            get
            {
                return (bool)GetValue(AllowNullInputEndProperty);
            }
            set
            {
                SetValue(AllowNullInputEndProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="AllowNullInputEnd"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AllowNullInputEndProperty;

        /// <summary>
        /// Called when the <see cref="AllowNullInputEndProperty"/> dependency property is changed.
        /// </summary>
        /// <param name="d">A <see cref="DependencyObject"/> that defines the property.</param>
        /// <param name="e">A <see cref="DependencyPropertyChangedEventArgs"/> object that contains event data.</param>
        private static void OnAllowNullInputEndChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Gets or sets the editor’s value.
        /// This is a dependency property.
        /// </summary>
        [DescriptionAttribute("Gets or sets the editor’s value. This is a dependency property.")]
        [CategoryAttribute("Common Properties")]
        public DateTime? EditValueStart
        {
            get => (DateTime?)GetValue(EditValueStartProperty);
            set => SetValue(EditValueStartProperty, value);
        }

        /// <summary>
        /// Identifies the <see cref="EditValueStart"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EditValueStartProperty;

        /// <summary>
        /// Before the start editor has loaded, values pass through unchanged. After that, the style
        /// settings coerce the value first, an optional time correction follows, and
        /// DateRangeEditStrategy adjusts the result against the current end.
        /// </summary>
        private static object OnCoerceEditValueStart(DependencyObject d, object value)
        {
            DateRangeEdit dateRangeEdit = (DateRangeEdit)d;
            if (!dateRangeEdit.startEditLoaded)
            {
                return value;
            }
            DateTime? newValue;
            newValue = dateRangeEdit.GetStyleSettings().CoerceStartValue((DateTime?)value);
            // When time selection is on and the current value reads as unset, the new date takes
            // the time of day that StartHour and StartMinute report from the current start.
            if (newValue.HasValue && dateRangeEdit.GetStyleSettings().UseTimeSelection && dateRangeEdit.GetValue(EditValueStartProperty) == DependencyProperty.UnsetValue)
            {
                newValue = new DateTime?(CorrectTime(newValue.Value, dateRangeEdit.StartHour, dateRangeEdit.StartMinute));
            }
            // The final say goes to DateRangeEditStrategy, which receives the adjusted start
            // together with the current end.
            return DateRangeEditStrategy.CoerceStartValue(newValue, dateRangeEdit.EditValueEnd);
        }

        /// <summary>
        /// Gets or sets the editor’s value.
        /// This is a dependency property.
        /// </summary>
        [DescriptionAttribute("Gets or sets the editor’s value. This is a dependency property.")]
        [CategoryAttribute("Common Properties")]
        public DateTime? EditValueEnd
        {
            get => (DateTime?)GetValue(EditValueEndProperty);
            set => SetValue(EditValueEndProperty, value);
        }

        /// <summary>
        /// Identifies the <see cref="EditValueEnd"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EditValueEndProperty;

        /// <summary>
        /// Mirrors OnCoerceEditValueStart for the end. It passes values through before the end
        /// editor has loaded and hands the current start to DateRangeEditStrategy.
        /// </summary>
        private static object OnCoerceEditValueEnd(DependencyObject d, object value)
        {
            DateRangeEdit dateRangeEdit = (DateRangeEdit)d;
            if (!dateRangeEdit.endEditLoaded)
            {
                return value;
            }
            DateTime? newValue;
            newValue = dateRangeEdit.GetStyleSettings().CoerceEndValue((DateTime?)value);
            // Same time correction as for the start, using EndHour and EndMinute.
            if (newValue.HasValue && dateRangeEdit.GetStyleSettings().UseTimeSelection && dateRangeEdit.GetValue(EditValueEndProperty) == DependencyProperty.UnsetValue)
            {
                newValue = new DateTime?(CorrectTime(newValue.Value, dateRangeEdit.EndHour, dateRangeEdit.EndMinute));
            }
            return DateRangeEditStrategy.CoerceEndValue(newValue, dateRangeEdit.EditValueStart);
        }

        /// <summary>
        /// Mirrors OnEditValueEndChanged for the start value.
        /// </summary>
        private static void OnEditValueStartChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The composite EditValue must implement IDateRangeEditValue when it is not null,
            // since it is cast and its Start is set in place.
            DateRangeEdit instance = (DateRangeEdit)d;
            instance.UpdateUserFriendlyValueText();
            if (instance.EditValue is not null)
                ((IDateRangeEditValue)instance.EditValue).Start = (DateTime?)e.NewValue;
            // Events are queued at Background priority, so handlers run after the property system
            // has finished this change. Both old and new arguments of EditValueChanged are the
            // same composite object, which was changed in place.
            instance.Dispatcher.BeginInvoke(new Action(() =>
            {
                instance.RaiseEvent(new DateRangeEditValueStartChangedEventArgs(e.OldValue, e.NewValue));
                instance.RaiseEvent(new EditValueChangedEventArgs(instance.EditValue, instance.EditValue));
            }), DispatcherPriority.Background);
        }

        /// <summary>
        /// End-side counterpart. It writes End into the composite value and queues the end event
        /// and EditValueChanged.
        /// </summary>
        private static void OnEditValueEndChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DateRangeEdit instance = (DateRangeEdit)d;
            instance.UpdateUserFriendlyValueText();
            if (instance.EditValue is not null)
                ((IDateRangeEditValue)instance.EditValue).End = (DateTime?)e.NewValue;
            instance.Dispatcher.BeginInvoke(new Action(() =>
            {
                instance.RaiseEvent(new DateRangeEditValueEndChangedEventArgs(e.OldValue, e.NewValue));
                instance.RaiseEvent(new EditValueChangedEventArgs(instance.EditValue, instance.EditValue));
            }), DispatcherPriority.Background);
        }

        /// <summary>
        /// The display text comes from the active style settings, so the same range can read
        /// differently for date-only, date-time and month-year settings.
        /// </summary>
        private void UpdateUserFriendlyValueText()
        {
            var userFriendlyValueText = GetStyleSettings().CreateDisplayText(this);
            SetValue(UserFriendlyValueTextProperty, userFriendlyValueText);
        }

        /// <summary>
        /// Returns null when StyleSettings is not a DateRangeEditStyleSettingsBase. Coercion,
        /// display text, popup setup and the time properties all dereference the result.
        /// </summary>
        public DateRangeEditStyleSettingsBase GetStyleSettings() => StyleSettings as DateRangeEditStyleSettingsBase;

        /// <summary>
        /// Gibt an, ob der Start-Wert schreibgeschützt ist.
        /// </summary>
        [DescriptionAttribute("Gibt an, ob der Start-Wert schreibgeschützt ist.")]
        [CategoryAttribute("Behavior")]
        public bool IsReadOnlyStart
        {
            // The whole-control IsReadOnly takes precedence: while it is true this reads true
            // whatever the per-side flag holds.
            get => IsReadOnly || (bool)GetValue(IsReadOnlyStartProperty);
            set => SetValue(IsReadOnlyStartProperty, value);
        }

        /// <summary>
        /// Gibt an, ob der Ende-Wert schreibgeschützt ist.
        /// </summary>
        [DescriptionAttribute("Gibt an, ob der Ende-Wert schreibgeschützt ist.")]
        [CategoryAttribute("Behavior")]
        public bool IsReadOnlyEnd
        {
            // Same rule as IsReadOnlyStart, for the end side.
            get => IsReadOnly || (bool)GetValue(IsReadOnlyEndProperty);
            set => SetValue(IsReadOnlyEndProperty, value);
        }

        /// <summary>
        /// Gets or sets the minimum value. This is a dependency property.
        /// </summary>
        public DateTime MinValue
        {
            get => (DateTime)GetValue(MinValueProperty);
            set => SetValue(MinValueProperty, value);
        }

        /// <summary>
        /// Gets or sets the maximum value.
        /// This is a dependency property.
        /// </summary>
        public DateTime MaxValue
        {
            get => (DateTime)GetValue(MaxValueProperty);
            set => SetValue(MaxValueProperty, value);
        }

        /// <summary>
        /// Gets or sets the minimum DateRange length.
        /// This is a dependency property.
        /// </summary>
        public int MinRangeLength
        {
            // Compared in ThisValidate with the whole-day difference between end and start. A
            // value of 0 or less disables the check.
            get => (int)GetValue(MinRangeLengthProperty);
            set => SetValue(MinRangeLengthProperty, value);
        }

        /// <summary>
        /// Gets or sets the maximum DateRange length.
        /// This is a dependency property.
        /// </summary>
        public int MaxRangeLength
        {
            // Compared in ThisValidate with the whole-day difference. A value of 0 or less
            // disables the check.
            get => (int)GetValue(MaxRangeLengthProperty);
            set => SetValue(MaxRangeLengthProperty, value);
        }

        public string Mask
        {
            get => (string)GetValue(MaskProperty);
            set => SetValue(MaskProperty, value);
        }

        public string NullTextStart
        {
            get => (string)GetValue(NullTextStartProperty);
            set => SetValue(NullTextStartProperty, value);
        }

        public string NullTextEnd
        {
            get => (string)GetValue(NullTextEndProperty);
            set => SetValue(NullTextEndProperty, value);
        }

        /// <summary>
        /// Human readable Text.
        /// </summary>
        public string UserFriendlyValueText
        {
            get => (string)GetValue(UserFriendlyValueTextProperty);
            set => SetValue(UserFriendlyValueTextProperty, value);
        }

        /// <summary>
        /// Forwarded from the style settings, so this needs GetStyleSettings to return a non-null
        /// value.
        /// </summary>
        public bool UseTimeSelection => GetStyleSettings().UseTimeSelection;

        public bool UseDateSelection => GetStyleSettings().UseDateSelection;

        /// <summary>
        /// A null start reads as hour 0. Setting the hour keeps the date and the current minute;
        /// for example, a start at 14:45 with StartHour set to 9 becomes 09:45 on the same date.
        /// </summary>
        public int StartHour
        {
            get => EditValueStart.GetValueOrDefault().TimeOfDay.Hours;
            set => this.CorrectTime(EditValueStartProperty, value, StartMinute);
        }
        public int StartMinute
        {
            // A null start reads as minute 0. Setting it keeps the date and StartHour.
            get => EditValueStart.GetValueOrDefault().TimeOfDay.Minutes;
            set => this.CorrectTime(EditValueStartProperty, StartHour, value);
        }
        /// <summary>
        /// The end-side counterparts follow the same rules, reading and writing EditValueEnd.
        /// </summary>
        public int EndHour
        {
            get => EditValueEnd.GetValueOrDefault().TimeOfDay.Hours;
            set => this.CorrectTime(EditValueEndProperty, value, EndMinute);
        }
        public int EndMinute
        {
            get => EditValueEnd.GetValueOrDefault().TimeOfDay.Minutes;
            set => this.CorrectTime(EditValueEndProperty, EndHour, value);
        }

        /// <summary>
        /// Rebuilds the property's value from its date plus the given hour and minute. With no
        /// current value it uses today's date, so setting StartHour to 9 on a null start gives
        /// today at 09:00, since the minute reads as 0.
        /// </summary>
        private void CorrectTime(DependencyProperty prop, int hour, int minute)
        {
            var currentValue = GetValue(prop);
            if (currentValue is not null && currentValue != DependencyProperty.UnsetValue)
            {
                // The write goes through the property's coercion and change callbacks like any
                // other assignment.
                SetValue(prop, CorrectTime((DateTime)currentValue, hour, minute));
                return;
            }

            SetValue(prop, CorrectTime(DateTime.Now, hour, minute));
        }

        /// <summary>
        /// Drops the time of day and adds the hours and minutes. Values past the normal range roll
        /// over, so hour 25 gives 01:00 on the next day.
        /// </summary>
        private static DateTime CorrectTime(DateTime currentDate, int hour, int minute) =>
            currentDate.Date
                .AddHours(hour)
                .AddMinutes(minute);

        /// <summary>
        /// Moves PropertyChanged and CollectionChanged subscriptions from the old collection to the
        /// new one, then recounts. Reassigning the same instance returns early, so handlers are
        /// never attached twice.
        /// </summary>
        private static void OnPredefinedValuesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dateRangeEdit = (DateRangeEdit)d;
            if (e.OldValue == e.NewValue)
            {
                return;
            }

            // Old items are unhooked so a discarded collection no longer drives this control's
            // count.
            if (e.OldValue is PredefinedValueCollection oldCollection)
            {
                oldCollection.CollectionChanged -= dateRangeEdit.OnPredefinedValuesCollectionChanged;
                foreach (var value in oldCollection)
                {
                    value.PropertyChanged -= dateRangeEdit.OnPredefinedValuePropertyChanged;
                }
            }

            if (e.NewValue is PredefinedValueCollection newCollection)
            {
                newCollection.CollectionChanged += dateRangeEdit.OnPredefinedValuesCollectionChanged;
                foreach (var value in newCollection)
                {
                    value.PropertyChanged += dateRangeEdit.OnPredefinedValuePropertyChanged;
                }
            }

            // Recounts after every swap, including a swap to null, which gives 0.
            dateRangeEdit.UpdateVisiblePredefinedValuesCount();
        }

        /// <summary>
        /// Keeps item subscriptions in step with adds and removals, then recomputes header
        /// visibility and the count.
        /// </summary>
        private void OnPredefinedValuesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems is not null)
            {
                foreach (PredefinedValue value in e.OldItems)
                {
                    value.PropertyChanged -= OnPredefinedValuePropertyChanged;
                }
            }

            if (e.NewItems is not null)
            {
                foreach (PredefinedValue value in e.NewItems)
                {
                    value.PropertyChanged += OnPredefinedValuePropertyChanged;
                }
            }

            UpdateVisiblePredefinedValuesCount();
        }

        /// <summary>
        /// Only IsVisible and Visibility changes affect the count or the headers, so other property
        /// changes are ignored.
        /// </summary>
        private void OnPredefinedValuePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.Equals(e.PropertyName, nameof(PredefinedValue.IsVisible), StringComparison.Ordinal) ||
                string.Equals(e.PropertyName, nameof(PredefinedValue.Visibility), StringComparison.Ordinal))
            {
                UpdateVisiblePredefinedValuesCount();
            }
        }

        /// <summary>
        /// Header visibility is settled first, then the count is stored. It counts the non-null
        /// entries whose IsVisible is true, and a null collection gives 0.
        /// </summary>
        private void UpdateVisiblePredefinedValuesCount()
        {
            UpdatePredefinedValueHeaderVisibility();
            SetValue(VisiblePredefinedValuesCountPropertyKey, PredefinedValues?.Count(value => value?.IsVisible == true) ?? 0);
        }

        /// <summary>
        /// For each header entry, sets it Visible when at least one visible preset follows it
        /// before the next header, otherwise Collapsed. For example, [H1, A hidden, B visible, H2,
        /// C hidden] leaves H1 Visible and collapses H2.
        /// </summary>
        private void UpdatePredefinedValueHeaderVisibility()
        {
            if (isUpdatingPredefinedValueHeaderVisibility || PredefinedValues is null)
            {
                return;
            }

            isUpdatingPredefinedValueHeaderVisibility = true;
            try
            {
                for (var i = 0; i < PredefinedValues.Count; i++)
                {
                    if (PredefinedValues[i] is not PredefinedValueHeaderItem header)
                    {
                        continue;
                    }

                    var hasVisibleValue = HasVisiblePredefinedValueUntilNextHeader(i + 1);
                    var headerVisibility = hasVisibleValue ? Visibility.Visible : Visibility.Collapsed;
                    // Assigns only on a real difference, so an unchanged header raises no extra
                    // change notification.
                    if (header.Visibility != headerVisibility)
                    {
                        header.Visibility = headerVisibility;
                    }
                }
            }
            finally
            {
                // The finally block resets the guard even if a header setter throws, so later
                // passes are not blocked.
                isUpdatingPredefinedValueHeaderVisibility = false;
            }
        }

        /// <summary>
        /// Scans forward from startIndex. It returns true at the first visible preset, returns
        /// false at the next header, skips entries that are not PredefinedValue, and returns false
        /// at the end of the list.
        /// </summary>
        private bool HasVisiblePredefinedValueUntilNextHeader(int startIndex)
        {
            for (var i = startIndex; i < PredefinedValues.Count; i++)
            {
                if (PredefinedValues[i] is not PredefinedValue predefinedValue)
                {
                    continue;
                }

                // A header is itself a PredefinedValue, so it must be tested before IsVisible to
                // end the scan for this group.
                if (predefinedValue is PredefinedValueHeaderItem)
                {
                    return false;
                }

                if (predefinedValue.IsVisible)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Setting a new collection goes through OnPredefinedValuesChanged, which rewires the
        /// subscriptions.
        /// </summary>
        public PredefinedValueCollection PredefinedValues
        {
            get => (PredefinedValueCollection)GetValue(PredefinedValuesProperty);
            set => SetValue(PredefinedValuesProperty, value);
        }

        /// <summary>
        /// Read-only from outside. It is updated through the key whenever presets, their visibility
        /// or the collection change.
        /// </summary>
        public int VisiblePredefinedValuesCount
        {
            get => (int)GetValue(VisiblePredefinedValuesCountProperty);
        }

        /// <summary>
        /// Created once in the constructor. It applies a PredefinedValue passed as the command
        /// parameter.
        /// </summary>
        public RelayCommand<object> ApplyPredefinedValueCommand { get; }

        public delegate void EditValueStartChangedEventHandler(object sender, DateRangeEditValueStartChangedEventArgs e);
        public delegate void EditValueEndChangedEventHandler(object sender, DateRangeEditValueEndChangedEventArgs e);
    }
}
