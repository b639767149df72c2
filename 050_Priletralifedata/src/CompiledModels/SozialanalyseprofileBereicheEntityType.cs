/*
 * Builds the runtime EF Core metadata for the SozialanalyseprofileBereiche entity. It holds five
 * scalar columns, a required TechDaten complex value whose twelve columns sit in the same table,
 * an IDENTITY primary key on ID, an index on ProfilID, and a required, cascading relationship from
 * ProfilID to Sozialanalyseprofile. Create has to run before CreateForeignKey1, because
 * CreateForeignKey1 looks up the ProfilID property that Create adds; the principal type must also
 * already have its key over ID. CreateAnnotations adds the table mapping separately. Every
 * property is bound through reflection to a public property and a backing field, and EF reads and
 * writes entity values through those members.
 */
namespace Priletra.life.data.CompiledModels
{
    using System;
    using System.Data.Common;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

    /// <summary>
    /// Precompiled EF Core metadata for the SozialanalyseprofileBereiche entity, mapped to
    /// ZALLELIO.SozialanalyseprofileBereiche. The runtime model is built from this class and not from
    /// the entity's attributes or fluent configuration, so any change to the entity class or its
    /// configuration has to be carried into this class as well, or the model and the CLR type
    /// disagree.
    /// </summary>
    [EntityFrameworkInternal]
    public class SozialanalyseprofileBereicheEntityType
    {
        /// <summary>
        /// Registers the entity type with the model, then adds the scalar properties, the TechDaten
        /// complex property, the primary key and the ProfilID index, in that order. The key and
        /// index must come after the properties they are built from. The returned type is the one
        /// CreateForeignKey1 takes as declaringEntityType and CreateAnnotations takes as
        /// runtimeEntityType.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The property, complex property, foreign key, index and key counts match what this
            // file adds: five AddProperty calls, TechDaten, the foreign key in CreateForeignKey1,
            // the ProfilID index and the ID key. Adding or removing one of these means changing
            // its count here too.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.SozialanalyseprofileBereiche",
                typeof(global::Priletra.life.data.EntityClasses.SozialanalyseprofileBereiche),
                baseEntityType,
                propertyCount: 5,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is store-generated on insert, and a value of 0 (the sentinel) counts as "not
            // set". For example, a new entity with ID 0 is inserted without an ID value; the
            // database assigns one, such as 17, and EF writes it back into the entity.
            // afterSaveBehavior Throw makes SaveChanges fail if code changes ID on an entity that
            // has already been saved.
            var ID = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SozialanalyseprofileBereiche).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SozialanalyseprofileBereiche).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                maxLength: null,
                sentinel: 0
            );
            // IdentityColumn maps ID to a SQL Server IDENTITY column, which is where the OnAdd
            // value above comes from.
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Without nullable: true the Bezeichnung column is required, so saving null fails.
            // Without maxLength the SQL Server provider maps it to nvarchar(max).
            var Bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SozialanalyseprofileBereiche).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SozialanalyseprofileBereiche).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)
            );
            // Strategy None tells SQL Server to generate nothing for this column, so the value EF
            // saves is exactly the one the entity holds. Every property added after ID carries the
            // same annotation.
            Bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text with no length limit; null is stored as NULL.
            var Eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SozialanalyseprofileBereiche).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SozialanalyseprofileBereiche).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true
            );
            Eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ProfilID is the foreign-key column used by CreateForeignKey1. It is not
            // store-generated, so its value comes from the entity or from relationship fix-up. For
            // example, adding an item to a tracked profile's Bereiche list when that profile's ID
            // is 5 sets ProfilID to 5. Sentinel 0 marks it as unset.
            var ProfilID = runtimeEntityType.AddProperty(
                "ProfilID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SozialanalyseprofileBereiche).GetProperty("ProfilID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SozialanalyseprofileBereiche).GetField("<ProfilID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0
            );
            ProfilID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Reihenfolge is declared as int?, so rows may leave it NULL. The mapping imposes no
            // range or uniqueness on it.
            var Reihenfolge = runtimeEntityType.AddProperty(
                "Reihenfolge",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SozialanalyseprofileBereiche).GetProperty("Reihenfolge", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SozialanalyseprofileBereiche).GetField("<Reihenfolge>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true
            );
            Reihenfolge.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten value and its twelve columns to this same table. It passes the
            // entity type being built, so it must run after AddEntityType above.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key is built from the ID property object returned above, not found by name, so
            // ID must already exist at this point.
            var key = runtimeEntityType.AddKey(
                new[] { ID });
            // This key over ID is the one a relationship to SozialanalyseprofileBereiche would
            // find with FindKey. It also decides entity identity in the change tracker: two
            // tracked instances with the same ID conflict.
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed, non-unique index on ProfilID. Many rows may share the same profile, and
            // lookups of all rows for one profile can use this index.
            var index = runtimeEntityType.AddIndex(
                new[] { ProfilID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Builds the many-to-one link from this entity's ProfilID to the key over ID on
        /// Sozialanalyseprofile, then adds the navigations on both ends. It needs Create to have
        /// added ProfilID on declaringEntityType, and the principal type to have its ID key
        /// already. It returns the foreign key it created.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade means that deleting a profile also deletes its SozialanalyseprofileBereiche
            // rows. required: true means every row must reference a profile, and unique: false
            // lets one profile own many rows. The foreign key is found by name through
            // FindProperty, so renaming ProfilID or the principal's ID needs a matching change
            // here.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ProfilID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // The reference navigation on the dependent side. Setting an entity's Profil lets EF
            // fill in ProfilID from that profile's ID when it saves.
            var Profil = declaringEntityType.AddNavigation("Profil",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Sozialanalyseprofile),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SozialanalyseprofileBereiche).GetProperty("Profil", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SozialanalyseprofileBereiche).GetField("<Profil>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The collection navigation on the principal, typed as List of
            // SozialanalyseprofileBereiche. Loading or adding items here and the Profil reference
            // above are kept in step by EF, because both use the same foreign key.
            var Bereiche = principalEntityType.AddNavigation("Bereiche",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.SozialanalyseprofileBereiche>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Sozialanalyseprofile).GetProperty("Bereiche", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Sozialanalyseprofile).GetField("<Bereiche>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Table mapping: schema ZALLELIO, table SozialanalyseprofileBereiche, with no view, function
        /// or SQL query source.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // FunctionName, SqlQuery, ViewName and ViewSchema are null, so queries and saves for
            // this entity go only to the table named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SozialanalyseprofileBereiche");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, SaveChanges reads back store-generated values
            // such as ID without a plain OUTPUT clause on INSERT. SQL Server requires this for
            // tables that have triggers, because it rejects OUTPUT without INTO on such tables.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Defines the TechDaten complex value of SozialanalyseprofileBereiche. A complex value has
        /// no key of its own, and each of its members becomes a column of the owning row.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to declaringType, then adds its twelve members to the complex type
            /// and copies the owner's table mapping onto it. It returns the complex property, and
            /// the one call in Create discards that result.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // collection: false and nullable: false mean every entity holds exactly one
                // TechDaten value, and saving one whose TechDaten is null fails. propertyCount 12
                // matches the twelve AddProperty calls below, so adding or removing a member means
                // changing it.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.SozialanalyseprofileBereiche.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SozialanalyseprofileBereiche).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SozialanalyseprofileBereiche).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    collection: false,
                    nullable: false,
                    propertyCount: 12,
                    complexPropertyCount: 0);

                // The members below are added to this complex type, not to the entity type. That
                // is why they are addressed as TechDaten members while still being stored in the
                // entity's table.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Unlike the entity's own properties, these members bind to named private fields
                // such as _archiviert, and EF reads and writes through those fields. The column
                // name gets a TechDaten prefix, so Archiviert is stored in TechDatenArchiviert.
                // The non-nullable bool has false as its sentinel.
                var Archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false
                );
                Archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                Archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // An optional DateTime stored in TechDatenArchiviertDatum. Nothing in the mapping
                // ties it to Archiviert, so the two can disagree unless other code keeps them
                // together.
                var ArchiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true
                );
                ArchiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                ArchiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional string limited to 4 characters in TechDatenArchiviertUser. A longer
                // value does not fit the column and fails when it is saved.
                var ArchiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4
                );
                ArchiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                ArchiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The only required DateTime member. Its sentinel is DateTime's default value, and
                // nothing is generated for it, so an entity saved without setting it stores that
                // default rather than a database timestamp.
                var ErstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified)
                );
                ErstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                ErstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required string limited to 4 characters. Because nullable is not set, saving a
                // null ErstelltUser fails, unlike the other User members of this complex type,
                // which allow NULL.
                var ErstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 4
                );
                ErstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                ErstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional DateTime in TechDatenGeaendertDatum. Like the other date members,
                // nothing fills it automatically on update.
                var GeaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true
                );
                GeaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                GeaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional string limited to 4 characters, stored in TechDatenGeaendertUser.
                var GeaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4
                );
                GeaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                GeaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // A required bool with false as its sentinel. The mapping only stores it; no query
                // filter based on it is configured here, so rows where it is true are still
                // returned by ordinary queries.
                var Geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    sentinel: false
                );
                Geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                Geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional DateTime stored in TechDatenGeloeschtDatum.
                var GeloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true
                );
                GeloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                GeloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional string limited to 4 characters, stored in TechDatenGeloeschtUser.
                var GeloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4
                );
                GeloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                GeloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional string of at most 50 characters, stored in TechDatenV5DbName.
                var V5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50
                );
                V5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                V5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional int stored in TechDatenV5ID. It has no key, index or foreign key
                // attached in this mapping.
                var V5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true
                );
                V5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                V5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the owner's table mapping because its columns live in
                // the same table, ZALLELIO.SozialanalyseprofileBereiche.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "SozialanalyseprofileBereiche");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // The complex type is already attached to declaringType at this point, so the
                // caller does not need to keep the returned property.
                return runtimeComplexProperty;
            }
        }
    }
}
