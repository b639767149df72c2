/*
 * Adapts one property of a struct component to PropertyDescriptor. The object-typed overrides cast
 * the component and value to TComponent and TProperty, then forward to abstract typed members that
 * derived classes implement.
 */
using System;
using System.ComponentModel;

namespace Raldero.Components.TypeConverters {
    public abstract class StructTypeDescriptor<TComponent, TProperty> : PropertyDescriptor where TComponent : struct {
        #region members
        /// <summary>
        /// DisplayName returns this, and only the four-argument constructor sets it, so the other
        /// constructors leave it null.
        /// </summary>
        internal string CustomDisplayName;
        /// <summary>
        /// Struct value given at construction and kept for derived classes.
        /// </summary>
        internal TComponent Value;

        #endregion //members

        public StructTypeDescriptor(MemberDescriptor descr) : base(descr) {
        }

        public StructTypeDescriptor(string name, string displayName, Attribute[] attrs, TComponent value) : base(name, attrs) {
            CustomDisplayName = displayName;
            Value = value;
        }

        public StructTypeDescriptor(MemberDescriptor descr, Attribute[] attrs) : base(descr, attrs) {
        }

        public override Type ComponentType => typeof(TComponent);

        /// <summary>
        /// Reports the property as writable, so editors will offer SetValue.
        /// </summary>
        public override bool IsReadOnly => false;

        public override Type PropertyType => typeof(TProperty);

        #region Implemented by derived classes
        public abstract bool CanResetValue(TComponent component);
        public abstract TProperty GetValue(TComponent component);
        public abstract void ResetValue(TComponent component);
        public abstract void SetValue(TComponent component, TProperty value);
        public abstract bool ShouldSerializeValue(TComponent component);
        #endregion //Implemented by derived classes

        /// <summary>
        /// Each cast throws InvalidCastException when the component is not a boxed TComponent, and
        /// SetValue also throws when the value is not a TProperty. A null component throws as well.
        /// </summary>
        public override bool CanResetValue(object component) {
            return CanResetValue((TComponent)component);
        }

        public override object GetValue(object component) {
            return GetValue((TComponent)component);

        }

        public override void ResetValue(object component) {
            ResetValue((TComponent)component);
        }

        public override void SetValue(object component, object value) {
            SetValue((TComponent)component, (TProperty)value);
        }

        public override bool ShouldSerializeValue(object component) {
            return ShouldSerializeValue((TComponent)component);
        }

        public override string DisplayName => CustomDisplayName;
    }
}
