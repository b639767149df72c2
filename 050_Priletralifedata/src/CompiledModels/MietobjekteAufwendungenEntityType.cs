/*
 * Describes the MietobjekteAufwendungen entity to EF Core's runtime model for SQL Server: nine
 * scalar columns, the embedded TechDaten block, a primary key, two indexes and two foreign keys,
 * all mapped to the table QRENT.MietobjekteAufwendungen. Create builds the entity type and calls
 * TechDatenComplexProperty.Create so the audit columns land on the same row. CreateForeignKey1 and
 * CreateForeignKey2 look up properties and keys by name, so Create must already have run for this
 * type, and the principal types Mietobjekte and Rechnungen must already have their keys.
 * CreateAnnotations then adds the table, schema and save options to the finished type.
 */
namespace Priletra.life.data.CompiledModels;

/// <summary>
/// The attribute marks the class as EF Core internal API, so EF Core's analyzer warns when
/// application code references it directly.
/// </summary>
[global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
public class MietobjekteAufwendungenEntityType
{
    /// <summary>
    /// Registers the entity type on the given model and returns it, with its scalar properties, the
    /// TechDaten complex property, the primary key and the two foreign-key indexes. Relationships
    /// are left to the CreateForeignKey methods and table mapping to CreateAnnotations. A non-null
    /// baseEntityType would make this type derive from it.
    /// </summary>
    public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
    {
        // The counts match what the calls below add: 9 scalar properties, 1 complex property
        // (TechDaten), 2 navigations, 2 foreign keys, 2 unnamed indexes and 1 key. When a member
        // is added or removed here, the matching count should be changed with it.
        var runtimeEntityType = model.AddEntityType(
            "Priletra.life.data.EntityClasses.MietobjekteAufwendungen",
            typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen),
            baseEntityType,
            propertyCount: 9,
            complexPropertyCount: 1,
            navigationCount: 2,
            foreignKeyCount: 2,
            unnamedIndexCount: 2,
            keyCount: 1);

        // ID is filled on insert, and sentinel 0 is how EF Core spots a new row that still needs
        // one. For example, an added entity with ID 0 has its value left out of the INSERT and
        // takes the number the database assigns. With afterSaveBehavior Throw, changing ID on an
        // entity that is already saved makes SaveChanges throw.
        var iD = runtimeEntityType.AddProperty(
            "ID",
            typeof(int),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
            afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
            sentinel: 0);
        // IdentityColumn makes SQL Server produce the ID through an identity column, which is why
        // the property is marked ValueGenerated.OnAdd.
        iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

        // Abgerechnet is a non-nullable bool. Its sentinel false matches the CLR default, so an
        // unset flag and an explicit false look the same to EF Core.
        var abgerechnet = runtimeEntityType.AddProperty(
            "Abgerechnet",
            typeof(bool),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetProperty("Abgerechnet", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetField("<Abgerechnet>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            sentinel: false);
        // None tells the SQL Server provider not to treat this column as an identity or sequence
        // column. Every other non-key property below carries the same annotation for the same
        // reason.
        abgerechnet.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Bemerkungen is the only free-text column that may be null, and it has no length limit in
        // this model.
        var bemerkungen = runtimeEntityType.AddProperty(
            "Bemerkungen",
            typeof(string),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetProperty("Bemerkungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetField("<Bemerkungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            nullable: true,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            sentinel: null);
        bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Betrag is a non-nullable decimal whose sentinel is zero, so an amount of 0 counts as the
        // unset value.
        var betrag = runtimeEntityType.AddProperty(
            "Betrag",
            typeof(decimal),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetProperty("Betrag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetField("<Betrag>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            sentinel: (decimal?)0m);
        // decimal(18,2) stores at most 16 digits before the point and 2 after it. For example,
        // 1234.5 is stored as 1234.50, and a value with more than two fractional digits loses the
        // extra digits in the database.
        betrag.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
        betrag.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Bezeichnung is required because nullable is not passed, and it is limited to 200
        // characters. A longer string is not cut short by the model; the database rejects it on
        // save.
        var bezeichnung = runtimeEntityType.AddProperty(
            "Bezeichnung",
            typeof(string),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            maxLength: 200,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
        bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Datum is a non-nullable DateTime whose sentinel is the default DateTime value with
        // Unspecified kind, so a date that was never set looks unset to EF Core.
        var datum = runtimeEntityType.AddProperty(
            "Datum",
            typeof(global::System.DateTime),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetProperty("Datum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetField("<Datum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
        datum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Konto is a nullable int with no relationship attached, so the model enforces no link to
        // another table for it.
        var konto = runtimeEntityType.AddProperty(
            "Konto",
            typeof(int?),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetProperty("Konto", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetField("<Konto>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            nullable: true,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
        konto.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // MietobjektRessourceID is the required foreign key used by CreateForeignKey1. Its
        // sentinel 0 marks a row that has not yet been given a rental object.
        var mietobjektRessourceID = runtimeEntityType.AddProperty(
            "MietobjektRessourceID",
            typeof(int),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetProperty("MietobjektRessourceID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetField("<MietobjektRessourceID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
            sentinel: 0);
        mietobjektRessourceID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // RechnungID is the optional foreign key used by CreateForeignKey2. Null means the expense
        // belongs to no invoice.
        var rechnungID = runtimeEntityType.AddProperty(
            "RechnungID",
            typeof(int?),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetProperty("RechnungID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetField("<RechnungID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            nullable: true,
            valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
        rechnungID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // The complex property is added after all scalar properties and before the key and
        // indexes. Its columns belong to this same entity type and table.
        MietobjekteAufwendungenEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

        // The primary key is ID alone, matching the identity column defined above.
        var key = runtimeEntityType.AddKey(
            new[] { iD });
        runtimeEntityType.SetPrimaryKey(key);

        // Both indexes are unnamed and each covers one foreign-key column, matching
        // unnamedIndexCount 2. This one serves lookups and joins from a rental object to its
        // expenses.
        var index = runtimeEntityType.AddIndex(
            new[] { mietobjektRessourceID });

        // This index covers RechnungID and serves lookups from an invoice to its expenses. Rows
        // with a null RechnungID are indexed as well.
        var index0 = runtimeEntityType.AddIndex(
            new[] { rechnungID });

        return runtimeEntityType;
    }

    /// <summary>
    /// Links each expense to its rental object. It uses FindProperty("MietobjektRessourceID") on
    /// this type and FindKey on the principal's RessourceID property, so both lookups need Create
    /// to have run for both types, and Mietobjekte must have a key on exactly RessourceID. Note
    /// that the principal key is RessourceID, not an ID column. The method adds a navigation on
    /// each side and returns the foreign key.
    /// </summary>
    public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
    {
        // Restrict means EF Core neither deletes nor nulls out the expenses when their rental
        // object is deleted. Because required is true, every expense needs a MietobjektRessourceID
        // that matches a RessourceID, so deleting an object that still has expenses fails instead
        // of cascading.
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MietobjektRessourceID") },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("RessourceID") }),
            principalEntityType,
            deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict,
            required: true);

        // eagerLoaded makes EF Core include Mietobjekt automatically in every query for expenses.
        // The inverse collection is not included automatically, so the two sides do not pull
        // each other in.
        var mietobjekt = declaringEntityType.AddNavigation("Mietobjekt",
            runtimeForeignKey,
            onDependent: true,
            typeof(global::Priletra.life.data.EntityClasses.Mietobjekte),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetProperty("Mietobjekt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetField("<Mietobjekt>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            eagerLoaded: true);

        // Aufwendungen is the List-typed collection on Mietobjekte that holds all expenses
        // pointing at that object through MietobjektRessourceID.
        var aufwendungen = principalEntityType.AddNavigation("Aufwendungen",
            runtimeForeignKey,
            onDependent: false,
            typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen>),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Mietobjekte).GetProperty("Aufwendungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Mietobjekte).GetField("<Aufwendungen>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            eagerLoaded: false);

        // The returned foreign key lets the caller keep it for the relationship. The navigations
        // are already attached to both entity types at this point.
        return runtimeForeignKey;
    }

    /// <summary>
    /// Links an expense to an invoice. It looks up RechnungID here and the principal key on ID of
    /// Rechnungen, so both types must have been built by their Create methods first. The method
    /// adds a navigation on each side and returns the foreign key.
    /// </summary>
    public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
    {
        // With required false and ClientSetNull, deleting an invoice does not delete its expenses.
        // EF Core sets RechnungID to null only on expenses it is tracking in the context, and the
        // database is not told to do anything for rows that are not loaded.
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("RechnungID") },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
            principalEntityType,
            deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
            required: false);

        // Rechnung is eager-loaded like Mietobjekt. Every query for expenses therefore also loads
        // its invoice when RechnungID is set, and leaves the navigation null when it is not.
        var rechnung = declaringEntityType.AddNavigation("Rechnung",
            runtimeForeignKey,
            onDependent: true,
            typeof(global::Priletra.life.data.EntityClasses.Rechnungen),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetProperty("Rechnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetField("<Rechnung>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            eagerLoaded: true);

        // This is the inverse collection on Rechnungen. It is not eager, so an invoice's expenses
        // are loaded only when a query includes them.
        var mietobjekteAufwendungen = principalEntityType.AddNavigation("MietobjekteAufwendungen",
            runtimeForeignKey,
            onDependent: false,
            typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen>),
            propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Rechnungen).GetProperty("MietobjekteAufwendungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Rechnungen).GetField("<MietobjekteAufwendungen>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
            eagerLoaded: false);

        // The returned foreign key lets the caller keep it for the relationship. The navigations
        // are already attached to both entity types at this point.
        return runtimeForeignKey;
    }

    /// <summary>
    /// Maps the entity to a table rather than to a function, SQL query or view, which the null
    /// FunctionName, SqlQuery, ViewName and ViewSchema annotations state. It needs the type
    /// returned by Create.
    /// </summary>
    public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
    {
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        // Schema QRENT and table MietobjekteAufwendungen together name the table that every column
        // above, the TechDaten columns included, is read from and written to.
        runtimeEntityType.AddAnnotation("Relational:Schema", "QRENT");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "MietobjekteAufwendungen");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        // With false, the SQL Server provider writes INSERT and UPDATE statements for this table
        // without an OUTPUT clause, and reads the identity ID back by another route.
        runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
    }

    /// <summary>
    /// Builds the TechDaten complex property, a TechDatenType value whose twelve audit fields are
    /// stored as extra columns of the expense row instead of in a table of their own. Unlike the
    /// entity's auto-property backing fields, each field here is reached through a named private
    /// field such as _archiviert.
    /// </summary>
    public static class TechDatenComplexProperty
    {
        /// <summary>
        /// Adds the complex property to the given entity type, fills its ComplexType with twelve
        /// properties, and maps each one to a column named TechDaten plus the property name. It
        /// returns the complex property. Create calls it after the scalar properties have been
        /// added.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
        {
            // The third argument is the name of the complex type inside the model, built from the
            // entity name, the property name and the CLR type. propertyCount 12 matches the twelve
            // AddProperty calls below, and complexPropertyCount 0 means TechDatenType nests no
            // further complex types.
            var runtimeProperty = declaringType.AddComplexProperty(
                "TechDaten",
                typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                "Priletra.life.data.EntityClasses.MietobjekteAufwendungen.TechDaten#TechDatenType",
                typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MietobjekteAufwendungen).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyCount: 12,
                complexPropertyCount: 0);

            // All fields below are added to this complex type rather than to the entity type, so
            // they count toward its 12 properties and not toward the entity's 9.
            var complexType = runtimeProperty.ComplexType;

            // Archiviert is a required bool with sentinel false. Its value is stored in the
            // TechDatenArchiviert column through the private field _archiviert.
            var archiviert = complexType.AddProperty(
                "Archiviert",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: false);
            // The prefix keeps the column names of the complex type apart from the entity's own
            // columns in the shared table. Each of the following properties gets the same kind of
            // TechDaten-prefixed name.
            archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
            archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ArchiviertDatum is nullable, so an unarchived row can leave it empty. It has no
            // sentinel because null already marks it as unset.
            var archiviertDatum = complexType.AddProperty(
                "ArchiviertDatum",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
            archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ArchiviertUser is nullable and limited to 4 characters. The other user fields below
            // share that limit, so a longer value is rejected by the database.
            var archiviertUser = complexType.AddProperty(
                "ArchiviertUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
            archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ErstelltDatum is the only date here that is not nullable. Its sentinel is the
            // default DateTime value with Unspecified kind, so a creation date that was never set
            // looks unset.
            var erstelltDatum = complexType.AddProperty(
                "ErstelltDatum",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
            erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ErstelltUser is required and limited to 4 characters, so every row must have a
            // creator value, while the archive, change and delete users may be null.
            var erstelltUser = complexType.AddProperty(
                "ErstelltUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 4,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
            erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // GeaendertDatum and GeaendertUser are nullable, so a row that has never been changed
            // keeps both empty.
            var geaendertDatum = complexType.AddProperty(
                "GeaendertDatum",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
            geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var geaendertUser = complexType.AddProperty(
                "GeaendertUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
            geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Geloescht is a required bool with sentinel false, stored in TechDatenGeloescht. It
            // is a plain column in this model, and the model adds no query filter for it.
            var geloescht = complexType.AddProperty(
                "Geloescht",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: false);
            geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
            geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // GeloeschtDatum and GeloeschtUser are nullable, so both stay empty while Geloescht is
            // false.
            var geloeschtDatum = complexType.AddProperty(
                "GeloeschtDatum",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
            geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var geloeschtUser = complexType.AddProperty(
                "GeloeschtUser",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
            geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // V5DbName is a nullable string of at most 50 characters, mapped to TechDatenV5DbName.
            var v5DbName = complexType.AddProperty(
                "V5DbName",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
            v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // V5ID is a nullable int, mapped to TechDatenV5ID. The model sets up no relationship
            // for it.
            var v5ID = complexType.AddProperty(
                "V5ID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
            v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The complex type carries the same table mapping as its owning entity, schema QRENT
            // and table MietobjekteAufwendungen, which places its columns in the expense row. If
            // the entity's table or schema changes in CreateAnnotations, these values must change
            // with it.
            complexType.AddAnnotation("Relational:FunctionName", null);
            complexType.AddAnnotation("Relational:Schema", "QRENT");
            complexType.AddAnnotation("Relational:SqlQuery", null);
            complexType.AddAnnotation("Relational:TableName", "MietobjekteAufwendungen");
            complexType.AddAnnotation("Relational:ViewName", null);
            complexType.AddAnnotation("Relational:ViewSchema", null);

            // The returned complex property already holds its populated ComplexType.
            return runtimeProperty;
        }
    }
}
