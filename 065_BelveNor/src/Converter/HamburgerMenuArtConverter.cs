/*
 * Type converter that lets enum values pass through unchanged in the context of hamburger menu
 * items.
 */
using BelveNor.Controls;
using System;
using System.ComponentModel;
using System.Globalization;

namespace BelveNor.Converter
{
    ///<summary>Konvertiert Enum-Werte im Kontext von HamburgerMenuItems</summary>
    public class HamburgerMenuArtConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType) => sourceType.IsAssignableTo(typeof(Enum));
        public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value) => value;
        public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType) => true;
        /// <summary>
        /// Any destination type is accepted, but the result is the value itself when it is an enum
        /// and null otherwise.
        /// </summary>
        public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType) => value as Enum;
    }
}
