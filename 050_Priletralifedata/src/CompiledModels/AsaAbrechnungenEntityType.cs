/*
 * Builds the Entity Framework Core runtime metadata for the AsaAbrechnungen entity: its scalar
 * columns, its primary key, an index, the TechDaten complex property, the required link to
 * Auftraege and the table mapping. Create adds the entity type and its members to a RuntimeModel.
 * CreateForeignKey1 then wires the foreign key and both navigations, and it relies on Create
 * having already added the AuftragId property. CreateAnnotations supplies the schema and table
 * name. The TechDaten properties are stored as extra columns of the same table, each given its own
 * column name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods and no state. The EF Core runtime reads the types and
    /// members they register instead of building the model by convention at startup.
    /// </summary>
    [EntityFrameworkInternal]
    public class AsaAbrechnungenEntityType
    {
        /// <summary>
        /// Registers the entity type and returns it so the caller can pass it to CreateForeignKey1
        /// and CreateAnnotations. Pass baseEntityType only when AsaAbrechnungen takes part in an
        /// inheritance hierarchy; when it is null the type is a root.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts tell the runtime type how many properties, complex properties,
            // navigations, foreign keys, indexes and keys to expect. Adjust them together with any
            // member added to or removed from this method or CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AsaAbrechnungen",
                typeof(AsaAbrechnungen),
                baseEntityType,
                propertyCount: 8,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Every property here uses PreferField, so EF Core reads and writes the compiler
            // backing field found by reflection rather than calling the property accessors. The
            // Throw save behavior makes a change to Id after the row is saved an error.
            // ValueGenerated.OnAdd means a value is generated on insert whenever Id still equals
            // the sentinel.
            var iD = runtimeEntityType.AddProperty(
                "Id",
                typeof(Guid),
                propertyInfo: typeof(AsaAbrechnungen).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungen).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            // Setting the strategy to None means SQL Server does not produce this key through an
            // identity column, so any generated value comes from EF Core rather than from the
            // database.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AuftragId is the non-nullable foreign key column that CreateForeignKey1 looks up by
            // this exact name. If it is renamed here, that lookup returns null.
            var auftragId = runtimeEntityType.AddProperty(
                "AuftragId",
                typeof(int),
                propertyInfo: typeof(AsaAbrechnungen).GetProperty("AuftragId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungen).GetField("<AuftragId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                sentinel: 0);
            auftragId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Neither a max length nor a column type is set, so on SQL Server this nullable string
            // maps to an unbounded nvarchar column.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(AsaAbrechnungen).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungen).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var isEmawAktiv = runtimeEntityType.AddProperty(
                "IsEmawAktiv",
                typeof(bool),
                propertyInfo: typeof(AsaAbrechnungen).GetProperty("IsEmawAktiv", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungen).GetField("<IsEmawAktiv>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                sentinel: false);
            isEmawAktiv.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The year is held as a string capped at 50 characters, not as a number. Comparisons
            // and sorting on it are therefore textual.
            var maßnahmejahr = runtimeEntityType.AddProperty(
                "Maßnahmejahr",
                typeof(string),
                propertyInfo: typeof(AsaAbrechnungen).GetProperty("Maßnahmejahr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungen).GetField("<Maßnahmejahr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 50);
            maßnahmejahr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Monat is a required DateTime whose sentinel is DateTime's default value. An unset
            // month would be written as that value rather than as NULL.
            var monat = runtimeEntityType.AddProperty(
                "Monat",
                typeof(DateTime),
                propertyInfo: typeof(AsaAbrechnungen).GetProperty("Monat", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungen).GetField("<Monat>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            monat.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status is stored as a plain int with no conversion, so the meaning of each number
            // lives outside this mapping.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(AsaAbrechnungen).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungen).GetField("<Status>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The nullable decimal gets an explicit column type, which overrides the provider
            // default.
            var sufStunden = runtimeEntityType.AddProperty(
                "SufStunden",
                typeof(decimal?),
                propertyInfo: typeof(AsaAbrechnungen).GetProperty("SufStunden", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungen).GetField("<SufStunden>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true);
            // decimal(18,2) allows 16 digits before the point and 2 after it; for example, 12.5
            // hours is stored as 12.50.
            sufStunden.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            sufStunden.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This has to run on the same runtime entity type, because the TechDaten columns are
            // part of the AsaAbrechnungen row and not a separate table.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The single primary key is Id alone. The key object is what CreateForeignKey1 on
            // other types would find through FindKey.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // This index is unnamed and non-unique and covers the AuftragId foreign key. It serves
            // lookups of all AsaAbrechnungen for one Auftrag and the cascade delete below.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Call this after Create has run for both entity types. It needs the AuftragId property on
        /// the declaring type and a key made of a property named "ID" on the principal; otherwise
        /// FindProperty or FindKey yields null. The names are case-sensitive, so "ID" on Auftraege
        /// differs from "Id" here.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // A required relationship with Cascade delete: removing an Auftraege row also deletes
            // its AsaAbrechnungen, and an AsaAbrechnungen row cannot be saved without a matching
            // Auftrag.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Adds the reference navigation AsaAbrechnungen.Auftrag on the dependent side. Its
            // backing field is resolved by reflection in the same way as the scalar properties.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Auftraege),
                propertyInfo: typeof(AsaAbrechnungen).GetProperty("Auftrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AsaAbrechnungen).GetField("<Auftrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Adds the collection navigation on the principal Auftraege. It is declared as
            // List<AsaAbrechnungen>, so EF Core fills that list when related rows are loaded or
            // fixed up.
            var asaAbrechnungen = principalEntityType.AddNavigation("AsaAbrechnungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AsaAbrechnungen>),
                propertyInfo: typeof(Auftraege).GetProperty("AsaAbrechnungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Auftraege).GetField("<AsaAbrechnungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table AsaAbrechnungen in schema EMAW. The null function, SQL
        /// query and view annotations mean it is mapped to neither a function, a raw query nor a
        /// view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AsaAbrechnungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, SQL Server inserts and updates do not return
            // generated values through OUTPUT, so EF Core has to read them back another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Groups the registration of the TechDaten complex property so the owning Create can add
        /// it with a single call.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten as a complex property of declaringType and registers its twelve
            /// properties on the resulting complex type. It returns the complex property but the
            /// caller here ignores it.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // Snapshot change tracking makes EF Core detect changes by comparing current
                // values with a copy taken when the entity was tracked. propertyCount must match
                // the twelve properties added below.
                var complexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.AsaAbrechnungen.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(AsaAbrechnungen).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(AsaAbrechnungen).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                    indexerPropertyInfo: null,
                    propertyCount: 12);

                // The properties are added to the complex type, not to the entity, but their
                // column names place them in the entity's table.
                var targetType = complexProperty.ComplexType;

                // Unlike the entity's own properties, these map to explicitly named private fields
                // such as _archiviert. With PreferField, EF Core writes those fields directly, so
                // any logic in the TechDatenType setters does not run on materialization.
                var archiviert = targetType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    sentinel: false);
                // Each column name prefixes the property name with TechDaten; for example,
                // Archiviert becomes the column TechDatenArchiviert.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The archive, change and delete timestamps are nullable, so a row that was never
                // archived, changed or deleted keeps NULL in these columns.
                var archiviertDatum = targetType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Every user column is limited to 4 characters. Saving a longer value fails at the
                // database rather than being shortened by this mapping.
                var archiviertUser = targetType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only non-nullable date in TechDaten, and its sentinel is
                // DateTime's default value.
                var erstelltDatum = targetType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser omits nullable: true, which makes the creating user required, while
                // the other user columns are optional.
                var erstelltUser = targetType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = targetType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = targetType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a required bool flag stored in its own column next to
                // GeloeschtDatum and GeloeschtUser. This mapping attaches no query filter to it.
                var geloescht = targetType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = targetType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = targetType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is a nullable string of up to 50 characters, mapped to
                // TechDatenV5DbName like the other TechDaten columns.
                var v5DbName = targetType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int and is not part of any key or index registered in this
                // type.
                var v5ID = targetType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These annotations repeat the entity's schema and table so the relational layer
                // resolves the complex type's columns to EMAW.AsaAbrechnungen. Changing the table
                // in CreateAnnotations requires the same change here.
                targetType.AddAnnotation("Relational:FunctionName", null);
                targetType.AddAnnotation("Relational:Schema", "EMAW");
                targetType.AddAnnotation("Relational:SqlQuery", null);
                targetType.AddAnnotation("Relational:TableName", "AsaAbrechnungen");
                targetType.AddAnnotation("Relational:ViewName", null);
                targetType.AddAnnotation("Relational:ViewSchema", null);

                return complexProperty;
            }
        }
    }
}
