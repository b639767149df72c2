/*
 * Registers the Dauer complex property of the Leistungen entity in the EF Core runtime model.
 * Create first adds the complex property with its RelativerZeitraumType, then adds the two
 * nullable members Einheit and Wert to that complex type, each mapped to its own Dauer-prefixed
 * column. It finally sets the table mapping on the complex type. Property and field handles are
 * found by reflection, and EF Core reads and writes values through the backing fields.
 */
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
        public static class DauerComplexProperty
        {
            /// <summary>
            /// Expects the Leistungen entity type while its model is being built. The complex
            /// property has to exist before any member is added, because each member goes into
            /// runtimeComplexProperty.ComplexType.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // Because of BindingFlags.DeclaredOnly, GetProperty and GetField return null if
                // Dauer or its auto-property backing field is declared on a base class instead of
                // on Leistungen. PreferField makes EF Core use that field rather than the property
                // accessors. The propertyCount of 2 equals the number of AddProperty calls below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "Dauer",
                    typeof(Priletra.life.data.ValueTypeClasses.RelativerZeitraumType),
                    "Priletra.life.data.EntityClasses.Leistungen.Dauer#RelativerZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.RelativerZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Leistungen).GetProperty("Dauer", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Leistungen).GetField("<Dauer>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 2);
                var complexType = runtimeComplexProperty.ComplexType;

                // GetField matches by exact name, so _einheit has to stay identical to the field
                // in RelativerZeitraumType.
                var einheit = complexType.AddProperty(
                    "Einheit",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.RelativerZeitraumType).GetProperty("Einheit", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.RelativerZeitraumType).GetField("_einheit", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    maxLength: 20,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                // The Dauer prefix gives each member its own column in the shared row, so Einheit
                // is stored as DauerEinheit and Wert as DauerWert.
                einheit.AddAnnotation("Relational:ColumnName", "DauerEinheit");
                // With strategy None, SQL Server does not treat this int column as an identity or
                // sequence value.
                einheit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var wert = complexType.AddProperty(
                    "Wert",
                    typeof(double?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.RelativerZeitraumType).GetProperty("Wert", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.RelativerZeitraumType).GetField("_wert", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                // Wert is nullable just like Einheit, so either column may be NULL on its own.
                wert.AddAnnotation("Relational:ColumnName", "DauerWert");
                wert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the table mapping of its owner, so its columns must
                // stay in ZALLELIO.Leistungen.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                // FunctionName, SqlQuery, ViewName and ViewSchema stay null, which leaves the
                // table as the only mapping.
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Leistungen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The returned property already carries its complex type with both members and
                // every annotation set.
                return runtimeComplexProperty;
            }
        }
    }
}
