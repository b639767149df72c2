/*
 * Describes one entity to Entity Framework Core's runtime model: a stapel row with an identity
 * key, a name, an optional text, a status, a required link to a Wirtschaftsjahre row, and two
 * value objects stored as columns of the same table. Create registers the scalar properties, both
 * complex properties, the primary key and an index. CreateForeignKey1 wires the relationship and
 * both navigations. CreateAnnotations attaches the table mapping. CreateForeignKey1 looks up
 * properties and a key by name, so Create must already have run for both this type and the
 * principal type before it is called.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable enable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marked as framework-internal: application code is not expected to call these members, only
    /// the model-building code that assembles the RuntimeModel.
    /// </summary>
    [EntityFrameworkInternal]
    public class BuchungsstapelEntityType
    {
        /// <summary>
        /// Builds the entity type and returns it. The caller passes it on to CreateForeignKey1 and
        /// CreateAnnotations. Properties are added before AddKey and AddIndex because those calls
        /// take the returned property objects, not names.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // Snapshot tracking means change detection compares current values against a copy
            // taken when the entity was loaded or attached. The entity does not raise change
            // notifications itself.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Buchungsstapel",
                typeof(Priletra.life.data.EntityClasses.Buchungsstapel),
                baseEntityType,
                false,
                ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                null,
                0,
                5,
                2,
                2,
                0,
                0,
                1,
                1,
                0,
                1,
                0);

            // The property and its compiler-named backing field are found by reflection from
            // string names. Renaming ID in the entity class without changing these strings makes
            // the lookups return null.
            var id = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Buchungsstapel).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Buchungsstapel).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                nullable: false,
                concurrencyToken: false,
                sentinel: 0);
            // Together with ValueGenerated.OnAdd and sentinel 0, this makes SQL Server assign the
            // key on insert. A new entity whose ID is still 0 counts as having no key yet. Any
            // other value would be sent as an explicit key. PropertySaveBehavior.Throw makes
            // SaveChanges fail if the key of an already saved row is modified.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Required text limited to 200 characters. For SQL Server the limit becomes the column
            // length and is not checked before saving.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Buchungsstapel).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Buchungsstapel).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                maxLength: 200);
            // None means no identity or sequence for this column. The same annotation is repeated
            // on every non-key property below.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable text without a max length, so it is unbounded on the database side.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Buchungsstapel).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Buchungsstapel).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Plain integer with no value generation. The sentinel 0 only marks the CLR default
            // here, since nothing is generated for it.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Buchungsstapel).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Buchungsstapel).GetField("<Status>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                concurrencyToken: false,
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Foreign-key column for the Wirtschaftsjahre relationship. It is defined here as an
            // ordinary int, and CreateForeignKey1 later finds it by the name string.
            var wirtschaftsjahrID = runtimeEntityType.AddProperty(
                "WirtschaftsjahrID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Buchungsstapel).GetProperty("WirtschaftsjahrID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Buchungsstapel).GetField("<WirtschaftsjahrID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            wirtschaftsjahrID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex properties are added after the scalar properties and before the key.
            // Their columns carry explicit names prefixed with the property name, so they cannot
            // clash with the entity's own columns.
            BuchungsstapelEntityType.TechDatenComplexProperty.Create(runtimeEntityType);
            BuchungsstapelEntityType.ZeitraumComplexProperty.Create(runtimeEntityType);

            // Single-column primary key on ID. SetPrimaryKey must receive the key object just
            // returned by AddKey.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique index on the foreign-key column. It speeds up loading all stapel of one
            // Wirtschaftsjahr and joins along the relationship.
            var index = runtimeEntityType.AddIndex(
                new[] { wirtschaftsjahrID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Defines the one-to-many link from this entity to its Wirtschaftsjahre principal and
        /// returns the foreign key. declaringEntityType must be the type built by Create, because
        /// its WirtschaftsjahrID property is looked up by name.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The ! operators only silence the nullable warnings; they check nothing. If the
            // principal has no key on its ID property, FindKey yields null and that null is passed
            // on. Cascade means deleting a Wirtschaftsjahr also deletes its stapel. required true
            // means every stapel must reference one. unique false allows many stapel per year.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(
                new[] { declaringEntityType.FindProperty("WirtschaftsjahrID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true,
                requiredDependent: false);

            // Reference navigation on the dependent side, so a stapel exposes its year as a single
            // object through the auto-property's backing field.
            var wirtschaftsjahr = declaringEntityType.AddNavigation("Wirtschaftsjahr",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Buchungsstapel).GetProperty("Wirtschaftsjahr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Buchungsstapel).GetField("<Wirtschaftsjahr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection navigation on the principal side. It is typed as List<Buchungsstapel>, so
            // the Wirtschaftsjahre class must expose a property of that shape named
            // Buchungsstapel, with a compiler backing field.
            var buchungsstapel = principalEntityType.AddNavigation("Buchungsstapel",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Buchungsstapel>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetProperty("Buchungsstapel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetField("<Buchungsstapel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to a named table in a fixed schema. It is meant to run after Create has
        /// produced runtimeEntityType.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query, view and view-schema annotations mean the entity is read
            // from and written to the table only, not through a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Buchungsstapel");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves do not use an OUTPUT clause to return the generated ID.
            // EF Core reads it back with a separate statement instead, which also works on tables
            // that have triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Registers the TechDaten value object as a required, non-collection complex property. Its
        /// twelve members become columns of the stapel table.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Returns the complex property after adding all members of its complex type. The
            /// propertyCount of 12 passed below matches the number of AddProperty calls in this
            /// method.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // nullable false means a stapel must always carry a TechDaten instance. The
                // complex type's name is built from the entity name, the property name and the
                // value type, so the same value type used on another entity gets a separate
                // complex type.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Buchungsstapel.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Buchungsstapel).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Buchungsstapel).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    collection: false,
                    nullable: false,
                    changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                    propertyCount: 12,
                    complexPropertyCount: 0);

                // Members are added to the complex type reached through the property, not to the
                // entity type. EF Core only allows columns on the entity type, so its own columns
                // and these value-object members stay apart.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Unlike the entity, TechDatenType is mapped through explicit underscore fields,
                // so the reflection strings must match those private field names.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                // The explicit column name puts the member into a column of the stapel table
                // prefixed with TechDaten. The same pattern follows for every member below.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable DateTime, so an entity never archived leaves this column NULL.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // User fields in this type are limited to 4 characters.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Non-nullable DateTime whose sentinel equals default(DateTime). That value is
                // what EF Core treats as not set.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Unlike the other user fields here, this call passes no nullable: true, so it
                // keeps the AddProperty default.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable change timestamp, following the same pattern as the archive and delete
                // timestamps.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // A flag and its date and user columns, stored side by side like the archive
                // group.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Text up to 50 characters plus a nullable int below, both optional and mapped to
                // their own prefixed columns.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int. A missing value is stored as NULL rather than 0.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Repeats the entity's table, schema and null view, function and query annotations
                // on the complex type. This keeps its columns mapped to the same table as the
                // owning entity.
                var type = runtimeComplexType;
                type.AddAnnotation("Relational:FunctionName", null);
                type.AddAnnotation("Relational:Schema", "QCASH");
                type.AddAnnotation("Relational:SqlQuery", null);
                type.AddAnnotation("Relational:TableName", "Buchungsstapel");
                type.AddAnnotation("Relational:ViewName", null);
                type.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }

        /// <summary>
        /// Registers the Zeitraum value object as a required complex property whose two members are
        /// stored in the stapel table.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            /// <summary>
            /// Same steps as TechDatenComplexProperty.Create, but for a two-member type. It must
            /// also run after the entity type exists, since it adds to declaringType.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 2 matches the two AddProperty calls for Bis and Von that follow.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Buchungsstapel.Zeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Buchungsstapel).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Buchungsstapel).GetField("<Zeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    collection: false,
                    nullable: false,
                    changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                    propertyCount: 2,
                    complexPropertyCount: 0);

                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // ZeitraumType stores its values in lower-case private fields named bis and von,
                // which these reflection lookups depend on.
                var bis = runtimeComplexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Both bounds are nullable, so either end of the period may be open. No check is
                // made here that Von lies before Bis.
                var von = runtimeComplexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Ties the complex type to the same table and schema as the entity, exactly as in
                // TechDatenComplexProperty.
                var type = runtimeComplexType;
                type.AddAnnotation("Relational:FunctionName", null);
                type.AddAnnotation("Relational:Schema", "QCASH");
                type.AddAnnotation("Relational:SqlQuery", null);
                type.AddAnnotation("Relational:TableName", "Buchungsstapel");
                type.AddAnnotation("Relational:ViewName", null);
                type.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }
    }
}
