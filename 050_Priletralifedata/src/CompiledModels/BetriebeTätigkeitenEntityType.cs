/*
 * Builds EF Core runtime metadata for the BetriebeTätigkeiten entity by hand: its scalar columns,
 * its key, an index, the required link to Betriebe, its table mapping and the embedded TechDaten
 * audit block. Create registers the entity's properties, key and index on the RuntimeModel.
 * CreateForeignKey1 looks up properties and keys by name, so it needs Create to have run for both
 * this entity and Betriebe. CreateAnnotations then attaches the table, schema and SQL Server
 * settings. All property names, backing fields, lengths and nullability here must match the entity
 * classes and the database table, or EF will fail or misread data.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the class as EF Core internal API, so using it from application code raises an
    /// analyzer warning; it is meant to be called while the runtime model is assembled.
    /// </summary>
    [EntityFrameworkInternal]
    public class BetriebeTätigkeitenEntityType
    {
        /// <summary>
        /// Adds the entity type and all its scalar and complex members to the model and returns it,
        /// so the caller can pass it to CreateForeignKey1 and CreateAnnotations. baseEntityType
        /// stays null unless the entity is part of an inheritance hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts describe what this method adds below: eight scalar properties, the
            // TechDaten complex property, one unnamed index and one key. The navigation and the
            // foreign key are added later in CreateForeignKey1. Keep the counts in step with any
            // member you add or remove.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.BetriebeTätigkeiten",
                typeof(BetriebeTätigkeiten),
                baseEntityType,
                propertyCount: 8,
                complexPropertyCount: 1,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The primary key column. OnAdd with sentinel 0 means an entity whose ID is still 0 is
            // treated as new, and the database supplies the value on insert. Throw after save
            // makes EF raise an exception if code changes the ID of an entity that is already
            // saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(BetriebeTätigkeiten).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BetriebeTätigkeiten).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps the ID to a SQL Server IDENTITY column, so inserts omit the value and EF reads
            // back the one the database assigned.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable string with no maxLength, so it maps to the provider's unbounded string
            // column type. PreferField makes EF read and write the auto-property's backing field
            // directly and skip any setter logic.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(BetriebeTätigkeiten).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BetriebeTätigkeiten).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // Value generation is explicitly off for every column except ID, so EF always sends
            // the values held in the entity.
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Foreign key to Betriebe, wired up in CreateForeignKey1. It is a non-nullable int, so
            // every row must reference an existing Betrieb, and the sentinel 0 counts as "not yet
            // set".
            var betriebID = runtimeEntityType.AddProperty(
                "BetriebID",
                typeof(int),
                propertyInfo: typeof(BetriebeTätigkeiten).GetProperty("BetriebID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BetriebeTätigkeiten).GetField("<BetriebID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            betriebID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Limited to 20 characters and nullable; a longer value is rejected by the database
            // column, not trimmed by EF.
            var dKZ = runtimeEntityType.AddProperty(
                "DKZ",
                typeof(string),
                propertyInfo: typeof(BetriebeTätigkeiten).GetProperty("DKZ", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BetriebeTätigkeiten).GetField("<DKZ>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 20,
                nullable: true);
            dKZ.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Up to 50 characters, nullable. This is a single string column, so any list of
            // classes must fit into that one value.
            var führerscheinklassen = runtimeEntityType.AddProperty(
                "Führerscheinklassen",
                typeof(string),
                propertyInfo: typeof(BetriebeTätigkeiten).GetProperty("Führerscheinklassen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BetriebeTätigkeiten).GetField("<Führerscheinklassen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 50,
                nullable: true);
            führerscheinklassen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MinAlter and MinSchulabschluss are nullable ints, so null and 0 are stored as
            // distinct values.
            var minAlter = runtimeEntityType.AddProperty(
                "MinAlter",
                typeof(int?),
                propertyInfo: typeof(BetriebeTätigkeiten).GetProperty("MinAlter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BetriebeTätigkeiten).GetField("<MinAlter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            minAlter.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var minSchulabschluss = runtimeEntityType.AddProperty(
                "MinSchulabschluss",
                typeof(int?),
                propertyInfo: typeof(BetriebeTätigkeiten).GetProperty("MinSchulabschluss", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BetriebeTätigkeiten).GetField("<MinSchulabschluss>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            minSchulabschluss.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other strings, this one omits nullable: true, so the column is required.
            // Saving with null fails, and values are limited to 200 characters.
            var tätigkeit = runtimeEntityType.AddProperty(
                "Tätigkeit",
                typeof(string),
                propertyInfo: typeof(BetriebeTätigkeiten).GetProperty("Tätigkeit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BetriebeTätigkeiten).GetField("<Tätigkeit>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 200);
            tätigkeit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten block before the key and index. Its twelve columns live in this
            // entity's own table instead of a separate one.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // Single-column primary key on ID. CreateForeignKey1 on other entities that point here
            // would find it through FindKey on ID.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on BetriebID, so lookups of all Tätigkeiten for one Betrieb, and the
            // cascade delete, do not need a full scan.
            var index = runtimeEntityType.AddIndex(
                new[] { betriebID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Connects BetriebeTätigkeiten.BetriebID to the ID key of Betriebe and adds navigations on
        /// both sides. Both entity types must already hold the named properties and the key.
        /// Otherwise the FindProperty and FindKey lookups return null and the foreign key cannot be
        /// built.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required with cascade delete: deleting a Betrieb also deletes its Tätigkeiten, both
            // for tracked entities and through the database constraint EF expects.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BetriebID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation on the dependent side. Loading a BetriebeTätigkeiten with
            // Include fills Betrieb through its backing field.
            var betrieb = declaringEntityType.AddNavigation("Betrieb",
                runtimeForeignKey,
                onDependent: true,
                typeof(Betriebe),
                propertyInfo: typeof(BetriebeTätigkeiten).GetProperty("Betrieb", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BetriebeTätigkeiten).GetField("<Betrieb>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // Collection navigation on the principal side. EF fills Betriebe.Tätigkeiten, typed as
            // List<BetriebeTätigkeiten>, with every row whose BetriebID equals that Betrieb's ID.
            var tätigkeiten = principalEntityType.AddNavigation("Tätigkeiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<BetriebeTätigkeiten>),
                propertyInfo: typeof(Betriebe).GetProperty("Tätigkeiten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Betriebe).GetField("<Tätigkeiten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping after the structure exists. The null function, query and
        /// view entries mean the entity maps only to the table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // All reads and writes go to QBASE.BetriebeTätigkeiten; changing the schema or table
            // name here redirects every query.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "BetriebeTätigkeiten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Turns off SQL Server's OUTPUT clause for this table, so SaveChanges reads the
            // generated ID back without an OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the metadata for the TechDaten value, which is stored inline as columns of the
        /// owner's table and has no key of its own.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Registers TechDaten and its twelve scalar properties on the declaring entity type
            /// and returns the complex property. Each property sets an explicit column name with
            /// the TechDaten prefix, so the names stay fixed.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // Not marked nullable. The propertyCount of 12 matches the properties added below,
                // and the string is the complex type's name within the model.
                var techDaten = declaringType.AddComplexProperty("TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.BetriebeTätigkeiten.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(BetriebeTätigkeiten).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(BetriebeTätigkeiten).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 12);

                // Properties go onto the complex type, not onto the entity. This is how the same
                // TechDatenType shape can be mapped again for other entities.
                var complexType = techDaten.ComplexType;

                // Unlike the entity's properties, these use explicit private fields such as
                // _archiviert. PreferField writes straight into them when materializing rows.
                var archiviert = complexType.AddProperty(
                    "Archiviert", typeof(bool),
                    typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public),
                    typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                // Sets the column to TechDatenArchiviert; renaming the CLR property would not
                // change the column unless this annotation changes too.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable timestamp; null stands for "not archived" separately from the
                // Archiviert flag, and the code keeps no rule tying the two together.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum", typeof(DateTime?),
                    typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public),
                    typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser", typeof(string),
                    typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public),
                    typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4,
                    nullable: true);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Non-nullable. The sentinel is default(DateTime), so an unset value is stored as
                // that minimum date unless the application fills it in before saving.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum", typeof(DateTime),
                    typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public),
                    typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required string limited to four characters, like the other user columns. A
                // longer user value makes the insert fail at the database.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser", typeof(string),
                    typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public),
                    typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The change columns follow the same pattern as the Archiviert columns: a nullable
                // timestamp plus a nullable user of up to four characters.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum", typeof(DateTime?),
                    typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public),
                    typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser", typeof(string),
                    typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public),
                    typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4,
                    nullable: true);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Plain bool column; nothing in this model filters rows where it is true, so any
                // soft-delete filtering must happen elsewhere.
                var geloescht = complexType.AddProperty(
                    "Geloescht", typeof(bool),
                    typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public),
                    typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum", typeof(DateTime?),
                    typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public),
                    typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser", typeof(string),
                    typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public),
                    typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4,
                    nullable: true);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Up to 50 characters; together with V5ID it forms a pair of nullable reference
                // columns.
                var v5DbName = complexType.AddProperty(
                    "V5DbName", typeof(string),
                    typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public),
                    typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 50,
                    nullable: true);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int so rows without a value store null instead of 0.
                var v5ID = complexType.AddProperty(
                    "V5ID", typeof(int?),
                    typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public),
                    typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Repeats the owner's table and schema so the complex type's columns resolve to
                // QBASE.BetriebeTätigkeiten; these must match CreateAnnotations or the columns
                // would point at a different table.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "BetriebeTätigkeiten");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property. Create in the outer class ignores the result,
                // because the property is already attached to the declaring type.
                return techDaten;
            }
        }
    }
}
