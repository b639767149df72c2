/*
 * Writes a plain-text catalogue of token types by reflection. Types are taken from the given
 * assembly and sorted by name. Each type that carries a DataType attribute gets a "Pattern:" line
 * and an optional "Beschreibung:" line. These are followed by a "Platzhalter:"/"Beschreibung:"
 * pair for every public method and property that carries a Description. Types without DataType
 * contribute nothing.
 */
using System;
using System.Linq;
using System.Text;
using Raldero.Tokens.TokenModel;
using static System.Net.Mime.MediaTypeNames;

namespace Raldero.Tokens
{
    /// <summary>
    /// Exports documentation related to Tokenizer tokens.
    /// </summary>
    public partial class Tokenizer
    {
        /// <summary>
        /// Exports the documentation for all tokens.
        /// </summary>
        /// <param name="assembly">The assembly containing the tokens.</param>
        /// <returns>A string representation of the exported documentation.</returns>
        public static string ExportTokenDocs(System.Reflection.Assembly assembly)
        {
            // IsAssignableTo also matches TokenBase itself and abstract subclasses; these are
            // filtered out below only if they lack DataType. Sorting by name makes the output
            // order independent of declaration order.
            var Types = assembly.GetTypes().Where(x => x.IsAssignableTo(typeof(TokenBase))).OrderBy( a => a.Name).ToArray();
            var sb = new StringBuilder();

            foreach (var Type in Types)
            {
                // The inherit flag is false, so the attribute must be declared on the class
                // itself; a subclass of a documented token is skipped unless it has its own
                // attribute.
                var attribute = Type.GetCustomAttributes(typeof(DataTypeAttribute), false).FirstOrDefault() as DataTypeAttribute;

                if (attribute == null)
                {
                    continue;
                }

                var DescriptionAttribute = Type.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;

                sb.AppendLine($"Pattern: {attribute?.DatatypeName}");

                if (string.IsNullOrEmpty(DescriptionAttribute?.Description) == false)
                {
                    sb.AppendLine($"Beschreibung: {DescriptionAttribute.Description}");
                }

                // Property accessors are methods too. Attributes placed on a property do not
                // attach to its get_ accessor, so documented properties are not listed twice here.
                foreach (var Method in Type.GetMethods())
                {
                    var MethodDescriptionAttribute = Method.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;

                    if (MethodDescriptionAttribute != null)
                    {
                        sb.AppendLine($"Platzhalter: {Method.Name}");
                        sb.AppendLine($"Beschreibung: {MethodDescriptionAttribute?.Description}");
                    }
                }

                // For ProduktToken this emits "Platzhalter: Bezeichnung" with its description, and
                // likewise for every described property.
                foreach (var Property in Type.GetProperties())
                {
                    var PropertyDescriptionAttribute = Property.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;

                    if (PropertyDescriptionAttribute != null)
                    {
                        sb.AppendLine($"Platzhalter: {Property.Name}");
                        sb.AppendLine($"Beschreibung: {PropertyDescriptionAttribute.Description}");
                    }
                }

                // A blank line separates the block of one type from the next.
                sb.AppendLine();
            }

            return sb.ToString();
        }
    }
}
