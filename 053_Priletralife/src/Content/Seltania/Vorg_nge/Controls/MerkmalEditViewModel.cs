/*
 * A view model for one characteristic value. It is built either empty or from a
 * FilterfelderVorgänge entity, and in the entity case it looks up the label, group, group sort
 * order, data type and default for that field id in Enumerations.Listings.Filterfelder. All of
 * these are exposed as properties held through the base class's GetValue/SetValue store.
 * WriteValues is the way back: it copies the edited value, as a string, and the field id onto an
 * entity, assigning each only when it differs.
 */
namespace Priletra.life.Content.Seltania.Vorgänge.Controls
{
    using Raldero.Components.UI;
    using Raldero.Types.Enums;
    using Priletra.life.data.EntityClasses;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class MerkmalEditViewModel : ViewModelBase
    {
        /// <summary>
        /// Runs once, before the type is first used. ToDictionary throws ArgumentException if two
        /// Filterfelder share an ID, which would then surface as a TypeInitializationException on
        /// any use of the class.
        /// </summary>
        static MerkmalEditViewModel()
        {
            Bezeichnungen = Enumerations.Listings.Filterfelder
                .ToDictionary(x => x.ID, x => x.Bezeichnung);

            Gruppierungen = Enumerations.Listings.Filterfelder
                .ToDictionary(x => x.ID, x => x.Gruppierung);

            Sortierungen = Enumerations.Listings.Filterfelder
                .ToDictionary(x => x.ID, x => x.Gruppensortierung);

            Datentypen = Enumerations.Listings.Filterfelder
                .ToDictionary(x => x.ID, x => x.Datentyp);

            DefaultValues = Enumerations.Listings.Filterfelder
                .ToDictionary(x => x.ID, x => x.Standardwert);
        }

        public MerkmalEditViewModel()
        { }

        /// <summary>
        /// Field metadata comes from the shared list, not from the entity. Wert takes item.Eintrag
        /// as stored, without conversion by Typ.
        /// </summary>
        public MerkmalEditViewModel(FilterfelderVorgänge item)
        {
            MerkmalFeldId = item.FilterfeldID;
            var (bez, gruppierung, gruppensortierung, typ, standard) = GetFilterFeldData(item.FilterfeldID);

            Bezeichnung = bez;
            Typ = typ;
            SortOrder = gruppensortierung;
            Gruppe = gruppierung;
            DefaultValue = standard;
            Wert = item.Eintrag;
        }

        /// <summary>
        /// Typ 1 keeps the string and 2 to 5 parse to bool, int, double and DateTime. Failed int or
        /// double parsing yields 0, while bool.Parse and DateTime.Parse throw FormatException. A
        /// Typ outside 1 to 5 matches no arm and throws SwitchExpressionException.
        /// </summary>
        private object? ConvertToWert(string data)
        {
            object? w = Typ switch
            {
                1 => data,
                2 => bool.Parse(data),
                3 => int.TryParse(data, out var v) ? v : default,
                4 => double.TryParse(data, out var t) ? t : default,
                5 => DateTime.Parse(data),
            };
            return w;
        }

        /// <summary>
        /// A plain cast, so a Typ with no matching enum member still yields that number as the enum
        /// value.
        /// </summary>
        public FilterfeldDatentyp DatenTyp => (FilterfeldDatentyp)Typ;
        public int MerkmalFeldId { get => GetValue<int>(); set => SetValue(value); }
        public string Bezeichnung { get => GetValue<string>(); set => SetValue(value); }
        public int Typ { get => GetValue<int>(); set => SetValue(value); }
        public object? Wert { get => GetValue<object>(); set => SetValue(value); }
        public string? Gruppe { get => GetValue<string>(); set => SetValue(value); }
        public int SortOrder { get => GetValue<int>(); set => SetValue(value); }
        public string? DefaultValue { get => GetValue<string>(); set => SetValue(value); }
        /// <summary>
        /// Uses ToString, so a non-string Wert such as a double or DateTime is formatted with the
        /// current culture.
        /// </summary>
        public string? WertAsString => Wert?.ToString();


        private static Dictionary<int, int> Datentypen { get; set; }
        private static Dictionary<int, int> Sortierungen { get; set; }
        private static Dictionary<int, string> Gruppierungen { get; set; }
        private static Dictionary<int, string> Bezeichnungen { get; set; }
        private static Dictionary<int, string> DefaultValues { get; set; }

        /// <summary>
        /// Writes the value back onto the entity. A property whose current value already equals the
        /// new one is left unassigned.
        /// </summary>
        public void WriteValues(Priletra.life.data.EntityClasses.FilterfelderVorgänge item)
        {
            SetIfChanged(() => item.Eintrag, WertAsString);
            SetIfChanged(() => item.FilterfeldID, MerkmalFeldId);
        }

        /// <summary>
        /// Expects a lambda whose body is a property access such as () =&gt; item.Eintrag. It
        /// compiles the owner part of that access to get the target object and reads the current
        /// value by reflection. It writes only when the default equality comparer reports a
        /// difference. For example, Eintrag "5" with WertAsString "5" returns false and sets
        /// nothing. Fields, method calls or a null owner throw instead.
        /// </summary>
        private bool SetIfChanged<T>(System.Linq.Expressions.Expression<Func<T>> property, T value)
        {
            if (property.Body is not System.Linq.Expressions.MemberExpression member)
                throw new ArgumentException("Nur direkte Properties erlaubt.");

            if (member.Member is not System.Reflection.PropertyInfo prop)
                throw new ArgumentException("Nur Properties erlaubt.");

            var target = System.Linq.Expressions.Expression.Lambda(member.Expression).Compile().DynamicInvoke();

            if (target is null)
                throw new InvalidOperationException("Target-Objekt darf nicht null sein.");

            var current = (T)prop.GetValue(target)!;

            if (EqualityComparer<T>.Default.Equals(current, value))
                return false; // nichts tun

            prop.SetValue(target, value);
            return true; // wurde geändert
        }
        /// <summary>
        /// Takes the first Filterfeld with a matching ID. If the id is absent, FirstOrDefault gives
        /// null, so building the tuple throws NullReferenceException.
        /// </summary>
        private (string Bezeichnung, string Gruppierung, int Gruppensortierung, int Datentyp, string Standardwert) GetFilterFeldData(int id)
        {
            var result = Enumerations.Listings.Filterfelder
                .Where(x => x.ID == id)
                .Select(x => new
                {
                    x.Bezeichnung,
                    x.Gruppierung,
                    x.Gruppensortierung,
                    x.Datentyp,
                    x.Standardwert
                })
                .FirstOrDefault();

            return (result.Bezeichnung, result.Gruppierung, result.Gruppensortierung, result.Datentyp, result.Standardwert);
        }
        protected override bool ChangeTrackingEnabled => true;
    }
}
