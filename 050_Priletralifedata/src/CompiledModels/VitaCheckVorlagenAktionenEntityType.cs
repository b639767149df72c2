/*
 * Builds the Entity Framework Core runtime metadata for the VitaCheckVorlagenAktionen entity: its
 * scalar columns, the TechDaten complex property, its primary key, two indexes, two foreign keys
 * with their navigations, and its SQL Server table mapping. Create registers the entity type on a
 * RuntimeModel and has to run first. CreateForeignKey1 and CreateForeignKey2 look up KategorieID,
 * StatusID and the principal's ID by name, so those properties and the principal's key must
 * already exist. Each foreign-key method adds a navigation on both ends, which is why it also
 * takes the principal entity type. CreateAnnotations then attaches the table settings, and the
 * nested TechDatenComplexProperty maps twelve more columns into the same table.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static builder methods that fill in metadata objects passed to them; the class
    /// keeps no state of its own between calls.
    /// </summary>
    [EntityFrameworkInternal]
    public class VitaCheckVorlagenAktionenEntityType
    {
        /// <summary>
        /// Adds the entity type to the model, then adds its seven scalar properties, the complex
        /// property, the key and the indexes in that order. The key and indexes are built from the
        /// property objects returned earlier in this method, so they must come after them. When
        /// baseEntityType is null, the entity has no base type in the model.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what this class adds. There are seven AddProperty calls below and
            // one complex property, TechDaten. The two navigations are Kategorie and Status, added
            // in the foreign-key methods. There are also two foreign keys, the two unnamed indexes
            // on KategorieID and StatusID, and one key on ID. Keep these numbers in step whenever
            // a member is added to or removed from the mapping.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.VitaCheckVorlagenAktionen",
                typeof(VitaCheckVorlagenAktionen),
                baseEntityType,
                propertyCount: 7,
                complexPropertyCount: 1,
                navigationCount: 2,
                skipNavigationCount: 0,
                servicePropertyCount: 0,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                namedIndexCount: 0,
                keyCount: 1);

            // PreferField makes EF read and write the auto-property's backing field directly
            // instead of going through the ID getter and setter. ID is filled on insert (OnAdd). A
            // sentinel of 0 means an ID still holding 0 counts as unset, so the database supplies
            // the value. afterSaveBehavior Throw makes EF raise an error if a saved entity's ID is
            // changed and saved again.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(VitaCheckVorlagenAktionen).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VitaCheckVorlagenAktionen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks ID as a SQL Server IDENTITY column. A new row therefore gets its number from
            // the database, and EF writes it back into the entity after the save.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Required string column. No maxLength is given here, unlike Ort and Zeitraum, so no
            // length limit is set in this mapping.
            var aktion = runtimeEntityType.AddProperty(
                "Aktion",
                typeof(string),
                propertyInfo: typeof(VitaCheckVorlagenAktionen).GetProperty("Aktion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VitaCheckVorlagenAktionen).GetField("<Aktion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Strategy None tells the SQL Server provider that this column gets no identity or
            // other database-made value. The same holds for every non-key column below.
            aktion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional date and time value. It is nullable on both the CLR side and the column
            // side, so rows may leave it empty.
            var erinnerung = runtimeEntityType.AddProperty(
                "Erinnerung",
                typeof(DateTime?),
                propertyInfo: typeof(VitaCheckVorlagenAktionen).GetProperty("Erinnerung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VitaCheckVorlagenAktionen).GetField("<Erinnerung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            erinnerung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable foreign key column for the Kategorie relationship built in
            // CreateForeignKey1. As with ID, the sentinel 0 is the value an unset int holds.
            var kategorieID = runtimeEntityType.AddProperty(
                "KategorieID",
                typeof(int),
                propertyInfo: typeof(VitaCheckVorlagenAktionen).GetProperty("KategorieID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VitaCheckVorlagenAktionen).GetField("<KategorieID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            kategorieID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text limited to 200 characters. A null value is allowed because nullable is
            // true.
            var ort = runtimeEntityType.AddProperty(
                "Ort",
                typeof(string),
                propertyInfo: typeof(VitaCheckVorlagenAktionen).GetProperty("Ort", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VitaCheckVorlagenAktionen).GetField("<Ort>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200);
            ort.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, unlike KategorieID. A null here means the row has no Status, which
            // makes the relationship in CreateForeignKey2 optional.
            var statusID = runtimeEntityType.AddProperty(
                "StatusID",
                typeof(int?),
                propertyInfo: typeof(VitaCheckVorlagenAktionen).GetProperty("StatusID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VitaCheckVorlagenAktionen).GetField("<StatusID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            statusID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text limited to 100 characters.
            var zeitraum = runtimeEntityType.AddProperty(
                "Zeitraum",
                typeof(string),
                propertyInfo: typeof(VitaCheckVorlagenAktionen).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VitaCheckVorlagenAktionen).GetField("<Zeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 100);
            zeitraum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds TechDaten and its twelve columns to this entity type. The returned complex
            // property is not needed here, so the result is dropped.
            VitaCheckVorlagenAktionenEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key consists of ID alone. SetPrimaryKey turns this key into the one that
            // CreateForeignKey1 and CreateForeignKey2 find by ID on principal types, and that
            // other entities referencing this one would use.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on the KategorieID foreign key column. Lookups of all actions for one
            // category can use it.
            var index = runtimeEntityType.AddIndex(
                new[] { kategorieID });

            // Unnamed index on StatusID. It matches the second foreign key in the same way the
            // index above matches the first.
            var index0 = runtimeEntityType.AddIndex(
                new[] { statusID });

            // At this point the entity has properties, a key and indexes, but still lacks foreign
            // keys, navigations and table annotations. Those are added by the other static methods
            // of this class.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links each action to its category. The principal type must already have its own ID
        /// property registered as a key; otherwise FindKey finds nothing to point at.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // required true fits the non-nullable KategorieID, so every action must belong to a
            // category. With Cascade, deleting a category also deletes its actions. For example,
            // removing category 5 removes every row whose KategorieID is 5.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KategorieID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // Reference navigation on the dependent side (onDependent true). From an action it
            // reaches its VitaCheckVorlagenKategorien instance through the Kategorie property. The
            // binding flags include NonPublic, so the property and field are found whatever their
            // access level.
            var kategorie = declaringEntityType.AddNavigation("Kategorie",
                runtimeForeignKey,
                onDependent: true,
                typeof(VitaCheckVorlagenKategorien),
                propertyInfo: typeof(VitaCheckVorlagenAktionen).GetProperty("Kategorie", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VitaCheckVorlagenAktionen).GetField("<Kategorie>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection on the principal side, declared as
            // List<VitaCheckVorlagenAktionen>. EF keeps a category's Aktionen list and each
            // action's Kategorie reference pointing at the same pair through this one foreign key.
            var aktionen = principalEntityType.AddNavigation("Aktionen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<VitaCheckVorlagenAktionen>),
                propertyInfo: typeof(VitaCheckVorlagenKategorien).GetProperty("Aktionen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VitaCheckVorlagenKategorien).GetField("<Aktionen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links each action to an optional status. Like CreateForeignKey1, it needs Create to have
        /// run on the declaring type and needs a key on ID in the principal type.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // No required argument is passed, so the relationship follows the nullable StatusID.
            // With ClientSetNull, when a status is deleted, EF sets StatusID to null on the
            // actions it is tracking; the actions themselves are not deleted.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("StatusID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Reference navigation from an action to its VitaCheckVorlagenStatus through the
            // Status property, found through its auto-property backing field.
            var status = declaringEntityType.AddNavigation("Status",
                runtimeForeignKey,
                onDependent: true,
                typeof(VitaCheckVorlagenStatus),
                propertyInfo: typeof(VitaCheckVorlagenAktionen).GetProperty("Status", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VitaCheckVorlagenAktionen).GetField("<Status>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection on the status type. Unlike the category side, it is named
            // VitaCheckVorlagenAktionen rather than Aktionen, so code walking from a status uses
            // that property name.
            var vitaCheckVorlagenAktionen = principalEntityType.AddNavigation("VitaCheckVorlagenAktionen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<VitaCheckVorlagenAktionen>),
                propertyInfo: typeof(VitaCheckVorlagenStatus).GetProperty("VitaCheckVorlagenAktionen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VitaCheckVorlagenStatus).GetField("<VitaCheckVorlagenAktionen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to a plain table in schema ZALLELIO. The null function, SQL query and view
        /// entries mean it is never read from a view, a function or raw SQL.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // FunctionName, SqlQuery, ViewName and ViewSchema are stored as explicit nulls. Only
            // the schema and table name below carry values.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name equals the entity class name, and the complex type below repeats the
            // same name. Changing one without the other would place the TechDaten columns in a
            // different table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "VitaCheckVorlagenAktionen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this false, SQL Server saves fetch values such as the new identity ID without
            // using an OUTPUT clause in the insert or update statement.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        /// <summary>
        /// Nested builder for the TechDaten complex property. It is called only from Create, after
        /// the entity type exists and before the key is set.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds the complex property to declaringType, then adds the twelve TechDatenType
            /// members to its complex type and maps them onto the owner's table. The returned
            /// complex property is the TechDaten member itself.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // A complex property has no key of its own; its values are stored in the owning
                // row. The third argument is the complex type's name within the model, made from
                // the owning entity, the property and the CLR type. propertyCount 12 matches the
                // AddProperty calls that follow.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.VitaCheckVorlagenAktionen.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(VitaCheckVorlagenAktionen).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(VitaCheckVorlagenAktionen).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 12);
                // The columns below are added to the complex type, not to the complex property.
                // Later mapping changes for TechDaten members have to go through
                // runtimeComplexType.
                var runtimeComplexType = techDaten.ComplexType;

                // TechDatenType uses named private fields such as _archiviert instead of
                // auto-property backing fields. With PreferField, EF writes these fields directly,
                // so any logic in the TechDatenType setters does not run when rows are loaded. A
                // sentinel of false is the value an unset bool holds.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                // Gives each TechDaten member its own column name. The prefix TechDaten is put in
                // front of the member name, so Archiviert is stored in TechDatenArchiviert.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date, stored in TechDatenArchiviertDatum.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional user text limited to 4 characters. The other user columns below use the
                // same limit.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required date and time with no null allowed. Its sentinel is the default
                // DateTime of year 1, January 1, midnight, with unspecified kind, which is the
                // value an unset field holds.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The only user column in TechDaten that is required. A value of at most 4
                // characters must be present in every row.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional change date. It is nullable like the other Datum columns except
                // ErstelltDatum.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional user text of up to 4 characters, stored in TechDatenGeaendertUser.
                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required bool with sentinel false, mapped the same way as Archiviert. It is
                // stored in TechDatenGeloescht.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional date, stored in TechDatenGeloeschtDatum.
                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional user text of up to 4 characters, stored in TechDatenGeloeschtUser.
                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional text of up to 50 characters. It is the longest string column in
                // TechDaten.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional int, stored in TechDatenV5ID. It is not part of any key or index in
                // this mapping.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Repeats the owner's schema and table for the complex type. This keeps all twelve
                // TechDaten columns in the same ZALLELIO.VitaCheckVorlagenAktionen table as the
                // entity's own columns.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "VitaCheckVorlagenAktionen");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property, not its complex type. Create ignores the result,
                // so callers that need the type must read ComplexType from it.
                return techDaten;
            }
        }
    }
}
