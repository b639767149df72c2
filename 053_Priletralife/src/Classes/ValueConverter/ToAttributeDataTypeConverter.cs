/*
 * Maps an entity object to its AttributeDataTypes value by testing its runtime type in a fixed
 * order.
 */
using Priletra.life.data.EntityClasses;

using System;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life.Classes.ValueConverter {
    public class ToAttributeDataTypeConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Null, or an object whose ToString is empty, gives null before any type test.
            if (string.IsNullOrEmpty(value?.ToString())) {
                return null;
            }
            if (value is Teilnehmer) {
                return AttributeDataTypes.Teilnehmer;
            }
            if (value is Fälle) {
                return AttributeDataTypes.Fall;
            }
            if (value is Mitarbeiter) {
                return AttributeDataTypes.Mitarbeiter;
            }
            if (value is Mitglieder) {
                return AttributeDataTypes.Mitglied;
            }
            if (value is KontakteAnsprechpartner) {
                return AttributeDataTypes.Ansprechpartner;
            }
            if (value is PersonenAdressen) {
                return AttributeDataTypes.PersonenAdresse;
            }
            if (value is FirmenAdressen) {
                return AttributeDataTypes.FirmenAdresse;
            }
            // The base-type tests come last, so the specific tests above win whenever an object
            // matches both; PersonenBase falls back to PersonenAdresse and FirmenBase to
            // FirmenAdresse.
            if (value is PersonenBase) {
                return AttributeDataTypes.PersonenAdresse;
            }
            if (value is FirmenBase) {
                return AttributeDataTypes.FirmenAdresse;
            }
            // Any other type throws instead of returning null.
            throw new NotSupportedException("Type is not implemented.");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }
}
