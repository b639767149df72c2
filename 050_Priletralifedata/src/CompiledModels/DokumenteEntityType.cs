/*
 * Describes to Entity Framework Core how the Dokumente entity maps to the SQL Server table
 * Dokumente in schema LIB, without building the model from conventions at startup: ten scalar
 * properties, the TechDaten complex property flattened into prefixed columns of the same row, one
 * key, two indexes and two required foreign keys. Create builds the entity type and its members on
 * a RuntimeModel. CreateForeignKey1 and CreateForeignKey2 then look properties up by name, so they
 * work only after Create has run on the declaring type and the principal types have their keys.
 * CreateAnnotations adds table-level settings. Every member is bound by reflection to a named
 * property and backing field, so renaming one in the entity classes without updating the strings
 * here makes those lookups return null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks this type as part of EF Core's internal surface, so its API shape may
    /// change between EF Core releases.
    /// </summary>
    [EntityFrameworkInternal]
    public class DokumenteEntityType
    {
        /// <summary>
        /// Builds the Dokumente entity type with its scalar properties, the TechDaten complex
        /// property, the primary key and two indexes, and returns it so the foreign-key methods can
        /// be applied to it; baseEntityType is passed through unchanged.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts are sizing hints for the entity type's member collections; the ten
            // AddProperty calls, the single complex property, the two foreign keys, the two
            // indexes and the one key below match them, so they should be updated together when
            // members are added or removed.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Dokumente",
                typeof(Dokumente),
                baseEntityType,
                propertyCount: 10,
                complexPropertyCount: 1,
                navigationCount: 13,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID is an int generated on insert, and PreferField makes EF read and write the
            // compiler-named backing field directly instead of going through the property
            // accessors.
            var id = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Dokumente).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Dokumente).GetField("<ID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // The identity-column strategy lets SQL Server assign ID; with sentinel 0, an unsaved
            // Dokumente whose ID is 0 gets its value from the database, while a non-zero ID is
            // sent as given, and the Throw save behavior makes SaveChanges fail if ID is changed
            // on a row that already exists.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Beschreibung is a nullable string with no length limit, so its column is unbounded.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(Dokumente).GetProperty("Beschreibung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Dokumente).GetField("<Beschreibung>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            // None states explicitly that SQL Server generates no value for this column; the same
            // annotation follows every non-key property.
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Bezeichnung is not marked nullable, so it is required, and it is capped at 255
            // characters; EF does not check the length before saving, so an overlong value fails
            // in the database.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Dokumente).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Dokumente).GetField("<Bezeichnung>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                maxLength: 255,
                propertyAccessMode: PropertyAccessMode.PreferField);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DokumententypId is the required foreign key to Dokumententypen set up in
            // CreateForeignKey1; sentinel 0 is the value EF treats as unset.
            var dokumententypId = runtimeEntityType.AddProperty(
                "DokumententypId",
                typeof(int),
                propertyInfo: typeof(Dokumente).GetProperty("DokumententypId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Dokumente).GetField("<DokumententypId>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            dokumententypId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LinkID is an optional long with no foreign key defined here, so nothing in this
            // model ties it to another table.
            var linkID = runtimeEntityType.AddProperty(
                "LinkID",
                typeof(long?),
                propertyInfo: typeof(Dokumente).GetProperty("LinkID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Dokumente).GetField("<LinkID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            linkID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LinkType holds a DocumentLinkType enum and is marked as generated on add because the
            // database supplies a default when EF leaves the column out of the INSERT.
            var linkType = runtimeEntityType.AddProperty(
                "LinkType",
                typeof(DocumentLinkType),
                propertyInfo: typeof(Dokumente).GetProperty("LinkType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Dokumente).GetField("<LinkType>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                propertyAccessMode: PropertyAccessMode.PreferField);
            // The sentinel is set from the stored value 0, so a LinkType whose stored form is 0
            // counts as unset and is omitted from the INSERT, letting the column default apply;
            // any other value is written as given.
            linkType.SetSentinelFromProviderValue(0);
            // The database default for LinkType is DocumentLinkType.nichts.
            linkType.AddAnnotation("Relational:DefaultValue", DocumentLinkType.nichts);
            linkType.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PfadId is the required foreign key to DokumentPfade set up in CreateForeignKey2.
            var pfadId = runtimeEntityType.AddProperty(
                "PfadId",
                typeof(int),
                propertyInfo: typeof(Dokumente).GetProperty("PfadId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Dokumente).GetField("<PfadId>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            pfadId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status is a required int with no value generation, so it is always written as held
            // by the entity, 0 included.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(Dokumente).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Dokumente).GetField("<Status>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // StatusText is optional and capped at 255 characters.
            var statusText = runtimeEntityType.AddProperty(
                "StatusText",
                typeof(string),
                propertyInfo: typeof(Dokumente).GetProperty("StatusText", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Dokumente).GetField("<StatusText>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255,
                propertyAccessMode: PropertyAccessMode.PreferField);
            statusText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Tags is an optional unbounded string; any structure inside it is not described here.
            var tags = runtimeEntityType.AddProperty(
                "Tags",
                typeof(string),
                propertyInfo: typeof(Dokumente).GetProperty("Tags", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Dokumente).GetField("<Tags>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            tags.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds TechDaten and its twelve properties to this entity type before the key is
            // defined; the complex type shares the Dokumente row.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key uses ID alone, and SetPrimaryKey makes it the key that tracking and
            // the foreign keys from other types resolve against.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed indexes on the two foreign-key columns support lookups by document type and
            // by path and the joins behind the two navigations.
            var index = runtimeEntityType.AddIndex(
                new[] { dokumententypId });

            var index0 = runtimeEntityType.AddIndex(
                new[] { pfadId });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links Dokumente.DokumententypId to the key on Dokumententypen.Id and adds the
        /// navigations on both ends; the principal type must already have a key on a property named
        /// exactly "Id", and Create must already have added DokumententypId.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required with cascade delete: every Dokumente must reference a Dokumententypen row,
            // and deleting that row deletes its Dokumente as well.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DokumententypId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation on the dependent side, so a loaded Dokumente exposes its
            // document type through Dokumententyp.
            var dokumententyp = declaringEntityType.AddNavigation("Dokumententyp",
                runtimeForeignKey,
                onDependent: true,
                typeof(Dokumententypen),
                propertyInfo: typeof(Dokumente).GetProperty("Dokumententyp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Dokumente).GetField("<Dokumententyp>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            // Collection navigation on the principal side, typed as List<Dokumente>, so a
            // Dokumententypen exposes all documents that point to it.
            var dokumente = principalEntityType.AddNavigation("Dokumente",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Dokumente>),
                propertyInfo: typeof(Dokumententypen).GetProperty("Dokumente", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Dokumententypen).GetField("<Dokumente>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links Dokumente.PfadId to the key on DokumentPfade.ID, which is matched by the
        /// upper-case name "ID" unlike CreateForeignKey1, and adds both navigations.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Also required with cascade delete, so deleting a DokumentPfade row removes every
            // Dokumente stored under it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PfadId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation from a document to its DokumentPfade row.
            var pfad = declaringEntityType.AddNavigation("Pfad",
                runtimeForeignKey,
                onDependent: true,
                typeof(DokumentPfade),
                propertyInfo: typeof(Dokumente).GetProperty("Pfad", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Dokumente).GetField("<Pfad>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            // Collection navigation from DokumentPfade back to its documents, backed by the
            // auto-property field on DokumentPfade.
            var dokumente = principalEntityType.AddNavigation("Dokumente",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Dokumente>),
                propertyInfo: typeof(DokumentPfade).GetProperty("Dokumente", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(DokumentPfade).GetField("<Dokumente>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Attaches the relational mapping of the entity type; it is separate from Create and runs
        /// on the type Create returned.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, query and view entries mean Dokumente is read from and written to
            // its table directly, not through a function, raw SQL or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "LIB");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Dokumente");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause disabled, SQL Server inserts and updates read back generated
            // values such as ID and LinkType by another statement form instead of an OUTPUT
            // clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Groups the setup of the TechDaten complex property, which Create calls; it has no state
        /// of its own.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten as a complex property of type TechDatenType and maps its twelve
            /// properties to columns of the Dokumente table, returning the complex property.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument is the complex type's model name, formed from the owning
                // entity, the property and the CLR type; the counts presize its members, twelve
                // properties and no nested complex properties.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.Dokumente.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(Dokumente).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Dokumente).GetField("<TechDaten>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    propertyCount: 12,
                    complexPropertyCount: 0);

                // Properties are added to the complex type obtained here, not to the entity type,
                // so they carry no key and exist only inside a Dokumente row.
                var techDatenType = techDaten.ComplexType;

                // Unlike the entity's properties, these bind to explicitly named private fields
                // such as _archiviert, so renaming such a field in TechDatenType breaks the
                // GetField lookup.
                var archiviert = techDatenType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                // Every TechDaten column name gets the "TechDaten" prefix, which keeps these
                // columns apart from the entity's own columns in the shared table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The archive date is nullable, so a row that was never archived stores NULL.
                var archiviertDatum = techDatenType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The archiving user is limited to 4 characters, as are the other user columns
                // below; EF does not enforce the limit before saving.
                var archiviertUser = techDatenType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The creation date is required; its sentinel is default(DateTime), the value an
                // unset DateTime holds.
                var erstelltDatum = techDatenType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only user column not marked nullable, so every row must name
                // its creating user.
                var erstelltUser = techDatenType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Change date and user are optional, so a row never changed keeps NULL in both.
                var geaendertDatum = techDatenType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = techDatenType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a required bool stored in its own column; this model adds no query
                // filter on it, so flagged rows are still returned by queries.
                var geloescht = techDatenType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Delete date and user are optional, matching a row that has not been flagged as
                // deleted.
                var geloeschtDatum = techDatenType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = techDatenType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is optional and limited to 50 characters; together with V5ID it is
                // stored as plain columns without any relationship in this model.
                var v5DbName = techDatenType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is an optional int, so rows without a value store NULL.
                var v5ID = techDatenType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Repeating the schema and table name on the complex type keeps all its columns in
                // LIB.Dokumente alongside the entity's own columns.
                techDatenType.AddAnnotation("Relational:FunctionName", null);
                techDatenType.AddAnnotation("Relational:Schema", "LIB");
                techDatenType.AddAnnotation("Relational:SqlQuery", null);
                techDatenType.AddAnnotation("Relational:TableName", "Dokumente");
                techDatenType.AddAnnotation("Relational:ViewName", null);
                techDatenType.AddAnnotation("Relational:ViewSchema", null);

                return techDaten;
            }
        }
    }
}
