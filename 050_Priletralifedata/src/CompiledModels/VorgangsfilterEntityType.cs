/*
 * Describes two entity types to Entity Framework Core's runtime model: a filter entity and a link
 * entity that ties filters to process records in the FILTER schema. Each class offers three steps
 * that the model builder calls in a fixed order. Create registers the type with its properties,
 * keys and indexes. The CreateForeignKey methods then look those members up by name on both types,
 * so every involved type must already exist. CreateAnnotations finally maps the type to its table.
 * The link entity's foreign keys also add the collection navigations on the filter and process
 * types.
 */
using System.Reflection;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Update;
using Microsoft.EntityFrameworkCore.ValueGeneration;

namespace Priletra.life.data.CompiledModels
{
    #pragma warning disable 219, 612, 618
    /// <summary>
    /// Registers the filter type, which declares no scalar properties or key of its own and reaches
    /// its ID only through the base type passed to Create.
    /// </summary>
    [EntityFrameworkInternal]
    public class VorgangsfilterEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The discriminator value and a zero property and key count mean that ID and the
            // primary key are inherited. The single navigation is the VorgangsfilterReg collection
            // that VorgangsfilterRegEntityType.CreateForeignKey1 adds to this type later, so the
            // counts must be kept in step with those calls.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Vorgangsfilter",
                typeof(global::Priletra.life.data.EntityClasses.Vorgangsfilter),
                baseEntityType,
                discriminatorValue: "Vorgangsfilter",
                propertyCount: 0,
                navigationCount: 1,
                skipNavigationCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 0,
                namedIndexCount: 0,
                keyCount: 0,
                derivedTypesCount: 0);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Links this type's ID to the principal's ID as a one-to-one, required relationship. A
            // filter with ID 12 can only exist if the principal has ID 12, and deleting that
            // principal row cascades to the filter. FindProperty finds the inherited ID because
            // this type defines none itself.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view annotations mean the type maps to a plain table,
            // not to a view, function or raw query.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Vorgangsfilter");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Turning off the SQL Server OUTPUT clause makes saves read back generated values with
            // a separate query. Tables that have triggers need this.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }

    /// <summary>
    /// Registers the link entity. Each row pairs one filter with one process record, so many rows
    /// may share either side and the type works as an explicit many-to-many join.
    /// </summary>
    [EntityFrameworkInternal]
    public class VorgangsfilterRegEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.VorgangsfilterReg",
                typeof(global::Priletra.life.data.EntityClasses.VorgangsfilterReg),
                baseEntityType,
                propertyCount: 3,
                navigationCount: 2,
                skipNavigationCount: 0,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                namedIndexCount: 0,
                keyCount: 1,
                derivedTypesCount: 0);

            // ID is an identity column. A value of 0 counts as unset, so the database assigns the
            // key on insert. Changing it after it has been saved throws. Reads and writes go
            // through the auto-property backing field, not the setter.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VorgangsfilterReg).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VorgangsfilterReg).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Foreign key column to the filter. It has no store-generated value, so it must be set
            // directly or through navigation fixup before saving, and 0 counts as unset.
            var vorgangsfilterID = runtimeEntityType.AddProperty(
                "VorgangsfilterID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VorgangsfilterReg).GetProperty("VorgangsfilterID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VorgangsfilterReg).GetField("<VorgangsfilterID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            vorgangsfilterID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Foreign key column to the process record, handled the same way as VorgangsfilterID.
            var vorgängeID = runtimeEntityType.AddProperty(
                "VorgängeID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VorgangsfilterReg).GetProperty("VorgängeID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VorgangsfilterReg).GetField("<VorgängeID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            vorgängeID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The surrogate ID is the only key, so the same filter–process pair can be stored more
            // than once unless something outside this mapping prevents it.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique indexes on both foreign key columns support lookups and cascade deletes
            // from either side.
            var index = runtimeEntityType.AddIndex(
                new[] { vorgangsfilterID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { vorgängeID });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Many-to-one link from VorgangsfilterID to the filter's ID, required and cascading.
            // If filter 5 has link rows for process records 7 and 9, deleting filter 5 removes
            // both rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VorgangsfilterID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // The reference from the link row to its filter is not eager-loaded. It can be loaded
            // lazily when lazy loading is active.
            var vorgangsfilter = declaringEntityType.AddNavigation("Vorgangsfilter",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Vorgangsfilter),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VorgangsfilterReg).GetProperty("Vorgangsfilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VorgangsfilterReg).GetField("<Vorgangsfilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Adds the inverse collection to the principal, reflecting on Vorgangsfilter's
            // members. The principal passed in must therefore be the filter type, or the property
            // lookup finds nothing.
            var vorgangsfilterReg = principalEntityType.AddNavigation("VorgangsfilterReg",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.VorgangsfilterReg>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Vorgangsfilter).GetProperty("VorgangsfilterReg", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Vorgangsfilter).GetField("<VorgangsfilterReg>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Many-to-one link from VorgängeID to the process record's ID, also required and
            // cascading. Deleting a process record removes every filter link that points to it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VorgängeID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // The reference from the link row to its process record, with the same loading rules
            // as the filter reference.
            var vorgänge = declaringEntityType.AddNavigation("Vorgänge",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Vorgänge),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VorgangsfilterReg).GetProperty("Vorgänge", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VorgangsfilterReg).GetField("<Vorgänge>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The inverse collection on the process type reflects on Vorgänge's members. The
            // principal passed in must be that type.
            var vorgangsfilterReg = principalEntityType.AddNavigation("VorgangsfilterReg",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.VorgangsfilterReg>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Vorgänge).GetProperty("VorgangsfilterReg", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Vorgänge).GetField("<VorgangsfilterReg>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Maps the link entity to its own table in the same FILTER schema as the filter table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "VorgangsfilterReg");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
