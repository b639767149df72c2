/*
 * Lets a property grid show a WPF Thickness as four editable sides and read or write it as text.
 * GetProperties builds one ThicknessTypeDescriptor per side, and each descriptor's name then picks
 * that side in its typed GetValue and SetValue. StructTypeDescriptor supplies the object-based
 * PropertyDescriptor overrides by casting their arguments and forwarding to those typed members.
 * Text conversion goes through the WPF ThicknessConverter: commas become semicolons on the way in
 * and semicolons become commas on the way out.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace Raldero.Infrastructure.TypeConverters
{
    /// <summary>
    /// Adapts PropertyDescriptor to a struct owner: each object-based override casts its argument
    /// to TComponent or TProperty and calls the matching abstract typed member, so subclasses deal
    /// only with typed values.
    /// </summary>
    public abstract class StructTypeDescriptor<TComponent, TProperty> : System.ComponentModel.PropertyDescriptor where TComponent : struct
    {
        /// <summary>
        /// DisplayName returns this, but only the name-based constructor assigns it; descriptors
        /// built from a MemberDescriptor keep the field's default.
        /// </summary>
        internal string CustomDisplayName;
        internal TComponent Value;

        public StructTypeDescriptor(System.ComponentModel.MemberDescriptor descr) : base(descr)
        {
        }

        /// <summary>
        /// The name goes to the base descriptor and becomes Name, which subclasses switch on;
        /// displayName and value are kept in the fields above.
        /// </summary>
        public StructTypeDescriptor(string name, string displayName, Attribute[] attrs, TComponent value) : base(name, attrs)
        {
            this.CustomDisplayName = displayName;
            this.Value = value;
        }

        public StructTypeDescriptor(System.ComponentModel.MemberDescriptor descr, Attribute[] attrs) : base(descr, attrs)
        {
        }

        #region Abstract Implementation
        public override Type ComponentType { get { return typeof(TComponent); } }
        /// <summary>
        /// Always false, so a grid offers each sub-property for editing.
        /// </summary>
        public override bool IsReadOnly { get { return false; } }
        public override Type PropertyType { get { return typeof(TProperty); } }
        public abstract bool CanResetValue(TComponent component);
        /// <summary>
        /// component must be a boxed TComponent, or the unboxing cast throws; that includes null.
        /// The same holds for every forwarding override below, and SetValue also casts value to
        /// TProperty.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return CanResetValue((TComponent)component);
        }
        public abstract TProperty GetValue(TComponent component);
        public override object GetValue(object component)
        {
            return GetValue((TComponent)component);
        }
        public abstract void ResetValue(TComponent component);
        public override void ResetValue(object component)
        {
            ResetValue((TComponent)component);
        }
        public abstract void SetValue(TComponent component, TProperty value);
        public override void SetValue(object component, object value)
        {
            SetValue((TComponent)component, (TProperty)value);
        }
        public abstract bool ShouldSerializeValue(TComponent component);
        public override bool ShouldSerializeValue(object component)
        {
            return ShouldSerializeValue((TComponent)component);
        }
        #endregion

        public override string DisplayName { get { return CustomDisplayName; } }
    }

    /// <summary>
    /// Turns a Thickness into four expandable child properties and converts it to and from text,
    /// with the WPF converter doing the parsing and formatting.
    /// </summary>
    public class ThicknessConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// One shared WPF converter handles every type check and conversion; this class only
        /// adjusts separators around it.
        /// </summary>
        private static readonly System.Windows.ThicknessConverter InternalConverter = new System.Windows.ThicknessConverter();

        public ThicknessConverter()
        {
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // value must be a boxed Thickness, or the cast throws. Each descriptor gets the side's
            // name, which GetValue and SetValue match, a display name for the grid, and the
            // caller's attributes, which ResetValue searches for a DefaultValueAttribute.
            return new PropertyDescriptorCollection(new PropertyDescriptor[] {
                new ThicknessTypeDescriptor("Left", "Links", attributes, (Thickness)value),
                new ThicknessTypeDescriptor("Top", "Oben", attributes, (Thickness)value),
                new ThicknessTypeDescriptor("Right", "Rechts", attributes, (Thickness)value),
                new ThicknessTypeDescriptor("Bottom", "Unten", attributes, (Thickness)value),
            });
        }

        /// <summary>
        /// Both capability checks defer to the WPF converter, so the types offered here match the
        /// types that ConvertFrom and ConvertTo hand to it.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return InternalConverter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return InternalConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext typeDescriptorContext, CultureInfo cultureInfo, object source)
        {
            if (source is string && !source.ToString().Contains(';'))
            {
                // Commas become the separator the WPF converter parses, e.g. "1,2,3,4" is passed
                // on as "1;2;3;4". Text with semicolons, e.g. "1,5;2;3;4", is parsed as given.
                return InternalConverter.ConvertFrom(typeDescriptorContext, cultureInfo, source.ToString().Replace(',', ';'));
            }
            else
            {
                // Non-string sources reach this branch unchanged, and so does a null source,
                // because the string check fails for null.
                return InternalConverter.ConvertFrom(typeDescriptorContext, cultureInfo, source);
            }
        }

        public override object ConvertTo(ITypeDescriptorContext typeDescriptorContext, CultureInfo cultureInfo, object value, Type destinationType)
        {
            object result = InternalConverter.ConvertTo(typeDescriptorContext, cultureInfo, value, destinationType);
            // This reverses ConvertFrom, e.g. "1;2;3;4" is shown as "1,2,3,4". Non-string results
            // pass through unchanged, and so does text holding a decimal comma, e.g. "1,5;2;3;4".
            return result is string && !((string)result).Contains(',') ? ((string)result).Replace(';', ',') : result;
        }
    }

    /// <summary>
    /// Exposes one side of a Thickness as a double. The descriptor's Name chooses the side and must
    /// be Left, Top, Right or Bottom.
    /// </summary>
    public class ThicknessTypeDescriptor : StructTypeDescriptor<Thickness, double>
    {
        public ThicknessTypeDescriptor(System.ComponentModel.MemberDescriptor descr) : base(descr)
        {
        }

        public ThicknessTypeDescriptor(string name, string displayName, Attribute[] attrs, Thickness value) : base(name, displayName, attrs, value)
        {
            this.CustomDisplayName = displayName;
            this.Value = value;
        }

        public ThicknessTypeDescriptor(System.ComponentModel.MemberDescriptor descr, Attribute[] attrs) : base(descr, attrs)
        {
        }

        #region Abstract Implementation
        /// <summary>
        /// Always true, whatever the component holds.
        /// </summary>
        public override bool CanResetValue(Thickness component)
        {
            return true;
        }
        public override double GetValue(Thickness component)
        {
            // Name must be one of the four side names used by GetProperties; any other name throws
            // InvalidOperationException. For example, a descriptor named "Top" over a Thickness of
            // 1,2,3,4 returns 2.
            switch(Name)
            {
                case "Left": return component.Left;
                case "Top": return component.Top;
                case "Right": return component.Right;
                case "Bottom": return component.Bottom;
                default: throw new InvalidOperationException();
            }
        }
        public override void ResetValue(Thickness component)
        {
            var set = component;

            // The first DefaultValueAttribute among the descriptor's attributes picks the value. A
            // double, int or float is applied to all four sides, a Thickness is applied side by
            // side, and any other value gives zero, including the case where no attribute is
            // present.
            switch (this.Attributes.OfType<DefaultValueAttribute>().FirstOrDefault()?.Value)
            {
                case double value:
                    set.Bottom = value;
                    set.Top = value;
                    set.Left = value;
                    set.Right = value;
                    break;
                case int value:
                    set.Bottom = value;
                    set.Top = value;
                    set.Left = value;
                    set.Right = value;
                    break;
                case float value:
                    set.Bottom = value;
                    set.Top = value;
                    set.Left = value;
                    set.Right = value;
                    break;
                case Thickness value:
                    set.Bottom = value.Bottom;
                    set.Top = value.Top;
                    set.Left = value.Left;
                    set.Right = value.Right;
                    break;
                default:
                    set.Bottom = 0;
                    set.Top = 0;
                    set.Left = 0;
                    set.Right = 0;
                    break;
            }
        }

        public override void SetValue(Thickness component, double value)
        {
            var set = component;
            // Uses the same four names as GetValue to pick a side; any other name throws
            // InvalidOperationException.
            switch (Name)
            {
                case "Left":
                    set.Left = value;
                    break;

                case "Top":
                    set.Top = value;
                    break;

                case "Right":
                    set.Right = value;
                    break;

                case "Bottom":
                    set.Bottom = value;
                    break;

                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Always true, so every side is reported as worth serializing.
        /// </summary>
        public override bool ShouldSerializeValue(Thickness component)
        {
            return true;

        }
        #endregion
    }
}
