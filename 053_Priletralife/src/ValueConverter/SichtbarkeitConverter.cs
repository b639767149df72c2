/*
 * Wraps any object that has a Sichtbarkeit property in a SichtbarkeitsObject, which exposes that
 * single value as the flags Intern, Privat and Öffentlich. The wrapper reads and writes the
 * entity's property by reflection, so flag edits land directly on the wrapped object. Privat can
 * only be changed when the current user's acronym equals the creator recorded in the entity's
 * TechDaten. Null, or an object without the property, gives null.
 */
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;
using static Priletra.life.ValueConverter.SichtbarkeitConverter;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(object), typeof(SichtbarkeitsObject))]
    public class SichtbarkeitConverter : IValueConverter
    {
        private static SichtbarkeitConverter _Instance;
        private SichtbarkeitConverter()
        {
        }

        public static SichtbarkeitConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new SichtbarkeitConverter();
                }

                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value == null || value.GetType().GetProperty("Sichtbarkeit") == null)
            {
                return null;
            }
            return new SichtbarkeitsObject(ref value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Windows.Data.Binding.DoNothing;
        }

        /// <summary>
        /// Classe zur Darstellung der internen Sichtbarkeit im UI.
        /// </summary>
        public class SichtbarkeitsObject : ViewModelBase
        {
            public object Entry { get; set; }
            /// <summary>
            /// The property is stored as an int. A null value reads as Standard, a non-null one
            /// must unbox as int, and the setter writes the enum as an int before calling Refresh.
            /// </summary>
            public Sichtbarkeit Sichtbarkeit
            {
                get
                {
                    object o = SichtbarkeitProperty.GetValue(Entry, null);
                    if (o == null)
                    {
                        return Sichtbarkeit.Standard;
                    }
                    else
                    {
                        return ((Sichtbarkeit)(int)o);
                    }
                }
                set
                {
                    SichtbarkeitProperty.SetValue(Entry, (int)value, null);
                    this.Refresh();
                }
            }
            private readonly PropertyInfo SichtbarkeitProperty;
            /// <summary>
            /// The creator's acronym from TechDaten.ErstelltUser, captured once in the constructor.
            /// It stays null when the entity has no TechDaten of type TechDatenType.
            /// </summary>
            private readonly string Besitzer;

            /// <summary>
            /// Only reads value: Entry keeps the same reference, and the Sichtbarkeit PropertyInfo
            /// is looked up once from the entry's runtime type.
            /// </summary>
            public SichtbarkeitsObject(ref object value)
            {
                this.Entry = value;
                SichtbarkeitProperty = this.Entry.GetType().GetProperty("Sichtbarkeit");

                if (this.Entry.GetType().GetProperty("TechDaten") != null && this.Entry.GetType().GetProperty("TechDaten").PropertyType == typeof(TechDatenType))
                {
                    Besitzer = ((TechDatenType)this.Entry.GetType().GetProperty("TechDaten").GetValue(this.Entry, null)).ErstelltUser;
                }

            }
            public bool Intern
            {
                get
                {
                    return Sichtbarkeit == Sichtbarkeit.Intern;
                }
                set
                {
                    // Clearing Intern sets Standard even when the entry was Privat before. All
                    // three flags come from the single stored value, so they cannot disagree.
                    Sichtbarkeit = value ? Sichtbarkeit.Intern : Sichtbarkeit.Standard;
                }
            }
            public bool CanPrivat
            {
                get
                {
                    // Uses ordinal string equality with the current user's acronym, so an entry
                    // without a recorded creator can never be made private.
                    return Besitzer != null && Besitzer == MainModule.ActUser.Acronym;
                }
            }
            public bool Privat
            {
                get
                {
                    return Sichtbarkeit == Sichtbarkeit.Privat;
                }
                set
                {
                    // Writes by any other user are ignored without notice, so the value stays
                    // unchanged.
                    if (this.CanPrivat)
                    {
                        Sichtbarkeit = value ? Sichtbarkeit.Privat : Sichtbarkeit.Standard;
                    }
                }
            }

            public bool Öffentlich
            {
                get
                {
                    return Sichtbarkeit == Sichtbarkeit.Standard;
                }
                set
                {
                    // The assigned value is ignored, so both true and false set Standard.
                    Sichtbarkeit = Sichtbarkeit.Standard;
                }
            }
            protected override bool ChangeTrackingEnabled { get { return false; } }
        }


    }
}
