/*
 * Builds the Entity Framework Core runtime metadata for the BerichtshefteEinträge entity and maps
 * it to a SQL Server table. Create registers the entity type with four scalar properties, the
 * TechDaten and Zeitraum complex properties, a primary key on ID and a non-unique index on
 * BerichtsheftID. CreateForeignKey1 then links BerichtsheftID to the ID key of the Berichtshefte
 * entity type and adds a navigation on each side. CreateAnnotations and the two nested builders
 * point the entity and both complex types at table BerichtshefteEinträge in schema QNOTE, so all
 * their columns share one row. Create has to run for both entity types before CreateForeignKey1,
 * because the foreign key looks up properties and keys that Create adds.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds static builders only and keeps no state of its own; the attribute marks the type as
    /// internal Entity Framework Core surface.
    /// </summary>
    [EntityFrameworkInternal]
    public class BerichtshefteEinträgeEntityType
    {
        /// <summary>
        /// The counts passed to AddEntityType size the entity's member collections in advance, so
        /// they must change along with any property, complex property, key, index or foreign key
        /// that is added or removed. A null baseEntityType makes this a root type, and
        /// derivedTypesCount 0 means nothing inherits from it.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // propertyCount 4 covers ID, Anwesenheitstyp, BerichtsheftID and Eigenschaften only.
            // The columns of the complex properties are counted inside their own complex types, as
            // 12 and 2.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.BerichtshefteEinträge",
                typeof(BerichtshefteEinträge),
                baseEntityType,
                propertyCount: 4,
                complexPropertyCount: 2,
                derivedTypesCount: 0,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is filled in by the database on insert: OnAdd together with the IdentityColumn
            // strategy makes SQL Server assign the value. Sentinel 0 means an entity whose ID is
            // still 0 counts as having no key yet, so a new entry with ID 0 is inserted and
            // receives a store value. Throw makes SaveChanges fail if ID is changed after the row
            // has been saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(BerichtshefteEinträge).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträge).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // PreferField makes EF read and write the compiler backing field directly, so any
            // logic in the property setter is skipped on materialization. Strategy None keeps this
            // int an ordinary column, not an identity column.
            var anwesenheitstyp = runtimeEntityType.AddProperty(
                "Anwesenheitstyp",
                typeof(int),
                propertyInfo: typeof(BerichtshefteEinträge).GetProperty("Anwesenheitstyp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträge).GetField("<Anwesenheitstyp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            anwesenheitstyp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The FindProperty call in CreateForeignKey1 and the index below both rely on this
            // property name, so a rename must be made in all three places.
            var berichtsheftID = runtimeEntityType.AddProperty(
                "BerichtsheftID",
                typeof(int),
                propertyInfo: typeof(BerichtshefteEinträge).GetProperty("BerichtsheftID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträge).GetField("<BerichtsheftID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            berichtsheftID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is the only scalar property that allows null. It carries no maximum length
            // here, so the provider's default string length applies to it.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(BerichtshefteEinträge).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträge).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The two complex properties are added after the scalar ones. Each one puts its fields
            // as extra prefixed columns in this entity's own table and does not create a separate
            // table.
            TechDatenComplexProperty.Create(runtimeEntityType);

            ZeitraumComplexProperty.Create(runtimeEntityType);

            // The key consists of ID alone. Any relationship that targets this entity has to find
            // this single-property key.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // The index is non-unique, so many entries can carry the same BerichtsheftID. This
            // matches the one-to-many relationship that CreateForeignKey1 builds on that column.
            var index = runtimeEntityType.AddIndex(
                new[] { berichtsheftID },
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// declaringEntityType is the dependent BerichtshefteEinträge type and principalEntityType
        /// is Berichtshefte. The principal's key on ID has to exist already, otherwise FindKey has
        /// nothing to return. Cascade means deleting a Berichtshefte row also deletes its entries.
        /// required true means every entry must reference an existing principal.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BerichtsheftID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // This is the reference navigation on the dependent side. The property lookup also
            // accepts non-public properties, so the accessor may have any visibility.
            var berichtsheft = declaringEntityType.AddNavigation("Berichtsheft",
                runtimeForeignKey,
                onDependent: true,
                typeof(Berichtshefte),
                propertyInfo: typeof(BerichtshefteEinträge).GetProperty("Berichtsheft", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BerichtshefteEinträge).GetField("<Berichtsheft>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // This is the collection side, held as a List<BerichtshefteEinträge> on Berichtshefte.
            // Both navigations are attached to the same runtimeForeignKey, which lets EF keep the
            // reference and the collection consistent with BerichtsheftID during fixup.
            var einträge = principalEntityType.AddNavigation("Einträge",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<BerichtshefteEinträge>),
                propertyInfo: typeof(Berichtshefte).GetProperty("Einträge", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Berichtshefte).GetField("<Einträge>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Null function, query and view annotations leave the entity mapped to a plain table only.
        /// UseSqlOutputClause false tells the SQL Server provider not to use an OUTPUT clause when
        /// it reads back the identity ID after an insert or update.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QNOTE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "BerichtshefteEinträge");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// TechDatenComplexProperty maps a TechDatenType value onto twelve columns of the entity
        /// row, each prefixed with TechDaten.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 must equal the number of AddProperty calls below: three bools
                // or dates for each of the archived, created, changed and deleted groups, plus
                // V5DbName and V5ID.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.BerichtshefteEinträge.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(BerichtshefteEinträge).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(BerichtshefteEinträge).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 12);

                var runtimeComplexType = techDaten.ComplexType;

                // TechDatenType stores its values in explicitly named fields such as _archiviert,
                // and PreferField writes those fields directly. A renamed field makes GetField
                // return null, and EF would then fall back to the property. The explicit column
                // name keeps the prefixed form TechDatenArchiviert in the shared table.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The nullable DateTime lets an entry that was never archived keep this column
                // null.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // A maximum length of 4 bounds the user code columns. A longer value goes beyond
                // the declared column length when it is saved.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only non-nullable DateTime in TechDaten. Its sentinel is
                // the default DateTime value, which EF treats as "not set".
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser has no nullable flag, unlike the archived, changed and deleted user
                // columns, so it is required and limited to 4 characters.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser are nullable, so a row that was never changed
                // keeps both columns null.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a plain bool column with sentinel false. No query filter is set up
                // in this file, so rows flagged here are not excluded automatically.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is the only TechDaten string that allows up to 50 characters.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int with no identity strategy, so its value always comes from
                // the application.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These annotations repeat the table name and schema of CreateAnnotations so that
                // the complex columns land in the same table. If the entity's table changes, these
                // must change with it.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QNOTE");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "BerichtshefteEinträge");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return techDaten;
            }
        }

        /// <summary>
        /// ZeitraumComplexProperty maps a ZeitraumType value onto the two nullable columns
        /// ZeitraumVon and ZeitraumBis.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 2 matches the Bis and Von properties added below.
                var zeitraum = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(ZeitraumType),
                    "Priletra.life.data.EntityClasses.BerichtshefteEinträge.Zeitraum#ZeitraumType",
                    typeof(ZeitraumType),
                    propertyInfo: typeof(BerichtshefteEinträge).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(BerichtshefteEinträge).GetField("<Zeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 2);

                var runtimeComplexType = zeitraum.ComplexType;

                // The field names bis and von must match ZeitraumType exactly, because GetField
                // returns null for a field it cannot find. Both columns allow null, and nothing
                // here requires Von to be earlier than Bis.
                var bis = runtimeComplexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var von = runtimeComplexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Like TechDaten, the complex type repeats the entity's table and schema, so
                // ZeitraumVon and ZeitraumBis stay in the BerichtshefteEinträge row.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QNOTE");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "BerichtshefteEinträge");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return zeitraum;
            }
        }
    }
}
