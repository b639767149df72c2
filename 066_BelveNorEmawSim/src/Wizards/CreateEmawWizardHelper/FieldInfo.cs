/*
 * Describes one wizard field, meaning its path, header, tooltip, input limits and display flags,
 * and hands out a getter and setter for each PossibleEreignis row. The constructors pick one of
 * three storage modes. A field can be backed by caller delegates, by a private BoxValue copied per
 * row, or by FixedValue, which all rows share. CreateGetterSetter binds the chosen mode to one
 * source. It fixes that source's BezugId at creation time, so reads and writes still address the
 * right reference when the shared event object is later repointed.
 */
using BelveNor.EmawSim.Enumerationen;
using System;
using System.Windows;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper;

public class FieldInfo
{
    /// <summary>
    /// Holds a row's own value, which may start as a factory delegate; the first GetValue runs the
    /// factory and caches its result, so later reads return that result until SetValue replaces it.
    /// </summary>
    private class BoxValue
    {
        private object Value;
        public int BezugId;

        public BoxValue(object value)
        {
            SetValue(value);
        }

        public object GetValue(PossibleEreignis typ)
        {
            if (Value is Func<PossibleEreignis, object> cast)
            {
                // The factory reads BezugId from the event, so this copy's id is written onto the
                // shared event object before the call.
                typ.BezugId = BezugId;
                SetValue(cast.Invoke(typ));
            }
            return Value;
        }

        internal void SetValue(object newValue)
        {
            Value = newValue;
        }

        /// <summary>
        /// Only the current Value reference is copied; if the factory has not run yet, each copy
        /// runs it on its own first read.
        /// </summary>
        public BoxValue Copy()
        {
            return new(Value);
        }
    }

    private readonly Action<PossibleEreignis, object?>? SetValue;
    private readonly Func<PossibleEreignis, object?> GetValue;
    private readonly BoxValue? Box;

    internal bool IgnoreLastSelector;

    public FieldDisplay Display { get; set; }

    public string[]? ValueChangeBy { get; }

    public string? OverwriteMask { get; }

    public string? NullText { get; set; }

    public bool UpdateAllRows { get; }
    public int? OverwriteMin { get; }
    public int? OverwriteMax { get; }
    public string? ToolTip { get; }

    public double OrderChange;

    public string Header { get; }
    public string Path { get; }
    public Type Type { get; }

    private FieldInfo(
        string Path, string Header,
        string? ToolTip,
        string? OverwriteMask,
        int? OverwriteMin, int? OverwriteMax,
        bool IgnoreSelectedOnSet, bool UpdateAllRows,
        FieldDisplay Display, string[]? ValueChangeBy)
    {
        this.Path = Path;
        this.Header = Header;
        this.ToolTip = ToolTip;
        this.Display = Display;
        this.OverwriteMin = OverwriteMin;
        this.OverwriteMax = OverwriteMax;
        this.OverwriteMask = OverwriteMask;
        this.ValueChangeBy = ValueChangeBy;
        this.UpdateAllRows = UpdateAllRows;
        this.IgnoreSelectedOnSet = IgnoreSelectedOnSet;
    }

    public FieldInfo(
        string Path, string Header,
        string? ToolTip,
        string? OverwriteMask,
        int? OverwriteMin, int? OverwriteMax,
        bool IgnoreSelectedOnSet, bool UpdateAllRows,
        FieldDisplay Display, string[]? ValueChangeBy,

        Func<PossibleEreignis, object> GetValue,
        Action<PossibleEreignis, object>? SetValue = null,
        Type? Type = null,
        bool IgnoreLastSelector = false) : this(
            Path, Header,
            ToolTip,
            OverwriteMask,
            OverwriteMin, OverwriteMax,
            IgnoreSelectedOnSet, UpdateAllRows,
            Display, ValueChangeBy)
    {
        this.IgnoreLastSelector = IgnoreLastSelector;
        this.Type = Type ?? typeof(string);
        // Visible, editable fields get storage; when no setter is given, GetValue only seeds a
        // per-row box whose edits stay local.
        if ((Display & (FieldDisplay.ReadOnly | FieldDisplay.DontShowField)) == 0)
        {
            if (SetValue == null)
            {
                Box = new BoxValue(GetValue);
            }
            else
            {
                this.GetValue = GetValue;
                // Incoming values are converted to Type first: for int, "5" becomes 5 via
                // Convert.ChangeType and null becomes 0; generic value types are built through a
                // constructor taking the value, or null is kept.
                this.SetValue =

                    this.Type.IsValueType && !this.Type.IsGenericType
                        ? (typ, value) => SetValue(typ, value == null ? Activator.CreateInstance(this.Type) : Convert.ChangeType(value, this.Type))
                    :
                    this.Type.IsValueType && this.Type != typeof(string)
                        ? (typ, value) => SetValue(typ, value == null ? null : Activator.CreateInstance(this.Type, value))

                    : SetValue;
            }
        }
        else
        {
            // Read-only or hidden fields keep just the getter; a supplied SetValue is dropped, so
            // CreateGetterSetter hands out a null Setter.
            this.GetValue = GetValue;
        }
    }

    public FieldInfo(
        string Path, string Header,
        string? ToolTip,
        string? OverwriteMask,
        int? OverwriteMin, int? OverwriteMax,
        bool IgnoreSelectedOnSet, bool UpdateAllRows,
        FieldDisplay Display, string[]? ValueChangeBy,
        object? Value,
        Type? Type = null,
        bool IgnoreLastSelector = false) : this(
        Path, Header,
        ToolTip,
        OverwriteMask,
        OverwriteMin, OverwriteMax,
        IgnoreSelectedOnSet, UpdateAllRows,
        Display, ValueChangeBy
            )
    {
        // Type falls back to the value's runtime type, then string: a value of 3 with no Type
        // gives int, and a null value gives string.
        this.Type = Type ?? Value?.GetType() ?? typeof(string);
        this.IgnoreLastSelector = IgnoreLastSelector;
        if ((Display & FieldDisplay.HoldValue) > 0)
        {
            // HoldValue keeps one FixedValue for every getter and setter of this field, so a write
            // through any row is seen by all rows.
            FixedValue = Value;
            this.GetValue = _ => FixedValue;
            this.SetValue = (Display & FieldDisplay.ReadOnly) > 0 ? null : (_, v) => FixedValue = v;
        }
        else if ((Display & FieldDisplay.ReadOnly) > 0)
        {
            this.GetValue = _ => Value;
        }
        else
        {
            Box = new BoxValue(Value);
        }
    }

    public void CreateGetterSetter(PossibleEreignis source, out Func<object> Getter, out Action<object> Setter)
    {
        if (Box == null)
        {
            // The id is captured now and restored before each call, because source is a shared
            // object whose BezugId can change between calls.
            var BezugId = source.BezugId;
            Getter = () =>
            {
                source.BezugId = BezugId;
                return GetValue(source);
            };

            Setter = this.SetValue == null ? null!
              : v =>
              {
                  source.BezugId = BezugId;
                  SetValue(source, v);
              };
        }
        else
        {
            // Each call gets its own copy, so rows do not overwrite one another's values.
            var BoxValue = Box.Copy();
            BoxValue.BezugId = source.BezugId;
            {
                Getter = () => BoxValue.GetValue(source);
                Setter = v => BoxValue.SetValue(v);
            }
        }
    }
    public bool IgnoreSelectedOnSet;
    public object? FixedValue;
}
