/*
 * Hosts an edit dialog that is drawn as an adorner over the content of an enclosing page, rather
 * than as a separate top-level window. When the element enters a tree it walks up to the nearest
 * IEditMode ancestor. It wraps that page's content in an AdornerDecorator and builds an
 * EditDialogAdorner over the inner content. Opening the dialog adds the adorner to the adorner
 * layer and closing removes it, while Show, Close and the default OK command switch the page's
 * IsInEditMode and DisableMenu flags. The constructor creates the default OK, Cancel and
 * ShowDialog commands, which come back whenever those properties are set to null, and the
 * RunCommand flag keeps OK and Cancel from re-entering. Dispose tears down the child tree and
 * reflectively disposes and nulls reference-typed members.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using Priletra.life.Components;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Threading;

namespace seltania.controlsWPF
{
    /// <summary>
    /// Child content written in XAML goes to Content, which is a plain property with
    /// PropertyChanged notification rather than a dependency property.
    /// </summary>
    [ContentProperty("Content")]
    public class EditDialogWindow : FrameworkElement, System.ComponentModel.INotifyPropertyChanged, IDisposable
    {
        #region --- Members ---
        /// <summary>
        /// The adorner currently drawing this dialog; SetParentElement disposes it and replaces it
        /// whenever the decorated element changes.
        /// </summary>
        private EditDialogAdorner _Window;

        /// <summary>
        /// The element the adorner decorates; set through SetParentElement, with the ParentElement
        /// getter falling back to the logical Parent when it is still null.
        /// </summary>
        private FrameworkElement _ParentElement;
        private object _Content = null;
        /// <summary>
        /// Re-entry guard shared by the OK and Cancel commands; the OK command's CanExecute
        /// condition also reads it.
        /// </summary>
        private bool _RunCommand = false;

        /// <summary>
        /// Built once in the constructor; OkCommandChanged reassigns it whenever OkButtonCommand
        /// becomes null, so the OK button always has a command.
        /// </summary>
        private readonly ConditionCommand DefaultOkButtonCommand;
        private readonly ConditionCommand DefaultCancelButtonCommand;
        private readonly ConditionCommand DefaultShowDialogCommand;

        private string _Header = null;

        /// <summary>
        /// Header takes this value in Show when the mode is Add.
        /// </summary>
        public static readonly DependencyProperty AddTitelProperty = DependencyProperty.Register("AddTitel", typeof(string), typeof(EditDialogWindow), new PropertyMetadata("Eintrag erstellen"));
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(EditDialogWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty HelpButtonVisibilityProperty = DependencyProperty.Register("HelpButtonVisibility", typeof(Visibility), typeof(EditDialogWindow), new PropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty DescriptionVisibilityProperty = DependencyProperty.Register("DescriptionVisibility", typeof(Visibility), typeof(EditDialogWindow), new PropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty HelpContentProperty = DependencyProperty.Register("HelpContent", typeof(UIElement), typeof(EditDialogWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty OkButtonVisibilityProperty = DependencyProperty.Register("OkButtonVisibility", typeof(Visibility), typeof(EditDialogWindow), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty CloseButtonVisibilityProperty = DependencyProperty.Register("CloseButtonVisibility", typeof(Visibility), typeof(EditDialogWindow), new PropertyMetadata(Visibility.Visible));
        /// <summary>
        /// The metadata carries only a change callback, so the default value is null until the
        /// constructor assigns DefaultOkButtonCommand.
        /// </summary>
        public static readonly DependencyProperty OkButtonCommandProperty = DependencyProperty.Register("OkButtonCommand", typeof(ICommand), typeof(EditDialogWindow), new PropertyMetadata(OkCommandChanged));
        public static readonly DependencyProperty OkButtonCommandParameterProperty = DependencyProperty.Register("OkButtonCommandParameter", typeof(object), typeof(EditDialogWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty OkButtonCommandTargetProperty = DependencyProperty.Register("OkButtonCommandTarget", typeof(object), typeof(EditDialogWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty CancelButtonCommandProperty = DependencyProperty.Register("CancelButtonCommand", typeof(ICommand), typeof(EditDialogWindow), new PropertyMetadata(CancelCommandChanged));
        public static readonly DependencyProperty CancelButtonCommandParameterProperty = DependencyProperty.Register("CancelButtonCommandParameter", typeof(object), typeof(EditDialogWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty CancelButtonCommandTargetProperty = DependencyProperty.Register("CancelButtonCommandTarget", typeof(object), typeof(EditDialogWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty ShowDialogCommandProperty = DependencyProperty.Register("ShowDialogCommand", typeof(ICommand), typeof(EditDialogWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty ShowDialogCommandParameterProperty = DependencyProperty.Register("ShowDialogCommandParameter", typeof(object), typeof(EditDialogWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty ShowDialogCommandTargetProperty = DependencyProperty.Register("ShowDialogCommandTarget", typeof(object), typeof(EditDialogWindow), new PropertyMetadata(null));
        /// <summary>
        /// Changes are forwarded to the current adorner by OnSuppressMeasureOverrideChanged, and a
        /// new adorner copies the value in SetParentElement.
        /// </summary>
        public static readonly DependencyProperty SuppressMeasureOverrideProperty = DependencyProperty.Register("SuppressMeasureOverride", typeof(bool), typeof(EditDialogWindow), new PropertyMetadata(false, OnSuppressMeasureOverrideChanged));
        public static readonly DependencyProperty EditTitelProperty = DependencyProperty.Register("EditTitel", typeof(string), typeof(EditDialogWindow), new PropertyMetadata("Eintrag bearbeiten"));

        #endregion --- Members ---

        /// <summary>
        /// Static and settable, so one value is shared by every instance in the process.
        /// </summary>
        public static double HelpWidth { get; set; } = 240;


        /// <summary>
        /// Points the default style key at this type so the theme style keyed on EditDialogWindow
        /// is applied.
        /// </summary>
        static EditDialogWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(EditDialogWindow), new FrameworkPropertyMetadata(typeof(EditDialogWindow)));
        }

        /// <summary>
        /// The setter raises PropertyChanged so bindings against the adorner re-read it after
        /// SetParentElement swaps or clears it.
        /// </summary>
        private EditDialogAdorner Window { get => _Window; set { _Window = value; Changed(nameof(Window)); } }

        /// <summary>
        /// Each time the visual parent changes, looks for the enclosing IEditMode page and attaches
        /// the dialog to it.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);

            
            // The loop body is empty: each condition check moves target to its visual parent, or
            // to its logical parent when there is no visual one, and stops at the first IEditMode
            // or when a step yields null. For example, in Page > Grid > EditDialogWindow the walk
            // goes from this to the Grid, then to the Page, and stops there if Page implements
            // IEditMode.
            DependencyObject target = this;
            while (target is not null && target is not IEditMode && (target = VisualTreeHelper.GetParent(target) ?? LogicalTreeHelper.GetParent(target)) is not null);
            

            // When no IEditMode ancestor exists, no page is set, and the dialog only gets a parent
            // element through the ParentElement getter's fallback to Parent.
            if (target is not null)
            {
                SetPage((IEditMode)target);
            }
        }

        /// <summary>
        /// Read by Show, Close and the default OK command to switch the page's edit flags; null
        /// means those switches are skipped.
        /// </summary>
        public IEditMode page;
        /// <summary>
        /// The page must be a ContentControl whose content is a UIElement or an AdornerDecorator,
        /// because both casts throw otherwise.
        /// </summary>
        public void SetPage(IEditMode page)
        {
            this.page = page;

            // The page content is wrapped in an AdornerDecorator so an adorner layer exists
            // directly above it; content that is already a decorator is unwrapped instead, so
            // repeated calls do not nest decorators.
            var target = ((ContentControl)page).Content;
            if (target is not AdornerDecorator)
            {
                ((ContentControl)page).Content = null;

                AdornerDecorator adorner = new();
                adorner.Child = (UIElement)target;
                ((ContentControl)page).Content = adorner;
            }
            else
            {
                target = ((AdornerDecorator)target).Child;
            }

            // The adorner is attached to the inner content, not to the decorator, so it draws
            // inside the layer the decorator provides.
            SetParentElement((FrameworkElement)target);

            // The command targets default to the page only if nothing has been assigned, so
            // bindings or values set beforehand win.
            if (OkButtonCommandTarget is null)
            {
                OkButtonCommandTarget = page;
            }

            if (CancelButtonCommandTarget is null)
            {
                CancelButtonCommandTarget = page;
            }
        }

        /// <summary>
        /// Lazily adopts the logical Parent on first read when no element was set explicitly, which
        /// also creates the adorner through SetParentElement.
        /// </summary>
        private FrameworkElement ParentElement
        {
            get
            {
                if (_ParentElement is null && Parent is FrameworkElement parent)
                {
                    SetParentElement(parent);
                }

                return _ParentElement;
            }
            set => _ParentElement = value;
        }

        /// <summary>
        /// Does nothing when the same element is passed again; otherwise the old adorner is
        /// disposed and a new one is built for the new element, or none at all for null. Show and
        /// IsWindowOpen dereference Window, so a parent must be set before they run.
        /// </summary>
        public void SetParentElement(FrameworkElement Parent)
        {
            if (Parent != _ParentElement)
            {
                // handle already assigned parent

                if (Window != null)
                {
                    Window.Dispose();
                    Window = null;
                }

                ParentElement = Parent;
                if (Parent != null)
                {
                    // IsModal and SuppressMeasureOverride are copied at creation because later
                    // changes reach only an existing adorner.
                    Window = new EditDialogAdorner(Parent, this) { IsModal = IsModal, SuppressMeasureOverride = SuppressMeasureOverride };
                }
            }
        }

        /// <summary>
        /// Raised by the default Cancel command before it closes the dialog; the dialog is passed
        /// as both sender and argument.
        /// </summary>
        public delegate void CloseButtonClickedEventHandler(object sender, EditDialogWindow e);
        public event CloseButtonClickedEventHandler CloseButtonClicked;

        /// <summary>
        /// Raised by the default OK command while the page is out of edit mode; a handler may call
        /// Close to end the dialog.
        /// </summary>
        public delegate void OkButtonClickedEventHandler(object sender, EditDialogWindow e);
        public event OkButtonClickedEventHandler OkButtonClicked;

        /// <summary>
        /// Raised through AdornerLayoutUpdate.
        /// </summary>
        public delegate void WindowLayoutUpdateEventHandler(object sender, EventArgs e);
        public event WindowLayoutUpdateEventHandler WindowLayoutUpdate;

        /// <summary>
        /// Show moves keyboard focus into this value when it is a UIElement.
        /// </summary>
        public object Content { get => _Content; set { _Content = value; Changed(nameof(Content)); } }

        /// <summary>
        /// Notifies so the OK condition, which reads RunCommand, can be re-evaluated when the flag
        /// changes.
        /// </summary>
        private bool RunCommand { get => _RunCommand; set { _RunCommand = value; Changed(nameof(RunCommand)); } }

        #region --- PropertyChanged ---
        /// <summary>
        /// Raises PropertyChanged for the given name; all the notifying setters in this class go
        /// through here.
        /// </summary>
        private void Changed(string propertyname)
        {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyname));
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion

        // In den Editmode schalten mit dem uebergebenen Modus (Add oder Edit)
        public void Show(EditModes? EditMode = null)
        {
            // With no mode, the dialog only opens and keeps its previous header and EditMode. With
            // a mode but no DataContext, nothing opens, but focus scoping and the focus move below
            // still run.
            if (EditMode == null)
            {
                // Keine Aenderung am Header- durch das Anzeigen der Window wird der Header oder die Art des Windows nicht veraendert
                IsWindowOpen = true;
            }
            else
            {
                // neue Neue Editmoeglichkeit ueber den uebergebenen Parameter EditMode bestimmen. Anzeigetext des Headers wird ebenfalls geaendert

                // dies geht nur wenn ein Datacontext gesetzt ist

                if (DataContext is not null)
                {
                    // In den Editmodus schalten

                    if (SetPageEditMode && page is not null)
                    {
                        // Only done when SetPageEditMode is true and a page was found; Close and
                        // the default OK command reverse these flags.
                        page.IsInEditMode = true;
                        page.DisableMenu = true;
                    }

                    // Stored so InEditMode can report whether the open dialog is editing an
                    // existing entry.
                    this.EditMode = (EditModes)EditMode;

                    // Aliases share the values of Add (0) and Edit (1), so the switch compares
                    // values. For example, EditModes.Insert equals Add and shows AddTitel, while
                    // EditModes.View equals Edit and falls to the default, showing EditTitel.
                    switch (EditMode.Value)
                    {
                        case EditModes.Add:
                            Header = AddTitel;
                            break;
                        default:
                            Header = EditTitel;
                            break;
                    }

                    IsWindowOpen = true;
                }
            }

            // Runs on every call, even when the dialog did not open, and requires an adorner to
            // exist.
            Window.SetIsFocusScoped();

            // fokus in das ContentControl setzen.
            MoveFocus(Content as UIElement);
        }

        /// <summary>
        /// A Content that is not a UIElement arrives here as null, and no focus change is queued.
        /// </summary>
        private void MoveFocus(UIElement TargetElement)
        {
            if (TargetElement != null)
            {
                // der fokus muss ausgelöst werden, wenn beim Window.IsOpen = true nicht vom Dispatcher aufgerufem wird, 
                // so bekommt der ContentControl keinen Focus.
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => MoveFocusCore(TargetElement)), DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// Focuses the target only when it does not already hold keyboard focus.
        /// </summary>
        private void MoveFocusCore(UIElement TargetElement)
        {
            IInputElement FocusedElement = Keyboard.FocusedElement;
            if (FocusedElement == null || FocusedElement != TargetElement)
                TargetElement.Focus();
        }

        #region " AdornerElements " 

        /// <summary>
        /// Adding and removing the adorner depends on an adorner layer above ParentElement, which
        /// SetPage provides by wrapping the page content in an AdornerDecorator.
        /// </summary>
        public bool IsWindowOpen
        {
            get { return _IsWindowOpen; }
            set
            {
                // The adorner is added or removed only on a real change, so setting the same value
                // twice never adds it twice.
                if (_IsWindowOpen != value)
                {
                    _IsWindowOpen = value;

                    if (value)
                    {
                        AdornerLayer.GetAdornerLayer(ParentElement).Add(Window);
                    }
                    else
                    {
                        AdornerLayer.GetAdornerLayer(ParentElement).Remove(Window);
                    }
                    // The adorner's hidden state follows the open state after the layer has been
                    // updated.
                    Window.IsHidden = !value;
                }
                // Raised even when the value did not change.
                Changed("IsWindowOpen");
            }
        }

        #endregion

        /// <summary>
        /// Backing value for IsWindowOpen; starts closed.
        /// </summary>
        private bool _IsWindowOpen;

        /// <summary>
        /// Dialogs are modal unless set otherwise; the value is copied into each adorner when it is
        /// created.
        /// </summary>
        private bool _IsModal = true;

        /// <summary>
        /// Also pushed into the current adorner, if there is one, so the change takes effect
        /// immediately.
        /// </summary>
        public bool IsModal
        {
            get { return _IsModal; }
            set
            {
                _IsModal = value;

                if (Window is not null)
                {
                    Window.IsModal = value;
                }
                Changed("IsModal");
            }
        }

        /// <summary>
        /// Der Editmode kann bprogrammatisch geschlossen werden
        /// </summary>
        public void Close()
        {
            IsWindowOpen = false;

            // The page flags are reset even if Show never raised them, as long as SetPageEditMode
            // is true and a page exists.
            if (SetPageEditMode && page is not null)
            {
                page.IsInEditMode = false;
                page.DisableMenu = false;
            }
        }

        /// <summary>
        /// On Loaded, if the dialog is marked open but its adorner is not in the layer, the adorner
        /// is added again so the open state and the layer agree.
        /// </summary>
        private void EditDialogWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (_ParentElement is not null && Window is not null)
            {
                if (IsWindowOpen)
                {
                    // GetAdorners returns null when the element has no adorners, so the != true
                    // test treats that case as missing as well.
                    if (AdornerLayer.GetAdornerLayer(ParentElement).GetAdorners(ParentElement)?.Contains(Window) != true)
                    {
                        AdornerLayer.GetAdornerLayer(ParentElement).Add(Window);
                    }
                }
            }
        }

        /// <summary>
        /// Assigned in the constructor to toggle the help pane on the adorner.
        /// </summary>
        public ConditionCommand HelpCommand  { get; set; }

        #region " Commands "

        /// <summary>
        /// When false, Show, Close and the default OK command leave the page's IsInEditMode and
        /// DisableMenu untouched.
        /// </summary>
        public bool SetPageEditMode { get; set; } = true;



        #region " Commands: OK und Cancel " 

        /// <summary>
        /// definiert die Defaultkommandos
        /// </summary>
        public EditDialogWindow()
        {

            // Hilfebutton einblenden
            HelpCommand = new ConditionCommand((object Parameter) =>
            {
                // HelpVisibility is computed from the adorner and has no setter, so its change is
                // announced here by hand after the toggle.
                Window.IsHelpVisible = !Window.IsHelpVisible;
                Changed(nameof(HelpVisibility));
            });

            // Command, der im lookless template an den ok Button gebunden ist.
            DefaultOkButtonCommand = new ConditionCommand((object Parameter) =>
            {
                // The command's condition also requires the dialog to be open, the adorner to
                // report IsValid, and RunCommand to be false; this check covers direct Execute
                // calls that skip CanExecute.
                if (RunCommand)
                {
                    return;
                }

                RunCommand = true;

                try
                {
                    // The page leaves edit mode while OkButtonClicked handlers run, so a handler
                    // can save or reload with the page unlocked.
                    if (SetPageEditMode && page is not null)
                    {
                        page.IsInEditMode = false;
                        page.DisableMenu = false;
                    }

                    // Moves keyboard focus onto the dialog element itself, so the editor that had
                    // focus loses it before the handlers run.
                    Keyboard.Focus(this);

                    try
                    {
                        OkButtonClicked?.Invoke(this, this);
                    }
                    finally
                    {
                        // Edit mode is restored only if the dialog is still open. A handler that
                        // called Close leaves the page unlocked, while one that kept the dialog
                        // open, for example after a failed validation, puts the page back into
                        // edit mode.
                        if (SetPageEditMode && page is not null && IsWindowOpen)
                        {
                            page.IsInEditMode = true;
                            page.DisableMenu = true;
                        }
                    }
                }
                finally
                {
                    // RunCommand is cleared later at Background priority, so clicks that are
                    // already queued are ignored and CanExecute stays false until the dispatcher
                    // has drained the higher-priority work.
                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => RunCommand = false));
                }
            })
                .AddCondition(new BooleanCondition<EditDialogWindow>(this, (window, parameter) => window.IsWindowOpen && window.Window.IsValid && !RunCommand));


            // Unlike OK, the guard is cleared right away, and Close runs in the finally even when
            // a CloseButtonClicked handler throws. Its condition is only that no command is
            // running.
            DefaultCancelButtonCommand = new ConditionCommand((object Parameter) =>
            {
                if (RunCommand)
                {
                    return;
                }
                else
                {
                    RunCommand = true;

                    try
                    {
                        CloseButtonClicked?.Invoke(this, this);
                    }
                    finally
                    {
                        RunCommand = false;

                        Close();
                    }
                }
            })
                .AddCondition(new BooleanCondition<EditDialogWindow>(this, (window, parameter) => !RunCommand));


            // The parameter is unboxed to EditModes, so a null parameter or a value of another
            // type throws instead of opening the dialog.
            DefaultShowDialogCommand = new ConditionCommand((object Parameter) =>
            {
                var EditMode = (EditModes)Parameter;
                Show(EditMode);
            });

            // Hooked here so the adorner can be re-added on each Loaded while the dialog is open.
            Loaded += EditDialogWindow_Loaded;

            // The defaults are assigned after all three commands exist; a binding or setter
            // replaces them later, and setting null brings them back through the change callbacks.
            OkButtonCommand = DefaultOkButtonCommand;
            CancelButtonCommand = DefaultCancelButtonCommand;
            ShowDialogCommand = DefaultShowDialogCommand;
        }

        #endregion

        // > EditMode

        public enum EditModes
        {
            /// <summary>
            /// Only the values 0 and 1 exist; every other name below is an alias that compares
            /// equal to one of them.
            /// </summary>
            Add, Edit,
            // other names the callers (053) give the same two modes: only Add shows AddTitel
            New = Add, NewEntry = Add, NewMode = Add, AddNew = Add, AddEntry = Add, AddItem = Add, AddMode = Add, Adding = Add, AddingNew = Add,
            Create = Add, Created = Add, Insert = Add, insert = Add, InsertMDI = Add, Neuanlage = Add, ViewAdd = Add,
            /// <summary>
            /// These aliases equal Edit, so Show gives them EditTitel and InEditMode counts them as
            /// editing.
            /// </summary>
            EditEntry = Edit, EditItem = Edit, EditMode = Edit, EditNew = Edit, EditWithoutSaving = Edit, Editing = Edit, Bearbeiten = Edit,
            Change = Edit, Update = Edit, update = Edit, View = Edit, ViewEdit = Edit, Copy = Edit, Modal = Edit, DisplayEntries = Edit
        }

        
        #region " Titeltext: Bearbeiten/Neuanlegen " 

        /// <summary>
        /// Der Titel der angezeigt wird, wenn ein neuer Eintrag erstellt wird.
        /// </summary>
        public string AddTitel
        {
            get => (string)GetValue(AddTitelProperty);
            set => SetValue(AddTitelProperty, value);
        }

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        public Visibility HelpButtonVisibility
        {
            get => (Visibility)GetValue(HelpButtonVisibilityProperty);
            set => SetValue(HelpButtonVisibilityProperty, value);
        }

        public Visibility DescriptionVisibility
        {
            get => (Visibility)GetValue(DescriptionVisibilityProperty);
            set => SetValue(DescriptionVisibilityProperty, value);
        }

        public UIElement HelpContent
        {
            get => (UIElement)GetValue(HelpContentProperty);
            set => SetValue(HelpContentProperty, value);
        }

        /// <summary>
        /// Computed from the adorner, with no dependency property behind it, so only the
        /// notification raised by HelpCommand tells bindings that it changed.
        /// </summary>
        public Visibility HelpVisibility
        {
            // Hier wird die Controls angezeigt, die die HilfeAnzeigen
            get => Window != null && Window.IsHelpVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// OK-Button sichtbarkeit
        /// </summary>
        public Visibility OkButtonVisibility
        {
            get => (Visibility)GetValue(OkButtonVisibilityProperty);
            set => SetValue(OkButtonVisibilityProperty, value);
        }

        /// <summary>
        /// Cancel-Button sichtbarkeit
        /// </summary>
        public Visibility CloseButtonVisibility
        {
            get => (Visibility)GetValue(CloseButtonVisibilityProperty);
            set => SetValue(CloseButtonVisibilityProperty, value);
        }
        #endregion

        #region " Ok-Button "

        /// <summary>
        /// Clearing OkButtonCommand puts the default command back; that second assignment triggers
        /// this callback again with a non-null value, so the recursion stops.
        /// </summary>
        private static void OkCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
                ((EditDialogWindow)d).OkButtonCommand = ((EditDialogWindow)d).DefaultOkButtonCommand;
        }

        /// <summary>
        /// Das Kommando, welchesdurch den Ok-Button aufegrufen wird
        /// </summary>
        public ICommand OkButtonCommand
        {
            get => (ICommand)GetValue(OkButtonCommandProperty);
            set => SetValue(OkButtonCommandProperty, value);
        }

        /// <summary>
        /// Der Parameter, der bei 'Execute' an das Kommando übergeben wird, wenn dieses aufgerufen wird
        /// </summary>
        public object OkButtonCommandParameter
        {
            get => GetValue(OkButtonCommandParameterProperty);
            set => SetValue(OkButtonCommandParameterProperty, value);
        }

        /// <summary>
        /// Die Referenz auf das Objekt, welches das Commando enthält
        /// </summary>
        public object OkButtonCommandTarget
        {
            // SetPage fills this with the page when it is still null.
            get => GetValue(OkButtonCommandTargetProperty);
            set => SetValue(OkButtonCommandTargetProperty, value);
        }

        #endregion

        #region " Cancel-Button " 

        /// <summary>
        /// Same rule as for OK: null puts DefaultCancelButtonCommand back.
        /// </summary>
        private static void CancelCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
                ((EditDialogWindow)d).CancelButtonCommand = ((EditDialogWindow)d).DefaultCancelButtonCommand;
        }

        /// <summary>
        /// Das Kommando, welches durch den Cancel-Button aufgerufen wird
        /// </summary>
        public ICommand CancelButtonCommand
        {
            get => (ICommand)GetValue(CancelButtonCommandProperty);
            set => SetValue(CancelButtonCommandProperty, value);
        }

        /// <summary>
        /// Der Parameter, der bei 'Execute' an das Kommando übergeben wird, wenn dieses aufgerufen wird
        /// </summary>
        public object CancelButtonCommandParameter
        {
            get => GetValue(CancelButtonCommandParameterProperty);
            set => SetValue(CancelButtonCommandParameterProperty, value);
        }

        /// <summary>
        /// Die Referenz auf das Objekt, welches das Commando enthält
        /// </summary>
        public object CancelButtonCommandTarget
        {
            // SetPage fills this with the page when it is still null.
            get => GetValue(CancelButtonCommandTargetProperty);
            set => SetValue(CancelButtonCommandTargetProperty, value);
        }

        #endregion

        #region " Anzeigebutton: Dialog anzeigen " 

        /// <summary>
        /// Das Kommando, welches der Anzeigebutton für diesen Dialog aufruft
        /// </summary>
        public ICommand ShowDialogCommand
        {
            // Defaults to DefaultShowDialogCommand, which expects an EditModes value as its
            // parameter; unlike OK and Cancel, a null value is not replaced.
            get => (ICommand)GetValue(ShowDialogCommandProperty);
            set => SetValue(ShowDialogCommandProperty, value);
        }

        /// <summary>
        /// Der Parameter, der bei 'Execute' an das Kommando übergeben wird, wenn dieses aufgerufen wird
        /// </summary>
        public object ShowDialogCommandParameter
        {
            get => GetValue(ShowDialogCommandParameterProperty);
            set => SetValue(ShowDialogCommandParameterProperty, value);
        }

        /// <summary>
        /// Die Referenz auf das Objekt, welches das Commando enthält
        /// </summary>
        public object ShowDialogCommandTarget
        {
            get => GetValue(ShowDialogCommandTargetProperty);
            set => SetValue(ShowDialogCommandTargetProperty, value);
        }

        #endregion

        #endregion

        #region " Wenn im Suchbaum dann keine Ok- und abbrechenbutton"


        /// <summary>
        /// Forwards the new value to the current adorner, if there is one; a later adorner picks
        /// the value up in SetParentElement.
        /// </summary>
        private static void OnSuppressMeasureOverrideChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            EditDialogWindow win = (EditDialogWindow)d;
            if (win.Window != null)
            {
                win.Window.SuppressMeasureOverride = (bool)e.NewValue;
            }

        }

        public bool SuppressMeasureOverride
        {
            get => (bool)GetValue(SuppressMeasureOverrideProperty);
            set => SetValue(SuppressMeasureOverrideProperty, value);
        }

        #endregion

        #region " Titel bearbeiten/hinzufuegen "

        /// <summary>
        /// Der Titel der angezeigt wird, wenn Änderungen am vorhandenen Eintrag durchgeführt werden
        /// </summary>
        public string EditTitel
        {
            get => (string)GetValue(EditTitelProperty);
            set => SetValue(EditTitelProperty, value);
        }

        /// <summary>
        /// Der Aktuelle Kopf, zum Erstellen und Anzeigen/Editieren von Werten
        /// </summary>
        public string Header
        {
            // Set by Show from AddTitel or EditTitel; assigning it directly overrides the title
            // until the next Show with a mode.
            get => _Header;
            set { _Header = value; Changed("Header"); }
        }

        /// <summary>
        /// Aktuell in den Edieren übergehen/ist sie schon im Edit-Modus
        /// </summary>
        public bool InEditMode { get => IsWindowOpen && EditMode == EditModes.Edit; }

        /// <summary>
        /// Die Art des Dialogs- dient dazu, dass der OK wie auch der Titel veändert werden kann.
        /// </summary>
        public EditModes EditMode;

        #endregion

        #region " Dispose "

        /// <summary>
        /// Recursively tears down a subtree depth-first: children are gathered from the visual tree
        /// and then from the logical tree without duplicates, each child's own subtree is cleaned
        /// before the child itself is disposed, and then this node's bindings, resources and
        /// content are cleared. Exceptions are swallowed at each stage so one failing node does not
        /// stop the rest.
        /// </summary>
        private void DisposeChildren(DependencyObject dp)
        {
            List<DependencyObject> childrenList = new();
            // Only Visual and Visual3D nodes have visual children; other DependencyObjects
            // contribute logical children only.
            if (dp is Visual || dp is Visual3D)
            {
                // Die Children aufräumen
                for (int i = 0, loopTo = VisualTreeHelper.GetChildrenCount(dp) - 1; i <= loopTo; i++)
                    childrenList.Add(VisualTreeHelper.GetChild(dp, i));
            }
            try
            {
                // Logical children can include plain objects such as strings, which OfType filters
                // out.
                foreach (DependencyObject child in LogicalTreeHelper.GetChildren(dp).OfType<DependencyObject>())
                {
                    if (!childrenList.Contains(child))
                        childrenList.Add(child);
                }
            }
            catch (Exception)
            {
            }

            foreach (DependencyObject child in childrenList)
            {
                try
                {
                    // The finally makes sure the child is still disposed when cleaning its subtree
                    // throws.
                    DisposeChildren(child);
                }
                finally
                {
                    if (child is IDisposable)
                    {
                        try
                        {
                            ((IDisposable)child).Dispose();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            try
            {
                BindingOperations.ClearAllBindings(dp);

                if (dp is UIElement)
                {
                    ((UIElement)dp).CommandBindings.Clear();
                    if (dp is FrameworkElement)
                    {
                        // Disposable resources are disposed, an ObjectDataProvider has its
                        // instance disposed and detached, and arrays have their disposable
                        // elements disposed; the dictionary is emptied afterwards.
                        foreach (var res in ((FrameworkElement)dp).Resources.Values)
                        {
                            try
                            {
                                if (res is IDisposable)
                                {
                                    ((IDisposable)res).Dispose();
                                }
                                else if (res is ObjectDataProvider)
                                {
                                    var obj = ((ObjectDataProvider)res).ObjectInstance;
                                    if (obj != null && obj is IDisposable)
                                    {
                                        ((IDisposable)obj).Dispose();
                                    }
                                    ((ObjectDataProvider)res).ObjectInstance = null;
                                }
                                else if (res is Array)
                                {
                                    foreach (var obj in (Array)res)
                                    {
                                        if (obj != null && obj is IDisposable)
                                        {
                                            ((IDisposable)obj).Dispose();
                                        }
                                    }
                                }

                            }
                            catch (Exception)
                            {
                            }
                        }
                        ((FrameworkElement)dp).Resources.Clear();
                    }
                }
            }
            catch (Exception)
            {
            }

            try
            {
                // alle Auflistungen löschen wenn nur die Auflistung übergeben wurde
                if (dp is System.Windows.Controls.Panel)
                {
                    // An items-host panel is skipped here; its owning ItemsControl clears its
                    // items when that control is processed.
                    if (!((System.Windows.Controls.Panel)dp).IsItemsHost)
                    {
                        // die Items können von den Controls verwaltet sein
                        ((System.Windows.Controls.Panel)dp).Children.Clear();
                    }
                }
                else if (dp is System.Windows.Controls.ItemsControl)
                {
                    // While ItemsSource is set, the Items collection is read-only, so the source
                    // is detached instead of clearing Items.
                    if (((ItemsControl)dp).ItemsSource != null)
                    {
                        ((ItemsControl)dp).ItemsSource = null;
                    }
                    else
                    {
                        ((System.Windows.Controls.ItemsControl)dp).Items.Clear();
                    }
                }
                else if (dp is System.Windows.Controls.ContentPresenter)
                {
                    ((System.Windows.Controls.ContentPresenter)dp).ContentTemplate = null;
                    ((System.Windows.Controls.ContentPresenter)dp).Content = null;
                }
                else if (dp is ContentControl)
                {
                    ((System.Windows.Controls.ContentControl)dp).ContentTemplate = null;
                    ((System.Windows.Controls.ContentControl)dp).Content = null;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs its cleanup only once; disposedValue is set at the end even when disposing is
        /// false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // The inherited data context and the hosting page belong to the surrounding
                    // page and are not disposed here.
                    object sharedContext = DataContext;
                    object sharedPage = page;

                    DisposeChildren(this);


                    // Collects the public and non-public instance properties of the runtime type,
                    // plus the non-public instance properties of its two nearest base types,
                    // without duplicates.
                    foreach (var prop in GetType().GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Concat(GetType().BaseType.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic)).Concat(GetType().BaseType.BaseType.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic)).Distinct())
                    {
                        // Only non-indexed, writable, reference-typed properties are touched;
                        // strings and Style values are left alone.
                        if (prop.GetIndexParameters().Count() == 0 && prop.CanWrite && !prop.PropertyType.IsValueType && prop.PropertyType != typeof(string) && prop.PropertyType != typeof(Style))
                        {
                            try
                            {
                                var target = prop.GetValue(this, null);
                                // Disposable values are disposed unless they are the DataContext
                                // or the page captured above.
                                if (target is IDisposable && !ReferenceEquals(target, sharedContext) && !ReferenceEquals(target, sharedPage))
                                {
                                    ((IDisposable)target).Dispose();
                                }
                                else if (target is System.Collections.IEnumerable && target.GetType().IsGenericType && target.GetType().GetGenericArguments().Count() == 1)
                                {
                                    if (target.GetType().GetGenericArguments()[0].GetInterfaces().Where(iface => iface == typeof(IDisposable)).Any())
                                    {
                                        foreach (IDisposable item in (IEnumerable)target)
                                        {
                                            item.Dispose();
                                        }
                                    }
                                }
                                // Each property is then set to null; a setter that rejects null
                                // throws into the catch, and the loop moves on to the next
                                // property.
                                prop.SetValue(this, null, null);
                            }
                            catch (Exception)
                            {
                                ;
                            }
                        }
                    }
                    // Walks the instance fields visible on the runtime type, including _Window,
                    // which is disposable as SetParentElement shows, and the delegate fields
                    // behind the events declared here, so their handlers are dropped.
                    foreach (var fld in GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                    {
                        // A field named Frame, static fields and value-type fields are skipped;
                        // every other reference-typed field is disposed where that applies and
                        // then nulled.
                        if ((fld.Name ?? "") != "Frame" && !fld.IsStatic && !fld.FieldType.IsValueType)
                        {
                            var target = fld.GetValue(this);
                            if (target is IDisposable && !ReferenceEquals(target, sharedContext) && !ReferenceEquals(target, sharedPage))
                            {
                                ((IDisposable)target).Dispose();
                            }
                            else if (target is System.Collections.IEnumerable && target.GetType().IsGenericType && target.GetType().GetGenericArguments().Count() == 1)
                            {
                                if (target.GetType().GetGenericArguments()[0].GetInterfaces().Where(iface => iface == typeof(IDisposable)).Any())
                                {
                                    foreach (IDisposable item in (IEnumerable)target)
                                    {
                                        item.Dispose();
                                    }
                                }
                            }
                            fld.SetValue(this, null);
                        }
                    }
                }
            }
            // Marks the object as disposed so a second Dispose call does nothing.
            disposedValue = true;
        }

        /// <summary>
        /// Public entry point that runs the full managed cleanup through Dispose(true).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        /// <summary>
        /// Re-raises the adorner's layout update as WindowLayoutUpdate; when sender is null, the
        /// adorner's Window member is reported as sender instead, or null when no adorner exists.
        /// </summary>
        internal void AdornerLayoutUpdate(object sender, EventArgs e)
        {
            WindowLayoutUpdate?.Invoke(sender ?? Window?.Window, e);
        }
        /// <summary>
        /// Set once Dispose(bool) has run, so the cleanup happens at most once.
        /// </summary>
        private bool disposedValue;

    }


}
