/*
 * Builds the Entity Framework Core runtime metadata for the ZeiterfassungskontoBuchungen entity
 * and maps it to one SQL Server table. Create registers seven scalar properties and two inline
 * complex properties (TechDaten and Zeitraum), then a primary key on ID and indexes on ArtID and
 * KontoID. The two foreign key methods add required, cascading links to Zeiterfassungsarten and
 * Zeiterfassungskonten, with navigations on both ends. CreateAnnotations sets the table and
 * schema. Create must run before the other methods, because they look up properties by name on the
 * RuntimeEntityType it returns, and each principal type must already have its ID key.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static factory methods and no state of its own; every method works on the
    /// RuntimeModel or RuntimeEntityType passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class ZeiterfassungskontoBuchungenEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and fills in its properties, complex properties, key
        /// and indexes, in that order. A null baseEntityType registers it without an inheritance
        /// parent. Relationships and table annotations are added by the other methods, which take
        /// the returned object.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what this class adds: 7 scalar properties, 2 complex properties, 2
            // navigations, 2 foreign keys, 2 unnamed indexes and 1 key. Keep each count in step
            // with the matching Add calls when a member is added or removed.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen",
                typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen),
                baseEntityType,
                propertyCount: 7,
                complexPropertyCount: 2,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);
            // ID is the store-generated key. With sentinel 0, an ID still at 0 on insert counts as
            // unset, so the database supplies it; an explicit 42 would be sent as is. Because
            // afterSaveBehavior is Throw, changing ID on an entity that is already saved makes the
            // save throw. DeclaredOnly means the property must be declared on this class itself,
            // and the field lookup relies on ID staying an auto-property.
            var iD = runtimeEntityType.AddProperty("ID", typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // Maps ID to a SQL Server IDENTITY column, which is where values for unset IDs come
            // from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
            // ArtID is the non-nullable int that CreateForeignKey1 finds by name. It has no value
            // generation, and its sentinel 0 is just the int default.
            var artID = runtimeEntityType.AddProperty("ArtID", typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetProperty("ArtID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetField("<ArtID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            // None keeps SQL Server from treating this int column as an identity or sequence,
            // unlike ID. The same annotation on every later property has the same effect.
            artID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Bemerkungen is the only nullable scalar property. No maximum length is set, so the
            // column length is not limited by this model.
            var bemerkungen = runtimeEntityType.AddProperty("Bemerkungen", typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // KontoID is the required int that CreateForeignKey2 finds by name to link each
            // booking to its account row.
            var kontoID = runtimeEntityType.AddProperty("KontoID", typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetProperty("KontoID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetField("<KontoID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            kontoID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Quelle is a plain non-nullable int column with no conversion or generation
            // configured.
            var quelle = runtimeEntityType.AddProperty("Quelle", typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetProperty("Quelle", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetField("<Quelle>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            quelle.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // WertHaben and the following WertSoll are non-nullable double columns. A sentinel of
            // 0.0 only marks the CLR default; it does not trigger any value generation.
            var wertHaben = runtimeEntityType.AddProperty("WertHaben", typeof(double),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetProperty("WertHaben", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetField("<WertHaben>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0.0);
            wertHaben.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            var wertSoll = runtimeEntityType.AddProperty("WertSoll", typeof(double),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetProperty("WertSoll", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetField("<WertSoll>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0.0);
            wertSoll.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The complex properties are added after the scalar properties and before the key.
            // Their columns sit in the same table as the entity's own columns rather than in
            // separate tables.
            TechDatenComplexProperty.Create(runtimeEntityType);
            ZeitraumComplexProperty.Create(runtimeEntityType);
            // The key covers only ID. The foreign key methods find the principal keys the same
            // way, through FindKey on their ID property.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Marks the key just added as primary, so ID identifies rows for tracking, updates and
            // deletes.
            runtimeEntityType.SetPrimaryKey(key);
            // Adds an unnamed, non-unique index on ArtID, so many bookings can share one Art. It
            // backs the ArtID foreign key added in CreateForeignKey1.
            var index = runtimeEntityType.AddIndex(
                new[] { artID });
            // Adds the matching non-unique index on KontoID for the relationship added in
            // CreateForeignKey2.
            var index0 = runtimeEntityType.AddIndex(
                new[] { kontoID });
            // The caller passes this object to CreateForeignKey1, CreateForeignKey2 and
            // CreateAnnotations, which find ArtID, KontoID and the table settings through it.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links ArtID to the ID key of the principal type, which must already exist in the model
        /// with that key. Required means every booking must reference an existing row. Cascade
        /// means that deleting that principal row also deletes its bookings.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ArtID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);
            // Art is the reference from a booking to its principal. PreferField makes EF read and
            // write the backing field instead of the property accessors. Eager loading is off, so
            // the reference stays unset unless it is included in a query or loaded lazily where
            // lazy loading is enabled in the context.
            var art = declaringEntityType.AddNavigation("Art",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Zeiterfassungsarten),
                typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetProperty("Art", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetField("<Art>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);
            // Adds the inverse collection on Zeiterfassungsarten as a List of bookings, so fix-up
            // can add tracked bookings to it. It uses the same field access and loading settings
            // as Art.
            var buchungen = principalEntityType.AddNavigation("Buchungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen>),
                typeof(global::Priletra.life.data.EntityClasses.Zeiterfassungsarten).GetProperty("Buchungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(global::Priletra.life.data.EntityClasses.Zeiterfassungsarten).GetField("<Buchungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);
            // Returns the foreign key to the caller. The two navigations are attached to it and do
            // not need to be returned separately.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, but for KontoID, with Zeiterfassungskonten as the
        /// principal. Deleting an account row cascades to its bookings, and a booking cannot be
        /// saved without a valid KontoID.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KontoID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);
            // Konto is the reference from a booking to its account. It is read through its backing
            // field and is not loaded with the booking by default.
            var konto = declaringEntityType.AddNavigation("Konto",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Zeiterfassungskonten),
                typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetProperty("Konto", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetField("<Konto>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);
            // This Buchungen collection is declared on Zeiterfassungskonten. It reuses the name of
            // the collection in CreateForeignKey1 without conflict because the two live on
            // different principal types.
            var buchungen = principalEntityType.AddNavigation("Buchungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen>),
                typeof(global::Priletra.life.data.EntityClasses.Zeiterfassungskonten).GetProperty("Buchungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(global::Priletra.life.data.EntityClasses.Zeiterfassungskonten).GetField("<Buchungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);
            // Returns the second foreign key. Create and this method each register one of the two
            // foreign keys counted there.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to a table and not to a function, SQL query or view; the null
        /// annotations mark those other kinds of mapping as unused. Call it with the entity type
        /// that Create returned.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // All columns, including those of both complex properties, are in schema QBASE. The
            // complex types repeat this schema and table name below.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ZeiterfassungskontoBuchungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this flag false, SQL Server saves do not use an OUTPUT clause, so the
            // store-generated ID is read back after the insert by another statement.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        
        /// <summary>
        /// Defines the TechDaten complex property, whose twelve values are stored as columns of the
        /// booking's own table.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten as a single, non-nullable value on the entity, so a booking cannot be
            /// saved without a TechDatenType instance. Snapshot tracking finds changes by comparing
            /// each inner value with the copy taken when the entity was attached. The propertyCount
            /// of 12 matches the twelve AddProperty calls below.
            /// </summary>
            public static RuntimeComplexProperty Create(
                RuntimeEntityType declaringType)
            {
                // The qualified name with the suffix after the hash names this complex type inside
                // the model. Unlike the entity properties, the inner properties are backed by
                // named private fields of TechDatenType such as _archiviert, so renaming a field
                // breaks its GetField lookup.
                var cp = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: false,
                    collection: false,
                    changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                    propertyCount: 12,
                    complexPropertyCount: 0);

                // Every property below is added to this complex type and not directly to the
                // entity, which is why each one needs an explicit column name.
                var complexType = cp.ComplexType;

                // Archiviert is a required bool. Its column gets the TechDaten prefix so the inner
                // property names cannot collide with entity columns in the shared table.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is a nullable DateTime, so a row can be left without a value
                // here; null is both allowed and the sentinel.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertUser is a nullable string with a maximum length of 4. The other user
                // columns of this group have the same limit.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a required DateTime whose sentinel equals default(DateTime),
                // the value a new TechDatenType holds before the field is assigned.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only required string in this group. It allows at most 4
                // characters, and null is only its sentinel and is not a valid saved value.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    maxLength: 4,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertDatum is nullable, like the other dates in this group except
                // ErstelltDatum.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertUser is nullable and limited to 4 characters.
                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a required bool. Here it is only a column, and no query filter or
                // delete behavior is attached to it.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeloeschtDatum is a nullable DateTime stored in column TechDatenGeloeschtDatum.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeloeschtUser is nullable and limited to 4 characters, like ArchiviertUser and
                // GeaendertUser.
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is a nullable string with a longer maximum length of 50.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int with no value generation, so it stays null unless the
                // application sets it.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These annotations repeat the entity's mapping so the complex type's columns
                // resolve to the same QBASE.ZeiterfassungskontoBuchungen table. If the entity's
                // table or schema changes in CreateAnnotations, change these lines as well.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "ZeiterfassungskontoBuchungen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Create in the entity class ignores this return value; the complex property is
                // already attached to declaringType.
                return cp;
            }
        }

        /// <summary>
        /// Defines the Zeitraum complex property, two nullable dates stored inline as ZeitraumVon
        /// and ZeitraumBis.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            /// <summary>
            /// Adds Zeitraum as a required, non-collection value tracked by snapshot. The
            /// ZeitraumType object must be present even when both of its dates are null. The
            /// propertyCount of 2 matches Bis and Von.
            /// </summary>
            public static RuntimeComplexProperty Create(
                RuntimeEntityType declaringType)
            {
                var cp = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen.Zeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(global::Priletra.life.data.EntityClasses.ZeiterfassungskontoBuchungen).GetField("<Zeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: false,
                    collection: false,
                    changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                    propertyCount: 2,
                    complexPropertyCount: 0);

                // Bis and Von are added to this complex type, which shares the entity's table.
                var complexType = cp.ComplexType;

                // Bis is backed by the lowercase private field bis of ZeitraumType, not an
                // underscore-prefixed field as in TechDatenType, so the GetField name must match
                // that exact spelling.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                // The column name ZeitraumBis adds the complex property's name as a prefix to keep
                // it distinct in the shared table.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Von is backed by the field von and is nullable, so a period can be saved with
                // only one end set, or with neither.
                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These repeat the schema and table of the entity and of TechDaten, so all three
                // map to one table.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "ZeiterfassungskontoBuchungen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Create in the entity class calls this method only for its side effect of adding
                // the complex property, and the returned value is not used there.
                return cp;
            }
        }
    }
}
