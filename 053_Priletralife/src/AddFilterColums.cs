/*
 * Lets a DevExpress FilterControl take its filter columns from a type that is set on it through an
 * attached property. When that type is set, TypeChanged builds the column list from the type's
 * readable public properties. It then adds extra "Merkmal__" and "Ps__Merkmal__" columns taken
 * from the Filterfelder listing, and which fields it picks depends on which DynGruppen type was
 * given. Setting the type also hooks BeforeShowValueEditor, which works out each column's type
 * again and picks a matching editor: combo box, text, check, spin or date. For plain property
 * columns, that handler reads the type back from the control and applies limits from
 * FilterColumnInfoAttribute.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Filtering;
using DevExpress.Xpf.Editors.Settings;
using seltania.controlsWPF.ValueConverter;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Priletra.life;


/// <summary>
/// Static host for the FromType attached property and the FilterControl event handler it installs.
/// </summary>
public class AddFilterColums {

    /// <summary>
    /// The attached property holds a Type and defaults to null. All work happens in TypeChanged, so
    /// setting a value does more than store it.
    /// </summary>
    public static readonly DependencyProperty FromTypeProperty =
        DependencyProperty.RegisterAttached("FromType",
                                            typeof(Type),
                                            typeof(AddFilterColums),
                                            new FrameworkPropertyMetadata((System.Type)null, new PropertyChangedCallback(AddFilterColums.TypeChanged)));

    public static void SetFromType(UIElement element, Type value) {
	    element.SetValue(FromTypeProperty, value);
	  }
    /// <summary>
    /// BeforeShowValueEditor calls this on the sending control to find the property behind a plain
    /// column, so the value must still be set while editors are shown.
    /// </summary>
    public static Type GetFromType(UIElement element) {
	    return (Type)element.GetValue(FromTypeProperty);
	  }
    /// <summary>
    /// Rebuilds FilterColumns whenever the type changes. The target must be a FilterControl,
    /// because d is cast to one without a check.
    /// </summary>
    public static void TypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        // The handler is added only when moving from null. Changing from one type to another
        // therefore keeps exactly one subscription instead of adding a second.
        if (e.OldValue == null) {
            ((FilterControl)d).BeforeShowValueEditor += new ShowValueEditorEventHandler(AddFilterColums.BeforeShowValueEditor);
        }
        // Clearing the type unhooks the handler and removes all columns. Removal uses a new
        // delegate to the same static method, which matches the one added above.
        if (e.NewValue == null) {
            ((FilterControl)d).BeforeShowValueEditor -= new ShowValueEditorEventHandler(AddFilterColums.BeforeShowValueEditor);
            ((FilterControl)d).FilterColumns = null;
            return;
        }
        List<FilterColumn> list = new List<FilterColumn>();
        // Ordering by name gives a stable, alphabetical list of the type's own properties.
        // Write-only properties are skipped because they have no value to filter on.
        foreach (PropertyInfo property in ((Type)e.NewValue).GetProperties().OrderBy((PropertyInfo x) => x.Name)) {
	        if (property.CanRead) {
		        list.Add(new FilterColumn() { ColumnType = property.PropertyType, FieldName = property.Name });
		      }
		    }
        Type type;
        // For DynGruppenMg, fields marked as membership or member filters are used. A single field
        // can produce two columns, one for each flag it has.
        if ((Type)e.NewValue == typeof(DynGruppenMg)) {
            foreach (Filterfelder filterfelder in Priletra.life.Enumerations.Listings.Filterfelder.Where<Filterfelder>((Filterfelder x) => x.IstMitgliedschaftsfilter || x.IstMitgliederfilter)) {
                // A link data type always becomes a text column, whatever Datentyp says.
                bool? datatypeIsLink = filterfelder.DatentypIsLink;
                if (datatypeIsLink.GetValueOrDefault()) {
                    type = typeof(string);
                } else {
                    // Datentyp codes map to column types: 2 to bool?, 3 to int?, 4 to double?, 5–7
                    // to DateTime?, 8–11 to ZeitraumType and 12 to bool. Any other code falls to
                    // string. For example, Datentyp 9 reaches the inner switch and yields
                    // ZeitraumType. The same mapping is repeated in every branch below and in
                    // BeforeShowValueEditor, so all copies must stay in step.
                    switch (filterfelder.Datentyp) {
                    case 2:
                        type = typeof(bool?);
                        break;
                    default:
	                    switch (filterfelder.Datentyp) {
                        case 12:
                            type = typeof(bool);
                            break;
	                      default:
                            type = typeof(string);
                            break;
                        case 5:
                        case 6:
                        case 7:
                            type = typeof(DateTime?);
                            break;
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                            type = typeof(ZeitraumType);
                            break;
                        }
                        break;
                    case 3:
                        type = typeof(int?);
                        break;
                    case 4:
                        type = typeof(double?);
                        break;
                    }
                }
                if (filterfelder.IstMitgliedschaftsfilter) {
                    // The column name is the field's Feldname, or, if that is null, its
                    // Bezeichnung turned into a variable-style name and cut to 50 characters.
                    // BeforeShowValueEditor rebuilds exactly this string to find the field again.
                    list.Add(new FilterColumn() { ColumnType = type, FieldName = "Merkmal__" + (filterfelder.Feldname ?? filterfelder.Bezeichnung.AsVariableName(camelCase: false, upperCase: false, allowSpaces: true).TrimString(maxLength: 50)) });
                }
                if (filterfelder.IstMitgliederfilter) {
                    // The "Ps__" prefix keeps the member column apart from the membership column
                    // built from the same field.
                    list.Add(new FilterColumn() { ColumnType = type, FieldName = "Ps__Merkmal__" + (filterfelder.Feldname ?? filterfelder.Bezeichnung.AsVariableName(camelCase: false, upperCase: false, allowSpaces: true).TrimString(maxLength: 50)) });
                }
            }
        } else if ((Type)e.NewValue == typeof(DynGruppenMa)) {
            // For DynGruppenMa, only fields marked as Mitarbeiter filters are used, and each one
            // yields one "Merkmal__" column.
            foreach (Filterfelder filterfelder in Priletra.life.Enumerations.Listings.Filterfelder.Where<Filterfelder>((Filterfelder x) => x.IstMitarbeiterfilter).ToArray<Filterfelder>()) {
                bool? datatypeIsLink = filterfelder.DatentypIsLink;
                if (datatypeIsLink.GetValueOrDefault()) {
                    type = typeof(string);
                } else {
                    switch (filterfelder.Datentyp) {
                    case 2:
                        type = typeof(bool?);
                        break;
                    default:
	                    switch (filterfelder.Datentyp) {
	                      case 12:  type = typeof(bool);  break;
                        default:  type = typeof(string);  break;
                        case 5: case 6: case 7: type = typeof(DateTime?); break;
                        case 8: case 9: case 10: case 11:  type = typeof(ZeitraumType);  break;
                        }
	                    break;
                    case 3:
                        type = typeof(int?);
                        break;
                    case 4:
                        type = typeof(double?);
                        break;
                    }
                }
                list.Add(new FilterColumn() { ColumnType = type, FieldName = "Merkmal__" + (filterfelder.Feldname ?? filterfelder.Bezeichnung.AsVariableName(camelCase: false, upperCase: false, allowSpaces: true).TrimString(maxLength: 50)) });
            }
        } else {
            // Any other type starts from every field. The Tn and Fl types narrow the set to person
            // fields plus their own kind.
            IEnumerable<Filterfelder> enumerable = Priletra.life.Enumerations.Listings.Filterfelder;
            if ((Type)e.NewValue == typeof(DynGruppenTn)) {
                enumerable = enumerable.Where((Filterfelder x) => x.IstPersonenfilter || x.IstTeilnehmerfilter);
            } else if ((Type)e.NewValue == typeof(DynGruppenFl)) {
                enumerable = enumerable.Where((Filterfelder x) => x.IstPersonenfilter || x.IstFallfilter);
            }
            // For types other than DynGruppenTn and DynGruppenFl, the condition further down can
            // never hold. So only fields marked as person filters add columns for them.
            foreach (Filterfelder filterfelder in enumerable.ToArray()) {
                bool? datatypeIsLink = filterfelder.DatentypIsLink;
                if (datatypeIsLink.GetValueOrDefault()) {
                    type = typeof(string);
                } else {
                    switch (filterfelder.Datentyp) {
                    case 2:
                        type = typeof(bool?);
                        break;
                    default:
                        switch (filterfelder.Datentyp) {
                        case 12:  type = typeof(bool);  break;
                        default:  type = typeof(string);  break;
                        case 5: case 6: case 7:  type = typeof(DateTime?);  break;
                        case 8: case 9: case 10: case 11:  type = typeof(ZeitraumType);  break;
                        }
                        break;
                    case 3:
                        type = typeof(int?);
                        break;
                    case 4:
                        type = typeof(double?);
                        break;
                    }
                }

               // Person fields become unprefixed "Merkmal__" columns, the same form that
               // BeforeShowValueEditor looks up among person, Mitarbeiter and membership fields.
               if (filterfelder.IstPersonenfilter) {
                    list.Add(new FilterColumn() { ColumnType = type, FieldName = "Merkmal__" + (filterfelder.Feldname ?? filterfelder.Bezeichnung.AsVariableName(camelCase: false, upperCase: false, allowSpaces: true).TrimString(maxLength: 50)) });
                }
                // Participant fields add a "Ps__" column only for DynGruppenTn, and case fields
                // only for DynGruppenFl.
                if (((filterfelder.IstTeilnehmerfilter && (Type)e.NewValue == typeof(DynGruppenTn)) || (filterfelder.IstFallfilter && ((Type)e.NewValue == typeof(DynGruppenFl))))) {
                    list.Add(new FilterColumn() { ColumnType = type, FieldName = "Ps__Merkmal__" + (filterfelder.Feldname ?? filterfelder.Bezeichnung.AsVariableName(camelCase: false, upperCase: false, allowSpaces: true).TrimString(maxLength: 50)) });
                }
            }
        }
        ((FilterControl)d).FilterColumns = list;
    }

    private static void ApplyFilter(object sender, EventArgs e) {
        ((FilterControl)sender).ApplyFilter();
    }

    /// <summary>
    /// Runs before the control shows a value editor for a condition. It finds the type of the
    /// condition's first operand, unwraps Nullable, and sets CustomEditSettings to fit. If the type
    /// matches none of the cases, no settings are set and the control's default editor is used.
    /// </summary>
    private static void BeforeShowValueEditor(object sender, DevExpress.Xpf.Editors.Filtering.ShowValueEditorEventArgs e) {
        // These are the full ranges of the integer types, used as spin editor limits when no
        // attribute narrows them.
        short shortMin = short.MinValue;
        short shortMax = short.MaxValue;
        int intMin = int.MinValue;
        int intMax = int.MaxValue;
        long longMin = long.MinValue;
        long longMax = long.MaxValue;
        ushort ushortMax = ushort.MaxValue;
        uint uintMax = uint.MaxValue;
        ulong ulongMax = ulong.MaxValue;

        bool isNullable = false;
        Type type = null;
        // The attribute is found only for plain properties. For Merkmal columns it stays null, so
        // those editors get type defaults only.
        FilterColumnInfoAttribute Attribute = null;

        Filterfelder bonusFV;
        bool? datatypeIsLink;

        // "Ps__Merkmal__" does not start with "Merkmal__", so the two prefixes never match the
        // same name. Test order does not matter.
        if (e.CurrentNode.FirstOperand.PropertyName.StartsWith("Merkmal__")) {
            // First throws if no listed field rebuilds to this column name, for example if the
            // Filterfelder listing changed after the columns were built.
            bonusFV = Priletra.life.Enumerations.Listings.Filterfelder.Where<Filterfelder>(x => (x.IstMitarbeiterfilter || x.IstPersonenfilter || x.IstMitgliedschaftsfilter) && (("Merkmal__" + (x.Feldname ?? x.Bezeichnung.AsVariableName(camelCase: false, upperCase: false, allowSpaces: true).TrimString(maxLength: 50))) == e.CurrentNode.FirstOperand.PropertyName)).First();
            datatypeIsLink = bonusFV.DatentypIsLink;
            if (datatypeIsLink.GetValueOrDefault()) {
                type = typeof(string);
            } else {
                switch (bonusFV.Datentyp) {
                case 2:  type = typeof(bool?);  break;
                default:
                    switch (bonusFV.Datentyp) {
                    case 12:  type = typeof(bool);  break;
                    default:  type = typeof(string);  break;
                    case 5: case 6: case 7:  type = typeof(DateTime?);  break;
                    case 8: case 9: case 10: case 11:  type = typeof(ZeitraumType);  break;
                    }  break;
                case 3:  type = typeof(int?);  break;
                case 4:  type = typeof(double?);  break;
                }
            }
        } else if (e.CurrentNode.FirstOperand.PropertyName.StartsWith("Ps__Merkmal__")) {
            // The lookup covers participant, member and case fields, matching every place that
            // TypeChanged adds a "Ps__" column.
            bonusFV = Priletra.life.Enumerations.Listings.Filterfelder.Where<Filterfelder>(x => (x.IstTeilnehmerfilter || x.IstMitgliederfilter || x.IstFallfilter) && ("Ps__Merkmal__" + (x.Feldname ?? x.Bezeichnung.AsVariableName(camelCase: false, upperCase: false, allowSpaces: true).TrimString(maxLength: 50))) == e.CurrentNode.FirstOperand.PropertyName).First();
            datatypeIsLink = bonusFV.DatentypIsLink;
            if (datatypeIsLink.GetValueOrDefault()) {
                type = typeof(string);
            } else {
                switch (bonusFV.Datentyp) {
                case 2:  type = typeof(bool?);  break;
                default:
                    switch (bonusFV.Datentyp) {
                    case 12:  type = typeof(bool);  break;
                    default:  type = typeof(string);  break;
                    case 5: case 6: case 7:  type = typeof(DateTime?);  break;
                    case 8: case 9: case 10: case 11:  type = typeof(ZeitraumType);  break;
                    }  break;
                case 3:  type = typeof(int?);  break;
                case 4:  type = typeof(double?);  break;
                }
            }
        } else {
            // Other names are looked up as properties of the type stored on the control. If that
            // type has no such property, GetProperty returns null and the next line fails.
            PropertyInfo property = AddFilterColums.GetFromType((UIElement)sender).GetProperty(e.CurrentNode.FirstOperand.PropertyName);
            type = property.PropertyType;
            Attribute = property.GetCustomAttributes(typeof(FilterColumnInfoAttribute), inherit: false).OfType<FilterColumnInfoAttribute>().FirstOrDefault<FilterColumnInfoAttribute>();
        }

        // Nullable<T> is reduced to T, and the fact is kept in isNullable. Editors then allow
        // empty input only for nullable columns. For example, int? becomes int with isNullable
        // true.
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>)) {
            isNullable = true;
            type = type.GetGenericArguments()[0];
        }

        if (type.IsEnum) {
            // The converter turns the enum type into a list of entries. Their item type, read from
            // the list's generic argument, must expose IntValue, which the filters below and
            // ValueMember rely on.
            object enumValues = EnumTypeToEnumDiscriptionListConverter.Instance.Convert(type, null, null, null);
            if (Attribute != null) {
                // With both bounds set, only entries whose number lies in the range stay. For
                // example, MinValue 2 and MaxValue 4 keep the entries numbered 2, 3 and 4. Each
                // entry is wrapped with its number, filtered, then unwrapped.
                if (Attribute.MinValue.HasValue && Attribute.MaxValue.HasValue) {
                    PropertyInfo IntProp = ((Type)enumValues.GetType().GetGenericArguments()[0]).GetProperty("IntValue");
                    enumValues = ((IEnumerable)enumValues).Cast<object>().Select(value => new EnumValueWithInt<object, int>(value, Convert.ToInt32(IntProp.GetValue(value, null)))).Where<EnumValueWithInt<object, int>>(a => (decimal)a.Int >= Attribute.MinValue && (decimal)a.Int <= Attribute.MaxValue).Select<EnumValueWithInt<object, int>, object>(a => a.value).ToArray<object>();
                } else if (Attribute.MinValue.HasValue) {
                    // With one bound only, entries are filtered directly by reading IntValue, so
                    // no wrapper is needed.
                    PropertyInfo IntProp = ((Type)enumValues.GetType().GetGenericArguments()[0]).GetProperty("IntValue");
                    enumValues = ((IEnumerable)enumValues).Cast<object>().Where(value => (decimal)Convert.ToInt32(IntProp.GetValue(value, null)) >= Attribute.MinValue).ToArray<object>();
                } else if (Attribute.MaxValue.HasValue) {
                    PropertyInfo IntProp = ((Type)enumValues.GetType().GetGenericArguments()[0]).GetProperty("IntValue");
                    enumValues = ((IEnumerable)enumValues).Cast<object>().Where(value => (decimal)Convert.ToInt32(IntProp.GetValue(value, null)) <= Attribute.MaxValue).ToArray<object>();
                }
            }

            // Binding ValueMember to IntValue makes the filter store the enum's number, while
            // Description is what the user sees.
            e.CustomEditSettings = new ComboBoxEditSettings() {
                ItemsSource = enumValues,
                ValueMember = "IntValue",
                DisplayMember = "Description",
                AllowNullInput = isNullable,
            };
        } else {
            Type type2 = type;
            if (type2 == typeof(string)) {
                // Text columns take length and mask from the attribute when one is present.
                // Otherwise the text editor has no limits.
                var Settings = new TextEditSettings();
                if (Attribute != null) {
                    if (Attribute.MaxLength.HasValue) {
                        Settings.MaxLength = Attribute.MaxLength.Value;
                    }
                    if (Attribute.MaskType != MaskType.None) {
                        Settings.MaskType = Attribute.MaskType;
                    }
                    if (!string.IsNullOrWhiteSpace(Attribute.Mask)) {
                        Settings.Mask = Attribute.Mask;
                    }
                }
                e.CustomEditSettings = Settings;

            } else if (type2 == typeof(bool)) {
                // A nullable bool gets a third, empty state. A plain bool allows only checked or
                // unchecked.
                e.CustomEditSettings = new CheckEditSettings() { AllowNullInput = isNullable, IsThreeState = isNullable };

            } else if (type2 == typeof(short) || type2 == typeof(int) || type2 == typeof(long) ||
                       type2 == typeof(ushort) || type2 == typeof(uint) || type2 == typeof(ulong) ||
                       type2 == typeof(float) || type2 == typeof(double) || type2 == typeof(decimal)) {
                // Every numeric type shares a spin editor with a numeric mask. The branches below
                // set its default range, and the "D" mask limits integer types to whole numbers.
                var Settings = new SpinEditSettings() { AllowNullInput = isNullable, MaskType = MaskType.Numeric };
                if (type2 == typeof(short)) {
                    Settings.MinValue = shortMin;
                    Settings.MaxValue = shortMax;
                    Settings.Mask = @"D";
                } else if (type2 == typeof(int)) {
                    Settings.MinValue = intMin;
                    Settings.MaxValue = intMax;
                    Settings.Mask = @"D";
                } else if (type2 == typeof(long)) {
                    Settings.MinValue = longMin;
                    Settings.MaxValue = longMax;
                    Settings.Mask = @"D";
                } else if (type2 == typeof(ushort)) {
                    Settings.MinValue = 0;
                    Settings.MaxValue = ushortMax;
                    Settings.Mask = @"D";
                } else if (type2 == typeof(uint)) {
                    Settings.MinValue = 0;
                    Settings.MaxValue = uintMax;
                    Settings.Mask = @"D";
                } else if (type2 == typeof(ulong)) {
                    Settings.MinValue = 0;
                    Settings.MaxValue = ulongMax;
                    Settings.Mask = @"D";
                } else if (type2 == typeof(decimal) ||
                           type2 == typeof(double) ||
                           type2 == typeof(float)) {
                    // Floating types use the decimal range, and no "D" mask is set, so fractions
                    // stay allowed.
                    Settings.MinValue = decimal.MinValue;
                    Settings.MaxValue = decimal.MaxValue;
                }

                // Bounds, mask type and mask from the attribute override the type defaults, but
                // only where the attribute sets them.
                if (Attribute != null) {
                    if (Attribute.MinValue.HasValue) {
                        Settings.MinValue = Attribute.MinValue;
                    }
                    if (Attribute.MaxValue.HasValue) {
                        Settings.MaxValue = Attribute.MaxValue;
                    }
                    if (Attribute.MaskType != MaskType.None) {
                        Settings.MaskType = Attribute.MaskType;
                    }
                    if (!string.IsNullOrWhiteSpace(Attribute.Mask)) {
                        Settings.Mask = Attribute.Mask;
                    }
                }

                // For non-nullable columns, an empty editor shows the value in range nearest to
                // zero. Every numeric branch above sets both bounds, so the last case applies. For
                // example, Min 5 and Max 10 give Min(10, Max(5, 0)) = 5, and Min -10 and Max -3
                // give Min(-3, 0) = -3.
                if (!isNullable) {
                    if (!Settings.MinValue.HasValue) {
                        if (!Settings.MaxValue.HasValue) {
                            Settings.NullValue = 0;
                        } else {
                            Settings.NullValue = Math.Min(Settings.MaxValue.Value, 0);
                        }
                    } else {
                        if (!Settings.MaxValue.HasValue) {
                            Settings.NullValue = Math.Max(Settings.MinValue.Value, 0);
                        } else {
                            Settings.NullValue = Math.Min(Settings.MaxValue.Value, Math.Max(Settings.MinValue.Value, 0));
                        }
                    }
                }

                e.CustomEditSettings = Settings;
            } else if (type2 == typeof(DateTime)) {
                // Date editors get bounds and masks only when an attribute is present. Missing
                // MinDate or MaxDate values then fall back to the fixed dates below, while a
                // property without the attribute gets no date limits.
                var Settings = new DateEditSettings() { AllowNullInput = isNullable };
                if (Attribute != null) {
                    if (Attribute.MinDate.HasValue) {
                        Settings.MinValue = Attribute.MinDate;
                    } else {
                        Settings.MinValue = new DateTime(1753, 1, 1);
                    }
                    if (Attribute.MaxDate.HasValue) {
                        Settings.MaxValue = Attribute.MaxDate;
                    } else {
                        Settings.MaxValue = new DateTime(9999, 12, 31);
                    }
                    if (Attribute.MaskType != MaskType.None) {
                        Settings.MaskType = Attribute.MaskType;
                    }
                    if (!string.IsNullOrWhiteSpace(Attribute.Mask)) {
                        Settings.Mask = Attribute.Mask;
                    }
                }
                e.CustomEditSettings = Settings;
            }
        }
    }


    /// <summary>
    /// An enum list entry with its number, for the Min/Max filter above.
    /// </summary>
    private sealed class EnumValueWithInt<T1, T2>(T1 value, T2 Int)
    {
        /// <summary>
        /// Holds the original list entry, so the combo box still gets the converter's own items
        /// after filtering by Int.
        /// </summary>
        public T1 value { get; } = value;
        public T2 Int { get; } = Int;
    }
}
