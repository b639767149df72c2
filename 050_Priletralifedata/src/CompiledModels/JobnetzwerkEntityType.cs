/*
 * Describes the Jobnetzwerk entity to EF Core as a runtime model built in code rather than derived
 * from conventions. Create registers the entity's scalar columns, adds the TechDaten complex value
 * through the nested TechDatenComplexProperty, and sets the ID primary key and an index on
 * TeilnahmeverlaufID. CreateForeignKey1 then ties TeilnahmeverlaufID to the ID key of a
 * Teilnahmeverlauf entity type and adds a navigation on each side. It finds properties and keys by
 * name, so Create must already have run for both entity types. CreateAnnotations maps the entity
 * to the Jobnetzwerk table in the JNW schema on SQL Server.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the class as EF Core internal infrastructure, so the EF Core analyzers flag direct use
    /// from application code.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class JobnetzwerkEntityType
    {
        /// <summary>
        /// Builds and returns the Jobnetzwerk entity type. A null baseEntityType means it takes
        /// part in no inheritance hierarchy. The count arguments size the collections that this
        /// method, the complex property and CreateForeignKey1 fill.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The entity is registered under the full CLR type name, and model lookups such as
            // FindEntityType match on that name.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Jobnetzwerk",
                typeof(Priletra.life.data.EntityClasses.Jobnetzwerk),
                baseEntityType,
                propertyCount: 17,
                navigationCount: 1,
                complexPropertyCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // With ValueGenerated.OnAdd and sentinel 0, an inserted entity whose ID is still 0
            // leaves the column to the database, and EF Core writes the generated value back. For
            // example, new Jobnetzwerk { ID = 0 } might hold ID 42 after SaveChanges.
            // PropertySaveBehavior.Throw makes SaveChanges throw if ID is changed on an entity
            // that has already been saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes SQL Server's IDENTITY the source of the generated key above, so
            // the database column must really be an identity column for inserts to get a value.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable string with a length of 4, which becomes the column size. EF Core does not
            // check the length before saving, so a five-character value fails at the database.
            var aktiviertDurch = runtimeEntityType.AddProperty(
                "AktiviertDurch",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("AktiviertDurch", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<AktiviertDurch>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4);
            // Strategy None means no identity or sequence backs this column; the value saved is
            // whatever the application has set. Every later property in this type uses the same
            // setting.
            aktiviertDurch.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable DateTime, so an empty date is stored as NULL instead of DateTime's default.
            var aktivierungsdatum = runtimeEntityType.AddProperty(
                "Aktivierungsdatum",
                typeof(global::System.Nullable<global::System.DateTime>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("Aktivierungsdatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<Aktivierungsdatum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            aktivierungsdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-nullable bool. The sentinel is the value EF Core treats as unset. No value
            // generation is configured here, so false is simply saved like any other value.
            var autoDeaktivierung = runtimeEntityType.AddProperty(
                "AutoDeaktivierung",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("AutoDeaktivierung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<AutoDeaktivierung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            autoDeaktivierung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable date paired with AutoDeaktivierung. No constraint here links the two, so
            // either can be set without the other.
            var autoDeaktivierungsdatum = runtimeEntityType.AddProperty(
                "AutoDeaktivierungsdatum",
                typeof(global::System.Nullable<global::System.DateTime>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("AutoDeaktivierungsdatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<AutoDeaktivierungsdatum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            autoDeaktivierungsdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable string column of up to 32 characters. No foreign key uses it in this type,
            // so it is held as plain text with no link to another table.
            var bewerberID = runtimeEntityType.AddProperty(
                "BewerberID",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("BewerberID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<BewerberID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 32);
            bewerberID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Same shape as AktiviertDurch: nullable and capped at 4 characters, enforced only by
            // the column size.
            var deaktiviertDurch = runtimeEntityType.AddProperty(
                "DeaktiviertDurch",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("DeaktiviertDurch", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<DeaktiviertDurch>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 4);
            deaktiviertDurch.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable DateTime, independent of DeaktiviertDurch; nothing here requires both to be
            // filled together.
            var deaktivierungsdatum = runtimeEntityType.AddProperty(
                "Deaktivierungsdatum",
                typeof(global::System.Nullable<global::System.DateTime>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("Deaktivierungsdatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<Deaktivierungsdatum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            deaktivierungsdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // No maxLength is given, so on SQL Server the column falls back to the provider's
            // unbounded string type, nvarchar(max).
            var eveBelehrung = runtimeEntityType.AddProperty(
                "EveBelehrung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("EveBelehrung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<EveBelehrung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            eveBelehrung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable DateTime stored as NULL when unset.
            var eveDatum = runtimeEntityType.AddProperty(
                "EveDatum",
                typeof(global::System.Nullable<global::System.DateTime>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("EveDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<EveDatum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            eveDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-nullable bool with sentinel false. Without value generation, false is written as
            // is.
            var eveLiegtVor = runtimeEntityType.AddProperty(
                "EveLiegtVor",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("EveLiegtVor", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<EveLiegtVor>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            eveLiegtVor.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-nullable bool. A new entity whose flag is never set is saved with false.
            var jnwAktiv = runtimeEntityType.AddProperty(
                "JnwAktiv",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("JnwAktiv", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<JnwAktiv>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: false);
            jnwAktiv.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-nullable int with no value converter declared, so whatever values Modus carries
            // reach the database and return from it as raw integers.
            var modus = runtimeEntityType.AddProperty(
                "Modus",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("Modus", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<Modus>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            modus.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable int, so a missing status round-trips as NULL rather than 0.
            var onlineStatus = runtimeEntityType.AddProperty(
                "OnlineStatus",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("OnlineStatus", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<OnlineStatus>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            onlineStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-nullable int that CreateForeignKey1 turns into the required foreign key and that
            // the index below covers. That method finds it by the string "TeilnahmeverlaufID", so
            // a rename has to change both places.
            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("TeilnahmeverlaufID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<TeilnahmeverlaufID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable int with no relationship declared on it here, so it is stored as a plain
            // number.
            var userID = runtimeEntityType.AddProperty(
                "UserID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("UserID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<UserID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            userID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable Guid. Like UserID, no foreign key uses it in this type.
            var vermittlerID = runtimeEntityType.AddProperty(
                "VermittlerID",
                typeof(global::System.Nullable<global::System.Guid>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("VermittlerID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<VermittlerID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            vermittlerID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property to this entity, so its columns share the
            // Jobnetzwerk row instead of getting a table of their own.
            JobnetzwerkEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // Single-column key on ID alone. Two tracked Jobnetzwerk instances with the same ID
            // clash in the change tracker.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Making this key primary gives EF Core the identity it uses for tracking, updates and
            // deletes. CreateForeignKey1 finds the principal side's primary key in the same way,
            // through FindKey on ID.
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed, non-unique index over TeilnahmeverlaufID, so many rows may share one
            // Teilnahmeverlauf. Its name comes from convention.
            var index = runtimeEntityType.AddIndex(
                new[] { teilnahmeverlaufID });

            // The returned type is what a caller passes into CreateForeignKey1 as the declaring
            // side and into CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds the relationship in which Jobnetzwerk (declaringEntityType) depends on a principal
        /// type keyed by ID, and returns the new foreign key. Both types must already contain the
        /// named properties and key.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Cascade means deleting a Teilnahmeverlauf also deletes its Jobnetzwerk rows.
            // required: true means every Jobnetzwerk must point at an existing principal. For
            // example, TeilnahmeverlaufID 5 needs a Teilnahmeverlauf with ID 5.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // onDependent true puts this single-reference navigation on Jobnetzwerk. EF Core fills
            // it through the Teilnahmeverlauf property's backing field when related data is
            // loaded.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("Teilnahmeverlauf", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<Teilnahmeverlauf>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            // The inverse navigation sits on the principal as a collection. List<Jobnetzwerk> is
            // the collection type EF Core works with for it, reached through the auto-property
            // backing field on Teilnahmeverlauf.
            var jobnetzwerk = principalEntityType.AddNavigation("Jobnetzwerk",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<Priletra.life.data.EntityClasses.Jobnetzwerk>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Jobnetzwerk", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Jobnetzwerk>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Only the foreign key is returned; the two navigations stay reachable through it and
            // through the entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping for the entity type created by Create.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null function name means the entity is not mapped to a table-valued function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // All of the entity's columns live in the JNW schema. The complex type below repeats
            // this value so its columns resolve to the same table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "JNW");
            // A null SQL query means the entity is read from its table, not from a defining raw
            // SQL query.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name matches the one the complex type declares, which is what keeps
            // TechDaten's columns in this table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Jobnetzwerk");
            // A null view name means queries go against the table, not a view.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            // With no view, there is also no view schema.
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause off, SQL Server saves read generated values such as ID back
            // by another statement form, which also works on tables that have triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the TechDaten complex property for Jobnetzwerk: a value made of audit and archive
        /// fields stored inline in the owner's row, with no key of its own.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// declaringType has to be the Jobnetzwerk entity type, because the property and field
            /// lookups below reflect over Jobnetzwerk.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The name ending in "#TechDatenType" identifies this particular use of
                // TechDatenType. propertyCount sizes the property collection that the twelve
                // AddProperty calls below fill. The complex property is not marked nullable, so
                // each Jobnetzwerk is expected to carry a TechDaten value.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Jobnetzwerk.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Jobnetzwerk).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                // All the following properties are added to the complex type, not to the entity,
                // which is why each one sets its own column name.
                var complexType = runtimeComplexProperty.ComplexType;

                // The backing fields here are named fields such as _archiviert, not auto-property
                // fields. EF Core may read and write them directly, bypassing any logic in
                // TechDatenType's setters.
                var techDatenArchiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false);
                // Column names are the prefix TechDaten plus the property name, so Archiviert
                // becomes TechDatenArchiviert, and none clash with the entity's own columns.
                techDatenArchiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                // Like every TechDaten property, this one has no database-side value generation;
                // the application sets all audit values.
                techDatenArchiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable date, stored as TechDatenArchiviertDatum. Nothing here ties it to the
                // Archiviert flag.
                var techDatenArchiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(global::System.Nullable<global::System.DateTime>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                techDatenArchiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                techDatenArchiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable and limited to 4 characters, the same width as the entity's
                // AktiviertDurch and DeaktiviertDurch.
                var techDatenArchiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                techDatenArchiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                techDatenArchiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Non-nullable DateTime whose sentinel is default(DateTime), 0001-01-01 00:00:00.
                // Nothing generates it, so a TechDaten whose ErstelltDatum was never set is saved
                // with that date.
                var techDatenErstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                techDatenErstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                techDatenErstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Unlike the other user columns, this one is not nullable, so the column is NOT
                // NULL and saving a null ErstelltUser fails at the database. The 4-character limit
                // still applies.
                var techDatenErstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 4);
                techDatenErstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                techDatenErstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable date for the last change, stored as NULL until set.
                var techDatenGeaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(global::System.Nullable<global::System.DateTime>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                techDatenGeaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                techDatenGeaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable, 4-character user column, matching ArchiviertUser and GeloeschtUser.
                var techDatenGeaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                techDatenGeaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                techDatenGeaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Non-nullable deletion flag stored as TechDatenGeloescht. No query filter is
                // declared in this type, so rows with the flag set are still returned unless
                // queries filter them.
                var techDatenGeloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false);
                techDatenGeloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                techDatenGeloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable date stored as TechDatenGeloeschtDatum, independent of the Geloescht
                // flag.
                var techDatenGeloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(global::System.Nullable<global::System.DateTime>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                techDatenGeloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                techDatenGeloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable, 4-character user column stored as TechDatenGeloeschtUser.
                var techDatenGeloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                techDatenGeloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                techDatenGeloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable string of up to 50 characters, the widest bounded text column in this
                // entity.
                var techDatenV5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                techDatenV5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                techDatenV5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable int stored as TechDatenV5ID. It is neither a key nor generated here,
                // just a plain column.
                var techDatenV5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(global::System.Nullable<int>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                techDatenV5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                techDatenV5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A null function name keeps the complex type off table-valued functions, matching
                // the entity.
                complexType.AddAnnotation("Relational:FunctionName", null);
                // Same schema as the entity, so TechDaten's columns resolve into JNW.Jobnetzwerk.
                complexType.AddAnnotation("Relational:Schema", "JNW");
                // No defining SQL query, matching the entity's mapping.
                complexType.AddAnnotation("Relational:SqlQuery", null);
                // Same table as the entity, which places the twelve TechDaten columns in the
                // Jobnetzwerk row.
                complexType.AddAnnotation("Relational:TableName", "Jobnetzwerk");
                // No view mapping, as on the entity.
                complexType.AddAnnotation("Relational:ViewName", null);
                // No view schema, since there is no view.
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property for callers that need it; Create makes the call and
                // ignores the result.
                return runtimeComplexProperty;
            }
        }
    }
}
