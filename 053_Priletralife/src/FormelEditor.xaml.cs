/*
 * Hosts a formula editor control that keeps a FormelClass (FormelObject) in step with the bindable
 * Formel text and Value properties. The FormelEnvironment type or a DynFormelEnvironment instance
 * replaces FormelObject with a new one and carries the current text over. FormelObject is exposed
 * to the XAML as a one-element array in the "VS" CollectionViewSource. Inbound changes flow
 * through the dependency property callbacks, and outbound ones through FormelEdited. Several
 * handlers push the Input text binding to its source, but only when a DataContext is set.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.FormelEnvironment;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for FormelEditor.xaml
    /// </summary>
    public partial class FormelEditor : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// This is a Type-valued property that defaults to typeof(EmptyEnvironment), and every
        /// change runs FormelEnvironmentChanged.
        /// </summary>
        public static readonly DependencyProperty FormelEnvironmentProperty = DependencyProperty.Register("FormelEnvironment", typeof(Type), typeof(FormelEditor), new PropertyMetadata(typeof(EmptyEnvironment), new PropertyChangedCallback(FormelEnvironmentChanged)));
        public Type FormelEnvironment 
        { 
            get 
            { 
                return (Type)GetValue(FormelEnvironmentProperty); 
            } 
            set 
            {
                var OldValue = this.FormelEnvironment;
                SetValue(FormelEnvironmentProperty, value);
            } 
        }

        static void FormelEnvironmentChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The current text is read before the swap so it can be reapplied to the new object.
            var value = ((FormelEditor)sender).Formel;
            // Types that are not subclasses of EnvironmentBase are ignored, and the old
            // FormelObject stays.
            if ((e.NewValue != null) && (((Type)e.NewValue).IsSubclassOf(typeof(EnvironmentBase))))
            {
                ((FormelEditor)sender).FormelObject.PropertyChanged -=  ((FormelEditor)sender).FormelEdited;
                // The handler has just been detached, so the old object's events no longer reach
                // this editor. Activator needs a public parameterless constructor, and this call
                // is outside the try.
                var formel = new FormelClass((EnvironmentBase)Activator.CreateInstance((Type)e.NewValue));                               
                ((CollectionViewSource)((FormelEditor)sender).FindResource("VS")).Source = new FormelClass[] { ((FormelEditor)sender).FormelObject = formel };
                // FormelEdited is attached again only after this try, so reapplying the text
                // raises nothing outward. If the assignment throws, the Input text is pushed to
                // its source instead.
                try
                {
                    ((FormelEditor)sender).FormelObject.Formel = value;
                }
                catch (Exception)
                {
                    if (((FormelEditor)sender).DataContext != null)
                    {
                        ((FormelEditor)sender).Input.GetBindingExpression(TextboxWithChoosing.TextProperty).UpdateSource();
                    }
                }
                ((FormelEditor)sender).FormelObject.PropertyChanged += ((FormelEditor)sender).FormelEdited;
            }            
        }

        /// <summary>
        /// This is an environment instance, as opposed to the type-based FormelEnvironment.
        /// </summary>
        public DynamicEnvironmentBase DynFormelEnvironment
        {
            get
            {
                return (DynamicEnvironmentBase)GetValue(DynFormelEnvironmentProperty);
            }
            set
            {
                var OldValue = this.FormelEnvironment;
                SetValue(DynFormelEnvironmentProperty, value);
            }
        }

        public static readonly DependencyProperty DynFormelEnvironmentProperty = DependencyProperty.Register("DynFormelEnvironment", typeof(DynamicEnvironmentBase), typeof(FormelEditor), new PropertyMetadata(null, new PropertyChangedCallback(DynFormelEnvironmentChanged)));

        static void DynFormelEnvironmentChanged(object sender, DependencyPropertyChangedEventArgs e)
        {            
            // Null, or the same instance already used by FormelObject, skips the rebuild.
            if (e.NewValue != null && e.NewValue != ((FormelEditor)sender).FormelObject.Environment)
            {
                ((FormelEditor)sender).FormelObject.PropertyChanged -= ((FormelEditor)sender).FormelEdited;
                // The swap, reapply and reattach steps follow the same order as in
                // FormelEnvironmentChanged.
                var value = ((FormelEditor)sender).Formel;
                var formel = new FormelClass((DynamicEnvironmentBase)e.NewValue);
                ((CollectionViewSource)((FormelEditor)sender).FindResource("VS")).Source = new FormelClass[] { ((FormelEditor)sender).FormelObject = formel };
                try
                {
                    ((FormelEditor)sender).FormelObject.Formel = value;
                }
                catch (Exception)
                {
                    if (((FormelEditor)sender).DataContext != null)
                    {
                        ((FormelEditor)sender).Input.GetBindingExpression(TextboxWithChoosing.TextProperty).UpdateSource();
                    }
                }
                ((FormelEditor)sender).FormelObject.PropertyChanged += ((FormelEditor)sender).FormelEdited;
            }
        }

        /// <summary>
        /// This is the formula text. It binds two-way by default and is copied into FormelObject by
        /// FormelChanged.
        /// </summary>
        public string Formel 
        {
            get
            {
                return ((string)GetValue(FormelProperty));
            }
            set
            {
                SetValue(FormelProperty, value);
            }
        }

        /// <summary>
        /// Pushes the Input text to its bound source, and does nothing without a DataContext.
        /// </summary>
        public void Update()
        {
            if (this.DataContext != null)
            {
                this.Input.GetBindingExpression(TextboxWithChoosing.TextProperty).UpdateSource();
            }
        }

        /// <summary>
        /// Defaults to true. FormelEdited then passes text outward only when FormelObject has no
        /// ErrorText.
        /// </summary>
        public bool OnlyValidFormel
        {
            get
            {
                return (bool)GetValue(OnlyValidFormelProperty);
            }
            set
            {
                SetValue(OnlyValidFormelProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for OnlyValidFormel.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty OnlyValidFormelProperty =
            DependencyProperty.Register("OnlyValidFormel", typeof(bool), typeof(FormelEditor), new PropertyMetadata(true));

        
        public static readonly DependencyProperty FormelProperty =
            DependencyProperty.Register("Formel", typeof(string), typeof(FormelEditor), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, FormelChanged, null));

        static void FormelChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // The equality check ends the round trip: when FormelEdited sets Formel from
                // FormelObject, the texts match and nothing is reassigned.
                if (((FormelEditor)sender).FormelObject.Formel != (string)e.NewValue)
                {
                    ((FormelEditor)sender).FormelObject.Formel = (string)e.NewValue;
                }
            }
            catch (Exception)
            {
                // When assigning the text throws, the Input text binding is pushed to its source
                // instead.
                if (((FormelEditor)sender).DataContext != null)
                {
                    ((FormelEditor)sender).Input.GetBindingExpression(TextboxWithChoosing.TextProperty).UpdateSource();
                }
            }
        }

        public object Value
        {
            get
            {
                return GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        /// <summary>
        /// Defaults to "" and binds two-way, so ValueChanged also runs for values set by
        /// FormelEdited.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(Object), typeof(FormelEditor), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ValueChanged, null));

        /// <summary>
        /// Turns an incoming value into formula text, based on the ReturnType of a fresh instance
        /// of the FormelEnvironment type. Any exception is swallowed and leaves the formula as it
        /// was.
        /// </summary>
        static void ValueChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                if (e.NewValue != null) 
                {
                    var formel = ((FormelEditor)sender).FormelObject;
                    // A value equal to FormelObject.StaticValue, such as one just copied out by
                    // FormelEdited, causes no rewrite.
                    if (!e.NewValue.Equals(formel.StaticValue))
                    {
                        var valueType = ((EnvironmentBase)(Activator.CreateInstance(((FormelEditor)sender).FormelEnvironment))).ReturnType;
                        if (valueType == typeof(string))
                        {
                            if ( (formel.StaticValue == null) || (e.NewValue?.ToString() != formel.StaticValue?.ToString()) )
                            {
                                // Wraps the text in quotes, so abc becomes "abc".
                                formel.Formel = "\"" + e.NewValue?.ToString() + "\"";
                            }
                        }
                        else if (valueType == typeof(DateTime))
                        {
                            if (e.NewValue is string)
                            {
                                // Unlike the string branch, this compares against the previous
                                // Value, not StaticValue.
                                if ((e.OldValue == null) || (e.NewValue?.ToString() != e.OldValue?.ToString()) )
                                {
                                    formel.Formel = e.NewValue?.ToString();
                                }
                            }
                            else if (e.NewValue is DateTime)
                            {
                                if ((e.OldValue == null) || (((DateTime)e.NewValue != ((DateTime)e.OldValue)) ))
                                {
                                    // A DateTime becomes Date("dd.MM.yyyy"), with day, month and
                                    // four-digit year.
                                    formel.Formel = "Date(\"" + ((DateTime)e.NewValue).ToString("dd.MM.yyyy") + "\")";
                                }
                            }
                        }
                        else
                        {
                            if ((e.OldValue == null) || ((e.NewValue.ToString() != e.OldValue.ToString()) ))                                
                            {
                                // Other types use their ToString text as the formula, so 5 becomes
                                // 5.
                                formel.Formel = e.NewValue.ToString();
                            }
                        }
                    }
                }                
            }
            catch (Exception)
            {                
            }

        }

        /// <summary>
        /// Starts with an EmptyEnvironment object, so the callbacks above have an object before any
        /// environment is set.
        /// </summary>
        private FormelClass FormelObject = new FormelClass(new EmptyEnvironment());
        public FormelEditor()
        {
            this.InitializeComponent();
            Input.SelectButtonClick += Button_Click;
            Input.Loaded += Input_Loaded;
            Input.PreviewKeyDown += Input_PreviewKeyDown;
            // This handler is detached and reattached whenever an environment swap replaces
            // FormelObject.
            FormelObject.PropertyChanged += FormelEdited;
            ((CollectionViewSource)this.FindResource("VS")).Source = new FormelClass[]{FormelObject};
        }

        public bool FormelValid
        {
            get
            {
                // Runs Validate on every read; nothing is cached.
                return FormelObject.Validate();
            }
        }

        private void FormelEdited(object sender, PropertyChangedEventArgs e)
        {
            // Text goes outward only when it differs and, if OnlyValidFormel is set, ErrorText is
            // null. A null DataContext blocks it too.
            if ((e.PropertyName == "Formel") && (Formel != FormelObject.Formel))
            {
                if ((!OnlyValidFormel) || (FormelObject.ErrorText == null))
                {
                    if (DataContext != null)
                    {
                        Formel = FormelObject.Formel;
                    }
                }
            }
            if (e.PropertyName == "Value")
            {
                // Copies the static value into Value and also raises this control's own
                // PropertyChanged for "Value".
                Value = FormelObject.StaticValue;
                if (PropertyChanged != null)
                {
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs("Value"));
                }
            }
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Runs FormelObject.EditFormel, then pushes the Input text to its source when a
            // DataContext is set.
            FormelObject.EditFormel();
            if (DataContext != null)
            {
                Input.GetBindingExpression(TextboxWithChoosing.TextProperty).UpdateSource();
            }

        }

        private void Input_Loaded(object sender, RoutedEventArgs e)
        {
            if (DataContext != null)
            {
                // Pushes the Input text when the control loads, and again when Enter is pressed.
                Input.GetBindingExpression(TextboxWithChoosing.TextProperty).UpdateSource();
            }
        }

        private void Input_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Enter) && (DataContext != null))
            {
                Input.GetBindingExpression(TextboxWithChoosing.TextProperty).UpdateSource();
            }
        }

        public bool FormelStatic()
        {
            // These four formula texts count as static outright.
            if ((Formel == "Intervall.ErsterTag") || (Formel == "Intervall.LetzterTag") ||
                (Formel == "Auftrag.Durchführungszeitraum.Von") || (Formel == "Auftrag.Durchführungszeitraum.Bis"))
            {
                return true;
            }
            // Otherwise the result is true when the text differs from the static value's text.
            // Formula 5 with StaticValue 5 gives false; a null StaticValue gives true for any
            // non-null text.
            return FormelObject.Formel != FormelObject.StaticValue?.ToString();
        }

        /// <summary>
        /// Raised only from FormelEdited, for "Value".
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }

    
}
