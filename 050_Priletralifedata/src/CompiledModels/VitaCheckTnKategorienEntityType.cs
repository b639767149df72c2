/*
 * Builds Entity Framework Core runtime metadata for the VitaCheckTnKategorien entity: its three
 * scalar properties, the TechDaten complex property with twelve columns, its primary key, one
 * index and the required foreign key to VitaCheckTn. Create registers the entity type and its
 * members in a RuntimeModel and returns it. CreateForeignKey1 then ties it to the principal entity
 * type and adds a navigation on each side, and CreateAnnotations maps it to a SQL Server table and
 * schema. The methods share state only through the RuntimeEntityType objects passed between them.
 * CreateForeignKey1 finds properties and the principal key by name, so Create must already have
 * run for both this type and VitaCheckTn.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The suppression silences EF1001 because every method here calls EF Core's internal metadata
    /// API (AddEntityType, AddProperty, AddComplexProperty, AddForeignKey) directly, and
    /// EntityFrameworkInternal puts the class itself under the same internal-use rule.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("EF1001", "EF1001:Internal EF Core API usage.", Justification = "Compiled model code")]
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class VitaCheckTnKategorienEntityType
    {
        /// <summary>
        /// Registers the entity under its full CLR name and adds the scalar properties, the complex
        /// property, the key and the index in that order. The key and index are built from the
        /// property objects just returned, so each property must exist before the AddKey or
        /// AddIndex call that uses it. baseEntityType is passed through unchanged and is null by
        /// default, which leaves the entity without a base type.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts size the members added below: three properties (ID, Bezeichnung,
            // VitaCheckTnID), one complex property (TechDaten), one foreign key (added later in
            // CreateForeignKey1), one unnamed index and one key. If a member is added or removed,
            // the matching count should change with it.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.VitaCheckTnKategorien",
                typeof(global::Priletra.life.data.EntityClasses.VitaCheckTnKategorien),
                baseEntityType,
                propertyCount: 3,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is bound both to the public property and to its compiler-named auto-property
            // backing field, so EF can read and write the value without calling the setter. The
            // database creates the value on insert. Sentinel 0 means a new entity with ID 0 is
            // treated as having no key yet, so the insert leaves the column out and reads back the
            // generated value. Because afterSaveBehavior is Throw, changing ID on an entity that
            // is already saved throws instead of issuing an update.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VitaCheckTnKategorien).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VitaCheckTnKategorien).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes SQL Server produce the key as an IDENTITY column; this is the
            // database side of the OnAdd generation declared above.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // No nullable argument is passed, so Bezeichnung takes AddProperty's default and is
            // required. No maxLength is given, so the column length is left to the provider's
            // default for strings.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VitaCheckTnKategorien).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VitaCheckTnKategorien).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            // Strategy None states that SQL Server generates no value for this column; the
            // application always supplies it.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // VitaCheckTnID is a long and is the dependent side of the foreign key that
            // CreateForeignKey1 looks up by this exact name. It is not value generated, so
            // sentinel 0L only marks the CLR default value.
            var vitaCheckTnID = runtimeEntityType.AddProperty(
                "VitaCheckTnID",
                typeof(long),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VitaCheckTnKategorien).GetProperty("VitaCheckTnID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VitaCheckTnKategorien).GetField("<VitaCheckTnID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0L);
            // The database column is VitaCheckTnID_ with a trailing underscore while the property
            // has none; raw SQL against this table has to use the column name.
            vitaCheckTnID.AddAnnotation("Relational:ColumnName", "VitaCheckTnID_");
            vitaCheckTnID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Adds TechDaten and its twelve columns to this entity type; it must run before the
            // method returns so that the complex type is part of the entity when the model is
            // finalized.
            VitaCheckTnKategorienEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key holds only ID. CreateForeignKey1 does not use this key: it looks up
            // the key on the principal VitaCheckTn type by its own ID property.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed, non-unique index on the foreign key column, so that finding the rows for
            // one VitaCheckTn does not scan the whole table.
            var index = runtimeEntityType.AddIndex(
                new[] { vitaCheckTnID });

            // The returned entity type is what CreateAnnotations and CreateForeignKey1 receive as
            // runtimeEntityType and declaringEntityType.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links this type as dependent to principalEntityType, which must be the VitaCheckTn type
        /// already built with a key on a property named ID. If FindProperty or FindKey finds
        /// nothing, null goes into AddForeignKey, so Create has to have run on both types first.
        /// Returns the foreign key after both navigations are attached to it.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // required: true means each row must point to an existing VitaCheckTn.
            // DeleteBehavior.NoAction means EF neither cascades nor nulls dependents when a
            // VitaCheckTn is deleted, so related Kategorien rows must be removed first or the
            // database will reject the delete.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VitaCheckTnID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.NoAction,
                required: true);

            // onDependent: true puts the reference navigation on this entity, so each
            // VitaCheckTnKategorien instance exposes its single VitaCheckTn parent through the
            // VitaCheckTn property and its backing field.
            var vitaCheckTn = declaringEntityType.AddNavigation("VitaCheckTn",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.VitaCheckTn),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VitaCheckTnKategorien).GetProperty("VitaCheckTn", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VitaCheckTnKategorien).GetField("<VitaCheckTn>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse collection lives on the principal: VitaCheckTn.Kategorien holds all
            // categories whose VitaCheckTnID matches that VitaCheckTn's key. Its CLR type is
            // List<VitaCheckTnKategorien>, and EF fills it through the auto-property backing
            // field.
            var kategorien = principalEntityType.AddNavigation("Kategorien",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.VitaCheckTnKategorien>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VitaCheckTn).GetProperty("Kategorien", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VitaCheckTn).GetField("<Kategorien>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            // Both navigations share this one foreign key, which keeps loading and fix-up in step
            // on both sides.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table VitaCheckTnKategorien in schema ZALLELIO. Run this after
        /// Create on the type it returns.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query, view name and view schema mean the entity is read from and
            // written to the table only, not through a function, view or defining query.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "VitaCheckTnKategorien");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false stops the SQL Server provider from using an OUTPUT clause in the INSERT and
            // UPDATE statements it generates; generated values such as the identity ID are read
            // back by other means.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        /// <summary>
        /// Groups the metadata for the TechDaten complex property so that Create can add it in one
        /// call.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to declaringType as a non-nullable complex property of type
            /// TechDatenType and defines the twelve scalar properties of that complex type. Every
            /// column gets a TechDaten prefix, and the complex type is mapped to the same table as
            /// the entity.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The third argument is the complex type's name in the model, built from the
                // owning entity, the property name and the CLR type after '#', so TechDatenType
                // used on another entity gets a separate complex type. nullable: false means every
                // VitaCheckTnKategorien must carry a TechDaten value.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.VitaCheckTnKategorien.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VitaCheckTnKategorien).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VitaCheckTnKategorien).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 12);

                // The properties below are added to the complex type, not to the entity, and are
                // bound to TechDatenType's explicit underscore fields instead of auto-property
                // backing fields.
                var techDatenType = techDaten.ComplexType;

                // Archiviert is a required bool; sentinel false equals the CLR default.
                var archiviert = techDatenType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false);
                // Every TechDaten column name is the property name with the prefix TechDaten, e.g.
                // Archiviert becomes TechDatenArchiviert, so the names do not collide with the
                // entity's own columns in the shared table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is a nullable DateTime, so a row with no archive date stores
                // NULL.
                var archiviertDatum = techDatenType.AddProperty(
                    "ArchiviertDatum",
                    typeof(global::System.Nullable<global::System.DateTime>),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertUser is an optional string limited to 4 characters; a longer value
                // fails on save if the database enforces the column length.
                var archiviertUser = techDatenType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a required, non-nullable DateTime. Its sentinel, year 1 January
                // 1 at midnight with unspecified kind, equals default(DateTime), so an unset date
                // is written as that value and not as NULL.
                var erstelltDatum = techDatenType.AddProperty(
                    "ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // No nullable argument is passed, so ErstelltUser is required, unlike the other
                // user columns; it also has the 4-character limit.
                var erstelltUser = techDatenType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser follow the same pattern as ArchiviertDatum and
                // ArchiviertUser: a nullable date and an optional user string of at most 4
                // characters.
                var geaendertDatum = techDatenType.AddProperty(
                    "GeaendertDatum",
                    typeof(global::System.Nullable<global::System.DateTime>),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geaendertUser = techDatenType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Geloescht is a required bool with sentinel false, set up the same way as
                // Archiviert.
                var geloescht = techDatenType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeloeschtDatum and GeloeschtUser are both nullable, with the user string again
                // limited to 4 characters.
                var geloeschtDatum = techDatenType.AddProperty(
                    "GeloeschtDatum",
                    typeof(global::System.Nullable<global::System.DateTime>),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtUser = techDatenType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName is optional and allows up to 50 characters, the only TechDaten string
                // longer than 4.
                var v5DbName = techDatenType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int and the twelfth property, which matches propertyCount 12
                // on the AddComplexProperty call.
                var v5ID = techDatenType.AddProperty(
                    "V5ID",
                    typeof(global::System.Nullable<int>),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type gets the same schema and table as the entity in
                // CreateAnnotations, so its twelve columns sit in VitaCheckTnKategorien rows and
                // not in a separate table; if the entity's table or schema changes, these two
                // values must change with it.
                techDatenType.AddAnnotation("Relational:FunctionName", null);
                techDatenType.AddAnnotation("Relational:Schema", "ZALLELIO");
                techDatenType.AddAnnotation("Relational:SqlQuery", null);
                techDatenType.AddAnnotation("Relational:TableName", "VitaCheckTnKategorien");
                techDatenType.AddAnnotation("Relational:ViewName", null);
                techDatenType.AddAnnotation("Relational:ViewSchema", null);

                // Create discards this return value; the complex property is already attached to
                // declaringType at this point.
                return techDaten;
            }
        }
    }
}
