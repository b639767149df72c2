/*
 * Builds the read-only runtime metadata that Entity Framework Core uses for the Fristenregel
 * entity, so the model does not have to be built by convention at startup. Create registers the
 * scalar columns, the TechDaten complex property with its twelve columns, the primary key on ID
 * and the index on MandantID. CreateForeignKey1 then links MandantID to the Mandanten entity's ID
 * key and adds the navigations on both sides. CreateAnnotations maps the entity to the
 * QBASE.Fristenregeln table. Create must run before CreateForeignKey1, because the foreign key
 * looks up the MandantID property by name.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as Entity Framework infrastructure, meaning application code
    /// is not expected to call these members directly.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class FristenregelEntityType
    {
        /// <summary>
        /// Returns the new entity type to the model builder, which later passes it to
        /// CreateForeignKey1 and CreateAnnotations. The baseEntityType argument is forwarded
        /// unchanged, and it is null when there is no inheritance.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The counts pre-size the entity type's member collections. They must be kept in step
            // when members are added or removed: seven scalar properties, one complex property
            // (TechDaten), one key and one unnamed index.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Fristenregel",
                typeof(global::Priletra.life.data.EntityClasses.Fristenregel),
                baseEntityType,
                propertyCount: 7,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Each property binds to the compiler-named auto-property backing field by its exact
            // string, so renaming a property on Fristenregel means updating both the property name
            // and the field name here. For ID, a value of 0 (the sentinel) means "not yet
            // assigned". On insert, EF leaves ID to the database and then reads it back. Because
            // of PropertySaveBehavior.Throw, changing ID after it is saved throws instead of being
            // written.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Fristenregel).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Fristenregel).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);

            // Makes ID a SQL Server IDENTITY column. The database produces the number, which is
            // why the sentinel 0 is never written.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // PreferField makes EF read and write the backing field directly, bypassing any logic
            // in the property accessors. Beschreibung is nullable and has no maxLength, so the
            // column has no length limit.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Fristenregel).GetProperty("Beschreibung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Fristenregel).GetField("<Beschreibung>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);

            // None means no identity or sequence for this column. Its value comes only from the
            // entity.
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // nullable is not set here, so Bezeichnung is a required column. maxLength 255 caps
            // its length, so a 256-character value is too long for the column.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Fristenregel).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Fristenregel).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 255);

            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Like Beschreibung, Eigenschaften is an optional string with no length limit.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Fristenregel).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Fristenregel).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);

            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // MandantID is an int? and optional, so a Fristenregel can exist without a Mandanten
            // row. It is both the indexed column below and the dependent side of the foreign key
            // built in CreateForeignKey1.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Fristenregel).GetProperty("MandantID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Fristenregel).GetField("<MandantID>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);

            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Status is an enum property with no nullable flag, so it is a required column. Its
            // sentinel is set separately below.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(global::Raldero.Types.Enums.FristenregelStatus),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Fristenregel).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Fristenregel).GetField("<Status>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // The sentinel is derived by converting the provider value 0 back to the enum. The
            // enum member whose stored value is 0 is therefore the value EF treats as "not set".
            status.SetSentinelFromProviderValue(0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ValiderTyp follows the same pattern as Status: a required enum column with the
            // default access mode PreferField.
            var validerTyp = runtimeEntityType.AddProperty(
                "ValiderTyp",
                typeof(global::Raldero.Types.Enums.FristenregelZuordnungTypen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Fristenregel).GetProperty("ValiderTyp", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Fristenregel).GetField("<ValiderTyp>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // As with Status, the enum member stored as 0 becomes the "not set" value for
            // ValiderTyp.
            validerTyp.SetSentinelFromProviderValue(0);
            validerTyp.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The complex property is added after the scalar properties and before the key. Its
            // twelve columns live in the same table as the entity rather than in a separate table.
            global::Priletra.life.data.CompiledModels.FristenregelEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key contains only ID. AddKey registers the key, and SetPrimaryKey then
            // promotes it. CreateForeignKey1 on other entities finds principal keys the same way,
            // by property.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed index on MandantID supports lookups by Mandanten. It matches
            // unnamedIndexCount 1 declared above.
            var index = runtimeEntityType.AddIndex(
                new[] { mandantID });

            return runtimeEntityType;
        }

        /// <summary>
        /// declaringEntityType is the Fristenregel type returned by Create, and principalEntityType
        /// must already have a key on its ID property. Both FindProperty and FindKey are followed
        /// by '!', so the lookups are assumed to succeed.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Restrict means deleting a Mandanten row is not cascaded to its Fristenregel rows.
            // The delete is blocked while dependents still reference it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

            // Mandant is the reference navigation on the dependent (onDependent: true).
            // eagerLoaded true means every Fristenregel query loads its Mandanten row
            // automatically, without an explicit Include.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Fristenregel).GetProperty("Mandant", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Fristenregel).GetField("<Mandant>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                eagerLoaded: true);

            // Fristenregeln is the collection navigation on Mandanten and is typed as
            // List<Fristenregel>. It is also eager-loaded. With both directions eager, loading a
            // Mandanten row brings its Fristenregel rows, and each of those rows points back to
            // the same Mandanten.
            var fristenregeln = principalEntityType.AddNavigation("Fristenregeln",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Fristenregel>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetProperty("Fristenregeln", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetField("<Fristenregeln>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                eagerLoaded: true);

            // Returns the foreign key so the caller can hold it. The navigations are already
            // attached to both entity types at this point.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Called after Create. Null function, SQL query and view annotations mean the entity maps
        /// only to a table.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together give the target QBASE.Fristenregeln. The complex type
            // repeats these values below, and the two sets must stay identical.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Fristenregeln");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, inserts and updates on SQL Server read back database-produced values
            // (the identity ID and the defaulted TechDaten columns) without using an OUTPUT
            // clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the setup for the TechDaten complex property. It is called only from Create, with
        /// the Fristenregel entity type.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to declaringType and fills in its complex type. The return value is
            /// not used by Create.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The third argument is the complex type's name, built as entity name plus
                // property path plus '#' plus type name. propertyInfo and fieldInfo carry no '!',
                // unlike the scalar properties. propertyCount 12 matches the twelve columns added
                // below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Fristenregel.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Fristenregel).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Fristenregel).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyCount: 12);
                // All TechDaten columns are added to the complex type, not to the entity type
                // itself.
                var techDatenType = runtimeComplexProperty.ComplexType;

                // These fields are explicitly named private fields (_archiviert and so on), not
                // auto-property backing fields. Renaming them in TechDatenType therefore means
                // updating these strings.
                var archiviert = techDatenType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                    sentinel: false);

                // ColumnName overrides the default column name. Every TechDaten column takes the
                // "TechDaten" prefix, for example TechDatenArchiviert.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                // With sentinel false and ValueGenerated.OnAdd, an insert whose Archiviert is
                // false leaves the column out, and the database default false applies. An insert
                // with true sends true explicitly.
                archiviert.AddAnnotation("Relational:DefaultValue", false);
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A nullable DateTime with no default. It stays null unless the entity sets it.
                var archiviertDatum = techDatenType.AddProperty(
                    "ArchiviertDatum",
                    typeof(global::System.Nullable<global::System.DateTime>),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);

                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // maxLength 4 limits this user column to four characters. A five-character value
                // is too long.
                var archiviertUser = techDatenType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);

                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The sentinel is DateTime.MinValue (0001-01-01 00:00:00, Unspecified kind). An
                // entity that leaves ErstelltDatum untouched is inserted without the column and
                // gets the database default, which EF then reads back.
                var erstelltDatum = techDatenType.AddProperty(
                    "ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));

                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                // GETDATE() runs on the SQL Server and returns the server's local date and time,
                // not a value computed in the application.
                erstelltDatum.AddAnnotation("Relational:DefaultValueSql", "GETDATE()");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser is required and marked OnAdd with no explicit sentinel, so a null
                // string counts as "not set" on insert and the database default fills it.
                var erstelltUser = techDatenType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                    maxLength: 4);

                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                // The default "SYS" is three characters, which fits within the maxLength of 4 set
                // above.
                erstelltUser.AddAnnotation("Relational:DefaultValue", "SYS");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Unlike ErstelltDatum, GeaendertDatum has no value generation or default. It is
                // written only when the entity carries a value.
                var geaendertDatum = techDatenType.AddProperty(
                    "GeaendertDatum",
                    typeof(global::System.Nullable<global::System.DateTime>),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);

                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // An optional user column limited to four characters, like ArchiviertUser.
                var geaendertUser = techDatenType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);

                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Uses the same pattern as Archiviert: a false value on insert is omitted, and the
                // database default false is stored.
                var geloescht = techDatenType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                    sentinel: false);

                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("Relational:DefaultValue", false);
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // An optional timestamp with no default, filled only from the entity.
                var geloeschtDatum = techDatenType.AddProperty(
                    "GeloeschtDatum",
                    typeof(global::System.Nullable<global::System.DateTime>),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);

                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // An optional four-character user column, matching the other user columns except
                // ErstelltUser.
                var geloeschtUser = techDatenType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);

                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // An optional string of at most 50 characters with no default.
                var v5DbName = techDatenType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50);

                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // An optional int column. The name is kept as given.
                var v5ID = techDatenType.AddProperty(
                    "V5ID",
                    typeof(global::System.Nullable<int>),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);

                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type repeats the owner's table mapping, so all twelve columns
                // resolve to QBASE.Fristenregeln. If these values differed from CreateAnnotations,
                // the columns would point at another table.
                techDatenType.AddAnnotation("Relational:FunctionName", null);
                techDatenType.AddAnnotation("Relational:Schema", "QBASE");
                techDatenType.AddAnnotation("Relational:SqlQuery", null);
                techDatenType.AddAnnotation("Relational:TableName", "Fristenregeln");
                techDatenType.AddAnnotation("Relational:ViewName", null);
                techDatenType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property. Its type and columns are complete by this point.
                return runtimeComplexProperty;
            }
        }
    }
}
