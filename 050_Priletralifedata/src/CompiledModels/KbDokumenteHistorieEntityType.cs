/*
 * Builds the Entity Framework Core runtime metadata for the KbDokumenteHistorie entity: three
 * scalar properties, a TechDaten complex property holding twelve columns, the primary key on ID,
 * an index on KbDokumentID, and a required one-to-many link to KbDokumente. Create registers the
 * entity type on a RuntimeModel and calls TechDatenComplexProperty.Create for the complex part.
 * CreateForeignKey1 then adds the foreign key and both navigations, and CreateAnnotations maps the
 * type to its schema and table. CreateForeignKey1 finds KbDokumentID on this type and the ID key
 * on the principal by name, so both entity types must be built before it runs. Every member is
 * bound by reflection with exact names, so renaming a property or backing field on the entity
 * classes means these lookups no longer find it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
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
    /// Holds only static methods that fill a RuntimeModel. It keeps no state of its own, and each
    /// method works on the RuntimeEntityType it is given.
    /// </summary>
    [EntityFrameworkInternal]
    public class KbDokumenteHistorieEntityType
    {
        /// <summary>
        /// Returns the new entity type so the same instance can be passed on to CreateForeignKey1
        /// and CreateAnnotations. baseEntityType stays null unless the caller places this entity in
        /// an inheritance hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts give the sizes used for this type's storage. There are three scalars (ID,
            // Beschreibung, KbDokumentID), one complex property (TechDaten), one navigation
            // (KbDokument, added later in CreateForeignKey1), one foreign key, one unnamed index
            // and one key. If a member is added or removed below, the matching count should be
            // changed too.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.KbDokumenteHistorie",
                typeof(KbDokumenteHistorie),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 3,
                complexPropertyCount: 1,
                navigationCount: 1,
                skipNavigationCount: 0,
                propertyBag: false,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is read and written through the auto-property's backing field, not through the
            // setter. Its sentinel is 0, so a new entity with ID 0 counts as having no key yet and
            // the value comes from the database on insert. For example, 0 is left out of the
            // INSERT and the assigned value, say 17, is written back. Because afterSaveBehavior is
            // Throw, changing ID on an entity that is already saved raises an exception.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(KbDokumenteHistorie).GetProperty("ID", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public),
                fieldInfo: typeof(KbDokumenteHistorie).GetField("<ID>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks ID as a SQL Server IDENTITY column, which is where the value generated on add
            // comes from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Beschreibung is a required string with no maxLength, so its column size falls to the
            // provider default. It has no sentinel because its value is never generated.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(KbDokumenteHistorie).GetProperty("Beschreibung", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public),
                fieldInfo: typeof(KbDokumenteHistorie).GetField("<Beschreibung>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // None tells SQL Server mapping that this column gets no generated value.
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Foreign key column for the owning KbDokumente row. It is declared here as a plain
            // int, and its link to KbDokumente is set up in CreateForeignKey1. A value of 0 is its
            // CLR default and does not refer to any document.
            var kbDokumentID = runtimeEntityType.AddProperty(
                "KbDokumentID",
                typeof(int),
                propertyInfo: typeof(KbDokumenteHistorie).GetProperty("KbDokumentID", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public),
                fieldInfo: typeof(KbDokumenteHistorie).GetField("<KbDokumentID>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // Like Beschreibung, this column is always written from the entity and never generated
            // by the database.
            kbDokumentID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten columns to this same entity type. It must run before the key and
            // index steps only because the counts passed to AddEntityType already include it.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key consists only of ID. CreateForeignKey1 on dependents of this type
            // would find it through FindKey on the ID property.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // The unnamed index on KbDokumentID supports lookups of all history rows that belong
            // to one document, as the Historie collection needs.
            var index = runtimeEntityType.AddIndex(
                new[] { kbDokumentID });

            // The returned type has no relational annotations yet. CreateAnnotations adds the
            // schema and table.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links each history row to one KbDokumente through KbDokumentID → KbDokumente.ID. It adds
        /// the navigation on both ends and returns the foreign key. It must run after both entity
        /// types exist, because it resolves their properties and key by name.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Meaning of the flags. required: every history row must reference a document. unique
            // false: one document can have many history rows, matching the List on the principal
            // side. NoAction: deleting a document does not delete its history rows as part of EF's
            // cascade handling.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KbDokumentID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.NoAction,
                unique: false,
                required: true,
                requiredDependent: false);

            // KbDokument is the reference from a history row to its document.
            // FieldDuringConstruction writes the backing field while an entity is materialized and
            // uses the property at other times. The navigation is not included in queries
            // automatically; it can load on first access only if lazy loading is set up on the
            // context.
            var kbDokument = declaringEntityType.AddNavigation("KbDokument",
                runtimeForeignKey,
                onDependent: true,
                typeof(KbDokumente),
                propertyInfo: typeof(KbDokumenteHistorie).GetProperty("KbDokument", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public),
                fieldInfo: typeof(KbDokumenteHistorie).GetField("<KbDokument>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Historie is the inverse collection on KbDokumente, typed as
            // List<KbDokumenteHistorie>. It shares the same foreign key, so setting either end
            // keeps the relationship consistent when changes are detected.
            var historie = principalEntityType.AddNavigation("Historie",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<KbDokumenteHistorie>),
                propertyInfo: typeof(KbDokumente).GetProperty("Historie", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public),
                fieldInfo: typeof(KbDokumente).GetField("<Historie>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The caller receives the foreign key. Both navigations are already attached to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to table VALDELOR.KbDokumenteHistorie. The null function, query and view
        /// annotations mean it is read from the table only.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name means this entity is not mapped to a database function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // All columns, including the TechDaten ones, live in schema VALDELOR.
            runtimeEntityType.AddAnnotation("Relational:Schema", "VALDELOR");
            // A null SQL query means no raw SQL defining query replaces the table.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "KbDokumenteHistorie");
            // Null view name and view schema mean no view mapping is used alongside the table.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves for this table do not use an OUTPUT clause to read back
            // values such as the identity ID.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Defines TechDaten as a complex property, not an owned or separate entity. Its twelve
        /// values are stored as columns of the KbDokumenteHistorie table, each prefixed with
        /// "TechDaten".
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to declaringType and returns it. It has to be called before the
            /// entity type's key is created, from Create.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // nullable false means every KbDokumenteHistorie must carry a TechDaten instance.
                // propertyCount 12 matches the twelve properties added below, from Archiviert to
                // V5ID.
                var techDatenComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.KbDokumenteHistorie.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(KbDokumenteHistorie).GetProperty("TechDaten", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public),
                    fieldInfo: typeof(KbDokumenteHistorie).GetField("<TechDaten>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    propertyCount: 12);

                // The complex type's properties are added to this object, not to the entity type.
                // That is why none of them count toward the entity's propertyCount of 3.
                var techDatenComplex = techDatenComplexProperty.ComplexType;

                // TechDatenType members are bound to explicitly named private fields such as
                // _archiviert, not to auto-property backing fields. Renaming those fields stops
                // the binding from finding them.
                var archiviert = techDatenComplex.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                // The column name is set by hand so the flattened column reads TechDatenArchiviert
                // and matches the existing table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // A nullable DateTime, so an unset value is stored as NULL.
                var archiviertDatum = techDatenComplex.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 4 sets the column and parameter size to four characters. For example,
                // "ABCD" fits and "ABCDE" is longer than the column.
                var archiviertUser = techDatenComplex.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a non-nullable DateTime. Its sentinel is DateTime's default
                // value, so an unset ErstelltDatum is still saved as that default, because the
                // value is never generated.
                var erstelltDatum = techDatenComplex.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only non-nullable one of the four user columns, so it must
                // hold a value on every save, limited to four characters.
                var erstelltUser = techDatenComplex.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser are both nullable, so a row with no change
                // recorded stores NULL in both.
                var geaendertDatum = techDatenComplex.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Same four-character limit as the other user columns.
                var geaendertUser = techDatenComplex.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // A non-nullable bool whose sentinel is false, its CLR default. A row saved
                // without setting it stores false.
                var geloescht = techDatenComplex.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable, like ArchiviertDatum, so only rows that have a value store one.
                var geloeschtDatum = techDatenComplex.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable four-character string, mapped to TechDatenGeloeschtUser.
                var geloeschtUser = techDatenComplex.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters, unlike the four-character user columns. It
                // may be NULL.
                var v5DbName = techDatenComplex.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // A nullable int, so a missing value is stored as NULL instead of 0.
                var v5ID = techDatenComplex.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These annotations repeat the entity's own table mapping on the complex type.
                // They place all twelve TechDaten columns in VALDELOR.KbDokumenteHistorie next to
                // ID, Beschreibung and KbDokumentID.
                techDatenComplex.AddAnnotation("Relational:FunctionName", null);
                techDatenComplex.AddAnnotation("Relational:Schema", "VALDELOR");
                techDatenComplex.AddAnnotation("Relational:SqlQuery", null);
                // This must match the table name set in CreateAnnotations, or the complex columns
                // would be mapped to a different table from their entity.
                techDatenComplex.AddAnnotation("Relational:TableName", "KbDokumenteHistorie");
                techDatenComplex.AddAnnotation("Relational:ViewName", null);
                techDatenComplex.AddAnnotation("Relational:ViewSchema", null);

                // The returned complex property is already attached to declaringType. Create
                // ignores the return value.
                return techDatenComplexProperty;
            }
        }
    }
}
