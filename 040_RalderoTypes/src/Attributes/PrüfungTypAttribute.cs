/*
 * Ties a display name and a set of Prüfungsarten to public static fields of Platzhalter_PrüfungTyp
 * and reads them back by reflection. GetPrüfungTypAttribute resolves one field by its name.
 * GetPrüfungName picks the best-matching field for an Art. PrüfungRegEx splits text into an Art
 * token and optional free text.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Raldero.Types.Enums;

namespace Raldero.Types.Attributes
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class PrüfungTypAttribute : System.Attribute
    {
        public string Name { get; set; }

        public Prüfungsarten[] Arten { get; set; }

        public bool HasSonstigeArt { get; set; }

        public PrüfungTypAttribute( string Name, params Prüfungsarten[] Arten )
        {
            this.Name = Name;
            this.Arten = Arten;
        }

        /// <summary>
        /// The field lookup ignores case, and a name that matches no public static field returns
        /// null rather than throwing.
        /// </summary>
        public static PrüfungTypAttribute GetPrüfungTypAttribute( string Value )
        {
            var fieldInfo = typeof( Platzhalter_PrüfungTyp ).GetField( Value, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase );

            if (fieldInfo == null)
                return null ;

            return (PrüfungTypAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(PrüfungTypAttribute));
        }

        /// <summary>
        /// The attribute listing the fewest Arten wins, so one that names only Art beats one that
        /// names three. SonstigenArt replaces that winner's Name only when HasSonstigeArt is set
        /// and the text is not blank. First throws when no attribute lists Art.
        /// </summary>
        public static string GetPrüfungName( Prüfungsarten Art , string SonstigenArt )
        {
            return typeof( Platzhalter_PrüfungTyp ).GetFields( BindingFlags.Public | BindingFlags.Static )
                                                   .Select( FieldInfo => (PrüfungTypAttribute)Attribute.GetCustomAttribute( FieldInfo, typeof( PrüfungTypAttribute ) ) )
                                                   .Where( Attrib => Attrib.Arten.Contains( Art ) )
                                                   .OrderBy( Attrib => Attrib.Arten.Count() )
                                                   .Select( Attrib => !Attrib.HasSonstigeArt || string.IsNullOrWhiteSpace( SonstigenArt ) ? Attrib.Name : SonstigenArt )
                                                   .First();
        }

        /// <summary>
        /// Example: "wAP; Extra" gives Art wAP and SonstigeArt Extra.
        /// </summary>
        public static Regex PrüfungRegEx = new Regex("^\\W*(?<Art>[pw]?HSA|Probe|[pw]?gAP[12]|[pw]?ZP|[pw]?AP|[pw]?GP|DTZ|LiD|[sm]?SP)\\W*(?:;\\W*(?<SonstigeArt>.*)\\W*)?$") ;
    }
}
