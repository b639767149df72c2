/*
 * Builds the runtime Entity Framework Core metadata for the Berufsdaten entity: an int key
 * TeilnehmerID, two complex properties whose columns are flattened into the same SQL Server table
 * row, and a required one-to-one link to PersonenBase. Create must run first, because
 * CreateForeignKey1 looks up the TeilnehmerID property by name on the declaring type.
 * CreateForeignKey1 also needs the PersonenBase entity type to already have a key over its ID
 * property. CreateAnnotations only attaches the table mapping. The two nested classes are called
 * from Create, and each adds one complex property with its own prefixed columns.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;


#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods and no instance state; every method works on the
    /// RuntimeModel or RuntimeEntityType passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class BerufsdatenEntityType
    {
        /// <summary>
        /// Registers Berufsdaten in the model and returns the entity type, so the caller can pass
        /// it on to CreateForeignKey1 and CreateAnnotations. baseEntityType stays null unless a
        /// caller supplies one.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts declare the members up front: one scalar property, two complex
            // properties, five navigations, one foreign key and one key; of these, Create adds
            // only the scalar property, the complex properties and the key.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Berufsdaten",
                typeof(Berufsdaten),
                baseEntityType,
                propertyCount: 1,
                complexPropertyCount: 2,
                navigationCount: 5,
                foreignKeyCount: 1,
                keyCount: 1);

            // TeilnehmerID is the table's only scalar column and doubles as the foreign key in
            // CreateForeignKey1. PropertySaveBehavior.Throw makes EF raise an exception if the
            // value is changed after the row was saved. Sentinel 0 is the value EF treats as "not
            // set" for this int.
            var teilnehmerID = runtimeEntityType.AddProperty(
                "TeilnehmerID",
                typeof(int),
                propertyInfo: typeof(Berufsdaten).GetProperty("TeilnehmerID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Berufsdaten).GetField("<TeilnehmerID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // No SQL Server identity or sequence generates this key; the value must be assigned,
            // matching the ID of the related person.
            teilnehmerID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex properties are added before the key is defined. Their columns live in
            // the Berufsdaten row rather than in separate tables.
            AktTätigkeitComplexProperty.Create(runtimeEntityType);
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key has exactly one part, so a Berufsdaten row is identified only by
            // TeilnehmerID. Because CreateForeignKey1 also points TeilnehmerID at the person's ID,
            // each person can own at most one row.
            var key = runtimeEntityType.AddKey(
                new[] { teilnehmerID });
            // Promotes the key just built to primary key; the unique foreign key later reuses the
            // same column.
            runtimeEntityType.SetPrimaryKey(key);

            // The returned type is the declaringEntityType that CreateForeignKey1 expects.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links Berufsdaten (dependent) to PersonenBase (principal) through TeilnehmerID → ID,
        /// then adds navigations in both directions, and returns the foreign key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // unique: true together with required: true makes this a one-to-one relationship in
            // which every Berufsdaten must reference an existing person. DeleteBehavior.Restrict
            // means EF does not delete the Berufsdaten row when its person is deleted.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnehmerID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                unique: true,
                required: true);

            // Dependent-side navigation Person, typed as PersonenBase and bound to the
            // auto-property backing field. eagerLoaded: true makes EF include the person
            // automatically in every query for Berufsdaten, unless the query calls
            // IgnoreAutoIncludes.
            var person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(PersonenBase),
                propertyInfo: typeof(Berufsdaten).GetProperty("Person", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Berufsdaten).GetField("<Person>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            // Inverse navigation on PersonenBase, reached through the same foreign key with
            // onDependent: false. It is not eager-loaded, so loading a person does not pull in its
            // Berufsdaten unless a query includes it.
            var berufsdaten = principalEntityType.AddNavigation("Berufsdaten",
                runtimeForeignKey,
                onDependent: false,
                typeof(Berufsdaten),
                propertyInfo: typeof(PersonenBase).GetProperty("Berufsdaten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PersonenBase).GetField("<Berufsdaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The caller holds on to this key only if it needs it; both navigations are already
            // attached to the entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table ZALLELIO.Berufsdaten.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function name, SQL query and view name/schema mean the type is mapped only to
            // the table, not to a function, a raw query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table sits in the ZALLELIO schema, and both complex types repeat that schema and
            // table name, since their columns are stored in the same row.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Berufsdaten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, EF builds INSERT and UPDATE statements for this table without an OUTPUT
            // clause to read values back from the database.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Adds the AktTätigkeit complex property, typed TätigkeitType, with two string columns
        /// stored in the Berufsdaten row.
        /// </summary>
        public static class AktTätigkeitComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The complex type name combines the owning entity, the property and the CLR type,
                // so that TätigkeitType used elsewhere gets a separate complex type.
                // propertyCount: 2 matches the Bezeichnung and Schlüssel properties added below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "AktTätigkeit",
                    typeof(TätigkeitType),
                    "Priletra.life.data.EntityClasses.Berufsdaten.AktTätigkeit#TätigkeitType",
                    typeof(TätigkeitType),
                    propertyInfo: typeof(Berufsdaten).GetProperty("AktTätigkeit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Berufsdaten).GetField("<AktTätigkeit>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2);

                // Scalar properties of the complex part are added to this complex type, not to the
                // entity type.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;
                // Optional text of at most 255 characters. PreferField makes EF read and write the
                // private _bezeichnung field directly, so any logic in the property accessors is
                // skipped when rows are loaded or saved.
                var bezeichnung = runtimeComplexType.AddProperty(
                    "Bezeichnung",
                    typeof(string),
                    propertyInfo: typeof(TätigkeitType).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TätigkeitType).GetField("_bezeichnung", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 255);
                // Column names are prefixed with the complex property name to keep them distinct
                // in the shared table, for example AktTätigkeit + Bezeichnung →
                // AktTätigkeitBezeichnung.
                bezeichnung.AddAnnotation("Relational:ColumnName", "AktTätigkeitBezeichnung");
                // As with TeilnehmerID, the database does not generate this column's value; the
                // same setting repeats on every column below.
                bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Schlüssel is nullable and limited to 9 characters, backed by the private
                // _schlüssel field.
                var schlüssel = runtimeComplexType.AddProperty(
                    "Schlüssel",
                    typeof(string),
                    propertyInfo: typeof(TätigkeitType).GetProperty("Schlüssel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TätigkeitType).GetField("_schlüssel", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 9);
                schlüssel.AddAnnotation("Relational:ColumnName", "AktTätigkeitSchlüssel");
                schlüssel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // The complex type repeats the entity's table mapping, so its columns resolve to
                // ZALLELIO.Berufsdaten rather than to a table of their own.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Berufsdaten");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }

        /// <summary>
        /// Adds the TechDaten complex property, whose twelve columns hold archive, create, change
        /// and delete flags, dates and users, plus two V5 values.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount: 12 matches the properties added below, from Archiviert to V5ID.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.Berufsdaten.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(Berufsdaten).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Berufsdaten).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                var runtimeComplexType = runtimeComplexProperty.ComplexType;
                // Non-nullable bool; sentinel false is the value EF treats as unset. Each column
                // below reads and writes its private underscore field because of PreferField.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Nullable DateTime, so an entry with no archive date is stored as NULL.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // The user columns of TechDaten are limited to 4 characters; a longer value does
                // not fit the mapped column length.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // ErstelltDatum is the only non-nullable date here. Its sentinel is DateTime year
                // 1, January 1, midnight, with Kind Unspecified, which is the default(DateTime)
                // value EF treats as not set.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Unlike the other user columns, ErstelltUser has no nullable: true, so EF maps it
                // as a required string of at most 4 characters.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Nullable change date, stored in column TechDatenGeaendertDatum.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Nullable change user of at most 4 characters.
                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Delete flag, a non-nullable bool with sentinel false, mapped like Archiviert.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Nullable delete date; NULL when the row has no delete date.
                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Nullable delete user, again limited to 4 characters.
                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Optional string of at most 50 characters, stored in column TechDatenV5DbName.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Nullable int, so a missing V5ID is stored as NULL rather than 0.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // Same table mapping as the entity and the AktTätigkeit complex type, placing all
                // twelve TechDaten columns in the Berufsdaten row.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Berufsdaten");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Create ignores this return value; the complex property is already registered on
                // the entity type.
                return runtimeComplexProperty;
            }
        }
    }
}
