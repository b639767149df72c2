/*
 * Builds the Entity Framework Core runtime metadata for the EntryCategories entity so the model
 * can map it to a SQL Server table without building it through conventions at startup. Create
 * registers the fourteen scalar properties, the TechDaten complex property with its twelve
 * columns, the primary key on ID and an index on MandantID. CreateForeignKey1 then links MandantID
 * to the ID key of Mandanten and adds the navigations on both sides. It looks up properties and
 * keys by name, so Create must already have run for both entity types. CreateAnnotations maps the
 * entity to its schema and table.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Static holder for the build steps of one entity type; it has no instance state, and every
    /// piece of metadata lives in the RuntimeModel passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class EntryCategoriesEntityType
    {
        /// <summary>
        /// Adds EntryCategories to the model and fills in its scalar properties, complex property,
        /// key and index, returning the new entity type so the caller can later pass it to
        /// CreateForeignKey1 and CreateAnnotations. baseEntityType stays null unless the entity
        /// inherits from another mapped type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts declare how many members the entity will hold. propertyCount 14 matches
            // the fourteen AddProperty calls below, complexPropertyCount 1 is TechDaten, keyCount
            // 1 is the primary key on ID, unnamedIndexCount 1 is the MandantID index and
            // foreignKeyCount 1 is the key CreateForeignKey1 adds. Adding or removing a member
            // means changing its count here as well.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.EntryCategories",
                typeof(EntryCategories),
                baseEntityType,
                propertyCount: 14,
                navigationCount: 2,
                complexPropertyCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The property is bound through its public getter and its auto-property backing field.
            // DeclaredOnly restricts both lookups to members declared on EntryCategories itself.
            // With PreferField, EF reads and writes the field directly and skips any logic in the
            // accessor. Renaming the property or turning it into a full property with its own
            // field makes GetField return null. ValueGenerated.OnAdd with sentinel 0 means an ID
            // still equal to 0 counts as unset, so the database supplies it on insert. Throw makes
            // SaveChanges fail if a saved ID is changed.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(EntryCategories).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntryCategories).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // IdentityColumn tells the SQL Server provider that ID is an IDENTITY column. The
            // value produced by the insert is read back into the entity.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable and without a maxLength, so no length limit is recorded in the metadata for
            // this column.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(EntryCategories).GetProperty("Beschreibung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntryCategories).GetField("<Beschreibung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            // Strategy None keeps SQL Server from treating the column as generated. Every property
            // apart from ID carries the same annotation.
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Not marked nullable, so Bezeichnung is required and a null value fails validation.
            // maxLength 100 caps its length in the metadata.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(EntryCategories).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntryCategories).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 100,
                propertyAccessMode: PropertyAccessMode.PreferField);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // An optional string with no length limit in the metadata, configured the same way as
            // Beschreibung.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(EntryCategories).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntryCategories).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // An optional string limited to 50 characters.
            var farbe = runtimeEntityType.AddProperty(
                "Farbe",
                typeof(string),
                propertyInfo: typeof(EntryCategories).GetProperty("Farbe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntryCategories).GetField("<Farbe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50,
                propertyAccessMode: PropertyAccessMode.PreferField);
            farbe.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A required int that holds the foreign key value for Mandanten. There is no value
            // generation, and sentinel 0 is only the CLR default. The code has to set a real
            // Mandanten ID, because CreateForeignKey1 makes this relationship required.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int),
                propertyInfo: typeof(EntryCategories).GetProperty("MandantID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntryCategories).GetField("<MandantID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable long, so a null value maps to a database NULL rather than to 0.
            var nutzung = runtimeEntityType.AddProperty(
                "Nutzung",
                typeof(long?),
                propertyInfo: typeof(EntryCategories).GetProperty("Nutzung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntryCategories).GetField("<Nutzung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            nutzung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The first of seven non-nullable bool flags configured the same way. Each has
            // sentinel false, the CLR default, and no value generation, so each is written exactly
            // as the entity holds it.
            var programmAce = runtimeEntityType.AddProperty(
                "ProgrammAce",
                typeof(bool),
                propertyInfo: typeof(EntryCategories).GetProperty("ProgrammAce", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntryCategories).GetField("<ProgrammAce>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false,
                propertyAccessMode: PropertyAccessMode.PreferField);
            programmAce.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var programmDokumente = runtimeEntityType.AddProperty(
                "ProgrammDokumente",
                typeof(bool),
                propertyInfo: typeof(EntryCategories).GetProperty("ProgrammDokumente", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntryCategories).GetField("<ProgrammDokumente>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false,
                propertyAccessMode: PropertyAccessMode.PreferField);
            programmDokumente.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var programmFinanzen = runtimeEntityType.AddProperty(
                "ProgrammFinanzen",
                typeof(bool),
                propertyInfo: typeof(EntryCategories).GetProperty("ProgrammFinanzen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntryCategories).GetField("<ProgrammFinanzen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false,
                propertyAccessMode: PropertyAccessMode.PreferField);
            programmFinanzen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var programmNote = runtimeEntityType.AddProperty(
                "ProgrammNote",
                typeof(bool),
                propertyInfo: typeof(EntryCategories).GetProperty("ProgrammNote", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntryCategories).GetField("<ProgrammNote>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false,
                propertyAccessMode: PropertyAccessMode.PreferField);
            programmNote.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var programmOrganisation = runtimeEntityType.AddProperty(
                "ProgrammOrganisation",
                typeof(bool),
                propertyInfo: typeof(EntryCategories).GetProperty("ProgrammOrganisation", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntryCategories).GetField("<ProgrammOrganisation>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false,
                propertyAccessMode: PropertyAccessMode.PreferField);
            programmOrganisation.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var programmQualifizierung = runtimeEntityType.AddProperty(
                "ProgrammQualifizierung",
                typeof(bool),
                propertyInfo: typeof(EntryCategories).GetProperty("ProgrammQualifizierung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntryCategories).GetField("<ProgrammQualifizierung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false,
                propertyAccessMode: PropertyAccessMode.PreferField);
            programmQualifizierung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var programmWorx = runtimeEntityType.AddProperty(
                "ProgrammWorx",
                typeof(bool),
                propertyInfo: typeof(EntryCategories).GetProperty("ProgrammWorx", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntryCategories).GetField("<ProgrammWorx>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false,
                propertyAccessMode: PropertyAccessMode.PreferField);
            // The last of the seven flags, which brings the scalar count to the fourteen declared
            // in AddEntityType.
            programmWorx.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property. Its twelve properties belong to the complex
            // type rather than to the entity, so they are not part of propertyCount 14.
            EntryCategoriesEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key is built from the ID property object created above.
            // CreateForeignKey1 later finds this same key on the principal side through FindKey
            // with the ID property.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Marking the key as primary is a separate step from adding it. Without it the entity
            // has a key but no primary key for tracking and for updates.
            runtimeEntityType.SetPrimaryKey(key);

            // An index over MandantID alone, without a name or uniqueness, so many rows may share
            // one Mandanten ID. It serves lookups and joins along the foreign key.
            var index = runtimeEntityType.AddIndex(
                new[] { mandantID });

            // The entity is complete except for its foreign key, navigations and table
            // annotations, which the other two methods add.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links EntryCategories as the dependent to Mandanten as the principal and returns the
        /// foreign key. Both entity types must already exist with their properties and keys. If
        /// FindProperty or FindKey cannot find a match by name, it has nothing to attach.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The dependent column MandantID points at the principal key made of ID. Cascade means
            // deleting a Mandanten row also deletes its EntryCategories rows. unique false makes
            // the relationship one-to-many. required true means each EntryCategories row must
            // reference an existing Mandanten row. requiredDependent false means a Mandanten may
            // have no entries at all.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true,
                requiredDependent: false);

            // The reference navigation on the dependent side. onDependent true places it on
            // EntryCategories, and it is bound to the Mandant auto-property and its backing field.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Mandanten),
                propertyInfo: typeof(EntryCategories).GetProperty("Mandant", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntryCategories).GetField("<Mandant>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The collection navigation on the principal side, declared on Mandanten as a List of
            // EntryCategories. EF fills it with every entry whose MandantID equals that
            // Mandanten's ID.
            var entryCategories = principalEntityType.AddNavigation("EntryCategories",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<EntryCategories>),
                propertyInfo: typeof(Mandanten).GetProperty("EntryCategories", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mandanten).GetField("<EntryCategories>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The caller receives the foreign key, and both navigations are already attached to
            // it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table ZALLELIO.EntryCategories. The null function, SQL query and
        /// view annotations mean the entity maps only to the table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view annotations leave the table as the only
            // mapping source.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together give the qualified table ZALLELIO.EntryCategories.
            // The complex type must repeat exactly these two values.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "EntryCategories");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, SaveChanges reads generated values such as the
            // identity ID back with a different statement shape, not with OUTPUT on the INSERT or
            // UPDATE.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        /// <summary>
        /// Builds the TechDaten complex property. Its values are stored in columns of the owning
        /// EntryCategories row, not in a table of their own.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to the given entity type and returns the complex property. The
            /// entity's Create ignores the return value.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The property name, the CLR type and the unique complex type name are passed
                // first. The backing field is again an auto-property field on EntryCategories.
                // propertyCount 12 matches the twelve AddProperty calls on the complex type below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.EntryCategories.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    typeof(EntryCategories).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(EntryCategories).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 12);

                // The complex type is created by AddComplexProperty. The following properties are
                // added to it, not to the entity.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Unlike the entity, TechDatenType binds through explicitly named private fields
                // such as _archiviert, so renaming one of those fields breaks its GetField lookup.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                // The explicit column name puts this value in column TechDatenArchiviert,
                // replacing EF's default naming for complex properties. Each of the twelve
                // properties follows the same TechDaten prefix.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // A nullable DateTime, so a row that has not been archived can keep NULL here.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The user fields of the complex type allow at most 4 characters, and this one may
                // be null.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // A required DateTime whose sentinel, year 1 January 1 with unspecified kind,
                // equals DateTime.MinValue. An unset value therefore still holds that minimum date
                // and gets no special handling.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The only required string in TechDaten. It has the same 4-character limit as the
                // other user fields, but a null value is not allowed.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser follow the same nullable pattern as the
                // Archiviert pair.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht, GeloeschtDatum and GeloeschtUser repeat the flag, date and user
                // pattern of Archiviert, in the same column-prefixed form.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // An optional string of up to 50 characters stored in column TechDatenV5DbName.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // A nullable int, so a missing value stays NULL rather than 0.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the owner's schema and table so its columns resolve to
                // ZALLELIO.EntryCategories. If these values drift from CreateAnnotations, EF maps the
                // complex type to a different table than the entity.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "EntryCategories");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // All twelve properties and the table annotations are set, so the complex property
                // is complete when it is returned.
                return runtimeComplexProperty;
            }
        }
    }
}
