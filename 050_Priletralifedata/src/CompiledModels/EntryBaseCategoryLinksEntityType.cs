/*
 * Describes, as Entity Framework Core runtime metadata, the EntryBaseCategoryLinks entity: a row
 * that links one EntryCategories record to an EintraegeBase record, an EntryBase record, or both.
 * Create registers the entity's four scalar properties, its primary key and three indexes on the
 * model. The three foreign-key methods then wire it to its principal types, adding the navigation
 * on this side and the matching collection on each principal. They look properties and keys up by
 * name, so Create must already have run for this type and for each principal before they are
 * called. CreateAnnotations maps the type to its SQL Server table.
 */
namespace Priletra.life.data.CompiledModels
{
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Infrastructure;

    [EntityFrameworkInternal]
    public class EntryBaseCategoryLinksEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity for what is added to it: four properties and one key
            // here, three indexes here, and three foreign keys with their three dependent-side
            // navigations (Category, EintraegeBase, EntryBase) in the CreateForeignKey methods.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.EntryBaseCategoryLinks",
                typeof(Priletra.life.data.EntityClasses.EntryBaseCategoryLinks),
                baseEntityType,
                propertyCount: 4,
                navigationCount: 3,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // ID is filled by the database as an identity column. A value equal to the sentinel 0L
            // marks a new entity whose key is still to be generated on insert.
            // PropertySaveBehavior.Throw makes any change to ID after the row is saved an error.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(long),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EntryBaseCategoryLinks).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EntryBaseCategoryLinks).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0L);
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // CategoryID is a non-nullable int, so every link must carry a category. Its sentinel
            // of 0 is what EF treats as not set, and it has no database-side value generation.
            var categoryID = runtimeEntityType.AddProperty(
                "CategoryID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EntryBaseCategoryLinks).GetProperty("CategoryID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EntryBaseCategoryLinks).GetField("<CategoryID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            categoryID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EintraegeBaseID and EntryBaseID are nullable, so a link may point at either parent,
            // both, or neither; null means no related row.
            var eintraegeBaseID = runtimeEntityType.AddProperty(
                "EintraegeBaseID",
                typeof(long?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EntryBaseCategoryLinks).GetProperty("EintraegeBaseID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EntryBaseCategoryLinks).GetField("<EintraegeBaseID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eintraegeBaseID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var entryBaseID = runtimeEntityType.AddProperty(
                "EntryBaseID",
                typeof(long?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EntryBaseCategoryLinks).GetProperty("EntryBaseID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EntryBaseCategoryLinks).GetField("<EntryBaseID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            entryBaseID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ID alone forms the primary key. The foreign-key methods find principal keys the same
            // way, by the single property named ID.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Each foreign-key column gets its own non-unique index, so many links may share a
            // category or an entry.
            var index = runtimeEntityType.AddIndex(
                new[] { categoryID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { eintraegeBaseID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { entryBaseID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Uses the CategoryID column against the principal's key on ID. Because it is required
        /// with cascade delete, removing an EntryCategories row also deletes all of its link rows.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CategoryID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Category is the reference from a link to its category, held on the dependent side.
            var category = declaringEntityType.AddNavigation("Category",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.EntryCategories),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EntryBaseCategoryLinks).GetProperty("Category", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EntryBaseCategoryLinks).GetField("<Category>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Links is the inverse collection on EntryCategories, typed as List of link rows, so a
            // category can enumerate all links that point at it.
            var links = principalEntityType.AddNavigation("Links",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.EntryBaseCategoryLinks>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EntryCategories).GetProperty("Links", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EntryCategories).GetField("<Links>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // No required flag or delete behavior is passed, so this optional relationship on
            // EintraegeBaseID uses AddForeignKey's defaults rather than the cascade set for
            // categories.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("EintraegeBaseID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            var eintraegeBase = declaringEntityType.AddNavigation("EintraegeBase",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.EintraegeBase),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EntryBaseCategoryLinks).GetProperty("EintraegeBase", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EntryBaseCategoryLinks).GetField("<EintraegeBase>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Categories on EintraegeBase collects the link rows whose EintraegeBaseID matches
            // that entry's ID.
            var categories = principalEntityType.AddNavigation("Categories",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.EntryBaseCategoryLinks>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetProperty("Categories", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EintraegeBase).GetField("<Categories>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Same shape as the EintraegeBase relationship, but keyed on EntryBaseID and pointing
            // at EntryBase, again optional with default delete behavior.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("EntryBaseID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            var entryBase = declaringEntityType.AddNavigation("EntryBase",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.EntryBase),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EntryBaseCategoryLinks).GetProperty("EntryBase", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EntryBaseCategoryLinks).GetField("<EntryBase>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // EntryBase also exposes a Categories collection. It is a separate navigation from the
            // one on EintraegeBase because each belongs to a different principal type and a
            // different foreign key.
            var categories = principalEntityType.AddNavigation("Categories",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.EntryBaseCategoryLinks>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.EntryBase).GetProperty("Categories", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.EntryBase).GetField("<Categories>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Only the table mapping is set here, to ZALLELIO.EntryBaseCategoryLinks; the function, SQL
        /// query and view annotations are left null.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "EntryBaseCategoryLinks");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this flag false, SQL Server inserts and updates for this table do not use an
            // OUTPUT clause to read back generated values such as the identity ID.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
