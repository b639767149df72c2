using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using Raldero.Components.Triggers;

namespace Raldero.Components.TypeConverters {
    /// <summary>
    /// Shows a Thickness in a property grid as four expandable sides with German captions, and as
    /// comma-separated text.
    /// </summary>
    public class ThicknessConverter : ExpandableObjectConverter {
        static readonly System.Windows.ThicknessConverter InternalConverter = new System.Windows.ThicknessConverter();
        public ThicknessConverter() {
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
            // value must be a boxed Thickness, or the cast throws. Each entry gets its own copy,
            // with the side name first and the caption second.
            var propColl = new PropertyDescriptorCollection(new PropertyDescriptor[] {
                    new ThicknessTypeDescriptor("Left", "Links", attributes, (Thickness)value),
                    new ThicknessTypeDescriptor("Top", "Oben", attributes, (Thickness)value),
                    new ThicknessTypeDescriptor("Right", "Rechts", attributes, (Thickness)value),
                    new ThicknessTypeDescriptor("Bottom", "Unten", attributes, (Thickness)value)
                });
            return propColl;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            return InternalConverter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            return InternalConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext typeDescriptorContext, CultureInfo cultureInfo, object source) {
            if (source is string && !source.ToString().Contains(';')) {
                // Commas become semicolons before parsing, so "1,2,3,4" becomes "1;2;3;4" and
                // reads as four sides. Text that already holds semicolons, such as "1,5;2;3;4" from
                // ConvertTo, is parsed as given.
                return InternalConverter.ConvertFrom(typeDescriptorContext, cultureInfo, source.ToString().Replace(',', ';'));
            }
            return InternalConverter.ConvertFrom(typeDescriptorContext, cultureInfo, source);
        }

        public override object ConvertTo(ITypeDescriptorContext typeDescriptorContext, CultureInfo cultureInfo, object value, Type destinationType) {
            var rtn = InternalConverter.ConvertTo(typeDescriptorContext, cultureInfo, value, destinationType);
            var s = rtn as string;
            if (s == null || s.Contains(',')) {
                return rtn;
            }
            // Semicolons in the output become commas, unless the output holds a decimal comma,
            // matching the form ConvertFrom accepts.
            // Results that are not strings pass through unchanged.
            return s.Replace(';', ',');
        }
    }
}
