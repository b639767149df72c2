/*
 * A combo box entry pairing display text with an untyped value. Setting Value also runs the
 * matching typed setter, BoolValue or IntValue, so bindings to either of those hear the change.
 */
using Priletra.common;
using System;
using DevExpress.Xpf.Editors.DateNavigator;
using System.Windows;
using DevExpress.Xpf.Editors.Internal;

namespace seltania.controlsWPF
{
    public class ComboDataItem : ViewModelBase<ComboDataItem>
    {
        private String _DisplayText;

        public String DisplayText
        {
            get { return _DisplayText; }
            set { _DisplayText = value; Changed("DisplayText"); }
        }

        private Object _Value;

        public Object Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                Changed("Value");
                // A boxed bool or int also goes through its typed setter, which stores the same
                // value again and reports that name. For example, Value = 5 reports "Value" and
                // then "IntValue", while a string reports only "Value".
                if (value is Boolean)
                {
                    BoolValue = (Boolean?)value;
                }
                else if (value is int)
                {
                    IntValue = (int?)value;
                }
                
            }
        }

        public int? IntValue
        {
            get { return (int?)_Value; }
            set { _Value = value; Changed("IntValue"); }
        }

        public Boolean? BoolValue
        {
            get { return (Boolean?)_Value; }
            set { _Value = value; Changed("BoolValue"); }
        }

        public ComboDataItem()
        {
        }

        public ComboDataItem(object Value, string Displaytext)
            : this()
        {
            this.Value = Value;
            DisplayText = Displaytext;
        }
    }
}
