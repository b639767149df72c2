/*
 * Builds the runtime metadata that EF Core uses for the MitgliedschaftenHistorie entity, so its
 * mapping is not worked out at startup. Create registers the five scalar properties, the TechDaten
 * complex property, the primary key on ID and an index on MitgliedschaftID. CreateForeignKey1 then
 * ties MitgliedschaftID to the ID key of Mitgliedschaften and adds navigations in both directions.
 * CreateAnnotations maps the type to table MitgliedschaftenHistorie in schema QCLUB. Because
 * CreateForeignKey1 looks up properties by name, Create must run on both entity types before it
 * does.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks this class as EF Core internal API, so calling it from application code
    /// raises EF's internal-usage analyzer warning.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class MitgliedschaftenHistorieEntityType
    {
        /// <summary>
        /// Returns the new entity type and leaves it attached to model; baseEntityType stays null
        /// unless a caller passes one in for an inheritance hierarchy.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type's internal collections in advance and match what follows:
            // five AddProperty calls, one complex property, one key and one unnamed index. The
            // navigation and foreign key are counted here but are added later in
            // CreateForeignKey1. If a member is added or removed, the matching count has to change
            // with it.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.MitgliedschaftenHistorie",
                typeof(global::Priletra.life.data.EntityClasses.MitgliedschaftenHistorie),
                baseEntityType,
                propertyCount: 5,
                complexPropertyCount: 1,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is stored through the compiler-named backing field of the auto-property. If the
            // property is renamed or given an explicit field, GetField returns null and this
            // lookup must change too. With ValueGenerated.OnAdd and sentinel 0, a new entity whose
            // ID is still 0 is inserted without an ID and gets the database value. For example,
            // the identity column might return 42, which EF writes back into the field. Because
            // afterSaveBehavior is Throw, changing ID on an entity that is already saved makes
            // SaveChanges throw.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliedschaftenHistorie).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliedschaftenHistorie).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks ID as a SQL Server IDENTITY column, the source of the value that OnAdd
            // generation reads back after insert.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Datum is a nullable DateTime column, so a history row may have no date at all.
            var datum = runtimeEntityType.AddProperty(
                "Datum",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliedschaftenHistorie).GetProperty("Datum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliedschaftenHistorie).GetField("<Datum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // Strategy None here and on the other non-key properties states that these columns are
            // never identity or sequence columns. Each one is written with the value the entity
            // holds.
            datum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Details is nullable, unlike Eintrag below, which is registered without nullable:
            // true and so counts as a required string.
            var details = runtimeEntityType.AddProperty(
                "Details",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliedschaftenHistorie).GetProperty("Details", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliedschaftenHistorie).GetField("<Details>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            details.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Eintrag keeps the default nullable value of false. Saving a row whose Eintrag is
            // null therefore breaks the model's required rule for this column.
            var eintrag = runtimeEntityType.AddProperty(
                "Eintrag",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliedschaftenHistorie).GetProperty("Eintrag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliedschaftenHistorie).GetField("<Eintrag>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            eintrag.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // MitgliedschaftID is the foreign key value used in CreateForeignKey1. It is a
            // non-nullable int with sentinel 0, so a value of 0 counts as not set.
            var mitgliedschaftID = runtimeEntityType.AddProperty(
                "MitgliedschaftID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliedschaftenHistorie).GetProperty("MitgliedschaftID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliedschaftenHistorie).GetField("<MitgliedschaftID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            mitgliedschaftID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // The complex type's columns share this entity's table, so they are added at this
            // point. The complexPropertyCount of 1 above covers this call.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key holds only ID, and it is the same property that was set up for identity
            // generation above.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Setting the key as primary is what lets the Mitgliedschaften side in
            // CreateForeignKey1 resolve this type as a dependent with its own identity.
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed index on MitgliedschaftID supports lookups from a Mitgliedschaft to its
            // history rows. It is the one index that unnamedIndexCount reserved.
            var index = runtimeEntityType.AddIndex(
                new[] { mitgliedschaftID });

            // At this point the returned type has no foreign key or navigation yet; those are
            // added only when CreateForeignKey1 is called with it.
            return runtimeEntityType;
        }

        /// <summary>
        /// declaringEntityType must be the type returned by Create and principalEntityType the
        /// Mitgliedschaften type. The principal must already have a key on its ID property, or
        /// FindKey returns null and the foreign key cannot be built.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The relationship is required and cascades. A history row must always point to an
            // existing Mitgliedschaft, and deleting that Mitgliedschaft through EF also deletes
            // its history rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MitgliedschaftID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Mitgliedschaft is the reference navigation on the dependent side (onDependent:
            // true). Through it, a loaded history row exposes its parent Mitgliedschaften object.
            var mitgliedschaft = declaringEntityType.AddNavigation("Mitgliedschaft",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Mitgliedschaften),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliedschaftenHistorie).GetProperty("Mitgliedschaft", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliedschaftenHistorie).GetField("<Mitgliedschaft>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Historie is the collection side on the principal, typed as List of
            // MitgliedschaftenHistorie. It fills from the same foreign key, so both navigations
            // stay consistent when EF fixes up loaded entities.
            var historie = principalEntityType.AddNavigation("Historie",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.MitgliedschaftenHistorie>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Mitgliedschaften).GetProperty("Historie", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Mitgliedschaften).GetField("<Historie>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The foreign key is returned so the caller can keep it. Both navigations are already
            // attached to their entity types at this point.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping after the type's structure exists. Without these annotations
        /// the type would have no table to read from or write to.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null function name, SQL query, view name and view schema tell EF that this type
            // maps only to a table and not to a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema QCLUB and the table name below together give the table
            // QCLUB.MitgliedschaftenHistorie that queries and saves use.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCLUB");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "MitgliedschaftenHistorie");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, EF Core's SQL Server provider does not use a
            // plain OUTPUT clause when it reads back generated values such as the identity ID
            // after an insert.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the mapping of the TechDaten complex property and is called from Create with the
        /// entity type being built.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Returns the complex property after its complex type has all twelve properties and
            /// its table annotations.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(
                Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The complex type name repeats the owner path, so TechDatenType gets its own
                // metadata for each owner that uses it. propertyCount 12 matches the AddProperty
                // calls below.
                var rcp = declaringType.AddComplexProperty("TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.MitgliedschaftenHistorie.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliedschaftenHistorie).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MitgliedschaftenHistorie).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                // The complex type is held in a local because every scalar of TechDatenType is
                // added to it, not to the entity type.
                var complexType = rcp.ComplexType;

                // Unlike the entity's own properties, these use explicit private fields such as
                // _archiviert. EF reads and writes those fields directly, so renaming one requires
                // changing the matching GetField string.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false);
                // Each column name gets the prefix TechDaten because the complex type shares the
                // entity's table. For example, Archiviert becomes column TechDatenArchiviert.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is nullable, so a row that is not archived can keep it null
                // while Archiviert stays false.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The user properties for archiving, changes and deletion are nullable and limited
                // to 4 characters. ErstelltUser has the same limit but is required.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a non-nullable DateTime whose sentinel is the DateTime default
                // of year 1, Unspecified kind. EF treats that default as not set.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser is registered without nullable: true, so every row must carry a
                // value of at most 4 characters.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser are both nullable, so a row that was never
                // changed can leave them empty.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Geloescht is a plain bool with sentinel false. The row stays in the table, and
                // this flag and the two properties after it record a deletion.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters and may be null. It maps to column
                // TechDatenV5DbName.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int without value generation, so null and every explicit
                // value are stored as given.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // These annotations repeat the owner's mapping on the complex type, so its twelve
                // columns resolve to the same QCLUB.MitgliedschaftenHistorie table as the entity's
                // own columns.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCLUB");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "MitgliedschaftenHistorie");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The caller gets the complex property. It is already attached to declaringType,
                // so Create can ignore the return value, as it does.
                return rcp;
            }
        }
    }
}
