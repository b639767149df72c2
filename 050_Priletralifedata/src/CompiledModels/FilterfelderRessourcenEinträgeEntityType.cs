/*
 * Builds Entity Framework Core's runtime metadata for an entity that stores one text entry per
 * resource and per filter-field/resource-type pairing. Create registers the columns, the composite
 * primary key and an index. CreateForeignKey1 and CreateForeignKey2 then add the two required
 * relationships, with navigations on both ends. CreateAnnotations maps the entity to its SQL
 * Server table. Create has to run first, because the foreign-key methods look up its properties by
 * name. The principal types' keys must also exist already, or FindKey has nothing to return.
 */
namespace Priletra.life.data.CompiledModels
{
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class FilterfelderRessourcenEinträgeEntityType
    {
        /// <summary>
        /// The counts passed to AddEntityType match what ends up on this type: four properties, one
        /// primary key and one unnamed index from this method, plus two foreign keys and two
        /// dependent-side navigations added later by the foreign-key methods. A null baseEntityType
        /// means the type has no inheritance parent.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.FilterfelderRessourcenEinträge",
                typeof(global::Priletra.life.data.EntityClasses.FilterfelderRessourcenEinträge),
                baseEntityType,
                propertyCount: 4,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 1,
                keyCount: 1);

            // PropertySaveBehavior.Throw makes EF throw if this value changes after the row is
            // saved, as a key column requires. Sentinel 0 is the value EF treats as "not set" for
            // this int.
            var rESSOURCEID = runtimeEntityType.AddProperty(
                "RessourceID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderRessourcenEinträge).GetProperty("RessourceID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderRessourcenEinträge).GetField("<RessourceID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // With strategy None, SQL Server generates no identity value for this column, so
            // callers must set the id themselves before saving.
            rESSOURCEID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This column and the next one together hold the pairing that CreateForeignKey2 links,
            // position by position, to FilterfeldID and RessourcenartID on the principal.
            var rESSOURCE_ART_FILTERFELD_ID = runtimeEntityType.AddProperty(
                "RessourcenartEintragFilterfeldID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderRessourcenEinträge).GetProperty("RessourcenartEintragFilterfeldID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderRessourcenEinträge).GetField("<RessourcenartEintragFilterfeldID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            rESSOURCE_ART_FILTERFELD_ID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var rESSOURCE_ART_ART_ID = runtimeEntityType.AddProperty(
                "RessourcenartEintragRessourcenartID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderRessourcenEinträge).GetProperty("RessourcenartEintragRessourcenartID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderRessourcenEinträge).GetField("<RessourcenartEintragRessourcenartID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            rESSOURCE_ART_ART_ID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Eintrag has no save behaviour or sentinel. Unlike the key columns, it can be changed
            // after the row is saved.
            var eintrag = runtimeEntityType.AddProperty(
                "Eintrag",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderRessourcenEinträge).GetProperty("Eintrag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderRessourcenEinträge).GetField("<Eintrag>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            eintrag.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The three-column key allows at most one Eintrag per resource and pairing. For
            // example, rows (5, 2, 7) and (5, 2, 8) can coexist, but a second (5, 2, 7) breaks the
            // key.
            var key = runtimeEntityType.AddKey(
                new[] { rESSOURCEID, rESSOURCE_ART_FILTERFELD_ID, rESSOURCE_ART_ART_ID });
            runtimeEntityType.SetPrimaryKey(key);
            // The primary key starts with RessourceID, so lookups by the pairing alone cannot use
            // its leading columns. This index covers the two columns that CreateForeignKey2 uses.
            var index = runtimeEntityType.AddIndex(
                new[] { rESSOURCE_ART_FILTERFELD_ID, rESSOURCE_ART_ART_ID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links RessourceID to the principal's key on its ID property, and adds navigations in
        /// both directions. Given those navigation types, the principal is Ressourcen. The
        /// relationship is required and cascades, so deleting a resource deletes its entries.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // FindProperty and FindKey return the objects registered earlier. If Create or the
            // principal's key setup has not run, there is nothing to pass here.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("RessourceID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // onDependent true places this single-reference navigation on the entity that holds
            // the foreign key, letting each entry reach its resource.
            var ressource = declaringEntityType.AddNavigation("Ressource",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Ressourcen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderRessourcenEinträge).GetProperty("Ressource", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderRessourcenEinträge).GetField("<Ressource>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse collection on the principal is declared as a List of these entries. It
            // lets a resource enumerate all of its entries.
            var filterfelderRessourcenEinträge = principalEntityType.AddNavigation("FilterfelderEinträge",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.FilterfelderRessourcenEinträge>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcen).GetProperty("FilterfelderEinträge", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Ressourcen).GetField("<FilterfelderEinträge>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links the two pairing columns to the principal's composite key, and adds navigations in
        /// both directions. The columns match by position: the first with FilterfeldID, the second
        /// with RessourcenartID. Swapping either array would pair the wrong columns. Like the first
        /// relationship, it is required and cascades on delete.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("RessourcenartEintragFilterfeldID"), declaringEntityType.FindProperty("RessourcenartEintragRessourcenartID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("FilterfeldID"), principalEntityType.FindProperty("RessourcenartID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // The dependent-side reference to the FilterfelderRessourcenarten row that this entry
            // belongs to.
            var ressourcenartEintrag = declaringEntityType.AddNavigation("RessourcenartEintrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.FilterfelderRessourcenarten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderRessourcenEinträge).GetProperty("RessourcenartEintrag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderRessourcenEinträge).GetField("<RessourcenartEintrag>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The principal-side collection of entries. It is kept on FilterfelderRessourcenarten
            // under the name Einträge.
            var einträge = principalEntityType.AddNavigation("Einträge",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.FilterfelderRessourcenEinträge>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderRessourcenarten).GetProperty("Einträge", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderRessourcenarten).GetField("<Einträge>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping after the type's structure exists. The null function, SQL
        /// query and view annotations leave the entity mapped only to its table.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Places the table in the FILTER schema rather than the default schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "FilterfelderRessourcenEinträge");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, EF Core's SQL Server provider writes inserts and updates for
            // this table without an OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
