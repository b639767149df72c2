/*
 * Builds the Entity Framework Core runtime metadata that maps the AccessRights entity class to the
 * SQL Server table SEC.AccessRights. Create registers the entity type with eight scalar
 * properties, the ID primary key and five single-column indexes. It also adds two complex
 * properties, TechDaten and Zeitraum, whose members become prefixed columns of that same table.
 * The five CreateForeignKey methods each link one property to the ID key of a principal entity
 * type and add a navigation on both ends; they find properties by name, so Create must already
 * have run for this type and the principal's key on ID must exist. CreateAnnotations then attaches
 * the table, schema and SQL Server options, and every method is static and only changes the model
 * or entity type passed to it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion.Internal;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.ValueGeneration.Internal;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static builders; the EntityFrameworkInternal attribute marks it as Entity
    /// Framework Core infrastructure, not an application API. The nested TechDatenComplexProperty
    /// and ZeitraumComplexProperty classes are called from Create and share no fields with it.
    /// </summary>
    [EntityFrameworkInternal]
    public class AccessRightsEntityType
    {
        /// <summary>
        /// Registers AccessRights in the model and returns the new RuntimeEntityType, which the
        /// CreateForeignKey methods and CreateAnnotations take as input afterwards. baseEntityType
        /// is passed straight to AddEntityType; the default null registers AccessRights with no
        /// base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // These counts match what this class adds: 8 scalar properties below, 2 complex
            // properties, 5 foreign keys each with one navigation declared on AccessRights, 5
            // unnamed indexes and 1 key. Keep them in step when a member is added or removed.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AccessRights",
                typeof(global::Priletra.life.data.EntityClasses.AccessRights),
                baseEntityType,
                propertyCount: 8,
                complexPropertyCount: 2,
                navigationCount: 5,
                foreignKeyCount: 5,
                unnamedIndexCount: 5,
                namedIndexCount: 0,
                keyCount: 1);

            // ID is the key column. ValueGenerated.OnAdd with sentinel 0 means an entity whose ID
            // is still 0 when added counts as having no key yet, so the value comes from the
            // database: a new AccessRights with ID 0 is inserted without ID and the generated
            // value is set on the entity. PropertySaveBehavior.Throw makes Entity Framework Core
            // throw if ID is changed on an entity that was already saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // IdentityColumn ties the OnAdd generation above to a SQL Server IDENTITY column; ID
            // is the only property here with a strategy other than None.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AuftragstypID is nullable, so a row need not reference an AuftraegeTypen row.
            // CreateForeignKey1 finds this property by its name string, so renaming it means
            // changing that string too.
            var auftragstypID = runtimeEntityType.AddProperty(
                "AuftragstypID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetProperty("AuftragstypID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetField("<AuftragstypID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // None keeps the SQL Server provider from generating values for this column, so
            // whatever the entity holds is written unchanged; every other column marked None in
            // this class behaves the same way.
            auftragstypID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Level is a non-nullable int with no index or foreign key; sentinel 0 is the int
            // default.
            var level = runtimeEntityType.AddProperty(
                "Level",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetProperty("Level", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetField("<Level>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            level.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MandantID is optional and becomes the foreign key to Mandanten in CreateForeignKey2;
            // null means the row has no Mandant.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetProperty("MandantID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetField("<MandantID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ObjectID is non-nullable, which fits the required, cascading foreign key built in
            // CreateForeignKey3: every AccessRights row has to point at an Objects row.
            var objectID = runtimeEntityType.AddProperty(
                "ObjectID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetProperty("ObjectID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetField("<ObjectID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            objectID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PersonID is optional and is tied to PersonenBase in CreateForeignKey4.
            var personID = runtimeEntityType.AddProperty(
                "PersonID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetProperty("PersonID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetField("<PersonID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            personID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TeilnehmerfilterID is optional and is tied to Teilnehmerfilter in CreateForeignKey5.
            var teilnehmerfilterID = runtimeEntityType.AddProperty(
                "TeilnehmerfilterID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetProperty("TeilnehmerfilterID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetField("<TeilnehmerfilterID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            teilnehmerfilterID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the other optional IDs, ZuständigkeitID gets no index and no foreign key from
            // the methods here, so it is mapped as a plain nullable int column with no navigation.
            var zuständigkeitID = runtimeEntityType.AddProperty(
                "ZuständigkeitID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetProperty("ZuständigkeitID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetField("<ZuständigkeitID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            zuständigkeitID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds TechDaten, whose twelve members map to TechDaten-prefixed columns of this
            // table; it adds to runtimeEntityType, so it has to come after AddEntityType.
            TechDatenComplexProperty.Create(runtimeEntityType);
            // Adds Zeitraum the same way, giving the ZeitraumVon and ZeitraumBis columns; with the
            // call above this accounts for complexPropertyCount: 2.
            ZeitraumComplexProperty.Create(runtimeEntityType);

            // The key consists of ID alone; AddKey only registers it, and SetPrimaryKey on the
            // next line makes it the primary key that FindKey on ID resolves.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Each of the five unnamed indexes covers one foreign key column: AuftragstypID,
            // MandantID, ObjectID, PersonID and TeilnehmerfilterID. This is the same order as
            // CreateForeignKey1 to 5, and namedIndexCount: 0 matches them being unnamed.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragstypID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { mandantID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { objectID });

            var index2 = runtimeEntityType.AddIndex(
                new[] { personID });

            var index3 = runtimeEntityType.AddIndex(
                new[] { teilnehmerfilterID });

            // The returned type has no foreign keys, navigations or table annotations yet; the
            // CreateForeignKey methods and CreateAnnotations add those when called with it.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AccessRights.AuftragstypID to the ID key of principalEntityType. The
        /// principal-side navigation below reflects on AuftraegeTypen, so the principal has to be
        /// that entity type. Returns the foreign key once both navigations are attached.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The null-forgiving operators add no check, so these lookups assume Create has
            // already added AuftragstypID and the principal already has its key on ID. Restrict
            // with required: false lets the column be null, and deleting an AuftraegeTypen row is
            // not passed on to its AccessRights rows. unique: false lets many rows share one
            // AuftragstypID.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragstypID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                unique: false,
                required: false);

            // onDependent: true puts the Auftragstyp reference on AccessRights; DeclaredOnly means
            // the property and its field must be declared on AccessRights itself, not inherited.
            var auftragstyp = declaringEntityType.AddNavigation("Auftragstyp",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetProperty("Auftragstyp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetField("<Auftragstyp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // onDependent: false puts the inverse collection on the principal:
            // AuftraegeTypen.AccessRights, a List, holds every AccessRights row whose
            // AuftragstypID equals that principal's ID. For example, rows with AuftragstypID 7, 7
            // and 9 put two entries in the list of AuftraegeTypen 7 and one in that of 9.
            var accessRights = principalEntityType.AddNavigation("AccessRights",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.AccessRights>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("AccessRights", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<AccessRights>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same shape as CreateForeignKey1: links the optional MandantID to the ID key of the
        /// Mandanten principal, with Restrict deletion and a Mandant and Mandanten.AccessRights
        /// navigation pair.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Because required is false, a null MandantID just leaves the relationship unset, and
            // saving does not demand a Mandant.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                unique: false,
                required: false);

            // Typed as Mandanten, so principalEntityType must map that CLR type; the reflection
            // here targets AccessRights, while the inverse below targets Mandanten.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetProperty("Mandant", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetField("<Mandant>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Mandanten.AccessRights lists every AccessRights row whose MandantID equals that
            // Mandant's ID.
            var accessRights = principalEntityType.AddNavigation("AccessRights",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.AccessRights>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetProperty("AccessRights", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetField("<AccessRights>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Unlike the other four relationships, this one is required and cascades: ObjectID is
        /// non-nullable, and deleting an Objects row also deletes the AccessRights rows that point
        /// at it.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // With required: true, each AccessRights row must reference an existing Objects row
            // through ObjectID. DeleteBehavior.Cascade makes Entity Framework Core delete tracked
            // dependents when their Objects principal is deleted.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ObjectID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The local is named @object because object is a C# keyword; the navigation itself is
            // called Object and has the type Objects.
            var @object = declaringEntityType.AddNavigation("Object",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Objects),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetProperty("Object", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetField("<Object>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Objects.AccessRights holds the rows that the cascade removes along with their
            // Objects row.
            var accessRights = principalEntityType.AddNavigation("AccessRights",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.AccessRights>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Objects).GetProperty("AccessRights", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Objects).GetField("<AccessRights>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern for PersonID against the PersonenBase principal: optional, with Restrict
        /// deletion.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PersonID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                unique: false,
                required: false);

            // The navigation type is PersonenBase; with DeclaredOnly, the Person property must be
            // declared on AccessRights itself.
            var person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.PersonenBase),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetProperty("Person", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetField("<Person>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse list is looked up on PersonenBase with DeclaredOnly, so it must be
            // declared on that class and not on a type derived from it.
            var accessRights = principalEntityType.AddNavigation("AccessRights",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.AccessRights>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetProperty("AccessRights", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetField("<AccessRights>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern for TeilnehmerfilterID against the Teilnehmerfilter principal, optional
        /// with Restrict deletion. Here the navigation name and the principal class name are the
        /// same.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey5(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnehmerfilterID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                unique: false,
                required: false);

            var teilnehmerfilter = declaringEntityType.AddNavigation("Teilnehmerfilter",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Teilnehmerfilter),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetProperty("Teilnehmerfilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetField("<Teilnehmerfilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Teilnehmerfilter.AccessRights lists every AccessRights row whose TeilnehmerfilterID
            // equals that principal's ID.
            var accessRights = principalEntityType.AddNavigation("AccessRights",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.AccessRights>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnehmerfilter).GetProperty("AccessRights", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnehmerfilter).GetField("<AccessRights>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to table AccessRights in schema SEC. It only adds annotations, so it may
        /// run before or after the CreateForeignKey methods, but it needs the type returned by
        /// Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query, view and view schema entries record that the entity
            // maps only to the table, not to a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "SEC");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AccessRights");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false keeps the SQL Server provider from using an OUTPUT clause to read back
            // generated values such as ID after a save; it uses another statement form instead.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the TechDaten complex property; Create calls it once for the AccessRights entity
        /// type.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to declaringType and gives its complex type twelve scalar properties,
            /// each mapped to its own column of the owner's table. Returns the complex property,
            /// which Create does not use.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The complex type name joins owner, property and CLR type,
                // AccessRights.TechDaten#TechDatenType, so it stays apart from TechDatenType used
                // on other entities. propertyCount: 12 matches the properties added below and must
                // change with them.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.AccessRights.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12,
                    complexPropertyCount: 0);

                // Properties are added to the complex type, not to the entity; the ColumnName
                // annotations below fix each column name, so Archiviert maps to
                // TechDatenArchiviert.
                var techDatenType = techDaten.ComplexType;

                // TechDatenType members are mapped through explicitly named private fields such as
                // _archiviert rather than auto-property fields, so these strings must match that
                // class's field names.
                var archiviert = techDatenType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                // A typo in a column name changes which column Entity Framework Core reads and
                // writes for this member.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum, GeaendertDatum and GeloeschtDatum are nullable, and so are
                // their User strings; ErstelltDatum and ErstelltUser are the only ones that are
                // not.
                var archiviertDatum = techDatenType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength: 4 caps the mapped string length, so a value such as ABCDE, five
                // characters, is too long for the column; the other three User strings have the
                // same limit.
                var archiviertUser = techDatenType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a non-nullable DateTime whose sentinel is DateTime.MinValue,
                // 0001-01-01 00:00 with unspecified kind, the CLR default. An entity built without
                // setting it still carries that value, not null.
                var erstelltDatum = techDatenType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser leaves out nullable: true, so unlike the other User strings it maps
                // to a required column and null is not allowed.
                var erstelltUser = techDatenType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = techDatenType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = techDatenType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a non-nullable bool with sentinel false, the bool default; with
                // strategy None, the provider writes whatever the entity holds.
                var geloescht = techDatenType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = techDatenType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = techDatenType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters, the only string in TechDatenType not
                // limited to 4.
                var v5DbName = techDatenType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int and, like every member here, uses strategy None, so the
                // provider does not treat it as an identity column.
                var v5ID = techDatenType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the owner's schema and table, SEC.AccessRights, because
                // its columns live in that same table; the null entries mirror CreateAnnotations.
                techDatenType.AddAnnotation("Relational:FunctionName", null);
                techDatenType.AddAnnotation("Relational:Schema", "SEC");
                techDatenType.AddAnnotation("Relational:SqlQuery", null);
                techDatenType.AddAnnotation("Relational:TableName", "AccessRights");
                techDatenType.AddAnnotation("Relational:ViewName", null);
                techDatenType.AddAnnotation("Relational:ViewSchema", null);

                // The member properties stay reachable through the returned property's
                // ComplexType.
                return techDaten;
            }
        }

        /// <summary>
        /// Builds the Zeitraum complex property, two nullable dates stored as ZeitraumVon and
        /// ZeitraumBis in the AccessRights table.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // Named AccessRights.Zeitraum#ZeitraumType, with propertyCount: 2 for Bis and Von.
                // ZeitraumType's fields are named bis and von, without the underscore
                // TechDatenType uses, and these strings must match them.
                var zeitraum = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.AccessRights.Zeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AccessRights).GetField("<Zeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2,
                    complexPropertyCount: 0);

                var zeitraumType = zeitraum.ComplexType;

                // Both ends are nullable, so either may be missing: Von set and Bis null stores a
                // value in ZeitraumVon and NULL in ZeitraumBis.
                var bis = zeitraumType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var von = zeitraumType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                // As with TechDaten, the column names are set explicitly instead of being derived
                // from the property names.
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The table annotations point the complex type at SEC.AccessRights, so Zeitraum is
                // stored in the owner's row.
                zeitraumType.AddAnnotation("Relational:FunctionName", null);
                zeitraumType.AddAnnotation("Relational:Schema", "SEC");
                zeitraumType.AddAnnotation("Relational:SqlQuery", null);
                zeitraumType.AddAnnotation("Relational:TableName", "AccessRights");
                zeitraumType.AddAnnotation("Relational:ViewName", null);
                zeitraumType.AddAnnotation("Relational:ViewSchema", null);

                // Create does not use this return value, as with TechDaten.
                return zeitraum;
            }
        }
    }
}
