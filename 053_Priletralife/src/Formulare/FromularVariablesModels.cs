/*
 * View-model types describing input variables of a form. The abstract Variable base holds the
 * name, display name, value, visibility and first column width. Each subclass adds settings for
 * one kind of input, such as boolean, number limits and masks, text, comment styling, date,
 * selectable pairs or topic. Value and LLName raise change notifications. ValueChanged can be
 * attached to another variable's PropertyChanged so that this variable is shown only while the
 * other's value is in Containlist. Change tracking is switched off for all of them.
 */
namespace Priletra.life.Formulare
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Media;

    using Raldero.Components.UI;

    public abstract class Variable : ViewModelBase
    {
        private string _LLName;

        private object _Value;

        /// <summary>
        /// Values of another variable for which this variable becomes visible. While it is null,
        /// ValueChanged does nothing.
        /// </summary>
        public IEnumerable<object> Containlist;

        /// <summary>
        /// Falls back to Name while no LLName has been set. Assigning null restores that fallback.
        /// </summary>
        public string LLName
        {
            get
            {
                if (_LLName == null)
                {
                    return this.Name;
                }

                return _LLName;
            }

            set
            {
                _LLName = value;
                Changed("LLName");
            }
        }

        public string Name { get; set; }

        public string Nulltext { get; set; }

        public object Value
        {
            get
            {
                return _Value;
            }

            set
            {
                _Value = value;
                Changed("Value");
            }
        }

        public Visibility Visibility { get; set; }

        /// <summary>
        /// Meant as a PropertyChanged handler, and it reacts only to "Value". The sender must be a
        /// Variable, or the cast throws. With Containlist {"Ja"}, a sender value "Ja" makes this
        /// variable Visible, while "Nein" or null collapses it.
        /// </summary>
        public void ValueChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value" && Containlist != null)
            {
                if (((Variable)sender).Value == null)
                {
                    Visibility = Visibility.Collapsed;
                }
                else if (Containlist.Contains(((Variable)sender).Value))
                {
                    Visibility = Visibility.Visible;
                }
                else
                {
                    Visibility = Visibility.Collapsed;
                }

                // Visibility is a plain auto-property without notification, so the change is
                // raised explicitly here.
                Changed("Visibility");
            }
        }

        /// <summary>
        /// Gets or sets breite der ersten Spalte.
        /// </summary>
        public GridLength FirstColumnWidth
        {
            get => _FirstColumnWidth;
            set
            {
                _FirstColumnWidth = value;
                Changed("FirstColumnWidth");
            }
        }

        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// The first column defaults to 150 device-independent pixels.
        /// </summary>
        private GridLength _FirstColumnWidth = new GridLength(150);
    }

    public class VariableBoolean : Variable
    {
        public VariableBoolean()
            : base()
        {
            // Starts as false instead of null, so the value always holds a boolean at first.
            Value = false;
        }

        public string DescriptionText { get; set; }

        public string GroupName { get; set; }
    }

    public class VariableBooleanNumberCombination : Variable
    {
        public VariableBooleanNumberCombination()
            : base()
        {
        }

        public object NumberValue { get; set; }

        public string Mask { get; set; }

        public double MinValue { get; set; }

        /// <summary>
        /// MinValue defaults to 0, while MaxValue defaults to double.MaxValue, so there is no upper
        /// limit until one is set.
        /// </summary>
        public double MaxValue { get; set; } = double.MaxValue;

        public string Format { get; set; }

        public string PostText { get; set; }

        public string Description { get; set; }
    }

    public class VariableBooleanNumberTextCombination : Variable
    {
        public VariableBooleanNumberTextCombination()
            : base()
        {
        }

        public object NumberValue { get; set; }

        public object TextValue { get; set; }

        public string Mask { get; set; }

        public double MinValue { get; set; }

        public double MaxValue { get; set; } = double.MaxValue;

        public string Format { get; set; }

        public string PostText { get; set; }

        public string Description { get; set; }

        public bool AllowTabs { get; set; }

        public bool AllowReturns { get; set; }
    }

    public class VariableComment : Variable
    {
        public VariableComment()
            : base()
        {
        }

        /// <summary>
        /// Comments default to a margin of 6 on every side and black text.
        /// </summary>
        public Thickness Margin { get; set; } = new Thickness(6);

        public string Comment { get; set; }

        public System.Windows.TextDecoration Textdecorations { get; set; }

        public Brush Foreground { get; set; } = Brushes.Black;
    }

    public class VariableDate : Variable
    {
        public VariableDate()
            : base()
        {
        }
    }

    public class VariableNumber : Variable
    {
        public VariableNumber()
            : base()
        {
        }

        public string Mask { get; set; }

        public double MinValue { get; set; }

        /// <summary>
        /// Same defaults as in the combination variables: lower bound 0 and no upper limit unless
        /// set.
        /// </summary>
        public double MaxValue { get; set; } = double.MaxValue;

        public string Format { get; set; }

        public string PostText { get; set; }
    }

    public class VariableSelectPair : Variable
    {
        public VariableSelectPair()
            : base()
        {
        }
    }

    /// <summary>
    /// Derives from the non-generic VariableSelectPair, so instances for every T share that common
    /// base type.
    /// </summary>
    public class VariableSelectPair<T> : VariableSelectPair
    {
        public VariableSelectPair()
            : base()
        {
        }

        /// <summary>
        /// Each entry pairs a display string (Item1) with its value of type T (Item2).
        /// </summary>
        public IEnumerable<Tuple<string, T>> Values { get; set; }
    }

    public class VariableText : Variable
    {
        public VariableText()
            : base()
        {
        }

        public bool AllowTabs { get; set; }

        public bool AllowReturns { get; set; }
    }

    public class VariableTopic : Variable
    {
        public VariableTopic()
            : base()
        {
        }
    }
}
