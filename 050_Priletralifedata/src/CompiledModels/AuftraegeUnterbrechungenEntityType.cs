/*
 * Registers EF Core runtime metadata for the AuftraegeUnterbrechungen entity in a RuntimeModel:
 * seven scalar properties, two required complex properties (TechDaten and Zeitraum) whose values
 * sit as prefixed columns in the same row, a primary key on ID and two indexes. Create must run
 * first, because CreateForeignKey1 and CreateForeignKey2 look up AuftragID, ZielID and the
 * principal's ID key by name on types that already exist in the model. Those two methods then add
 * the foreign keys to Auftraege and Kontakte with a navigation on each side. CreateAnnotations
 * maps the type to the table AuftraegeUnterbrechungen in schema QBASE.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// EntityFrameworkInternal marks this class as EF Core internal API, so its static methods
    /// exist to build the runtime model and are not meant to be called from application code.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class AuftraegeUnterbrechungenEntityType
    {
        /// <summary>
        /// Adds the entity type under its full CLR name and fills in its scalar properties, complex
        /// properties, key and indexes, in that order, returning the type so the foreign-key and
        /// annotation methods can be applied to it. baseEntityType defaults to null, which makes
        /// the type a root with no inheritance parent.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts given here match what is added for this type: 7 scalar properties below,
            // 2 complex properties from the nested classes, 2 navigations and 2 foreign keys from
            // the foreign-key methods, 2 unnamed indexes and 1 key. When a member is added or
            // removed, keep these numbers in step. sharedClrType false means the
            // AuftraegeUnterbrechungen class backs only this one entity type, and a null
            // indexerPropertyInfo means no indexer property is mapped.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen",
                typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 7,
                complexPropertyCount: 2,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                namedIndexCount: 0,
                keyCount: 1);

            // ID is the store-generated key. ValueGenerated.OnAdd with sentinel 0 means a new
            // entity whose ID is still 0 gets its value from the database on insert, while a
            // non-zero ID counts as already set and is sent with the INSERT. afterSaveBehavior
            // Throw makes SaveChanges fail if ID is changed on an entity that has already been
            // saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetProperty("ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);

            // IdentityColumn ties the OnAdd generation to a SQL Server IDENTITY column: the
            // database assigns the number, and EF reads it back into the ID backing field after
            // the insert.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // AuftragID is the required foreign key to Auftraege that CreateForeignKey1 sets up.
            // It is never generated, so the caller must set it or let EF copy it from the Auftrag
            // navigation when it fixes up relationships. PreferField, used on every property here,
            // makes EF read and write the backing field directly, so logic in the property setter
            // is bypassed when rows are loaded.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetProperty("AuftragID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetField("<AuftragID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: 0);

            // Strategy None on each non-key column records that SQL Server produces no value for
            // it, which keeps identity generation limited to ID alone.
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Bemerkungen and Eigenschaften are nullable strings with no maxLength, so the model
            // records no length limit for them, and null is a valid stored value.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetProperty("Bemerkungen", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetField("<Bemerkungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);

            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);

            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Grund is the only required string among the entity's own columns: nullable false
            // rejects null, and maxLength 200 caps its length. EF does not trim longer values, so
            // a value over 200 characters reaches the database and fails there.
            var grund = runtimeEntityType.AddProperty(
                "Grund",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetProperty("Grund", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetField("<Grund>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                maxLength: 200);
            grund.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Type is a required plain int with sentinel 0. The model attaches no conversion or
            // value list to it, so any int is stored as given.
            var type = runtimeEntityType.AddProperty(
                "Type",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetProperty("Type", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetField("<Type>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: 0);

            type.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ZielID is int? and nullable, which makes the relationship to Kontakte in
            // CreateForeignKey2 optional. A null ZielID means the row has no Ziel.
            var zielID = runtimeEntityType.AddProperty(
                "ZielID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetProperty("ZielID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetField("<ZielID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);

            zielID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Complex properties are attached after the scalar ones. Their values are stored in
            // this entity's own row under the prefixed column names that the ColumnName
            // annotations in the nested classes assign.
            global::Priletra.life.data.CompiledModels.AuftraegeUnterbrechungenEntityType.TechDatenComplexProperty.Create(runtimeEntityType);
            global::Priletra.life.data.CompiledModels.AuftraegeUnterbrechungenEntityType.ZeitraumComplexProperty.Create(runtimeEntityType);

            // The key is built from the iD property object returned above, so it has to come after
            // AddProperty. SetPrimaryKey makes it the primary key, and that is the key the foreign
            // keys of other types find with FindKey on ID.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique indexes on the two foreign-key columns AuftragID and ZielID. Duplicates
            // must be allowed because many rows can share one Auftrag or one Ziel. Since no name
            // is given, the index name is left to EF's conventions.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragID },
                name: null,
                unique: false);

            var index0 = runtimeEntityType.AddIndex(
                new[] { zielID },
                name: null,
                unique: false);

            // The returned type is what the foreign-key methods expect as declaringEntityType and
            // CreateAnnotations expects as runtimeEntityType.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AuftragID on this type to the ID key of the principal, which the navigations below
        /// type as Auftraege. Both types must already hold their properties and keys, because
        /// FindProperty and FindKey look them up by name. required true with Cascade means every
        /// row needs an Auftrag, and deleting that Auftrag deletes its rows here too.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Auftrag is the reference navigation on the dependent side (onDependent true). It is
            // reached through its auto-property backing field, and it resolves to the Auftraege
            // row whose ID equals AuftragID.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Auftraege),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetProperty("Auftrag", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetField("<Auftrag>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // Unterbrechungen is the inverse collection on Auftraege, typed as
            // List<AuftraegeUnterbrechungen>. EF adds loaded or fixed-up dependents to this list.
            // Renaming the property on Auftraege means changing this string, because GetProperty
            // finds it by name and returns null if it is missing.
            var unterbrechungen = principalEntityType.AddNavigation("Unterbrechungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Unterbrechungen", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Unterbrechungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links the optional ZielID to the ID key of Kontakte. With ClientSetNull, when a Kontakte
        /// entity is deleted, EF sets ZielID to null on the dependents it is tracking. Rows it is
        /// not tracking get no such update from EF.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ZielID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                required: false);

            // Ziel is the reference navigation on the dependent side. It is null whenever ZielID
            // is null, because required false allows a row without a Kontakte principal.
            var ziel = declaringEntityType.AddNavigation("Ziel",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetProperty("Ziel", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetField("<Ziel>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // The inverse collection on Kontakte is named AuftraegeUnterbrechungen, unlike the
            // Unterbrechungen collection on Auftraege. Each string must match the property and
            // backing field names on its class exactly.
            var auftraegeUnterbrechungen = principalEntityType.AddNavigation("AuftraegeUnterbrechungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("AuftraegeUnterbrechungen", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<AuftraegeUnterbrechungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table AuftraegeUnterbrechungen in schema QBASE. The null
        /// FunctionName, SqlQuery, ViewName and ViewSchema entries record that the type is not
        /// mapped to a function, a raw SQL query or a view, so both queries and saves target the
        /// table.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AuftraegeUnterbrechungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, SaveChanges does not read the new IDENTITY value back
            // through a plain OUTPUT clause on the INSERT, and uses a different statement form to
            // fetch it.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Adds the required TechDaten complex property, whose twelve values are stored in columns
        /// of the owning table named with a TechDaten prefix.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The complex type name joins the owning entity, the property and, after '#', the
                // CLR type, so this use of TechDatenType gets its own complex type in the model.
                // nullable false means TechDaten itself may not be null on an entity.
                // propertyCount 12 matches the properties added below.
                var complexType = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetProperty("TechDaten", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    propertyCount: 12);

                // complexType is the property on the entity. complexType1 is the complex type it
                // points to, which holds the column properties and the table annotations.
                var complexType1 = complexType.ComplexType;

                // Unlike the entity's own properties, the TechDatenType properties use explicitly
                // named fields such as _archiviert, and PreferField reads and writes those fields.
                // GetField must find that exact name, because it returns null when no such field
                // exists.
                var archiviert = complexType1.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: false);
                // ColumnName gives each complex value its own prefixed column in the owner's row.
                // For example, Archiviert is stored in TechDatenArchiviert, which keeps it apart
                // from any Archiviert column the entity might have.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum and the ArchiviertUser below are nullable. The model itself does
                // not tie them to the Archiviert flag, so any combination of the three can be
                // stored.
                var archiviertDatum = complexType1.AddProperty(
                    "ArchiviertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertUser, ErstelltUser, GeaendertUser and GeloeschtUser all hold at most 4
                // characters. ErstelltUser is the only one of the four that rejects null.
                var archiviertUser = complexType1.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a required DateTime. Its sentinel is year 1, January 1,
                // midnight, Unspecified kind, which is the default of an unset DateTime. Because
                // the value is never generated, EF stores that default as is if the caller leaves
                // it unset.
                var erstelltDatum = complexType1.AddProperty(
                    "ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser is required (nullable false) with a limit of 4 characters, so every
                // row must carry a non-null value of at most that length.
                var erstelltUser = complexType1.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser are both nullable, so a row that has never been
                // changed can leave them empty.
                var geaendertDatum = complexType1.AddProperty(
                    "GeaendertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType1.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Geloescht, like Archiviert, is a required bool whose sentinel false equals its
                // default, and it has nullable GeloeschtDatum and GeloeschtUser companions.
                var geloescht = complexType1.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = complexType1.AddProperty(
                    "GeloeschtDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexType1.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName holds at most 50 characters. Like V5ID below, it may be null.
                var v5DbName = complexType1.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var v5ID = complexType1.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type repeats the owner's schema and table, so its columns live in
                // QBASE.AuftraegeUnterbrechungen and not in a table of their own. Keep these
                // values in step with CreateAnnotations when the mapping changes.
                complexType1.AddAnnotation("Relational:FunctionName", null);
                complexType1.AddAnnotation("Relational:Schema", "QBASE");
                complexType1.AddAnnotation("Relational:SqlQuery", null);
                complexType1.AddAnnotation("Relational:TableName", "AuftraegeUnterbrechungen");
                complexType1.AddAnnotation("Relational:ViewName", null);
                complexType1.AddAnnotation("Relational:ViewSchema", null);

                // The method returns the property, not complexType1, so callers get the object
                // that hangs on the entity type.
                return complexType;
            }
        }

        /// <summary>
        /// Adds the required Zeitraum complex property with its two nullable dates Von and Bis,
        /// stored as ZeitraumVon and ZeitraumBis in the owning row.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // As with TechDaten, the name after '#' gives this use of ZeitraumType its own
                // complex type. nullable false requires a Zeitraum instance on every entity, and
                // propertyCount 2 matches Bis and Von.
                var complexType = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen.Zeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetProperty("Zeitraum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeUnterbrechungen).GetField("<Zeitraum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    propertyCount: 2);

                var complexType1 = complexType.ComplexType;

                // Here the backing fields are lower-case bis and von, not underscore-prefixed like
                // those of TechDatenType. The strings must match the field names of ZeitraumType
                // exactly.
                var bis = complexType1.AddProperty(
                    "Bis",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                // Both Bis and Von are nullable, and the model sets no rule between them. A row
                // can therefore hold only a start, only an end, both, or neither.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var von = complexType1.AddProperty(
                    "Von",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The same table and schema as the owner place ZeitraumVon and ZeitraumBis in the
                // entity's own row.
                complexType1.AddAnnotation("Relational:FunctionName", null);
                complexType1.AddAnnotation("Relational:Schema", "QBASE");
                complexType1.AddAnnotation("Relational:SqlQuery", null);
                complexType1.AddAnnotation("Relational:TableName", "AuftraegeUnterbrechungen");
                complexType1.AddAnnotation("Relational:ViewName", null);
                complexType1.AddAnnotation("Relational:ViewSchema", null);

                return complexType;
            }
        }
    }
}
