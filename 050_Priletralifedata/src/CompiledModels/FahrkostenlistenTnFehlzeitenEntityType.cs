/*
 * Builds the EF Core runtime metadata for the FahrkostenlistenTnFehlzeiten entity by calling
 * RuntimeModel and RuntimeEntityType methods directly. Create registers the four scalar
 * properties, the TechDaten complex property with its twelve columns, the primary key on ID and an
 * index on FahrkostenlistenTnID. CreateForeignKey1 then ties FahrkostenlistenTnID to the ID key of
 * FahrkostenlistenTn and adds a navigation on each side, and CreateAnnotations maps the type to
 * the table FahrkostenlistenTnFehlzeiten in schema QCASH. The methods share only the model objects
 * passed to them. The order therefore matters: Create must already have run for this type and for
 * the principal before CreateForeignKey1, because that method finds properties and a key by name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static builders and no state of its own, so all results live in the RuntimeModel
    /// the caller supplies. Each reflection lookup below uses DeclaredOnly, so it finds a member
    /// only when the member is declared on the named class itself; if a property or its backing
    /// field moves to a base class or is renamed, the lookup returns null.
    /// </summary>
    [EntityFrameworkInternal]
    public class FahrkostenlistenTnFehlzeitenEntityType
    {
        /// <summary>
        /// Adds the entity type to the model, attaches its properties, the complex property, the
        /// key and the index, and returns the type so the caller can pass it to CreateForeignKey1
        /// and CreateAnnotations. baseEntityType stays null unless the caller places the type in an
        /// inheritance hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts describe exactly what this class attaches to the type and should be kept
            // in step with it. The four properties are ID, FahrkostenlistenTnID, Schlüssel and
            // Tag, and the one complex property is TechDaten. The navigation and the foreign key
            // are the dependent side added in CreateForeignKey1, the index is the one on
            // FahrkostenlistenTnID and the key is the primary key on ID. Adding a member below
            // without raising its count puts the metadata out of step.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.FahrkostenlistenTnFehlzeiten",
                typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTnFehlzeiten),
                baseEntityType,
                propertyCount: 4,
                complexPropertyCount: 1,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Primary key column. PreferField makes EF read and write the auto-property backing
            // field directly instead of going through the property accessors. ValueGenerated.OnAdd
            // together with sentinel 0 means an entity whose ID is still 0 counts as not yet
            // keyed, and the value comes from the database on insert. For example, a new row added
            // with ID 0 gets whatever identity value SQL Server assigns. Because afterSaveBehavior
            // is Throw, changing ID on an entity that is already saved raises an exception on
            // SaveChanges.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTnFehlzeiten).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTnFehlzeiten).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                keyValueComparer: null,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: 0);
            // Marks ID as a SQL Server IDENTITY column. This is what lets the database, rather
            // than EF, produce the value that ValueGenerated.OnAdd promises.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Foreign key column pointing at FahrkostenlistenTn; CreateForeignKey1 finds it by
            // this exact name. Its values are never generated, so the caller must set it, or set
            // the FahrkostenlistenTn navigation so that EF copies the principal's ID into it. The
            // sentinel of 0 is the int default and is what EF treats as an unset value.
            var fahrkostenlistenTnID = runtimeEntityType.AddProperty(
                "FahrkostenlistenTnID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTnFehlzeiten).GetProperty("FahrkostenlistenTnID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTnFehlzeiten).GetField("<FahrkostenlistenTnID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                keyValueComparer: null,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: 0);
            // Strategy None keeps SQL Server from treating this int column as an identity or
            // sequence column. Only ID in this type is set up that way.
            fahrkostenlistenTnID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Plain required int column with no value generation. A value of 0 is stored as given;
            // nothing here rejects it.
            var schlüssel = runtimeEntityType.AddProperty(
                "Schlüssel",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTnFehlzeiten).GetProperty("Schlüssel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTnFehlzeiten).GetField("<Schlüssel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                keyValueComparer: null,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: 0);
            schlüssel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable DateTime column. Its sentinel is the DateTime default (year 1,
            // Unspecified kind), which is the value an uninitialised entity carries; no converter
            // is set, so the value reaches the provider unchanged.
            var tag = runtimeEntityType.AddProperty(
                "Tag",
                typeof(DateTime),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTnFehlzeiten).GetProperty("Tag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTnFehlzeiten).GetField("<Tag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                keyValueComparer: null,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Strategy None for a DateTime is only stated explicitly; SQL Server identity applies
            // to integer types, so it has no effect on how Tag is stored.
            tag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Must come after AddEntityType, since it attaches TechDaten to runtimeEntityType. Its
            // twelve columns are stored in the same table row as this entity.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key holds ID alone. Its position before SetPrimaryKey is required, because
            // SetPrimaryKey takes an existing key object. A principal's FindKey lookup over ID, as
            // done in CreateForeignKey1, depends on a key like this existing.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Makes the ID key the one EF uses for identity resolution and change tracking of
            // these entities.
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed, non-unique index over the foreign key column, so that many rows may share
            // one FahrkostenlistenTnID. It is the single index counted in AddEntityType.
            var index = runtimeEntityType.AddIndex(
                new[] { fahrkostenlistenTnID });

            // The returned type still lacks its foreign key and table annotations; those come from
            // CreateForeignKey1 and CreateAnnotations, which the caller runs afterwards.
            return runtimeEntityType;
        }

        /// <summary>
        /// declaringEntityType must be the type that Create returned, and principalEntityType must
        /// be FahrkostenlistenTn with its ID key and its Fehlzeiten property already present.
        /// Otherwise FindProperty or FindKey returns null and the foreign key cannot be built. The
        /// returned key carries both navigations added here.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The dependent column FahrkostenlistenTnID refers to the principal key made of ID.
            // With Cascade, deleting a FahrkostenlistenTn also deletes every row here that points
            // at it. required: true means each row must reference an existing principal, so a
            // FahrkostenlistenTnID of 0 with no matching principal is not a valid saved state.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FahrkostenlistenTnID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation on this entity, backed by its auto-property field. It is not
            // loaded by default; with lazyLoadingEnabled true it can be filled on first access
            // when lazy loading is switched on for the context. This is the one navigation counted
            // for this type in AddEntityType.
            var fahrkostenlistenTn = declaringEntityType.AddNavigation("FahrkostenlistenTn",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTnFehlzeiten).GetProperty("FahrkostenlistenTn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTnFehlzeiten).GetField("<FahrkostenlistenTn>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Collection navigation added to the principal, not to this type, so it counts toward
            // FahrkostenlistenTn's navigations. It is typed as List of this entity and written
            // through the principal's Fehlzeiten backing field. Loading behaves as for the
            // reference side: not eager, lazy when enabled.
            var fehlzeiten = principalEntityType.AddNavigation("Fehlzeiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.FahrkostenlistenTnFehlzeiten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetProperty("Fehlzeiten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetField("<Fehlzeiten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Both navigations are registered on this key object, so the caller needs no further
            // step to link the two sides.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the type to a table and nothing else. The null FunctionName, SqlQuery, ViewName and
        /// ViewSchema entries rule out mapping to a function, a raw query or a view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table together name QCASH.FahrkostenlistenTnFehlzeiten, which must match
            // the database; the complex type repeats the same pair further down.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "FahrkostenlistenTnFehlzeiten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, EF Core sends inserts and updates to this table without an
            // OUTPUT clause and reads generated values such as the identity ID in another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Groups the builder for the TechDaten complex property; it holds no state and is called
        /// once from Create.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Attaches TechDaten to declaringType and defines the twelve properties of its complex
            /// type, each mapped to a column named TechDaten plus the property name, for example
            /// ErstelltUser to TechDatenErstelltUser.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The complex type name is qualified by the entity and the property, so this
                // TechDatenType mapping belongs to this entity alone. collection false makes it a
                // single value, and nullable false means every entity must hold a TechDaten
                // instance; a null there does not fit this mapping. propertyCount 12 matches the
                // properties added below.
                var runtimeUnderlyingComplexType = declaringType.AddComplexProperty(
                    "TechDaten", typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType), "Priletra.life.data.EntityClasses.FahrkostenlistenTnFehlzeiten.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTnFehlzeiten).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTnFehlzeiten).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    collection: false,
                    nullable: false,
                    propertyCount: 12);

                // The properties below go on the complex type, not on runtimeEntityType. They are
                // read through TechDatenType's named private fields (for example _archiviert)
                // rather than auto-property backing fields.
                var runtimeComplexType = runtimeUnderlyingComplexType.ComplexType;

                // Required bool column. Its sentinel false is the bool default, and nothing
                // generates the value.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    keyValueComparer: null,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: null,
                    unicode: null,
                    precision: null,
                    scale: null,
                    providerPropertyType: null,
                    valueGeneratorFactory: null,
                    valueConverter: null,
                    valueComparer: null,
                    jsonValueReaderWriter: null,
                    typeMapping: null,
                    sentinel: false);
                // The explicit column name keeps TechDaten's properties from clashing with
                // same-named columns of the entity in the shared table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable DateTime, so an entity that has never been archived can store null; a
                // sentinel of null matches that default.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    keyValueComparer: null,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: null,
                    unicode: null,
                    precision: null,
                    scale: null,
                    providerPropertyType: null,
                    valueGeneratorFactory: null,
                    valueConverter: null,
                    valueComparer: null,
                    jsonValueReaderWriter: null,
                    typeMapping: null,
                    sentinel: null);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable string limited by maxLength to 4 characters. A longer value is not cut
                // down by EF, so it depends on the database column to accept or reject it.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    keyValueComparer: null,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4,
                    unicode: null,
                    precision: null,
                    scale: null,
                    providerPropertyType: null,
                    valueGeneratorFactory: null,
                    valueConverter: null,
                    valueComparer: null,
                    jsonValueReaderWriter: null,
                    typeMapping: null,
                    sentinel: null);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Unlike the other date columns here, this one is non-nullable DateTime with the
                // year-1 default as its sentinel. A TechDaten whose ErstelltDatum was never set is
                // therefore saved with that default date rather than null.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    keyValueComparer: null,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: null,
                    unicode: null,
                    precision: null,
                    scale: null,
                    providerPropertyType: null,
                    valueGeneratorFactory: null,
                    valueConverter: null,
                    valueComparer: null,
                    jsonValueReaderWriter: null,
                    typeMapping: null,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The only string in TechDaten without nullable: true, so the column is required.
                // Like the other user columns, it is limited to 4 characters.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    keyValueComparer: null,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4,
                    unicode: null,
                    precision: null,
                    scale: null,
                    providerPropertyType: null,
                    valueGeneratorFactory: null,
                    valueConverter: null,
                    valueComparer: null,
                    jsonValueReaderWriter: null,
                    typeMapping: null,
                    sentinel: null);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date and, below it, a nullable 4-character user column, following the
                // same pattern as the archive and delete pairs.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    keyValueComparer: null,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: null,
                    unicode: null,
                    precision: null,
                    scale: null,
                    providerPropertyType: null,
                    valueGeneratorFactory: null,
                    valueConverter: null,
                    valueComparer: null,
                    jsonValueReaderWriter: null,
                    typeMapping: null,
                    sentinel: null);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    keyValueComparer: null,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4,
                    unicode: null,
                    precision: null,
                    scale: null,
                    providerPropertyType: null,
                    valueGeneratorFactory: null,
                    valueConverter: null,
                    valueComparer: null,
                    jsonValueReaderWriter: null,
                    typeMapping: null,
                    sentinel: null);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required bool flag with a false default, followed by a nullable date and a
                // nullable 4-character user column of the same shape as the other groups.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    keyValueComparer: null,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: null,
                    unicode: null,
                    precision: null,
                    scale: null,
                    providerPropertyType: null,
                    valueGeneratorFactory: null,
                    valueConverter: null,
                    valueComparer: null,
                    jsonValueReaderWriter: null,
                    typeMapping: null,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    keyValueComparer: null,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: null,
                    unicode: null,
                    precision: null,
                    scale: null,
                    providerPropertyType: null,
                    valueGeneratorFactory: null,
                    valueConverter: null,
                    valueComparer: null,
                    jsonValueReaderWriter: null,
                    typeMapping: null,
                    sentinel: null);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    keyValueComparer: null,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4,
                    unicode: null,
                    precision: null,
                    scale: null,
                    providerPropertyType: null,
                    valueGeneratorFactory: null,
                    valueConverter: null,
                    valueComparer: null,
                    jsonValueReaderWriter: null,
                    typeMapping: null,
                    sentinel: null);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable string with a larger limit of 50 characters, unlike the 4-character
                // user columns.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    keyValueComparer: null,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 50,
                    unicode: null,
                    precision: null,
                    scale: null,
                    providerPropertyType: null,
                    valueGeneratorFactory: null,
                    valueConverter: null,
                    valueComparer: null,
                    jsonValueReaderWriter: null,
                    typeMapping: null,
                    sentinel: null);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int, so a missing value is stored as null rather than 0; strategy None
                // keeps it from being treated as an identity column.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    keyValueComparer: null,
                    valueGenerated: ValueGenerated.Never,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: null,
                    unicode: null,
                    precision: null,
                    scale: null,
                    providerPropertyType: null,
                    valueGeneratorFactory: null,
                    valueConverter: null,
                    valueComparer: null,
                    jsonValueReaderWriter: null,
                    typeMapping: null,
                    sentinel: null);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These repeat the owning entity's table and schema, so the complex type's columns
                // resolve to the same table row as the entity. If CreateAnnotations changes the
                // table, these entries have to change with it.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QCASH");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "FahrkostenlistenTnFehlzeiten");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property rather than its complex type; callers that need the
                // type reach it through ComplexType, as done above.
                return runtimeUnderlyingComplexType;
            }
        }
    }
}
