/*
 * Builds the runtime metadata for the FilterfelderVorgänge entity, a link row that pairs a
 * Filterfelder record with a Vorgänge record and carries an optional text Eintrag. Create
 * registers the entity with its three scalar properties, a composite primary key and an index on
 * VorgangID. CreateForeignKey1 and CreateForeignKey2 then add two required, cascading
 * relationships, with navigations on both ends. CreateAnnotations maps the entity to the
 * FilterfelderVorgänge table in the FILTER schema. Create must run before the foreign-key methods,
 * because they look up FilterfeldID and VorgangID by name on the entity it returns.
 */
namespace Priletra.life.data.CompiledModels
{
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;

    [EntityFrameworkInternal]
    public class FilterfelderVorgängeEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity's collections and match what the code below adds:
            // FilterfeldID, VorgangID and Eintrag as properties; the Filterfeld and Vorgang
            // navigations; the two foreign keys; one unnamed index; and one key.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.FilterfelderVorgänge",
                typeof(Priletra.life.data.EntityClasses.FilterfelderVorgänge),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 3,
                navigationCount: 2,
                complexPropertyCount: 0,
                foreignKeyCount: 2,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Throw makes EF raise an error if this key column is changed after the row is saved.
            // Sentinel 0 is the value EF treats as "not set" for the int.
            var filterfeldID = runtimeEntityType.AddProperty(
                "FilterfeldID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderVorgänge).GetProperty("FilterfeldID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderVorgänge).GetField("<FilterfeldID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // With strategy None there is no IDENTITY column, so the caller must supply both IDs
            // before inserting.
            filterfeldID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var vorgangID = runtimeEntityType.AddProperty(
                "VorgangID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderVorgänge).GetProperty("VorgangID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderVorgänge).GetField("<VorgangID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            vorgangID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Eintrag is the only property outside the key, so it stays nullable and keeps the
            // default save behaviour.
            var eintrag = runtimeEntityType.AddProperty(
                "Eintrag",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderVorgänge).GetProperty("Eintrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderVorgänge).GetField("<Eintrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eintrag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The pair of IDs is the identity, so each combination can occur only once. For
            // example, (FilterfeldID 3, VorgangID 7) may appear in one row, while (3, 8) is a
            // separate row.
            var key = runtimeEntityType.AddKey(
                new[] { filterfeldID, vorgangID });
            runtimeEntityType.SetPrimaryKey(key);

            // FilterfeldID is the leading column of the primary key, so lookups by it already use
            // the key. VorgangID needs its own index for joins and cascades from Vorgänge.
            var index = runtimeEntityType.AddIndex(
                new[] { vorgangID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Targets the principal's key on its ID property, so that entity must already have that
        /// key. Cascade deletes the link rows when their Filterfelder row is deleted. With unique
        /// false, one Filterfelder row can have many link rows.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FilterfeldID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // Reference navigation from the link row to its Filterfelder row, backed by the
            // auto-property's field.
            var filterfeld = declaringEntityType.AddNavigation("Filterfeld",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Filterfelder),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderVorgänge).GetProperty("Filterfeld", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderVorgänge).GetField("<Filterfeld>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            // Inverse collection on Filterfelder, typed as List, holding every link row whose
            // FilterfeldID matches.
            var filterfelderVorgänge = principalEntityType.AddNavigation("FilterfelderVorgänge",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.FilterfelderVorgänge>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("FilterfelderVorgänge", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<FilterfelderVorgänge>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Mirrors CreateForeignKey1 for VorgangID. Deleting a Vorgänge row cascades to its
            // link rows, and required means a row cannot exist without its Vorgang.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VorgangID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            var vorgang = declaringEntityType.AddNavigation("Vorgang",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Vorgänge),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderVorgänge).GetProperty("Vorgang", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderVorgänge).GetField("<Vorgang>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            // Both principals expose a collection named FilterfelderVorgänge, but each belongs to
            // a different foreign key and a different declaring type.
            var filterfelderVorgänge = principalEntityType.AddNavigation("FilterfelderVorgänge",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.FilterfelderVorgänge>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Vorgänge).GetProperty("FilterfelderVorgänge", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Vorgänge).GetField("<FilterfelderVorgänge>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null annotations mark the entity as mapped to a plain table rather than a
            // function, SQL query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "FilterfelderVorgänge");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Tells the SQL Server provider not to use an OUTPUT clause when saving changes to
            // this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
