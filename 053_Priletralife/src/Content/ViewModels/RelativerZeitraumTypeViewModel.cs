/*
 * Edits a relative period made of a unit (ZeitraumEinheiten2, default Monate) and a nullable
 * number. It keeps a DisplayText from RelativerZeitraumType.ToString and reports a missing number
 * as a validation error. Setting Einheit or Wert through their setters hands SetValue
 * UpdateDisplayText, which rebuilds the text from a fresh RelativerZeitraumType and then invokes
 * the optional change callback; ReadValues instead sets the values by name and the text once. The
 * data type takes the unit as an int, so WriteValues, UpdateDisplayText and the explicit operators
 * cast between it and the enum.
 */
using Raldero.Components.BaseClasses;
using Raldero.Components.UI;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Priletra.life.Content.ViewModels
{
    public class RelativerZeitraumTypeViewModel : SingleDataItemViewModel<RelativerZeitraumType>,
        INotifyDataErrorInfo
    {
        #region Constructors
        public RelativerZeitraumTypeViewModel(RelativerZeitraumType item, Action? onAnyValueChanged = null)
        {
            OnAnyValueChanged = onAnyValueChanged;
            // The default unit is set before the item is read, so the unit taken from the item
            // replaces it and the reset after the read leaves the model unchanged.
            InitializeDefaultValues();
            InitializeOriginalItem(item);
        }

        /// <summary>
        /// The text is built once from the unset values. InitializeDefaultValues then sets Einheit
        /// through its setter, which hands UpdateDisplayText to SetValue again.
        /// </summary>
        public RelativerZeitraumTypeViewModel(Action? onAnyValueChanged = null)
        {
            OnAnyValueChanged = onAnyValueChanged;
            UpdateDisplayText();
            InitializeDefaultValues();
        }

        #endregion Constructors

        #region Fields

        /// <summary>
        /// Invoked at the end of every UpdateDisplayText; null means no caller is notified.
        /// </summary>
        private Action? OnAnyValueChanged;

        #endregion Fields

        #region Properties

        public ZeitraumEinheiten2 Einheit
        {
            get => GetValue<ZeitraumEinheiten2>();
            set => SetValue(value, UpdateDisplayText);
        }

        public double? Wert
        {
            get => GetValue<double?>();
            set => SetValue(value, UpdateDisplayText);
        }

        /// <summary>
        /// Derived from Einheit and Wert, so it is left out of change tracking.
        /// </summary>
        [ChangeTrackerExclude]
        public string? DisplayText
        {
            get => GetValue<string?>();
            set => SetValue(value);
        }

        #endregion Properties

        #region Methods

        public override void ReadValues(RelativerZeitraumType? item)
        {
            // A null item returns before the tracker reset, so the earlier values and tracker
            // state stay.
            if (item == null) { return; }

            // Values are set by property name so the unit and value callbacks do not fire while
            // reading; the text is set once below instead. The unit is stored as the enum that
            // Einheit reads, so it can replace a unit already set.
            SetValue((ZeitraumEinheiten2?)item?.Einheit, nameof(Einheit));
            SetValue(item?.Wert, nameof(Wert));
            // Taken from the item itself rather than rebuilt, and the change callback is not
            // invoked here.
            DisplayText = item?.ToString();
            ResetChangeTracker();
        }

        public override void WriteValues(RelativerZeitraumType item)
        {
            if (item == null)
            {
                throw new ArgumentNullException();
            }
            if (!Equals(item.Einheit, Einheit))
            {
                // Cast to int because the data type takes the unit as an int.
                item.Einheit = (int)Einheit;
            }
            if (!Equals(item.Wert, Wert))
            {
                item.Wert = Wert;
            }
            ResetChangeTracker();
        }

        /// <summary>
        /// Builds a throwaway RelativerZeitraumType from the current unit and value only to format
        /// it. The callback runs after the text is updated, so a listener that reads DisplayText
        /// sees the new text.
        /// </summary>
        protected void UpdateDisplayText()
        {
            DisplayText = new RelativerZeitraumType((int)Einheit, Wert).ToString();
            OnAnyValueChanged?.Invoke();
        }

        /// <summary>
        /// Setzt die Standard-Werte für die Eigenschaften.
        /// </summary>
        private void InitializeDefaultValues()
        {
            Einheit = ZeitraumEinheiten2.Monate;
        }
        #endregion Methods

        #region Operators
        /// <summary>
        /// Wraps a data item in a new view model with no change callback; the reverse operator
        /// builds a new data item from the current unit and value.
        /// </summary>
        public static explicit operator RelativerZeitraumTypeViewModel(RelativerZeitraumType org) => new(org);
        public static explicit operator RelativerZeitraumType(RelativerZeitraumTypeViewModel org) => new((int)org.Einheit, org.Wert);
        #endregion Operators

        #region Overrides
        /// <summary>
        /// Returns the cached text instead of formatting anew.
        /// </summary>
        public override string? ToString()
        {
            return DisplayText;
        }

        #endregion Overrides

        #region IConvertable Interface

        /// <summary>
        /// GetTypeCode reports Object, and every numeric, boolean, char and date conversion throws
        /// NotSupportedException. ToString ignores the provider, and ToType returns this instance
        /// whatever type is asked for.
        /// </summary>
        public TypeCode GetTypeCode() => TypeCode.Object;
        public bool ToBoolean(IFormatProvider? provider) => throw new NotSupportedException();
        public byte ToByte(IFormatProvider? provider) => throw new NotSupportedException();
        public char ToChar(IFormatProvider? provider) => throw new NotSupportedException();
        public DateTime ToDateTime(IFormatProvider? provider) => throw new NotSupportedException();
        public decimal ToDecimal(IFormatProvider? provider) => throw new NotSupportedException();
        public double ToDouble(IFormatProvider? provider) => throw new NotSupportedException();
        public short ToInt16(IFormatProvider? provider) => throw new NotSupportedException();
        public int ToInt32(IFormatProvider? provider) => throw new NotSupportedException();
        public long ToInt64(IFormatProvider? provider) => throw new NotSupportedException();
        public sbyte ToSByte(IFormatProvider? provider) => throw new NotSupportedException();
        public float ToSingle(IFormatProvider? provider) => throw new NotSupportedException();
        public string ToString(IFormatProvider? provider) => ToString();

        public object ToType(Type conversionType, IFormatProvider? provider) => this;
        public ushort ToUInt16(IFormatProvider? provider) => throw new NotSupportedException();
        public uint ToUInt32(IFormatProvider? provider) => throw new NotSupportedException();
        public ulong ToUInt64(IFormatProvider? provider) => throw new NotSupportedException();
        #endregion IConvertable Interface

        #region INotifyDataErrorInfo Interface
        /// <summary>
        /// Ignores propertyName: for any property asked about, the single message is returned
        /// exactly when Wert is null.
        /// </summary>
        public IEnumerable GetErrors(string? propertyName)
        {
            if (Wert.HasValue)
            {
                return Array.Empty<string>();
            }
            return new string[] { "Wert ist leer" };
        }

        /// <summary>
        /// Follows the same rule as GetErrors, so both agree at any moment.
        /// </summary>
        public bool HasErrors => !Wert.HasValue;

        public event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;
        #endregion INotifyDataErrorInfo Interface
    }
}
