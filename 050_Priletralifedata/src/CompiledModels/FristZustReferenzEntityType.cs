/*
 * Describes to Entity Framework Core how the FristZustReferenz entity maps onto the SQL Server
 * table QBASE.FristZustReferenzen, with four integer columns, a primary key on ID, three
 * single-column indexes and twelve embedded TechDaten columns. Create builds the entity type and
 * its complex property, and it must run before the CreateForeignKey methods, because they look up
 * the ID and foreign-key properties by name on types that must already hold them. Each
 * CreateForeignKey method ties one foreign-key column to a principal's ID key and registers the
 * navigation on both ends. CreateAnnotations then attaches table and provider settings to the same
 * RuntimeEntityType, so all methods share state only through the model objects passed in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Numerics;
using System.Reflection;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the class as Entity Framework Core internal API. It holds no state, and its static
    /// methods only add metadata to the RuntimeModel and RuntimeEntityType objects they receive.
    /// </summary>
    [EntityFrameworkInternal]
    public class FristZustReferenzEntityType
    {
        /// <summary>
        /// Registers FristZustReferenz in the model and adds its scalar properties, the TechDaten
        /// complex property, the key and the indexes. It returns the new entity type so the caller
        /// can pass it to the CreateForeignKey methods and CreateAnnotations. baseEntityType stays
        /// null unless the caller supplies a parent type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts presize the entity type's metadata. propertyCount 4 matches the four
            // AddProperty calls below, complexPropertyCount 1 matches TechDaten, unnamedIndexCount
            // 3 matches the three AddIndex calls, and keyCount 1 matches the single key. Keep them
            // in step when members are added or removed here.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.FristZustReferenz",
                typeof(Priletra.life.data.EntityClasses.FristZustReferenz),
                baseEntityType,
                propertyCount: 4,
                complexPropertyCount: 1,
                navigationCount: 4,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // ID is store-generated on insert. Sentinel 0 means "not set": an entity added with ID
            // 0 gets its value from the database, while any other value counts as set explicitly.
            // PropertySaveBehavior.Throw makes any change to ID after it has been saved raise an
            // exception instead of being written.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FristZustReferenz).GetProperty("ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FristZustReferenz).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // The identity-column strategy tells the SQL Server provider that the column is an
            // IDENTITY column. After an insert, its generated value is read back into ID.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // FristID is a non-nullable int with sentinel 0. It is the required foreign key wired
            // up in CreateForeignKey1, so each row must point at an existing Frist.
            var fristID = runtimeEntityType.AddProperty(
                "FristID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FristZustReferenz).GetProperty("FristID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FristZustReferenz).GetField("<FristID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // Strategy None keeps the foreign-key column from being treated as an identity column.
            // Its value comes from the application or from the related Frist, not from the
            // database.
            fristID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ZuständigkeitID is nullable, which lets the relationship in CreateForeignKey2 be
            // optional. A null value means the row references no ZustaendigkeitenBase.
            var zuständigkeitID = runtimeEntityType.AddProperty(
                "ZuständigkeitID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FristZustReferenz).GetProperty("ZuständigkeitID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FristZustReferenz).GetField("<ZuständigkeitID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            zuständigkeitID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ZuständigkeitsartID is also nullable and backs the optional relationship to
            // Zustaendigkeiten in CreateForeignKey3.
            var zuständigkeitsartID = runtimeEntityType.AddProperty(
                "ZuständigkeitsartID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FristZustReferenz).GetProperty("ZuständigkeitsartID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FristZustReferenz).GetField("<ZuständigkeitsartID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            zuständigkeitsartID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten columns to this entity type. It runs after the four scalar
            // properties so the entity type already exists as the declaring type, and before the
            // key and indexes, which refer only to the scalar properties.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key holds only ID. The CreateForeignKey methods of other types that reference
            // this entity find it through ID, so it must be in place before they run.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // One unnamed index per foreign-key column: FristID here, then ZuständigkeitID and
            // ZuständigkeitsartID. Lookups of references by their principal can use these indexes.
            var index = runtimeEntityType.AddIndex(
                new[] { fristID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { zuständigkeitID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { zuständigkeitsartID });

            // The returned type still has no foreign keys or annotations. Those come from the
            // later calls in this class.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links FristID to the ID key of the principal, which must be the runtime type for Frist,
        /// because the inverse navigation is read from the Frist class. required true together with
        /// the non-nullable FristID makes every row need a Frist. Cascade removes the references
        /// when their Frist is deleted.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindProperty and FindKey are null-forgiven, so the principal's Create must already
            // have added its ID property and key. If not, a null reaches AddForeignKey instead of
            // a clear lookup error.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FristID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Frist is the reference navigation on the dependent side (onDependent true). It uses
            // the auto-property backing field of FristZustReferenz.Frist.
            var frist = declaringEntityType.AddNavigation("Frist",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Frist),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FristZustReferenz).GetProperty("Frist", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FristZustReferenz).GetField("<Frist>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // ZustReferenzen is the collection navigation on Frist, typed as List of
            // FristZustReferenz. Loading or fixing up a Frist fills this list with its references.
            var zustReferenzen = principalEntityType.AddNavigation("ZustReferenzen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.FristZustReferenz>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Frist).GetProperty("ZustReferenzen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Frist).GetField("<ZustReferenzen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links the nullable ZuständigkeitID to the ID key of ZustaendigkeitenBase. No required
        /// flag is passed, so the relationship is optional, and a null ZuständigkeitID leaves the
        /// row unattached. Cascade still deletes rows whose ZustaendigkeitenBase is deleted.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // As in CreateForeignKey1, the principal's ID property and key must already exist,
            // because the lookups are null-forgiven.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ZuständigkeitID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade);

            // The Zuständigkeit navigation is typed as ZustaendigkeitenBase, the same class whose
            // FristZustReferenzen property is bound below, so the principal passed in must be that
            // type.
            var zuständigkeit = declaringEntityType.AddNavigation("Zuständigkeit",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.ZustaendigkeitenBase),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FristZustReferenz).GetProperty("Zuständigkeit", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FristZustReferenz).GetField("<Zuständigkeit>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection is read with DeclaredOnly from ZustaendigkeitenBase itself.
            // The property must therefore be declared on that class, not inherited.
            var fristZustReferenzen = principalEntityType.AddNavigation("FristZustReferenzen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.FristZustReferenz>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ZustaendigkeitenBase).GetProperty("FristZustReferenzen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ZustaendigkeitenBase).GetField("<FristZustReferenzen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links the nullable ZuständigkeitsartID to the ID key of Zustaendigkeiten. It is optional
        /// and cascades on delete, in the same way as CreateForeignKey2.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // A second foreign key from this entity uses the same principal-key lookup. The
            // principal here must be the runtime type for Zustaendigkeiten.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ZuständigkeitsartID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade);

            // The Zuständigkeitsart navigation is typed as Zustaendigkeiten, which differs from
            // the ZustaendigkeitenBase type used by the Zuständigkeit navigation.
            var zuständigkeitsart = declaringEntityType.AddNavigation("Zuständigkeitsart",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FristZustReferenz).GetProperty("Zuständigkeitsart", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FristZustReferenz).GetField("<Zuständigkeitsart>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // This inverse is also named FristZustReferenzen but is bound with DeclaredOnly to the
            // property declared on Zustaendigkeiten. The two same-named collections stay distinct
            // because each belongs to a different foreign key.
            var fristZustReferenzen = principalEntityType.AddNavigation("FristZustReferenzen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.FristZustReferenz>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetProperty("FristZustReferenzen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zustaendigkeiten).GetField("<FristZustReferenzen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to a table. The null FunctionName, SqlQuery, ViewName and ViewSchema
        /// leave no function, raw SQL or view mapping, so only Schema and TableName decide where
        /// rows are read and written.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema and table name here must match those repeated on the TechDaten complex
            // type, so both sets of columns resolve to the same table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "FristZustReferenzen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause switched off, the SQL Server provider reads back generated
            // values after insert and update by another statement form. Those values include ID
            // and the TechDaten defaults.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Groups the setup of the TechDaten complex property, whose twelve values are stored as
        /// columns of the owning FristZustReferenzen row rather than in a separate table.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to the given entity type, defines its twelve properties with column
            /// names, defaults and lengths, and returns the complex property. Create is its only
            /// caller in this class.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // nullable false means every FristZustReferenz must carry a TechDaten instance.
                // collection false makes it a single value. Snapshot tracking finds changes by
                // comparing current values with those copied when the entity began to be tracked.
                // propertyCount 12 matches the twelve AddProperty calls below.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.FristZustReferenz.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.FristZustReferenz).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.FristZustReferenz).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    collection: false,
                    nullable: false,
                    changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                    propertyCount: 12);

                // The complex type is the container for the TechDaten properties. Its properties
                // are bound to the explicit private fields of TechDatenType (for example
                // _archiviert), not to auto-property backing fields.
                var runtimeComplexType = techDaten.ComplexType;

                // Archiviert is generated on add with sentinel false. When a new row carries
                // false, the column is left out of the insert and the database default applies;
                // when it carries true, true is sent.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.OnAdd,
                    sentinel: false);
                // Every TechDaten column name gets the prefix TechDaten, which keeps it apart from
                // the entity's own columns in the shared table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                // The default false equals the sentinel, so an omitted false and the stored value
                // agree. Reading the row back yields false.
                archiviert.AddAnnotation("Relational:DefaultValue", false);
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is nullable with no default. A null is stored as NULL.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertUser sets the column size to four characters. The same limit applies
                // to ErstelltUser, GeaendertUser and GeloeschtUser.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a non-nullable DateTime generated on add. Its sentinel is
                // default(DateTime), so a new row that leaves the value untouched has it filled by
                // the database. Any other value is inserted as given.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.OnAdd,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                // GETDATE() is evaluated by SQL Server, so the stored creation time comes from the
                // database server's clock, not the application's.
                erstelltDatum.AddAnnotation("Relational:DefaultValueSql", "GETDATE()");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is a non-nullable string generated on add. A null on insert is
                // treated as unset, and the column default is used.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.OnAdd,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                // For example, a new row with ErstelltUser null is stored with SYS, while a row
                // with ErstelltUser set to ABCD stores ABCD. SYS fits the four-character column.
                erstelltUser.AddAnnotation("Relational:DefaultValue", "SYS");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser are plain nullable values with no default or
                // generation. They change only when the application sets them.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht follows the same rule as Archiviert. It is generated on add, with
                // sentinel false and database default false.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.OnAdd,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("Relational:DefaultValue", false);
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeloeschtDatum is nullable with no default. Like ArchiviertDatum, it holds a
                // value only when the application sets one.
                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeloeschtUser is nullable and limited to four characters, like the other user
                // columns.
                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is a nullable string whose column allows up to 50 characters.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int. The SQL Server strategy None below keeps it from being
                // treated as an identity column, even though it is an integer.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These settings repeat the entity's table mapping (QBASE.FristZustReferenzen) for
                // the complex type. If the table or schema changes in CreateAnnotations, it must
                // change here as well.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QBASE");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "FristZustReferenzen");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return techDaten;
            }
        }
    }
}
