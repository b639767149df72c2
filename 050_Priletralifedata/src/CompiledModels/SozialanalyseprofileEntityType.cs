/*
 * Describes the Sozialanalyseprofile entity to Entity Framework Core as a prebuilt runtime model
 * for SQL Server. Create registers five scalar properties and the TechDaten complex property, a
 * primary key on ID and an index on MandantID. CreateForeignKey1 then links MandantID to the
 * principal's ID key and adds a navigation on each end, and CreateAnnotations maps the type to its
 * table. Create must run before CreateForeignKey1, because the foreign key finds MandantID by
 * name, and the principal must already have a key on ID. TechDatenComplexProperty stores twelve
 * created, changed, deleted, archived and V5 values as prefixed columns of the same table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Static holder for the steps that build this entity's runtime metadata; it keeps no state,
    /// and each method works only on the model objects passed to it.
    /// </summary>
    [EntityFrameworkInternal]
    public class SozialanalyseprofileEntityType
    {
        /// <summary>
        /// Registers the entity and its members on the given model and returns the new type, so the
        /// caller can pass it on to CreateForeignKey1 and CreateAnnotations. The key must be added
        /// after ID exists, and the index after MandantID exists, because both take the property
        /// objects created here.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Snapshot tracking keeps a copy of the original values when an entity is loaded;
            // changes are found by comparing against that copy, so the entity class does not have
            // to raise change notifications.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Sozialanalyseprofile",
                typeof(Sozialanalyseprofile),
                baseEntityType,
                false,
                ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                null,
                0,
                5,
                1,
                3,
                0,
                0,
                1,
                1,
                0,
                1,
                0);

            // OnAdd with sentinel 0 means an ID still at 0 counts as unset, so the database
            // generates it on insert; an entity saved with ID 5 keeps 5. Throw makes EF reject any
            // change to ID after the row has been saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Sozialanalyseprofile).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Sozialanalyseprofile).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes SQL Server fill ID from an IDENTITY column, and EF reads the
            // value back into the entity after the insert.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Mapped through the auto-property's backing field, so EF reads and writes the value
            // directly rather than through the property.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(Sozialanalyseprofile).GetProperty("Beschreibung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Sozialanalyseprofile).GetField("<Beschreibung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike Beschreibung and Eigenschaften, no nullable flag is passed, so Bezeichnung is
            // a required string and its column is created NOT NULL.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Sozialanalyseprofile).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Sozialanalyseprofile).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Sozialanalyseprofile).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Sozialanalyseprofile).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, so a profile may exist without a Mandant; CreateForeignKey1 later uses
            // this property as the foreign key, so its name must stay in step with that lookup.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int?),
                propertyInfo: typeof(Sozialanalyseprofile).GetProperty("MandantID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Sozialanalyseprofile).GetField("<MandantID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex property's values are stored in this entity's own row rather than in a
            // separate table, and they get no key of their own.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The single-column key on ID is the entity's identity in the change tracker; two
            // tracked instances with the same ID conflict.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // No uniqueness is set, so many profiles may share a MandantID; the index serves
            // lookups and joins on the foreign key column.
            var index = runtimeEntityType.AddIndex(
                new[] { mandantID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Connects a profile to its Mandant and returns the new foreign key.
        /// FindProperty("MandantID") relies on Create having already run on declaringEntityType,
        /// and FindKey relies on the principal having a key made of exactly its ID property.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade deletes a Mandant's dependent profiles along with it. Because MandantID is
            // nullable, the relationship is optional, and profiles with a null MandantID belong to
            // no Mandant.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade);

            // onDependent true puts this reference on the profile side, so profile.Mandant and
            // profile.MandantID describe the same link and EF keeps them in step when changes are
            // detected.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Mandanten),
                propertyInfo: typeof(Sozialanalyseprofile).GetProperty("Mandant", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Sozialanalyseprofile).GetField("<Mandant>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection on Mandanten lists that Mandant's profiles; EF fills it for
            // tracked entities and uses it to fix up MandantID when a profile is added to it.
            var sozialanalyseprofile = principalEntityType.AddNavigation("Sozialanalyseprofile",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Sozialanalyseprofile>),
                propertyInfo: typeof(Mandanten).GetProperty("Sozialanalyseprofile", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mandanten).GetField("<Sozialanalyseprofile>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping that SQL generation and migrations read; the complex type
        /// repeats the same schema and table so its columns land in this table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function name, SQL query and view settings mean the type is mapped only to a
            // table, so queries read from the table named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the ZALLELIO schema, not the default dbo. Queries and migrations
            // must use the same schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Sozialanalyseprofile");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause off, saves fetch generated values such as ID in another way.
            // SQL Server does not accept a plain OUTPUT clause on a table that has enabled
            // triggers, so this setting keeps saves working in that case.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the TechDaten complex property as a nested group of values with no identity of
        /// its own, flattened into the owning row.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds the complex property to the given entity type and returns it after all twelve
            /// inner properties and the table mapping are set; the propertyCount of 12 matches the
            /// properties added below.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.Sozialanalyseprofile.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(Sozialanalyseprofile).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Sozialanalyseprofile).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12);
                // The complex type is where the inner properties live; adding them to the entity
                // type instead would make them ordinary top-level columns.
                var techDaten_Type = techDaten.ComplexType;

                // TechDatenType maps named private fields rather than auto-property backing
                // fields, so EF bypasses any logic in the property setters when it loads values.
                var archiviert = techDaten_Type.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                // Each inner column name puts TechDaten in front of the property name, so
                // Archiviert is stored in column TechDatenArchiviert; this keeps the names apart
                // from the owner's own columns.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var archiviertDatum = techDaten_Type.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 4 limits the column to four characters, so a longer user value fails
                // when it is saved to the database.
                var archiviertUser = techDaten_Type.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Non-nullable DateTime with sentinel DateTime.MinValue, so the column is NOT NULL
                // and an unset date is stored as 0001-01-01 unless code sets it first.
                var erstelltDatum = techDaten_Type.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // No nullable flag is passed, so ErstelltUser is required, unlike the other user
                // columns, and is also limited to four characters.
                var erstelltUser = techDaten_Type.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = techDaten_Type.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = techDaten_Type.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is only a mapped bool column; this model sets no query filter on it,
                // so rows marked deleted still come back from queries unless a filter is added
                // elsewhere.
                var geloescht = techDaten_Type.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = techDaten_Type.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = techDaten_Type.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The one user-facing string here with a longer limit: up to 50 characters, stored
                // in TechDatenV5DbName.
                var v5DbName = techDaten_Type.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int stored in TechDatenV5ID; it has no key, index or foreign key in
                // this model.
                var v5ID = techDaten_Type.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Repeats the owner's schema and table so the complex type's columns are created
                // and queried in ZALLELIO.Sozialanalyseprofile; a different table name here would
                // split the mapping.
                techDaten_Type.AddAnnotation("Relational:FunctionName", null);
                techDaten_Type.AddAnnotation("Relational:Schema", "ZALLELIO");
                techDaten_Type.AddAnnotation("Relational:SqlQuery", null);
                techDaten_Type.AddAnnotation("Relational:TableName", "Sozialanalyseprofile");
                techDaten_Type.AddAnnotation("Relational:ViewName", null);
                techDaten_Type.AddAnnotation("Relational:ViewSchema", null);
                return techDaten;
            }
        }
    }
}
