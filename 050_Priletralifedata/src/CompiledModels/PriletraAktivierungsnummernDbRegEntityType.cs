/*
 * Builds the Entity Framework Core runtime metadata for the PriletraAktivierungsnummernDbReg
 * entity. It maps six scalar properties, an ID primary key, two indexes and a twelve-column
 * TechDaten complex property to the table SELTANIA.PriletraAktivierungsnummernDbReg. Create
 * registers the type in a RuntimeModel and returns it. CreateForeignKey1 and CreateForeignKey2
 * then tie it to PriletraAktivierungsnummern and PriletraVerträgeDatenbanken and add navigations
 * on both ends, and CreateAnnotations sets the table mapping. Create must run before the foreign
 * key methods, because they find the AktivierungsnummerID and DatenbankID properties by name, and
 * each principal type must already have its ID key.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as part of EF Core's internal API surface, meant to be called
    /// while the runtime model is assembled rather than from application code.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class PriletraAktivierungsnummernDbRegEntityType
    {
        /// <summary>
        /// Registers the entity type and adds its scalar properties, complex property, primary key
        /// and indexes, in that order. It returns the type so the caller can pass it to the foreign
        /// key methods and CreateAnnotations. baseEntityType is null unless the caller supplies a
        /// base type for an inheritance mapping.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts here match what this class adds: six scalar properties, one complex
            // property, two navigations from the two foreign key methods, two indexes and one key.
            // Adding or removing a member means updating the matching count. Snapshot tracking
            // means EF Core finds changes by comparing current values with a copy taken when the
            // entity was loaded or attached, so the entity class needs no change notification.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg",
                typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg),
                baseEntityType,
                propertyCount: 6,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1,
                namedIndexCount: 0,
                changeTrackingStrategy: Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot);

            // ID is the key. PreferField makes EF Core read and write the compiler backing field
            // directly instead of calling the property's setter. The sentinel 0 marks "not yet
            // set", so a new entity whose ID is 0 gets its value from the database on insert.
            // PropertySaveBehavior.Throw makes EF Core throw if the ID of an already saved entity
            // is modified.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg).GetField("<ID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd);
            // The IdentityColumn strategy makes SQL Server assign ID on insert. For example, a new
            // row added with ID 0 has the database-assigned value written back into ID after
            // SaveChanges.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // AktivierungsnummerID is the dependent side of the foreign key built in
            // CreateForeignKey1. Nothing generates it, so its value comes either from the caller
            // or from EF Core's relationship fix-up when the Aktivierungsnummer navigation points
            // to a tracked principal.
            var aktivierungsnummerID = runtimeEntityType.AddProperty(
                "AktivierungsnummerID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg).GetProperty("AktivierungsnummerID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg).GetField("<AktivierungsnummerID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            // Strategy None keeps SQL Server from treating this int column as an identity column.
            // The same annotation on the other non-key columns has the same effect.
            aktivierungsnummerID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Anzeigename is a required string limited to 100 characters in the model. Being
            // non-nullable, it maps to a NOT NULL column, so saving a row with a null value fails
            // at the database.
            var anzeigename = runtimeEntityType.AddProperty(
                "Anzeigename",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg).GetProperty("Anzeigename", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg).GetField("<Anzeigename>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                maxLength: 100,
                sentinel: null,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            anzeigename.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Bezeichnung follows the same rules as Anzeigename, but with a model length limit of
            // 255 characters.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg).GetProperty("Bezeichnung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg).GetField("<Bezeichnung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                maxLength: 255,
                sentinel: null,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The local variable is named databaseID, but the mapped property is DatenbankID. It
            // is the foreign key used in CreateForeignKey2 and is indexed further down. Like
            // AktivierungsnummerID, it is never generated and must be set by the caller or through
            // fix-up from the Datenbank navigation.
            var databaseID = runtimeEntityType.AddProperty(
                "DatenbankID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg).GetProperty("DatenbankID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg).GetField("<DatenbankID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            databaseID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // KundenNr is a plain required int. In this class it takes no part in any key, index
            // or foreign key, so EF Core writes whatever value the caller leaves in it, including
            // 0.
            var kundenNr = runtimeEntityType.AddProperty(
                "KundenNr",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg).GetProperty("KundenNr", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg).GetField("<KundenNr>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            kundenNr.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property. Its twelve properties become columns of this
            // same table rather than a separate table, since a complex type has no key of its own.
            PriletraAktivierungsnummernDbRegEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key consists of ID alone.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Once this is set, FindKey on ID succeeds for this type, which any foreign key
            // pointing at PriletraAktivierungsnummernDbReg depends on.
            runtimeEntityType.SetPrimaryKey(key);

            // A non-unique index on AktivierungsnummerID, since no unique flag is passed. Many
            // rows may therefore reference the same Aktivierungsnummer, which matches the unique:
            // false foreign key in CreateForeignKey1.
            var index = runtimeEntityType.AddIndex(
                new[] { aktivierungsnummerID });

            // A second non-unique index, on DatenbankID, which backs the foreign key in
            // CreateForeignKey2 the same way.
            var index0 = runtimeEntityType.AddIndex(
                new[] { databaseID });

            // Callers need this instance as the declaringEntityType of both foreign key methods
            // and as the argument of CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links this entity, the dependent, to PriletraAktivierungsnummern, the principal, through
        /// AktivierungsnummerID. If Create has not run, FindProperty on the dependent returns null.
        /// If the principal lacks its ID key, FindKey returns null. The method also changes the
        /// principal type, because it adds the DbReg collection navigation to it.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Cascade makes EF Core delete tracked DbReg rows when their Aktivierungsnummer is
            // deleted. unique: false makes the relationship one-to-many. required: true means
            // every row must reference an existing principal. requiredDependent: false means a
            // principal may exist with no DbReg rows at all.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AktivierungsnummerID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true,
                requiredDependent: false,
                ownership: false);

            // Adds the reference navigation on the dependent side. With eagerLoaded: false, the
            // Aktivierungsnummer object stays null after a query unless it is loaded explicitly,
            // for example with Include.
            var aktivierungsnummer = declaringEntityType.AddNavigation("Aktivierungsnummer",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummern),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg).GetProperty("Aktivierungsnummer", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg).GetField("<Aktivierungsnummer>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // This adds the collection navigation to the principal type,
            // PriletraAktivierungsnummern, so the method changes both entity types. It must run
            // after both types exist in the model. The collection type is List, so EF Core creates
            // and fills a List when the navigation is loaded.
            var dbReg = principalEntityType.AddNavigation("DbReg",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetProperty("DbReg", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetField("<DbReg>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // The returned foreign key carries both navigations, so later model-building steps can
            // reach the relationship from either entity type.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Works the same way as CreateForeignKey1, but links this entity through DatenbankID to
        /// PriletraVerträgeDatenbanken. The principal type must already have its ID key, and Create
        /// must have added DatenbankID before this runs.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The options match CreateForeignKey1: deleting a tracked PriletraVerträgeDatenbanken
            // entity cascades to its DbReg rows, and each row must reference exactly one database
            // entry, while an entry may have any number of rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DatenbankID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true,
                requiredDependent: false,
                ownership: false);

            // The Datenbank reference navigation is not eager-loaded either. Queries that need it
            // must load it explicitly.
            var datenbank = declaringEntityType.AddNavigation("Datenbank",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.PriletraVerträgeDatenbanken),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg).GetProperty("Datenbank", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg).GetField("<Datenbank>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // As above, this adds the AktivierungsnummernDbReg collection to
            // PriletraVerträgeDatenbanken and needs that type to be built first.
            var aktivierungsnummernDbReg = principalEntityType.AddNavigation("AktivierungsnummernDbReg",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeDatenbanken).GetProperty("AktivierungsnummernDbReg", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraVerträgeDatenbanken).GetField("<AktivierungsnummernDbReg>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false);

            // The foreign key is returned after both of its navigations are in place.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping for the entity type. This runs separately from Create, so
        /// the type and all of its properties already exist when the mapping is attached.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // The null FunctionName, SqlQuery, ViewName and ViewSchema annotations mean the entity
            // is mapped to a table only, not to a function, raw SQL query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in schema SELTANIA rather than the default schema, so SQL generated
            // for this entity always qualifies the table with that schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "SELTANIA");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name matches the entity's class name. The complex type below repeats it,
            // so the two must stay in sync.
            runtimeEntityType.AddAnnotation("Relational:TableName", "PriletraAktivierungsnummernDbReg");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider does not use a plain OUTPUT clause to read back
            // the identity value after an insert. It uses a form that also works when the table
            // has triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Groups the mapping of the TechDaten value into this entity's table. Create is its only
        /// member, and it is called from the entity's Create after the scalar properties have been
        /// added.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten as a non-nullable complex property, adds its twelve properties with
            /// prefixed column names, and repeats the entity's table mapping on the complex type.
            /// It returns the complex property, although the entity's Create does not use the
            /// return value.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The string argument names the complex type after the owning property and its CLR
                // type. nullable: false means an entity whose TechDaten is null cannot be saved.
                // propertyCount 12 matches the twelve AddProperty calls that follow, so it must
                // change when a property is added or removed.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg).GetProperty("TechDaten", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.PriletraAktivierungsnummernDbReg).GetField("<TechDaten>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    propertyCount: 12);

                // The complex type created above holds all of TechDaten's properties and
                // annotations. Everything below is added to it rather than to the entity type.
                var complexType = runtimeComplexProperty.ComplexType;

                // Unlike the entity's own properties, TechDatenType properties use explicitly
                // named fields such as _archiviert. With PreferField, EF Core writes these fields
                // directly, so any logic in the property setters is skipped when rows are
                // materialized.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                // Each column name adds the TechDaten prefix to the property name, here giving
                // TechDatenArchiviert. This keeps the complex columns apart from the entity's own
                // columns in the shared table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is a nullable DateTime with no sentinel, so a null value simply
                // stays NULL in the column.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(System.Nullable<System.DateTime>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertUser is an optional string with a model length limit of 4. A longer
                // value is rejected by the database if the column has that length.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is required. Its sentinel is default(DateTime), which marks the
                // unset state. Since the value is never generated, an unset date is written as
                // that default value, so the caller must fill it in.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(System.DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only required string in TechDaten and is also limited to 4
                // characters. A null value fails against its NOT NULL column.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    maxLength: 4,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertDatum, like the other nullable dates here, has no sentinel, and null
                // maps directly to NULL.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(System.Nullable<System.DateTime>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertUser follows ArchiviertUser: optional, with a model length limit of 4.
                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Geloescht mirrors Archiviert: a required bool with sentinel false, stored
                // directly through its _geloescht field.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeloeschtDatum is nullable and maps to the TechDatenGeloeschtDatum column.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(System.Nullable<System.DateTime>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeloeschtUser is optional with a model length limit of 4, like the other user
                // columns except ErstelltUser.
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName is an optional string with a model length limit of 50.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int. Its None strategy below keeps it from becoming an
                // identity column.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(System.Nullable<int>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's schema and table name so that its columns
                // resolve to the same table, SELTANIA.PriletraAktivierungsnummernDbReg. If the
                // entity's table annotations change, these must change with them.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "SELTANIA");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "PriletraAktivierungsnummernDbReg");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The entity's Create ignores this return value. The complex property is already
                // attached to declaringType at this point.
                return runtimeComplexProperty;
            }
        }
    }
}
