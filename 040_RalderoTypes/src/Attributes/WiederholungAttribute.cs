/*
 * Marks Prüfungsarten members with the IstWiederholung flag, which IstPrüfungWiederholung reads
 * back for a given enum value by reflection.
 */
using System;
using System.Reflection;
using Raldero.Types.Enums;

namespace Raldero.Types.Attributes
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class WiederholungAttribute : Attribute
    {
        public bool IstWiederholung { get; set; }

        public WiederholungAttribute( bool IstWiederholung ) => this.IstWiederholung = IstWiederholung ;


        /// <summary>
        /// Art.ToString() of an undefined value such as (Prüfungsarten)999 yields "999", which
        /// names no field, so the result is null. Defined members return their flag.
        /// </summary>
        public static bool? IstPrüfungWiederholung( Prüfungsarten Art )
        {
            var fieldInfo = typeof( Prüfungsarten ).GetField( Art.ToString() ) ;

            if (fieldInfo == null)
                return null;

            return ( ((WiederholungAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(WiederholungAttribute))).IstWiederholung ) ;
        }

    }
}
