/*
 * Maps between the VerbleibTyp enum and the matching Verbleibsgruende entry in the
 * EmawVerbleibsgründe listing, pairing each enum name with a TypEmaw text without regard to case.
 * One shared instance is created on first access to Instance and reused after that.
 */
using Priletra.emaw.Core.emaw218;
using Priletra.life.data.EntityClasses;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life.ValueConverter {
    [ValueConversion(typeof(VerbleibTyp), typeof(Verbleibsgruende))]
    public class VerbleibTypToVerbleibsgruendeConverter : IValueConverter {
        private static VerbleibTypToVerbleibsgruendeConverter _Instance;
        private VerbleibTypToVerbleibsgruendeConverter() { }
        public static VerbleibTypToVerbleibsgruendeConverter Instance {
            get {
                if (_Instance == null) {
                    _Instance = new VerbleibTypToVerbleibsgruendeConverter();
                }
                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value is VerbleibTyp) {
                VerbleibTyp GrundEnum = (VerbleibTyp)value;
                // Both sides are lower-cased before comparing, so an enum member matches an entry
                // whose TypEmaw differs only in case. Enum.GetName returns null for a number that
                // has no named member, so nothing matches and the exception below is thrown. Two
                // matching entries make SingleOrDefault throw.
                Verbleibsgruende SINGLE = Priletra.life.Enumerations.Listings.EmawVerbleibsgründe.Where(x => x.TypEmaw.ToLower() == Enum.GetName(typeof(VerbleibTyp), GrundEnum)?.ToLower()).SingleOrDefault();
                if (SINGLE == null) {
                    throw new Exception("The emaw VerbleibTyp " + Enum.GetName(typeof(VerbleibTyp), GrundEnum) + " was not found in EmawVerbleibsgründe");
                }
                return SINGLE;
            }
            else {
                throw new Exception("Value must be type Entityclasses.Verbleibsgruende");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value is Verbleibsgruende) {
                Verbleibsgruende EntityValue = (Verbleibsgruende)value;
                // ignoreCase makes the reverse lookup mirror Convert. A null binding value skips
                // this branch and returns null instead of an enum.
                if (!Enum.TryParse(value: EntityValue.TypEmaw, ignoreCase: true, result: out VerbleibTyp ErgebnisEnum)) {
                    throw new Exception($"Field {nameof(EntityValue.TypEmaw)} must be a valid emaw-{nameof(VerbleibTyp)}-String");
                }
                return ErgebnisEnum;
            }
            else if (value == null) {
                return null;
            }
            else {
                throw new Exception("Value must be type Entityclasses.Verbleibsgruende");
            }
        }
    }
}
