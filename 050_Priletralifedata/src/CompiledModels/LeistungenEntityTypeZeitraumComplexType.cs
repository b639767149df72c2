/*
 * Registers the Zeitraum complex property of the Leistungen entity, using ZeitraumType. Create
 * adds the complex property, then adds its two nullable DateTime members Bis and Von, stored in
 * ZeitraumBis and ZeitraumVon. It then gives the complex type the owner's table mapping. Both
 * members are read and written through their backing fields, and no rule about the order of Von
 * and Bis is kept here.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.Extensions.DependencyInjection;

#pragma warning disable 219, 612, 618

namespace Priletra.life.data.CompiledModels
{
    public partial class LeistungenEntityType
    {
        public static class ZeitraumComplexProperty
        {
            /// <summary>
            /// Expects the Leistungen entity type under construction and returns the new complex
            /// property.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The propertyCount of 2 equals the two AddProperty calls below. Because of
                // DeclaredOnly, the property and backing-field lookups return null if either one
                // is declared on a base class.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Leistungen.Zeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Leistungen).GetProperty("Zeitraum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Leistungen).GetField("<Zeitraum>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 2);
                var complexType = runtimeComplexProperty.ComplexType;

                // The backing fields are named bis and von, without the underscore used in the
                // other value types, and GetField needs the exact names.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                // The Zeitraum prefix keeps these columns apart from other DateTime columns in the
                // same row.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Von is nullable like Bis, so a period may be open at either end or at both ends.
                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Same table mapping as the owner, with null function, query and view names.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Leistungen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The returned property already holds both members and all annotations.
                return runtimeComplexProperty;
            }
        }
    }
}
