/*
 * Describes the Branchen entity to Entity Framework Core's runtime model so it maps to a SQL
 * Server table, including its key, its column limits and a nested date range. Create adds the
 * entity type with its scalar properties, then the Gültigkeitszeitraum complex property, then the
 * primary key over ID, and returns the type. CreateAnnotations separately attaches the table,
 * schema and SQL Server settings to a runtime entity type, such as the one Create returns. The
 * nested GültigkeitszeitraumComplexProperty class maps a ZeitraumType value into two columns of
 * the same table.
 */
using System;
using System.Reflection;
using System.Text.Encodings.Web;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class BranchenEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity type ahead of time: four scalar properties (ID,
            // Bezeichnung, CodeNr, IsicCode) and one complex property (Gültigkeitszeitraum).
            // Snapshot tracking means changes are found by comparing against stored original
            // values.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Branchen",
                typeof(Branchen),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                propertyCount: 4,
                complexPropertyCount: 1,
                navigationCount: 1,
                keyCount: 1);

            // DeclaredOnly means reflection only finds members declared on Branchen itself, so an
            // inherited member would come back null. Sentinel 0 marks an unsaved ID: a new entity
            // with ID 0 gets its value from the database on insert, and Throw makes any later
            // change to a saved ID raise an error.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Branchen).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Branchen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Not marked nullable, so the column is required; maxLength 500 limits the stored text
            // length.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Branchen).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Branchen).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 500);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var codeNr = runtimeEntityType.AddProperty(
                "CodeNr",
                typeof(string),
                propertyInfo: typeof(Branchen).GetProperty("CodeNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Branchen).GetField("<CodeNr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 10);
            codeNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike CodeNr, which has the same 10-character limit, IsicCode may be null.
            var isicCode = runtimeEntityType.AddProperty(
                "IsicCode",
                typeof(string),
                propertyInfo: typeof(Branchen).GetProperty("IsicCode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Branchen).GetField("<IsicCode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 10);
            isicCode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            GültigkeitszeitraumComplexProperty.Create(runtimeEntityType);

            // The key can only be built after the ID property exists, because it references that
            // property object.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, query and view names leave the entity mapped only to the
            // QBASE.Branchen table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Branchen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server commands for this table do not use an OUTPUT clause to read
            // back generated values such as the identity ID.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the mapping of the Gültigkeitszeitraum value, whose ZeitraumType members become
        /// columns of the owning Branchen row rather than a separate table.
        /// </summary>
        public static class GültigkeitszeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 2 matches the Bis and Von properties added below.
                var gültigkeitszeitraum = declaringType.AddComplexProperty(
                    "Gültigkeitszeitraum",
                    typeof(ZeitraumType),
                    "Priletra.life.data.EntityClasses.Branchen.Gültigkeitszeitraum#ZeitraumType",
                    typeof(ZeitraumType),
                    propertyInfo: typeof(Branchen).GetProperty("Gültigkeitszeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Branchen).GetField("<Gültigkeitszeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2);

                var complexType = gültigkeitszeitraum.ComplexType;

                // Bis is bound to the explicit field bis rather than an auto-property backing
                // field, so the runtime model reads and writes that field directly.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // Prefixing the column with the property name keeps the date columns distinct from
                // any other Bis column in the Branchen table.
                bis.AddAnnotation("Relational:ColumnName", "GültigkeitszeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                von.AddAnnotation("Relational:ColumnName", "GültigkeitszeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the table and schema settings so its two columns
                // resolve to QBASE.Branchen, the same table as the owning entity.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Branchen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return gültigkeitszeitraum;
            }
        }
    }
}
