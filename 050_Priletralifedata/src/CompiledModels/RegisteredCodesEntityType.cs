/*
 * Describes the RegisteredCodes entity to Entity Framework Core's runtime model: its seven
 * columns, its primary key on Code, an index on ProviderID, an optional link to FirmenBase and its
 * table mapping. Create must run first, because CreateForeignKey1 looks up the ProviderID property
 * that Create adds, and it also needs the FirmenBase entity type to already have a key on its ID
 * property. CreateAnnotations then attaches the table, schema and SQL Server settings to the same
 * entity type. Each property is bound both to its public property and to the auto-property's
 * backing field.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks this type as part of Entity Framework's own infrastructure surface
    /// rather than an API meant for application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class RegisteredCodesEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The capacities given here match what is added across this type: seven AddProperty
            // calls, one key, one unnamed index, one foreign key, and one navigation on this side
            // (FirmenBase), which CreateForeignKey1 adds later.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.RegisteredCodes",
                typeof(RegisteredCodes),
                baseEntityType,
                propertyCount: 7,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Code is the primary key, so afterSaveBehavior Throw makes Entity Framework throw on
            // any change to it once the row has been saved. The model limits it to 12 characters.
            var code = runtimeEntityType.AddProperty(
                "Code",
                typeof(string),
                propertyInfo: typeof(RegisteredCodes).GetProperty("Code", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(RegisteredCodes).GetField("<Code>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                maxLength: 12);
            // With strategy None, SQL Server does not generate this value, so every new
            // RegisteredCodes needs its Code set before it is saved.
            code.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is the value Entity Framework Core treats as "not set". Here it equals
            // default(DateTime), so an entity whose CreationDate was never assigned counts as
            // unset.
            var creationDate = runtimeEntityType.AddProperty(
                "CreationDate",
                typeof(DateTime),
                propertyInfo: typeof(RegisteredCodes).GetProperty("CreationDate", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(RegisteredCodes).GetField("<CreationDate>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            creationDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Note is a nullable string with no maxLength, so the model puts no length limit on
            // it.
            var note = runtimeEntityType.AddProperty(
                "Note",
                typeof(string),
                propertyInfo: typeof(RegisteredCodes).GetProperty("Note", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(RegisteredCodes).GetField("<Note>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            note.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var orderNumber = runtimeEntityType.AddProperty(
                "OrderNumber",
                typeof(string),
                propertyInfo: typeof(RegisteredCodes).GetProperty("OrderNumber", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(RegisteredCodes).GetField("<OrderNumber>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            orderNumber.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OrderQuantity is int? and nullable, so a code can exist without any quantity.
            var orderQuantity = runtimeEntityType.AddProperty(
                "OrderQuantity",
                typeof(int?),
                propertyInfo: typeof(RegisteredCodes).GetProperty("OrderQuantity", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(RegisteredCodes).GetField("<OrderQuantity>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            orderQuantity.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ProviderID is the foreign-key column used in CreateForeignKey1. A null here means
            // the code is not linked to any FirmenBase, which matches required: false on that key.
            var providerID = runtimeEntityType.AddProperty(
                "ProviderID",
                typeof(int?),
                propertyInfo: typeof(RegisteredCodes).GetProperty("ProviderID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(RegisteredCodes).GetField("<ProviderID>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            providerID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Purpose is a non-nullable int. Its sentinel 0 is the CLR default, so a Purpose left
            // at 0 counts as unset.
            var purpose = runtimeEntityType.AddProperty(
                "Purpose",
                typeof(int),
                propertyInfo: typeof(RegisteredCodes).GetProperty("Purpose", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(RegisteredCodes).GetField("<Purpose>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            purpose.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key consists of Code alone, so two rows can never share a Code value.
            var key = runtimeEntityType.AddKey(
                new[] { code });
            runtimeEntityType.SetPrimaryKey(key);

            // This is the single unnamed index counted in AddEntityType. It covers the foreign-key
            // column, so lookups of codes by provider can use it.
            var index = runtimeEntityType.AddIndex(
                new[] { providerID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links each RegisteredCodes to a FirmenBase through ProviderID and that entity's ID key.
        /// For example, a code with ProviderID 5 belongs to the FirmenBase whose ID is 5, and a
        /// code with ProviderID null belongs to none.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // With Restrict, deleting a FirmenBase neither deletes its codes nor nulls their
            // ProviderID. While codes still reference it, the delete is refused instead of
            // cascading.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ProviderID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                required: false);

            // The dependent-side reference from a code to its FirmenBase. onDependent: true places
            // it on the RegisteredCodes side of the relationship.
            var firmenBase = declaringEntityType.AddNavigation("FirmenBase",
                runtimeForeignKey,
                onDependent: true,
                typeof(FirmenBase),
                propertyInfo: typeof(RegisteredCodes).GetProperty("FirmenBase", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(RegisteredCodes).GetField("<FirmenBase>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The principal-side collection on FirmenBase, typed List<RegisteredCodes>. Both
            // navigations share runtimeForeignKey, so Entity Framework keeps the collection, the
            // reference and ProviderID consistent when it fixes up tracked entities.
            var registeredCodes = principalEntityType.AddNavigation("RegisteredCodes",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<RegisteredCodes>),
                propertyInfo: typeof(FirmenBase).GetProperty("RegisteredCodes", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(FirmenBase).GetField("<RegisteredCodes>k__BackingField", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// These annotations map the entity to a plain table in the VELNONIX schema. The null
        /// function, query and view entries keep it from being read through any of those instead.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "VELNONIX");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "RegisteredCodes");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Setting this to false makes SQL Server saves for this table avoid the OUTPUT clause
            // when reading values back after insert or update.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
