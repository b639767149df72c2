#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the class as Entity Framework Core internal API, so the library's analyzers warn if
    /// application code calls it directly.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class RessourcenartenEntityType
    {
        /// <summary>
        /// Registers the entity type on the given model and returns it, so the caller can later
        /// pass it as the declaring or principal side of foreign keys. The baseEntityType defaults
        /// to null, and with no discriminator the type is mapped on its own, without an inheritance
        /// hierarchy. Each property is bound both to its public property and to its
        /// compiler-generated auto-property backing field, so the runtime can read and write values
        /// without going through the setters. A rename on the entity class makes GetProperty or
        /// GetField return null, so the strings here must stay in step with it.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts tell the runtime type how many members to expect. The shown code adds
            // eight scalar properties, one complex property, two unnamed indexes, one key and two
            // foreign keys, so these numbers must change together with any property, index or
            // relation added or removed.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Ressourcenarten",
                typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten),
                baseEntityType,
                discriminatorProperty: null,
                propertyCount: 8,
                complexPropertyCount: 1,
                navigationCount: 4,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID is the only non-nullable int here. With ValueGenerated.OnAdd and sentinel 0, an
            // entity whose ID is still 0 is treated as new and the database supplies the value on
            // insert; a non-zero ID is sent as given. The Throw after-save behavior makes
            // SaveChanges fail if a saved entity's ID is altered, which keeps the key stable once
            // it exists.
            var id = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                valueConverter: null,
                keyValueComparer: null,
                providerValueComparer: null,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            // Ties the OnAdd generation above to an SQL Server IDENTITY column, so the value comes
            // back from the insert rather than from a sequence or from the client.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable string with no length limit given, so it is unbounded on the provider side;
            // Never means EF Core never generates a value for it.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetProperty("Beschreibung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetField("<Beschreibung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                valueConverter: null,
                keyValueComparer: null,
                providerValueComparer: null,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Every non-key scalar gets strategy None, which tells the SQL Server provider there
            // is no identity or sequence behind the column.
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The only required text column of the entity; maxLength 200 bounds the column size,
            // and a null value fails the non-nullable column on save.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 200,
                nullable: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                valueConverter: null,
                keyValueComparer: null,
                providerValueComparer: null,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Same None strategy as the other non-key columns.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable and unbounded like Beschreibung, and plain string with no converter.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                valueConverter: null,
                keyValueComparer: null,
                providerValueComparer: null,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable int that this file puts in no key, index or foreign key; it is stored and
            // loaded as a plain column.
            var elternRessourcenartId = runtimeEntityType.AddProperty(
                "ElternRessourcenartId",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetProperty("ElternRessourcenartId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetField("<ElternRessourcenartId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                valueConverter: null,
                keyValueComparer: null,
                providerValueComparer: null,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            elternRessourcenartId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable int stored as is; no converter is set, so no enum mapping happens in this
            // metadata.
            var internEnumID = runtimeEntityType.AddProperty(
                "InternEnumID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetProperty("InternEnumID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetField("<InternEnumID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                valueConverter: null,
                keyValueComparer: null,
                providerValueComparer: null,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            internEnumID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable, so an entity can exist without a Mandanten row; CreateForeignKey1 later
            // finds this property by the exact name MandantID.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetProperty("MandantID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetField("<MandantID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                valueConverter: null,
                keyValueComparer: null,
                providerValueComparer: null,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable link value that CreateForeignKey2 looks up by the name ProduktId, so
            // renaming it here requires the same change there.
            var produktId = runtimeEntityType.AddProperty(
                "ProduktId",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetProperty("ProduktId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetField("<ProduktId>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                valueConverter: null,
                keyValueComparer: null,
                providerValueComparer: null,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            produktId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Attaches the TechDaten value object to this entity; its columns land in the same
            // table as the scalars, not in a separate one.
            RessourcenartenEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // Single-column key over the generated ID; the principal side of other types'
            // relations would locate it with FindKey on ID.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Makes the key the one EF Core uses for identity resolution and change tracking of
            // Ressourcenarten instances.
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed, non-unique index over MandantID, matching the foreign key column set up in
            // CreateForeignKey1.
            var index = runtimeEntityType.AddIndex(
                new[] { mandantID });

            // Unnamed, non-unique index over ProduktId, matching the foreign key column of
            // CreateForeignKey2.
            var index0 = runtimeEntityType.AddIndex(
                new[] { produktId });

            // Returned so the caller can pass the same instance to the foreign-key and annotation
            // methods.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links MandantID on this entity to the ID key of the Mandanten type and adds navigations
        /// on both ends. It depends on Create having run for both types, since it only finds
        /// properties and keys by name.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Optional many-to-one: not unique, so many rows may share one Mandanten, and not
            // required, so MandantID may be null. ClientSetNull means deleting a tracked Mandanten
            // sets MandantID to null on tracked dependents, without the database being told to
            // cascade.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            // Reference navigation on the dependent side, typed as Mandanten, so an entity reaches
            // its Mandanten through the Mandant property. Lazy loading is allowed, so the related
            // row can be fetched on first access when a lazy-loading setup is in use.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetProperty("Mandant", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetField("<Mandant>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                lazyLoadingEnabled: true);

            // Collection navigation added to the principal type, so each Mandanten holds its
            // Ressourcenarten in a List; it shares the same foreign key, which keeps both ends in
            // step when one side changes.
            var ressourcenarten = principalEntityType.AddNavigation("Ressourcenarten",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Ressourcenarten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetProperty("Ressourcenarten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetField("<Ressourcenarten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                lazyLoadingEnabled: true);

            // Returned so the caller can hold the relation, even though both navigations are
            // already registered on their types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, but for ProduktId and the Produkte type; both types
        /// must already exist with their properties and ID key.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Also optional and non-unique with ClientSetNull: a null ProduktId is valid, and
            // deleting a tracked Produkte clears ProduktId on tracked dependents.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ProduktId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            // Reference from a Ressourcenarten entity to its Produkte through the Produkt
            // property, bound to its auto-property backing field.
            var produkt = declaringEntityType.AddNavigation("Produkt",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Produkte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetProperty("Produkt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetField("<Produkt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                lazyLoadingEnabled: true);

            // Collection on Produkte with the same name as the one on Mandanten; the names don't
            // clash because each belongs to a different principal type.
            var ressourcenarten = principalEntityType.AddNavigation("Ressourcenarten",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Ressourcenarten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetProperty("Ressourcenarten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Produkte).GetField("<Ressourcenarten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational settings that map the entity to a table rather than to a view, query
        /// or function.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query, view name and view schema leave the entity bound to its
            // table only.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Queries and commands qualify the table with schema QBASE instead of the connection's
            // default schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Table name for the entity; the TechDaten complex type names the same table, so its
            // columns live in these rows.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Ressourcenarten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider writes saves without an OUTPUT clause and reads
            // generated values such as the identity ID back in another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the setup of the TechDaten complex property, kept apart from Create, which calls
        /// it once per entity type.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten as a complex property of the given type and fills its complex type
            /// with twelve mapped scalars, then returns the property. Each scalar is bound to an
            /// explicitly named private field such as _archiviert, so renaming those fields breaks
            /// the GetField lookups.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The string gives the complex type a name unique to this owner, so another entity
                // using TechDatenType gets its own separate complex type; propertyCount 12 matches
                // the properties added below.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Ressourcenarten.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcenarten).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                // Later properties are added to the complex type, not to the entity, which is why
                // they are reached through this local.
                var techDatenComplexType = techDaten.ComplexType;

                // Non-nullable bool whose sentinel is false, the default value of bool.
                var techDatenArchiviert = techDatenComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: false);
                // Explicit column name; each TechDaten property gets a TechDaten prefix so it
                // can't collide with the entity's own columns in the shared table.
                techDatenArchiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                techDatenArchiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable DateTime, so the column may stay empty while Archiviert is false; the
                // code here adds no link between the two.
                var techDatenArchiviertDatum = techDatenComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                techDatenArchiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                techDatenArchiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Length is capped at 4, the same as the other user columns in this type.
                var techDatenArchiviertUser = techDatenComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    nullable: true);
                techDatenArchiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                techDatenArchiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Required DateTime; its sentinel is DateTime's default, year 1 at midnight with
                // unspecified kind, which EF Core treats as the unset value.
                var techDatenErstelltDatum = techDatenComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                techDatenErstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                techDatenErstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The only required user column: a null ErstelltUser fails on save, and values
                // longer than 4 characters exceed the column size.
                var techDatenErstelltUser = techDatenComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    nullable: false);
                techDatenErstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                techDatenErstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable DateTime, so rows never changed can keep it empty.
                var techDatenGeaendertDatum = techDatenComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                techDatenGeaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                techDatenGeaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable with the same length cap of 4 as the other user columns.
                var techDatenGeaendertUser = techDatenComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    nullable: true);
                techDatenGeaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                techDatenGeaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Second non-nullable bool, again with false as sentinel.
                var techDatenGeloescht = techDatenComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: false);
                techDatenGeloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                techDatenGeloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable date column stored beside Geloescht, mapped under the TechDaten prefix.
                var techDatenGeloeschtDatum = techDatenComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                techDatenGeloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                techDatenGeloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable user column capped at 4 characters like ArchiviertUser and
                // GeaendertUser.
                var techDatenGeloeschtUser = techDatenComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    nullable: true);
                techDatenGeloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                techDatenGeloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable string capped at 50 characters, longer than the user columns.
                var techDatenV5DbName = techDatenComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 50,
                    nullable: true);
                techDatenV5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                techDatenV5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable int with no generation, key or index set in this metadata.
                var techDatenV5ID = techDatenComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                techDatenV5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                techDatenV5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Repeats the entity's table mapping on the complex type, so its columns resolve
                // to table Ressourcenarten in schema QBASE and not to a view, query or function.
                techDatenComplexType.AddAnnotation("Relational:FunctionName", null);
                techDatenComplexType.AddAnnotation("Relational:Schema", "QBASE");
                techDatenComplexType.AddAnnotation("Relational:SqlQuery", null);
                techDatenComplexType.AddAnnotation("Relational:TableName", "Ressourcenarten");
                techDatenComplexType.AddAnnotation("Relational:ViewName", null);
                techDatenComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returned to Create, which ignores the value; the property is already attached to
                // the entity type.
                return techDaten;
            }
        }
    }
}
