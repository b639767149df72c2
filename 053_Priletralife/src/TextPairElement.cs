/*
 * Shows two values for editing and writes text or enum edits back to their source. Each side is
 * either a plain object or a property found by reflection, read directly, at an int array position
 * or through an object[] of indexer arguments. The constructor chain sets these choices and marks
 * a side static by putting this instance into its index field. A text edit passes an optional
 * string check, then a custom converter or DefaultConverter, then an optional object check, and
 * only then is stored. Enum sides list their values with descriptions through FirstEnums and
 * SecondEnums, and they raise PropertyChanged so that bound selectors show the stored value again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Enumerations;

namespace Priletra.life
{
    /// <summary>
    /// Wraps two values for display and editing. Each side is either a plain object or a property
    /// on an object, optionally reached through an int position into an array or through an
    /// object[] of indexer arguments. A side counts as static when its index field holds this
    /// instance.
    /// </summary>
    public class TextPairElement : INotifyPropertyChanged
    {
        #region members

        /// <summary>
        /// Holds the value itself when no property was resolved; otherwise holds the object whose
        /// property is read and written.
        /// </summary>
        private object FirstObject;
        private object SecondObject;

        /// <summary>
        /// Holds null, an int array position, an object[] of indexer arguments, or this instance as
        /// the static marker. Because the field is readonly, it is fixed once the last constructor
        /// body in the chain has run.
        /// </summary>
        private readonly object FirstIndex;
        private readonly object SecondIndex;

        /// <summary>
        /// Resolved by name from the runtime type of the side's object. GetProperty returns null
        /// for an unknown name, and a null property makes the getters treat the side as a plain
        /// object.
        /// </summary>
        private readonly PropertyInfo FirstProperty;
        private readonly PropertyInfo SecondProperty;

        /// <summary>
        /// Optional checks run by the string setters before any conversion. A false result drops
        /// the edit.
        /// </summary>
        private readonly StringValidate FirstStringValidate;
        private readonly StringValidate SecondStringValidate;

        /// <summary>
        /// Consulted by the enum setters. When the field is null, every chosen value passes.
        /// </summary>
        private readonly EnumValidate FirstEnumValidate;
        private readonly EnumValidate SecondEnumValidate;

        /// <summary>
        /// Optional converters tried before DefaultConverter. A converter that returns null hands
        /// the text over to DefaultConverter.
        /// </summary>
        private readonly ConverterFunction FirstStringConverter;
        private readonly ConverterFunction SecondStringConverter;

        /// <summary>
        /// Optional last check on the converted value. It may replace the value by ref or reject
        /// the write.
        /// </summary>
        private readonly ObjectValidate FirstObjectValidate;
        private readonly ObjectValidate SecondObjectValidate;

        /// <summary>
        /// Explicit read-only flags. IsFirstReadOnly and IsSecondReadOnly combine them with the
        /// static and property-less cases.
        /// </summary>
        private bool FirstReadOnly;
        private bool SecondReadOnly;

        #endregion

        #region constructor

        /// <summary>
        /// Goes through the private overload below to the general constructor, which puts the
        /// static marker into FirstIndex. This body runs last and overwrites FirstIndex with the
        /// caller's index. An int or an object[] makes the first side indexed; passing null leaves
        /// plain property access that is not static.
        /// </summary>
        public TextPairElement(object First, string FirstProperty, object FirstIndex, object Second, string SecondProperty, StringValidate SecondStringValidate, ConverterFunction SecondStringConverter = null, ObjectValidate SecondObjectValidate = null) : this(First, FirstProperty, Second, SecondProperty, SecondStringValidate, SecondStringConverter, SecondObjectValidate)
        {
            this.FirstIndex = FirstIndex;
        }

        /// <summary>
        /// The first side reads a named property, but FirstIndex keeps the static marker from the
        /// general constructor. The value is therefore shown and reported read-only. The second
        /// side goes through the converter and object-check chain.
        /// </summary>
        public TextPairElement(object First, string FirstProperty, object Second, string SecondProperty, ConverterFunction SecondStringConverter = null, ObjectValidate SecondObjectValidate = null) : this(First, true, Second, SecondProperty, SecondStringConverter, SecondObjectValidate)
        {
            this.FirstProperty = First.GetType().GetProperty(FirstProperty);
        }

        /// <summary>
        /// The first side is a static plain object. The second side reads the named property at
        /// SecondIndex: an int selects an array element, and an object[] is passed as indexer
        /// arguments.
        /// </summary>
        public TextPairElement(object First, object Second, string SecondProperty, object SecondIndex) : this(First, true, Second, SecondProperty, SecondIndex)
        {
        }

        /// <summary>
        /// The StringValidate argument makes overload resolution pick the private chain that stores
        /// a string check for the second side. Apart from that check, it matches the overload
        /// below.
        /// </summary>
        public TextPairElement(object First, object Second, string SecondProperty, StringValidate SecondStringValidate, ConverterFunction SecondStringConverter = null, ObjectValidate SecondObjectValidate = null) : this(First, true, Second, SecondProperty, SecondStringValidate, SecondStringConverter, SecondObjectValidate)
        {
        }

        /// <summary>
        /// The first side is a static plain object. The second side is a named property with an
        /// optional converter and an optional object check.
        /// </summary>
        public TextPairElement(object First, object Second, string SecondProperty, ConverterFunction SecondStringConverter = null, ObjectValidate SecondObjectValidate = null) : this(First, true, Second, SecondProperty, SecondStringConverter, SecondObjectValidate)
        {
        }

        /// <summary>
        /// Both sides are plain objects. The first is always static and the second only when
        /// requested. With no property resolved, both sides report read-only.
        /// </summary>
        public TextPairElement(object First, object Second, bool SecondIsStatic = false) : this(First, true, Second, SecondIsStatic)
        {
        }

        /// <summary>
        /// This body runs after the general constructor has set the static marker, so FirstProperty
        /// is stored while FirstIndex still holds this instance. The public caller's body then
        /// replaces FirstIndex.
        /// </summary>
        private TextPairElement(object First, string FirstProperty, object Second, string SecondProperty, StringValidate SecondStringValidate, ConverterFunction SecondStringConverter = null, ObjectValidate SecondObjectValidate = null) : this(First, true, Second, SecondProperty, SecondStringValidate, SecondStringConverter, SecondObjectValidate)
        {
            this.FirstProperty = First.GetType().GetProperty(FirstProperty);
        }

        /// <summary>
        /// This body runs after the rest of the chain, so the caller's SecondIndex replaces any
        /// static marker that SecondIsStatic would have set.
        /// </summary>
        private TextPairElement(object First, bool FirstIsStatic, object Second, string SecondProperty, object SecondIndex, bool SecondIsStatic = false) : this(First, FirstIsStatic, Second, SecondProperty, SecondIsStatic)
        {
            this.SecondIndex = SecondIndex;
        }

        /// <summary>
        /// Each private overload in this chain stores one piece and passes the rest on. This one
        /// stores the converter, the next the string check, then the object check, then the
        /// resolved property, and the general constructor stores the objects.
        /// </summary>
        private TextPairElement(object First, bool FirstIsStatic, object Second, string SecondProperty, StringValidate SecondStringValidate, ConverterFunction SecondStringConverter = null, ObjectValidate SecondObjectValidate = null) : this(First, FirstIsStatic, Second, SecondProperty, SecondStringValidate, SecondObjectValidate)
        {
            this.SecondStringConverter = SecondStringConverter;
        }

        private TextPairElement(object First, bool FirstIsStatic, object Second, string SecondProperty, StringValidate SecondStringValidate, ObjectValidate SecondObjectValidate) : this(First, FirstIsStatic, Second, SecondProperty, SecondObjectValidate)
        {
            this.SecondStringValidate = SecondStringValidate;
        }

        private TextPairElement(object First, bool FirstIsStatic, object Second, string SecondProperty, ConverterFunction SecondStringConverter = null, ObjectValidate SecondObjectValidate = null) : this(First, FirstIsStatic, Second, SecondProperty, SecondObjectValidate)
        {
            this.SecondStringConverter = SecondStringConverter;
        }

        /// <summary>
        /// Passes false, so a property-bound second side built through this chain is never static.
        /// </summary>
        private TextPairElement(object First, bool FirstIsStatic, object Second, string SecondProperty, ObjectValidate SecondObjectValidate) : this(First, FirstIsStatic, Second, SecondProperty, false)
        {
            this.SecondObjectValidate = SecondObjectValidate;
        }

        private TextPairElement(object First, bool FirstIsStatic, object Second, string SecondProperty, bool SecondIsStatic) : this(First, FirstIsStatic, Second, SecondIsStatic)
        {
            // The property is looked up on Second's runtime type, so a null Second throws a
            // NullReferenceException here.
            this.SecondProperty = Second.GetType().GetProperty(SecondProperty);
        }

        /// <summary>
        /// Every chain ends in this constructor. The this marker it writes is what IsFirstStatic
        /// and IsSecondStatic compare by reference, and a later constructor body can overwrite it.
        /// </summary>
        public TextPairElement(object First, bool FirstIsStatic, object Second, bool SecondIsStatic = false)
        {
            FirstObject = First;
            SecondObject = Second;
            if (FirstIsStatic)
            {
                FirstIndex = this;
            }
            if (SecondIsStatic)
            {
                SecondIndex = this;
            }
        }

        #endregion

        #region properties

        public string FirstString
        {
            get
            {
                // Checks in order: a null object, then no property (ToString of the object), then
                // the index form, then the plain property.
                if (FirstObject == null) return null;

                if (FirstProperty == null) return FirstObject.ToString();

                switch (FirstIndex)
                {
                    case int index:
                        // The int form reads the property value as an Array, so a typed array such
                        // as int[] works as well.
                        return ((Array)FirstProperty.GetValue(FirstObject)).GetValue(index).ToString();
                    // The arguments go to PropertyInfo.GetValue. For example, a one-element
                    // object[] holding a string key reads a string-keyed indexer.
                    case object[] index2:
                        return FirstProperty.GetValue(FirstObject, index2).ToString();
                    default:
                        // A plain DateTime property shows only its date part, in the current
                        // culture's short date pattern.
                        if (FirstProperty.PropertyType == typeof(DateTime))
                        {
                            return ((DateTime)FirstProperty.GetValue(FirstObject)).ToShortDateString();
                        }
                        else
                        {
                            // A null property value gives null text instead of throwing.
                            return FirstProperty.GetValue(FirstObject)?.ToString();

                        }
                }
            }
            set
            {
                // Read-only also covers static and property-less sides. Enum sides are changed
                // only through FirstEnum.
                if (IsFirstReadOnly || IsFirstEnum) return;
                // For an array property the target is the element type. For example, a property of
                // type int[] with FirstIndex 2 and the text "42" gives TargetType int;
                // DefaultConverter returns 42, and element 2 of the array is set.
                var TargetType = (FirstProperty == null) ? FirstObject.GetType() :
                                 (FirstProperty.PropertyType.IsSubclassOf(typeof(Array))) ? FirstProperty.PropertyType.GetElementType() :
                                 FirstProperty.PropertyType;
                // The check receives the currently shown text and may rewrite value by ref before
                // conversion.
                if (FirstStringValidate != null && !FirstStringValidate(FirstString, ref value, TargetType)) return;
                // Reads the stored value the same way the getter does and hands it to the
                // converter and to the object check as the old value.
                var CheckObject = (FirstProperty == null) ? FirstObject :
                                  (FirstIndex is int index) ? ((Array)FirstProperty.GetValue(FirstObject)).GetValue(index) :
                                  (FirstIndex is object[] index2) ? FirstProperty.GetValue(FirstObject, index2) :
                                  FirstProperty.GetValue(FirstObject);
                object NewValue = null;
                // A custom converter goes first. A null result, or no converter at all, falls back
                // to DefaultConverter.
                if (FirstStringConverter != null)
                {
                    NewValue = FirstStringConverter(CheckObject, value, TargetType);
                }
                if (NewValue == null)
                {
                    NewValue = DefaultConverter(value, TargetType);
                }
                // Text that cannot be converted leaves the source unchanged. The string setters
                // raise no PropertyChanged on any path.
                if (NewValue == null)
                {
                    return;
                }
                // The object check may swap NewValue by ref, and false drops the write.
                if (FirstObjectValidate == null || FirstObjectValidate(CheckObject, ref NewValue))
                {
                    if (FirstProperty == null)
                    {
                        FirstObject = NewValue;
                    }
                    else
                    {
                        // Writes back with the same addressing used for reading: array element,
                        // indexer arguments or plain property.
                        switch (FirstIndex)
                        {
                            case int position:
                                ((Array)FirstProperty.GetValue(FirstObject)).SetValue(NewValue, position);
                                break;
                            case object[] positions:
                                FirstProperty.SetValue(FirstObject, NewValue, positions);
                                break;
                            default:
                                FirstProperty.SetValue(FirstObject, NewValue);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same rules and steps as FirstString, applied to the second side's fields.
        /// </summary>
        public string SecondString
        {
            get
            {
                if (SecondObject == null) return null;

                if (SecondProperty == null) return SecondObject.ToString();

                switch (SecondIndex)
                {
                    case int index:
                        return ((Array)SecondProperty.GetValue(SecondObject)).GetValue(index).ToString();
                    case object[] index2:
                        return SecondProperty.GetValue(SecondObject, index2).ToString();
                    default:
                        // As on the first side, a plain DateTime property shows only the short
                        // date.
                        if (SecondProperty.PropertyType == typeof(DateTime))
                        {
                            return ((DateTime)SecondProperty.GetValue(SecondObject)).ToShortDateString();
                        }
                        else
                        {
                            return SecondProperty.GetValue(SecondObject)?.ToString();

                        }
                }
            }
            set
            {
                if (IsSecondReadOnly || IsSecondEnum) return;
                // An array property targets its element type here as well.
                var TargetType = (SecondProperty == null) ? SecondObject.GetType() :
                                 (SecondProperty.PropertyType.IsSubclassOf(typeof(Array))) ? SecondProperty.PropertyType.GetElementType() :
                                 SecondProperty.PropertyType;
                // A false result from the string check leaves the second value as it is.
                if (SecondStringValidate != null && !SecondStringValidate(SecondString, ref value, TargetType)) return;
                var CheckObject = (SecondProperty == null) ? SecondObject :
                                  (SecondIndex is int index) ? ((Array)SecondProperty.GetValue(SecondObject)).GetValue(index) :
                                  (SecondIndex is object[] index2) ? SecondProperty.GetValue(SecondObject, index2) :
                                  SecondProperty.GetValue(SecondObject);
                object NewValue = null;
                if (SecondStringConverter != null)
                {
                    NewValue = SecondStringConverter(CheckObject, value, TargetType);
                }
                if (NewValue == null)
                {
                    NewValue = DefaultConverter(value, TargetType);
                }
                // A null from both the converter and DefaultConverter ends the edit without a
                // write.
                if (NewValue == null)
                {
                    return;
                }
                // The object check sees the stored value and may replace the converted one by ref
                // before it is written.
                if (SecondObjectValidate == null || SecondObjectValidate(CheckObject, ref NewValue))
                {
                    if (SecondProperty == null)
                    {
                        SecondObject = NewValue;
                    }
                    else
                    {
                        switch (SecondIndex)
                        {
                            case int position:
                                ((Array)SecondProperty.GetValue(SecondObject)).SetValue(NewValue, position);
                                break;
                            case object[] positions:
                                SecondProperty.SetValue(SecondObject, NewValue, positions);
                                break;
                            default:
                                SecondProperty.SetValue(SecondObject, NewValue);
                                break;
                        }
                    }
                }
            }
        }

        public Enum FirstEnum
        {
            // Returns null whenever the side does not have an enum type, so a bound selector shows
            // no choice.
            get
            {
                if (FirstObject == null) return null;

                if (FirstProperty == null)
                {
                    if (FirstObject.GetType().IsEnum)
                    {
                        return (Enum)FirstObject;
                    }
                }
                else
                {
                    if (FirstIndex is int)
                    {
                        if (FirstProperty.PropertyType.IsEnum)
                        {
                            // The int form casts the property value to object[] and takes the
                            // element at FirstIndex.
                            return (Enum)((object[])FirstProperty.GetValue(FirstObject))[(int)FirstIndex];
                        }
                    }
                    else
                    {
                        if (FirstIndex is object[])
                        {
                            if (FirstProperty.PropertyType.IsEnum)
                            {
                                return (Enum)FirstProperty.GetValue(FirstObject, (object[])FirstIndex);
                            }
                        }
                        else
                        {
                            if (FirstProperty.PropertyType.IsEnum)
                            {
                                return (Enum)FirstProperty.GetValue(FirstObject);
                            }
                        }
                    }
                }
                return null;
            }
            set
            {
                // Only sides that are neither read-only nor plain editable values are written,
                // which leaves enum sides.
                if (!IsFirstReadOnly && !IsFirstValue)
                {
                    var TargetType = (SecondProperty == null) ? SecondObject.GetType() :
                                     (SecondProperty.PropertyType.IsSubclassOf(typeof(Array))) ? SecondProperty.PropertyType.GetElementType() :
                                     SecondProperty.PropertyType;
                    // The check may swap the chosen value by ref or reject it.
                    if (FirstEnumValidate == null || FirstEnumValidate(FirstEnum, ref value, TargetType))
                    {
                        if (FirstProperty == null)
                        {
                            FirstObject = value;
                        }
                        else if (FirstIndex is int)
                        {
                            ((object[])FirstProperty.GetValue(FirstObject))[(int)FirstIndex] = value;
                        }
                        else if (FirstIndex is object[])
                        {
                            FirstProperty.SetValue(FirstObject, value, (object[])FirstIndex);
                        }
                        else
                        {
                            FirstProperty.SetValue(FirstObject, value);
                        }
                    }
                }
                // Raised even when nothing was stored, so a bound selector reads the getter again
                // and shows the stored value.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FirstEnum)));
            }
        }

        public Enum SecondEnum
        {
            get
            {
                // A null second object gives no enum value.
                if (SecondObject == null) return null;

                if (SecondProperty == null)
                {
                    if (SecondObject.GetType().IsEnum)
                    {
                        return (Enum)SecondObject;
                    }
                }
                else
                {
                    if (SecondIndex is int)
                    {
                        if (SecondProperty.PropertyType.IsEnum)
                        {
                            // As on the first side, the int form takes the element from an
                            // object[] cast of the property value.
                            return (Enum)((object[])SecondProperty.GetValue(SecondObject))[(int)SecondIndex];
                        }
                    }
                    else
                    {
                        if (SecondIndex is object[])
                        {
                            if (SecondProperty.PropertyType.IsEnum)
                            {
                                return (Enum)SecondProperty.GetValue(SecondObject, (object[])SecondIndex);
                            }
                        }
                        else
                        {
                            if (SecondProperty.PropertyType.IsEnum)
                            {
                                return (Enum)SecondProperty.GetValue(SecondObject);
                            }
                        }
                    }
                }
                return null;
            }
            set
            {
                // Writes only when the second side is enum-typed and not read-only.
                if (!IsSecondReadOnly && !IsSecondValue)
                {
                    var TargetType = (SecondProperty == null) ? SecondObject.GetType() :
                                     (SecondProperty.PropertyType.IsSubclassOf(typeof(Array))) ? SecondProperty.PropertyType.GetElementType() :
                                     SecondProperty.PropertyType;
                    if (SecondEnumValidate == null || SecondEnumValidate(SecondEnum, ref value, TargetType))
                    {
                        if (SecondProperty == null)
                        {
                            SecondObject = value;
                        }
                        else if (SecondIndex is int)
                        {
                            ((object[])SecondProperty.GetValue(SecondObject))[(int)SecondIndex] = value;
                        }
                        else if (SecondIndex is object[])
                        {
                            SecondProperty.SetValue(SecondObject, value, (object[])SecondIndex);
                        }
                        else
                        {
                            SecondProperty.SetValue(SecondObject, value);
                        }
                    }
                }
                // Raised whether or not the value was stored, so the selector follows the getter.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SecondEnum)));
            }
        }

        public IEnumerable<Tuple<Enum, string>> FirstEnums
        {
            get
            {
                // A null object offers no choices.
                if (FirstObject == null) return Array.Empty<Tuple<Enum, string>>();

                // Uses the declared property type when a property is bound, otherwise the object's
                // own type.
                Type type = (FirstProperty == null) ? FirstObject.GetType() : FirstProperty.PropertyType;

                if (type.IsEnum)
                {
                    // Queued at ContextIdle so the FirstEnum notification arrives after the
                    // binding has taken this list. The selector can then match the current value
                    // among the items. Every read of this property queues one more notification.
                    App.Dispatcher.BeginInvoke(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FirstEnum))), System.Windows.Threading.DispatcherPriority.ContextIdle);
                    // Pairs each enum value with the text from GetEmawEnumDescription(true).
                    // ToArray fixes the list at the moment of reading.
                    return Enum.GetValues(type).OfType<Enum>().Select(t => new Tuple<Enum, string>(t, t.GetEmawEnumDescription(true))).ToArray();
                }
                return Array.Empty<Tuple<Enum, string>>();
            }
        }

        public IEnumerable<Tuple<Enum, string>> SecondEnums
        {
            get
            {
                if (SecondObject == null) return Array.Empty<Tuple<Enum, string>>();

                Type type;

                if (SecondProperty == null)
                {
                    type = SecondObject.GetType();
                }
                else
                {
                    type = SecondProperty.PropertyType;
                }
                // The null-conditional comparison gives false if the type is null.
                if (type?.IsEnum == true)
                {
                    // Queued at low priority so SecondEnum is read again after the choice list is
                    // bound.
                    App.Dispatcher.BeginInvoke(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SecondEnum))), System.Windows.Threading.DispatcherPriority.ContextIdle);
                    return Enum.GetValues(type).OfType<Enum>().Select(t => new Tuple<Enum, string>(t, t.GetEmawEnumDescription(true))).ToArray();
                }
                return Array.Empty<Tuple<Enum, string>>();
            }
        }

        // IsEnum shows wether one of the objects is of enum type

        public bool IsFirstEnum
        {
            get
            {
                if (FirstObject == null) return false;
                // Counts an enum property type or an enum runtime object. For example, a boxed
                // enum with no property is an enum side.
                return (FirstProperty != null && FirstProperty.PropertyType.IsEnum) || FirstObject.GetType().IsEnum;
            }
        }

        public bool IsSecondEnum
        {
            get
            {
                if (SecondObject == null) return false;
                return (SecondProperty != null && SecondProperty.PropertyType.IsEnum) || SecondObject.GetType().IsEnum;
            }
        }

        // IsStatic shows wether the PostfachObject´s are static values and not a reference to objects

        public bool IsFirstStatic
        {
            get
            {
                // A null first object counts as static.
                if (FirstObject == null) return true;
                // Compares by reference against the constructor's marker. An int or object[] index
                // makes the side not static.
                return FirstIndex == this;
            }
        }

        public bool IsSecondStatic
        {
            get
            {
                // A null second object counts as not static.
                if (SecondObject == null) return false;
                return SecondIndex == this;
            }
        }

        // IsValue shows wether one of the objects is an editable value, because it is neither enum nor static

        public bool IsFirstValue
        {
            get
            {
                // A null object is never an editable value.
                if (FirstObject == null) return false;
                return !IsFirstEnum && !IsFirstStatic;
            }
        }

        public bool IsSecondValue
        {
            get
            {
                if (SecondObject == null) return false;
                return !IsSecondEnum && !IsSecondStatic;
            }
        }

        public bool IsFirstReadOnly
        {
            get
            {
                // The flag alone cannot clear read-only. Setting false on a static or
                // property-less side still reads true.
                return FirstReadOnly || IsFirstStatic || FirstProperty == null;
            }
            set
            {
                // Stores only the explicit flag and raises no PropertyChanged.
                FirstReadOnly = value;
            }
        }

        public bool IsSecondReadOnly
        {
            get
            {
                // True for the explicit flag, the static marker, or a missing property.
                return SecondReadOnly || IsSecondStatic || SecondProperty == null;
            }
            set
            {
                SecondReadOnly = value;
            }
        }

        #endregion

        #region functions

        /// <summary>
        /// Caches the reflected TryParse for each target type, null for types without one, so
        /// repeated conversions skip the reflection lookup.
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, MethodInfo> TryParseTypeMethodCache = new();
        /// <summary>
        /// Turns text into a boxed value of TargetType. It returns null when it cannot, and the
        /// setters then drop the edit.
        /// </summary>
        private static object DefaultConverter(string Value, Type TargetType)
        {
            if (TargetType == typeof(string))
            {
                return Value;
            }
            else if (TargetType == typeof(bool))
            {
                // Blank text, or text starting with f or n in either case, is false; everything
                // else is true. For example, "No" gives false, while "0" and "yes" give true.
                if (string.IsNullOrWhiteSpace(Value) || Value.ToLower().StartsWith("f") || Value.ToLower().StartsWith("n"))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (TargetType == typeof(short))
            {
                // A failed numeric parse does not return here. Control falls through to the
                // reflected TryParse, which for these types tries the same parse again and then
                // returns null.
                if (short.TryParse(Value, out var result))
                {
                    return result;
                }
            }
            else if (TargetType == typeof(int))
            {
                if (int.TryParse(Value, out var result))
                {
                    return result;
                }
            }
            else if (TargetType == typeof(long))
            {
                if (long.TryParse(Value, out var result))
                {
                    return result;
                }
            }
            else if (TargetType == typeof(ushort))
            {
                if (ushort.TryParse(Value, out var result))
                {
                    return result;
                }
            }
            else if (TargetType == typeof(uint))
            {
                if (uint.TryParse(Value, out var result))
                {
                    return result;
                }
            }
            else if (TargetType == typeof(ulong))
            {
                if (ulong.TryParse(Value, out var result))
                {
                    return result;
                }
            }
            else if (TargetType == typeof(float))
            {
                if (float.TryParse(Value, out var result))
                {
                    return result;
                }
            }
            else if (TargetType == typeof(double))
            {
                if (double.TryParse(Value, out var result))
                {
                    return result;
                }
            }
            else if (TargetType == typeof(decimal))
            {
                if (decimal.TryParse(Value, out var result))
                {
                    return result;
                }
            }
            else if ((TargetType == typeof(DateTime)) && DateTime.TryParse(Value, out var result))
            {                
                // A DateTime text that fails to parse also falls through to the reflected lookup.
                return result;
            }

            // Try Any TryParse Type
            var TryParseMethod = TryParseTypeMethodCache.GetOrAdd(TargetType, x => x.GetMethod("TryParse", BindingFlags.Public | BindingFlags.Static, [typeof(string), x.MakeByRefType()]));

            // Handles other types with a public static TryParse(string, out T), such as Guid or
            // TimeSpan. Invoke writes the out value back into parameters[1].
            if (TryParseMethod is not null)
            {
                object[] parameters = [Value, null];

                // The pattern matches the boxed bool that Invoke returns.
                if (TryParseMethod.Invoke(null, parameters) is true)
                {
                    return parameters[1];
                }
            }

            // Reached on failed parses and for types without TryParse. For example, "abc" for int
            // ends here.
            return null;
        }

        #endregion

        // delegates
        #region delegates

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Receives the stored value, the new text and the target type. Returning null hands over
        /// to DefaultConverter.
        /// </summary>
        public delegate object ConverterFunction(object OldValue, string NewValue, Type TargetType);

        /// <summary>
        /// Receives the shown text and may rewrite the new text by ref. Returning false cancels the
        /// edit.
        /// </summary>
        public delegate bool StringValidate(string OldValue, ref string NewValue, Type TargetType);
        /// <summary>
        /// The same pattern applied to enum choices, with the new value passed by ref.
        /// </summary>
        private delegate bool EnumValidate(Enum OldValue, ref Enum NewValue, Type TargetType);
        /// <summary>
        /// Receives the stored value and may replace the converted value by ref. Returning false
        /// cancels the write.
        /// </summary>
        public delegate bool ObjectValidate(object OldValue, ref object NewValue);

        #endregion
    }
}
