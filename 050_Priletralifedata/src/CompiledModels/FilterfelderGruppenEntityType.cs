/*
 * Describes the FilterfelderGruppen entity to Entity Framework Core's runtime model. The entity is
 * a link row joining one Filterfelder row to one FilterCategoriesBase row, keyed by both ids, with
 * an optional Eintrag string. Create registers the type, its three properties, a composite primary
 * key and an index on GruppeID. CreateForeignKey1 and CreateForeignKey2 each wire one relationship
 * and the navigations at both of its ends. CreateAnnotations maps the type to table
 * FILTER.FilterfelderGruppen. The foreign-key methods find properties by name, so Create must run
 * on this type first, and each principal type must already have a key on its ID property.
 */
namespace Priletra.life.data.CompiledModels
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.SqlServer.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using System.Collections.Generic;
    using System.Reflection;
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute()]
    public class FilterfelderGruppenEntityType
    {
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts must match what is added below: three properties, two navigations on this
            // type (Filterfeld and Gruppe), two foreign keys, one unnamed index and one key.
            // Snapshot tracking detects changes by comparing current values with a copy taken when
            // the entity was attached.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.FilterfelderGruppen",
                typeof(Priletra.life.data.EntityClasses.FilterfelderGruppen),
                baseEntityType,
                false, 
                ChangeTrackingStrategy.Snapshot, 
                null,
                false,
                propertyCount: 3,
                navigationCount: 2,
                complexPropertyCount: 0,
                foreignKeyCount: 2,
                unnamedIndexCount: 1,
                namedIndexCount: 0,
                keyCount: 1);

            // PreferField makes EF read and write the auto-property's backing field directly.
            // Throw makes a change to this key column after saving an error. With
            // ValueGenerated.Never the value always comes from the application, and sentinel 0 is
            // the value EF treats as unset.
            var FilterfeldID = runtimeEntityType.AddProperty(
                "FilterfeldID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderGruppen).GetProperty("FilterfeldID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderGruppen).GetField("<FilterfeldID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            // None keeps SQL Server from treating this int key column as an identity column, so
            // the id supplied by the application is stored as given.
            FilterfeldID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // GruppeID is the second half of the key and has the same rules as FilterfeldID: it is
            // set by the application, 0 counts as unset, and it cannot change after the row is
            // saved.
            var GruppeID = runtimeEntityType.AddProperty(
                "GruppeID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderGruppen).GetProperty("GruppeID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderGruppen).GetField("<GruppeID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            GruppeID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Eintrag is the only non-key column. It is a nullable string and has no after-save
            // restriction, so it can be updated in place.
            var Eintrag = runtimeEntityType.AddProperty(
                "Eintrag",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderGruppen).GetProperty("Eintrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderGruppen).GetField("<Eintrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            Eintrag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Under the composite key each pair can appear only once, for example (FilterfeldID 5,
            // GruppeID 2). One field can still belong to many groups, and one group can hold many
            // fields.
            var key = runtimeEntityType.AddKey(
                new[] { FilterfeldID, GruppeID });
            runtimeEntityType.SetPrimaryKey(key);

            // The key's leading column is FilterfeldID, so searches by GruppeID alone, such as the
            // joins in CreateForeignKey2, get this separate index.
            var index = runtimeEntityType.AddIndex(
                new[] { GruppeID });

            return runtimeEntityType;
        }

        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // FilterfeldID points to the principal's ID key. With Cascade, deleting a Filterfelder
            // row deletes its link rows. Required means each link row needs a field, and
            // non-unique allows many link rows per field.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FilterfeldID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: false,
                requiredDependent: false,
                ownership: false);

            // This is the dependent-side reference from a link row to its Filterfelder. It is not
            // eager-loaded, so it stays null unless it is included, lazy-loaded or already
            // tracked.
            var filterfeld = declaringEntityType.AddNavigation("Filterfeld",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Filterfelder),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderGruppen).GetProperty("Filterfeld", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderGruppen).GetField("<Filterfeld>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // This is the inverse collection on Filterfelder, typed as List of link rows and
            // filled through its backing field.
            var filterfelderGruppen = principalEntityType.AddNavigation("FilterfelderGruppen",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.FilterfelderGruppen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetProperty("FilterfelderGruppen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.Filterfelder).GetField("<FilterfelderGruppen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // This mirrors CreateForeignKey1 with GruppeID pointing to FilterCategoriesBase.ID.
            // Deleting a category also cascades to its link rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("GruppeID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: false,
                requiredDependent: false,
                ownership: false);

            // This is the dependent-side reference from a link row to its FilterCategoriesBase.
            // Like Filterfeld, it is lazy-loadable but not eager-loaded.
            var gruppe = declaringEntityType.AddNavigation("Gruppe",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.FilterCategoriesBase),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderGruppen).GetProperty("Gruppe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.FilterfelderGruppen).GetField("<Gruppe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // FilterCategoriesBase also has a property named FilterfelderGruppen. The name matches
            // the collection on Filterfelder, but it belongs to a different declaring type and
            // relationship.
            var filterfelderGruppen = principalEntityType.AddNavigation("FilterfelderGruppen",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.FilterfelderGruppen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FilterCategoriesBase).GetProperty("FilterfelderGruppen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Priletra.life.data.EntityClasses.FilterCategoriesBase).GetField("<FilterfelderGruppen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // The null values for function name, SQL query, view name and view schema mean the
            // entity maps only to a plain table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with TableName below, rows are read from and written to
            // FILTER.FilterfelderGruppen.
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "FilterfelderGruppen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // When false, SQL Server inserts and updates for this table are sent without an OUTPUT
            // clause to read values back.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
