/*
 * Edits a date range (Von to Bis) from a ZeitraumType for a date-range editor, splitting each end
 * into a date part and a time-of-day part and keeping a display text. It also carries UI flags for
 * the visibility, null acceptance and read-only state of each end; these are excluded from change
 * tracking and never copied to the item. Setting Von or Bis hands SetValue a callback that
 * rebuilds the text, invokes the optional change callback and refreshes the split parts.
 * ReadValues sets both ends by name and refreshes the parts and text itself. Start and End route
 * the IDateRangeEditValue members through Von and Bis, so edits from either side take the same
 * path.
 */
using Raldero.Components.BaseClasses;
using Raldero.Components.UI;
using Raldero.Types;
using Priletra.life.data.ValueTypeClasses;
using System;

namespace Priletra.life.Content.ViewModels
{
    public class ZeitraumTypeViewModel : SingleDataItemViewModel<ZeitraumType>,
        IDateRangeEditValue
    {
        #region Constructors

        public ZeitraumTypeViewModel(ZeitraumType item, Action? onAnyValueChanged = null)
        {
            OnAnyValueChanged = onAnyValueChanged;
            InitializeOriginalItem(item);
            // Sets only the UI flags, which neither ReadValues nor WriteValues touches, so running
            // it after InitializeOriginalItem leaves the period as it is.
            InitializeDefaultValues();
        }

        public ZeitraumTypeViewModel(Action? onAnyValueChanged = null)
        {
            OnAnyValueChanged = onAnyValueChanged;
            // Builds the text from the unset ends and notifies the callback before the flags are
            // defaulted.
            UpdateDisplayText();
            InitializeDefaultValues();
        }

        #endregion Constructors

        #region Fields

        /// <summary>
        /// Invoked from every UpdateDisplayText; null means no caller is notified.
        /// </summary>
        private Action? OnAnyValueChanged;

        #endregion Fields

        #region Properties

        public DateTime? Von
        {
            get => GetValue<DateTime?>();
            set => SetValue(value, OnVonChanged);
        }

        /// <summary>
        /// Written only by UpdateVonProperties; the same holds for VonDate and, through
        /// UpdateBisProperties, for BisTime and BisDate.
        /// </summary>
        [ChangeTrackerExclude]
        public DateTime? VonTime
        {
            get => GetValue<DateTime?>();
            private set => SetValue(value);
        }

        [ChangeTrackerExclude]
        public DateTime? VonDate
        {
            get => GetValue<DateTime?>();
            private set => SetValue(value);
        }

        public DateTime? Bis
        {
            get => GetValue<DateTime?>();
            set => SetValue(value, OnBisChanged);
        }

        [ChangeTrackerExclude]
        public DateTime? BisTime
        {
            get => GetValue<DateTime?>();
            private set => SetValue(value);
        }

        [ChangeTrackerExclude]
        public DateTime? BisDate
        {
            get => GetValue<DateTime?>();
            private set => SetValue(value);
        }

        [ChangeTrackerExclude]
        public string? DisplayText
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        [ChangeTrackerExclude]
        public bool IsFromVisible
        {
            get => GetValue<bool>();
            set
            {
                // Raises a change for IsBothVisible by hand, because that property is computed and
                // has no setter of its own.
                SetValue(value);
                RaisePropertyChanged(nameof(IsBothVisible));
            }
        }

        [ChangeTrackerExclude]
        public bool IsToVisible
        {
            get => GetValue<bool>();
            set
            {
                SetValue(value);
                RaisePropertyChanged(nameof(IsBothVisible));
            }
        }

        public bool IsBothVisible => IsFromVisible && IsToVisible;

        [ChangeTrackerExclude]
        public bool AllowFromNull
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        [ChangeTrackerExclude]
        public bool AllowToNull
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        [ChangeTrackerExclude]
        public bool IsFromReadOnly
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        [ChangeTrackerExclude]
        public bool IsToReadOnly
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// True when either end is missing, for example Von set and Bis null; with both ends null
        /// it is also true.
        /// </summary>
        public bool IsInfinityTimespan => !Von.HasValue || !Bis.HasValue;

        #endregion Properties

        #region Methods

        public override void ReadValues(ZeitraumType item)
        {
            // Ends are set by name without the change callbacks, so the split parts are refreshed
            // here and the text is taken from the item. OnAnyValueChanged is not invoked while
            // reading, and a null item throws.
            SetValue(item.Von, nameof(Von));
            UpdateVonProperties();
            SetValue(item.Bis, nameof(Bis));
            UpdateBisProperties();
            DisplayText = item.ToString();
            ResetChangeTracker();
        }

        public override void WriteValues(ZeitraumType item)
        {
            // Each end is written only when it differs; object.Equals treats two nulls as equal.
            if (!Equals(item.Bis, Bis))
            {
                item.Bis = Bis;
            }
            if (!Equals(item.Von, Von))
            {
                item.Von = Von;
            }
            ResetChangeTracker();
        }

        private void OnVonChanged()
        {
            UpdateDisplayText();
            UpdateVonProperties();
        }

        private void UpdateVonProperties()
        {
            if (Von.HasValue)
            {
                VonDate = Von.Value.Date;
                // VonDate keeps the day at midnight, while VonTime moves the time of day onto
                // today's date. For example, a Von of 14:30 on any day gives a VonTime of today at
                // 14:30. A null Von clears both parts.
                VonTime = DateTime.Today.Date + Von.Value.TimeOfDay;
            }
            else
            {
                VonDate = null;
                VonTime = null;
            }
        }

        private void OnBisChanged()
        {
            UpdateDisplayText();
            UpdateBisProperties();
        }

        private void UpdateBisProperties()
        {
            if (Bis.HasValue)
            {
                BisDate = Bis.Value.Date;
                BisTime = DateTime.Today.Date + Bis.Value.TimeOfDay;
            }
            else
            {
                BisDate = null;
                BisTime = null;
            }
        }

        protected void UpdateDisplayText()
        {
            // Formats through a throwaway ZeitraumType built from both ends, then notifies the
            // callback, which therefore sees the new text.
            DisplayText = new ZeitraumType(Von, Bis).ToString();
            OnAnyValueChanged?.Invoke();
        }
        /// <summary>
        /// Setzt die Standard-Werte für die Eigenschaften.
        /// </summary>
        private void InitializeDefaultValues()
        {
            // Both ends start visible and nullable, and editable too, since the read-only flags
            // keep their default of false.
            IsFromVisible = true;
            IsToVisible = true;
            AllowFromNull = true;
            AllowToNull = true;
        }
        #endregion Methods

        #region Overrides

        public override string? ToString()
        {
            return DisplayText;
        }

        #endregion Overrides

        #region IDateRangeEditValue Interface

        /// <summary>
        /// Reads and writes go straight to Von and Bis, so setting Start runs the same callback as
        /// setting Von.
        /// </summary>
        public DateTime? Start
        {
            get => Von;
            set => Von = value;
        }

        public DateTime? End
        {
            get => Bis;
            set => Bis = value;
        }

        /// <summary>
        /// Returns a fresh empty instance with no change callback.
        /// </summary>
        public static IDateRangeEditValue CreateInstance() => new ZeitraumTypeViewModel();

        #endregion IDateRangeEditValue Interface

        #region IConvertable Interface

        /// <summary>
        /// GetTypeCode reports Object and the value conversions throw NotSupportedException.
        /// ToString ignores the provider, and ToType returns this instance for any requested type.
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
    }
}
