/*
 * Tells Entity Framework Core at run time how the BerufsdatenQualifikationen entity maps to SQL
 * Server. It covers four scalar columns, two complex values stored as extra columns of the same
 * row, a primary key, an index, a required relationship to Berufsdaten, and table-level
 * annotations. Create builds the entity type, calls the two nested Create methods to attach
 * TechDaten and Zeitraum, and then adds the key and the index. CreateForeignKey1 looks up
 * properties and a key by name on both entity types, so it can only work after Create has run for
 * this type and for the principal type. CreateAnnotations sets the schema and table, and the
 * complex types repeat them, so all three places must agree.
 */
namespace Priletra.life.data.CompiledModels;

/// <summary>
/// Marks the class as part of Entity Framework Core's internal surface, so application code is not
/// expected to call its members directly; the framework's model-building path does.
/// </summary>
[global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
public class BerufsdatenQualifikationenEntityType
{
    /// <summary>
    /// Returns the entity type with its scalar properties, complex properties, primary key and
    /// index attached, but not yet the relationship or table annotations; those come from
    /// CreateForeignKey1 and CreateAnnotations. The order inside matters: properties must exist
    /// before AddKey and AddIndex can reference them. baseEntityType is passed through unchanged
    /// and defaults to null, making this a root type with no inheritance parent.
    /// </summary>
    public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
    {
        // The counts describe what the rest of this class adds: four scalar properties, the
        // TechDaten and Zeitraum complex properties, the Berufsdaten navigation, one foreign key,
        // one unnamed index and one key. Adding or removing any of these members means updating
        // the matching count here too. sharedClrType false and propertyBag false mean one CLR
        // class backs exactly this entity type, and values live in real properties rather than a
        // dictionary.
        var runtimeEntityType = model.AddEntityType(
            "Priletra.life.data.EntityClasses.BerufsdatenQualifikationen",
            typeof(global::Priletra.life.data.EntityClasses.BerufsdatenQualifikationen),
            baseEntityType,
            sharedClrType: false,
            indexerPropertyInfo: null,
            propertyBag: false,
            propertyCount: 4,
            complexPropertyCount: 2,
            navigationCount: 1,
            foreignKeyCount: 1,
            unnamedIndexCount: 1,
            keyCount: 1);

        // PreferField makes EF read and write the hidden field of the auto-property directly,
        // bypassing any setter logic. The null-forgiving operator on GetProperty assumes the
        // entity class declares ID itself, because DeclaredOnly ignores inherited members. The
        // sentinel 0 marks "no key yet": a new entity whose ID is still 0 gets its value from the
        // database on insert, because generation is OnAdd. afterSaveBehavior Throw means changing
        // ID on an entity that is already saved makes SaveChanges fail instead of issuing an
        // update.
        var iD = runtimeEntityType.AddProperty(
            "ID",
            typeof(int),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenQualifikationen).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenQualifikationen).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: false,
            sentinel: 0,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // Makes ID a SQL Server identity column. For example, adding two new rows with ID 0 lets
        // the database assign, say, 41 and 42, which EF then writes back into the entities.
        iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

        // Optional text with no maxLength given, so the column length is not bounded by this
        // model. Null is allowed, and EF never generates a value for it, so whatever the entity
        // holds is saved as is.
        var bemerkungen = runtimeEntityType.AddProperty(
            "Bemerkungen",
            typeof(string),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenQualifikationen).GetProperty("Bemerkungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenQualifikationen).GetField("<Bemerkungen>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        // None switches off every SQL Server generation strategy for this column; the same
        // annotation recurs for each non-key property below.
        bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Holds the foreign key to the principal's TeilnehmerID, which CreateForeignKey1 looks up
        // by this exact name. It is a non-nullable int with sentinel 0 and no generation. A new
        // row must therefore receive a real parent key, either set directly or through fix-up from
        // the Berufsdaten navigation, before it is saved.
        var berufsdatenTeilnehmerID = runtimeEntityType.AddProperty(
            "BerufsdatenTeilnehmerID",
            typeof(int),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenQualifikationen).GetProperty("BerufsdatenTeilnehmerID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenQualifikationen).GetField("<BerufsdatenTeilnehmerID>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: false,
            sentinel: 0,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
        berufsdatenTeilnehmerID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Required text limited to 200 characters. nullable false means EF rejects a null value
        // when saving, and the limit gives the column its width.
        var bezeichnung = runtimeEntityType.AddProperty(
            "Bezeichnung",
            typeof(string),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenQualifikationen).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenQualifikationen).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: false,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
            maxLength: 200);
        bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Attaches the twelve TechDaten columns. This runs before the key is added, but the key
        // does not depend on it; only the scalar properties above have to exist first.
        global::Priletra.life.data.CompiledModels.BerufsdatenQualifikationenEntityType.TechDatenComplexProperty.Create(runtimeEntityType);
        // Attaches the two Zeitraum date columns in the same way.
        global::Priletra.life.data.CompiledModels.BerufsdatenQualifikationenEntityType.ZeitraumComplexProperty.Create(runtimeEntityType);

        // The primary key consists of the single ID property. Putting more properties into the
        // array would create a composite key, and CreateForeignKey1 on other types that point here
        // would then have to match.
        var key = runtimeEntityType.AddKey(
            new[] { iD });
        // Promotes that key to the primary key, which EF uses for identity resolution and for the
        // lookups done by tracking and by FindKey.
        runtimeEntityType.SetPrimaryKey(key);

        // The only index, over the foreign-key column, supports loading every qualification that
        // belongs to one parent. It is added unnamed, so the database name comes from conventions,
        // and no unique flag is passed.
        var index = runtimeEntityType.AddIndex(
            new[] { berufsdatenTeilnehmerID });

        return runtimeEntityType;
    }

    /// <summary>
    /// Wires up the relationship between this entity (the declaring, dependent side) and the
    /// principal passed in. It creates the foreign key and one navigation on each side. Both
    /// FindProperty lookups and the FindKey lookup use the null-forgiving operator, so they rely on
    /// BerufsdatenTeilnehmerID existing here and on the principal having a key made of exactly its
    /// TeilnehmerID property. Returns the foreign key so the caller can keep or inspect it.
    /// </summary>
    public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
    {
        // The principal side is found by key, not by property alone: TeilnehmerID must be declared
        // as a key (primary or alternate) on the principal, or the lookup fails. Cascade means
        // deleting a Berufsdaten row also deletes its qualifications, both in EF's tracker and
        // through the database constraint EF creates. required true matches the non-nullable int
        // column, and requiredDependent false together with a collection on the other side makes
        // this one-to-many, not one-to-one.
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BerufsdatenTeilnehmerID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("TeilnehmerID")! })!,
            principalEntityType,
            deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
            required: true,
            requiredDependent: false,
            ownership: false);

        // Reference navigation from each qualification to its Berufsdaten. onDependent true puts
        // it on this side of the foreign key. eagerLoaded false means plain queries leave it
        // unloaded unless it is included or loaded later. lazyLoadingEnabled true allows a
        // configured lazy loader to fill it on first access. The property and field lookups have
        // no null-forgiving operator.
        var berufsdaten = declaringEntityType.AddNavigation("Berufsdaten",
            runtimeForeignKey,
            onDependent: true,
            typeof(global::Priletra.life.data.EntityClasses.Berufsdaten),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenQualifikationen).GetProperty("Berufsdaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenQualifikationen).GetField("<Berufsdaten>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            eagerLoaded: false,
            lazyLoadingEnabled: true);

        // Collection navigation on the principal, typed as List of this entity, reached through
        // the Qualifikationen auto-property's hidden field. Adding an item to a tracked parent's
        // list lets EF set the item's BerufsdatenTeilnehmerID from the parent's TeilnehmerID
        // during fix-up.
        var qualifikationen = principalEntityType.AddNavigation("Qualifikationen",
            runtimeForeignKey,
            onDependent: false,
            typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.BerufsdatenQualifikationen>),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berufsdaten).GetProperty("Qualifikationen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berufsdaten).GetField("<Qualifikationen>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            eagerLoaded: false,
            lazyLoadingEnabled: true);

        // Returns the foreign key after both navigations are attached, so anything that uses it
        // sees the complete relationship.
        return runtimeForeignKey;
    }

    /// <summary>
    /// Adds the relational settings that place the entity in a table and not in a view, SQL query
    /// or table-valued function. Those alternatives are set to null explicitly.
    /// </summary>
    public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
    {
        // A null function name means EF does not map the entity to a database function when it
        // reads.
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        // The schema ZALLELIO is also used by both complex types. The database must hold the table
        // under this exact schema.
        runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        // Table name used for all four scalar columns. TechDaten and Zeitraum name the same table,
        // so their columns are stored in these rows rather than in tables of their own.
        runtimeEntityType.AddAnnotation("Relational:TableName", "BerufsdatenQualifikationen");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        // With false, EF's SQL Server provider does not read generated values such as the identity
        // ID through a plain OUTPUT clause on insert and update; it uses its alternative statement
        // shape instead. ID values still come back to the entity after saving.
        runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
    }

    /// <summary>
    /// Holds the builder for the TechDaten complex property. It is kept as a nested class and
    /// invoked once from the outer Create.
    /// </summary>
    public static class TechDatenComplexProperty
    {
        /// <summary>
        /// Adds TechDaten to the given entity type and fills its complex type with twelve
        /// properties, each mapped to a column named TechDaten plus the property name. Returns the
        /// complex property; the outer Create does not use the returned value.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
        {
            // The complex property is non-nullable, so every entity must carry a TechDatenType
            // instance even when all its nullable values are empty. Snapshot tracking means EF
            // detects changes by comparing stored copies of the values, not through notifications.
            // propertyCount 12 matches the properties added below, so it needs updating along with
            // them.
            var runtimeComplexProperty = declaringType.AddComplexProperty(
                "TechDaten",
                typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                "Priletra.life.data.EntityClasses.BerufsdatenQualifikationen.TechDaten#TechDatenType",
                typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenQualifikationen).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenQualifikationen).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                changeTrackingStrategy: global::Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot,
                propertyCount: 12);

            // The complex type that belongs to the new property; everything below is added to it,
            // not to the entity type.
            var runtimeComplexType = runtimeComplexProperty.ComplexType;

            // Here and in the following properties, the fields are explicit private fields with an
            // underscore prefix, so PreferField makes EF bypass any logic in TechDatenType's
            // setters when it loads rows. A non-nullable bool with sentinel false: an unset flag
            // is simply saved as false.
            var archiviert = runtimeComplexType.AddProperty(
                "Archiviert",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Without this column name, EF would name the column from the complex property and
            // property names by convention. Setting it explicitly fixes it to TechDatenArchiviert,
            // and the other properties follow the same pattern.
            archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
            archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable timestamp, so a row that is not archived can keep it null.
            var archiviertDatum = runtimeComplexType.AddProperty(
                "ArchiviertDatum",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
            archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable, and limited to 4 characters like the other user columns in this type; a
            // longer value does not fit the column.
            var archiviertUser = runtimeComplexType.AddProperty(
                "ArchiviertUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 4);
            archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
            archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Required DateTime whose sentinel is default(DateTime), 1 January of year 1. With
            // generation set to Never, EF still writes whatever value the entity holds. An entity
            // that never had this set is therefore saved with that minimal date, not with a
            // database default.
            var erstelltDatum = runtimeComplexType.AddProperty(
                "ErstelltDatum",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
            erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Unlike the archive, change and delete user columns, this one is non-nullable, so EF
            // rejects a null on save. It keeps the same 4-character limit.
            var erstelltUser = runtimeComplexType.AddProperty(
                "ErstelltUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 4);
            erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
            erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable, so rows that were never changed can leave it null. The matching user
            // column below is nullable too.
            var geaendertDatum = runtimeComplexType.AddProperty(
                "GeaendertDatum",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
            geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var geaendertUser = runtimeComplexType.AddProperty(
                "GeaendertUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 4);
            geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
            geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Another non-nullable flag with sentinel false, mapped to TechDatenGeloescht. Nothing
            // in this mapping filters rows by it, so queries return rows whether it is true or
            // false unless a filter is defined elsewhere.
            var geloescht = runtimeComplexType.AddProperty(
                "Geloescht",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
            geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable, mapped to TechDatenGeloeschtDatum; the user column that follows is set up
            // the same way with a 4-character limit.
            var geloeschtDatum = runtimeComplexType.AddProperty(
                "GeloeschtDatum",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
            geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var geloeschtUser = runtimeComplexType.AddProperty(
                "GeloeschtUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 4);
            geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
            geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional text of at most 50 characters, stored in TechDatenV5DbName.
            var v5DbName = runtimeComplexType.AddProperty(
                "V5DbName",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 50);
            v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
            v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional integer, so null and 0 stay different values in the column TechDatenV5ID.
            var v5ID = runtimeComplexType.AddProperty(
                "V5ID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
            v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The complex type carries the same relational annotations as the entity in
            // CreateAnnotations. Renaming the table or schema there without changing it here and
            // in ZeitraumComplexProperty would leave the two mappings pointing at different
            // tables.
            runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
            runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
            runtimeComplexType.AddAnnotation("Relational:TableName", "BerufsdatenQualifikationen");
            runtimeComplexType.AddAnnotation("Relational:ViewName", null);
            runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

            // Returned after all twelve properties and the annotations are in place, so the
            // complex type is complete before the outer Create adds keys and indexes.
            return runtimeComplexProperty;
        }
    }

    /// <summary>
    /// Holds the builder for the Zeitraum complex property, built the same way as TechDaten but
    /// with two properties.
    /// </summary>
    public static class ZeitraumComplexProperty
    {
        /// <summary>
        /// Adds Zeitraum to the entity type and maps its two nullable dates to the columns
        /// ZeitraumVon and ZeitraumBis. Returns the complex property.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
        {
            // Non-nullable with Snapshot tracking, as with TechDaten: the entity always needs a
            // ZeitraumType instance, even if both dates are null. propertyCount 2 matches Bis and
            // Von below.
            var runtimeComplexProperty = declaringType.AddComplexProperty(
                "Zeitraum",
                typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                "Priletra.life.data.EntityClasses.BerufsdatenQualifikationen.Zeitraum#ZeitraumType",
                typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenQualifikationen).GetProperty("Zeitraum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BerufsdatenQualifikationen).GetField("<Zeitraum>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                changeTrackingStrategy: global::Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot,
                propertyCount: 2);

            // Both properties below are added to this complex type, not directly to the entity.
            var runtimeComplexType = runtimeComplexProperty.ComplexType;

            // The backing field is the lowercase field bis in ZeitraumType. PreferField makes EF
            // set that field directly when it loads a row.
            var bis = runtimeComplexType.AddProperty(
                "Bis",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Fixes the column name to ZeitraumBis. Because the property is nullable and nothing
            // here compares it with Von, the mapping accepts any pair of dates or nulls.
            bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
            bis.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Added after Bis, but the column name, not the order here, decides where it is
            // stored. The backing field is the lowercase field von.
            var von = runtimeComplexType.AddProperty(
                "Von",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
            von.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Repeats the entity's schema and table, so the Zeitraum columns live in the same
            // BerufsdatenQualifikationen rows as the scalar columns.
            runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
            runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
            runtimeComplexType.AddAnnotation("Relational:TableName", "BerufsdatenQualifikationen");
            runtimeComplexType.AddAnnotation("Relational:ViewName", null);
            runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

            // Returns the finished complex property to the outer Create, which then goes on to add
            // the primary key and the index.
            return runtimeComplexProperty;
        }
    }
}
