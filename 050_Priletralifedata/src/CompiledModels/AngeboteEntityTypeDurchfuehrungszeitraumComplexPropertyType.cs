/*
 * Maps the Durchfuehrungszeitraum value of Angebote as a complex property of type ZeitraumType,
 * with two nullable dates, Bis and Von. Each date is bound by reflection to its property and
 * private field and stored in a prefixed column of QBASE.Angebote. The complex type gets the same
 * table-only annotations as its owner, so both values live in the entity's own row.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    public partial class AngeboteEntityType
    {
        public static class DurchfuehrungszeitraumComplexProperty
        {
            /// <summary>
            /// Expects the Angebote runtime entity type and returns the new complex property with
            /// both dates attached.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The unique name follows the entity.property#type pattern used for the other
                // complex properties of Angebote. propertyCount 2 matches Bis and Von. The field
                // is the backing field of the auto-implemented property.
                var durchfuehrungszeitraum = declaringType.AddComplexProperty(
                    "Durchfuehrungszeitraum",
                    typeof(ZeitraumType),
                    "Priletra.life.data.EntityClasses.Angebote.Durchfuehrungszeitraum#ZeitraumType",
                    typeof(ZeitraumType),
                    propertyInfo: typeof(Angebote).GetProperty("Durchfuehrungszeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Angebote).GetField("<Durchfuehrungszeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2);

                var complexType = durchfuehrungszeitraum.ComplexType;
                // The fields are named bis and von, with no underscore. GetField matches names
                // exactly, so renaming either field yields a null FieldInfo. Both dates are
                // nullable, so an open-ended period can be stored, and nothing in this mapping
                // checks that Von falls before Bis.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // The Durchfuehrungszeitraum prefix keeps this column apart from any other
                // ZeitraumType value stored in the same table.
                bis.AddAnnotation("Relational:ColumnName", "DurchfuehrungszeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                von.AddAnnotation("Relational:ColumnName", "DurchfuehrungszeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Null function, query and view annotations leave the table as the only mapping,
                // matching the owner's QBASE.Angebote.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Angebote");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Both date properties are attached before this point.
                return durchfuehrungszeitraum;
            }
        }
    }
}
