/*
 * Builds the runtime Entity Framework Core metadata for the ObjectClasses entity, a
 * self-referencing tree in which each row may point at a parent row through ParentId. Create must
 * run first: it adds the five scalar properties, the ID primary key and the ParentId index.
 * CreateForeignKey1 then looks up ParentId and the ID key by name to wire the parent link, so it
 * fails if Create has not populated the type. CreateAnnotations maps the entity to the
 * ObjectClasses table in its own schema.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Metadata.Conventions.Infrastructure;
using Priletra.life.data;

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class ObjectClassesEntityType
    {
        /// <summary>
        /// Registers the entity on the model and returns it for the later foreign-key and
        /// annotation steps. propertyCount 5, foreignKeyCount 1, unnamedIndexCount 1 and keyCount 1
        /// match what this method and CreateForeignKey1 add, so adding or removing a property or
        /// index means updating these counts too.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ObjectClasses",
                typeof(global::Priletra.life.data.EntityClasses.ObjectClasses),
                baseEntityType,
                sharedClrType: false,
                propertyCount: 5,
                navigationCount: 4,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is generated by the database on insert; the sentinel 0 marks an unsaved entity,
            // so a new object with ID 0 gets an identity value, while setting ID after it has been
            // saved throws.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ObjectClasses).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ObjectClasses).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // HasColor has sentinel false, so an explicit false is indistinguishable from "not
            // set" for default-value purposes; no generation strategy applies.
            var hasColor = runtimeEntityType.AddProperty(
                "HasColor",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ObjectClasses).GetProperty("HasColor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ObjectClasses).GetField("<HasColor>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            hasColor.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Name omits nullable: true, unlike Nameen and ParentId, so it is treated as a
            // required column.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ObjectClasses).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ObjectClasses).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            name.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var nameen = runtimeEntityType.AddProperty(
                "Nameen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ObjectClasses).GetProperty("Nameen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ObjectClasses).GetField("<Nameen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            // The CLR property Nameen maps to a differently named column, Name_en; queries and
            // migrations use the column name.
            nameen.AddAnnotation("Relational:ColumnName", "Name_en");
            nameen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ParentId is a nullable int, so a null value marks a root object class with no
            // parent; it is the dependent side of the self-reference set up in CreateForeignKey1.
            var parentId = runtimeEntityType.AddProperty(
                "ParentId",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ObjectClasses).GetProperty("ParentId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ObjectClasses).GetField("<ParentId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: null);
            parentId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique index on ParentId, so many children can share one parent and lookups of a
            // node's children can use the index.
            var index = runtimeEntityType.AddIndex(
                new[] { parentId },
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// Links ParentId to the principal's ID key, optional and non-unique, so each parent can
        /// have any number of children and a child may have none.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ClientSetNull means that when a tracked parent is deleted, EF sets ParentId to null
            // on loaded children instead of deleting them.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ParentId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            // Reference navigation on the child toward its parent, backed by the
            // compiler-generated auto-property field; lazy loading is enabled for it.
            var parentObjectClass = declaringEntityType.AddNavigation("ParentObjectClass",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.ObjectClasses),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ObjectClasses).GetProperty("ParentObjectClass", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ObjectClasses).GetField("<ParentObjectClass>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                lazyLoadingEnabled: true);

            // Collection navigation on the parent side holding its children as a List; despite its
            // name, it is the inverse of ParentObjectClass and is read from the same ObjectClasses
            // type, which makes the relationship self-referencing.
            var parentObjectClasses = principalEntityType.AddNavigation("ParentObjectClasses",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.ObjectClasses>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ObjectClasses).GetProperty("ParentObjectClasses", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ObjectClasses).GetField("<ParentObjectClasses>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view annotations mean the entity maps only to a table,
            // not to a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the schema VELNONIX, not the default schema, so queries must use
            // that schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "VELNONIX");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ObjectClasses");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause disabled, SQL Server inserts read back the generated ID
            // without using OUTPUT in the INSERT statement.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
