/*
 * Builds the Entity Framework Core runtime metadata for UserCodesStateChanges: its columns,
 * identity key, index, foreign key to UserCodes and table mapping. Create registers the entity
 * type with its seven properties, primary key and index on Code. CreateForeignKey1 needs both this
 * type and UserCodes already built with their properties and keys, because it looks up Code on
 * each side. It then wires navigations in both directions. CreateAnnotations attaches the
 * relational mapping to the VELNONIX schema.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Describes how UserCodesStateChanges maps to the UserCodesStateChanges table in the VELNONIX
    /// schema, and how it links to UserCodes through Code.
    /// </summary>
    [EntityFrameworkInternal]
    public class UserCodesStateChangesEntityType
    {
        /// <summary>
        /// Passes baseEntityType straight to AddEntityType, so a null value registers the type with
        /// no base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts presize the metadata and must match what is added later. navigationCount
            // is 1 because only the UserCodes navigation lands on this type, and the collection
            // navigation is added to the principal instead.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.UserCodesStateChanges",
                typeof(Priletra.life.data.EntityClasses.UserCodesStateChanges),
                baseEntityType,
                propertyCount: 7,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is generated on insert, and sentinel 0 marks it as unset, so a new entity with ID
            // 0 gets its value from the database. Throw makes EF Core reject any change to ID
            // after it has been saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodesStateChanges).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodesStateChanges).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The identity strategy tells SQL Server to assign ID when the row is inserted, which
            // is why the key needs no client-side value.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // This and the other nullable string properties may hold null, while Code below is
            // left non-nullable.
            var checkedByUsername = runtimeEntityType.AddProperty(
                "CheckedByUsername",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodesStateChanges).GetProperty("CheckedByUsername", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodesStateChanges).GetField("<CheckedByUsername>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            checkedByUsername.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Code is required and capped at 12 characters. The same cap applies on the UserCodes
            // side, since the foreign key compares the two columns.
            var code = runtimeEntityType.AddProperty(
                "Code",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodesStateChanges).GetProperty("Code", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodesStateChanges).GetField("<Code>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 12);
            code.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No value generation applies here, so a DateTime left at its default of year 1 is
            // saved as is rather than filled in.
            var creationDate = runtimeEntityType.AddProperty(
                "CreationDate",
                typeof(DateTime),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodesStateChanges).GetProperty("CreationDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodesStateChanges).GetField("<CreationDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            creationDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var lostSpecifier = runtimeEntityType.AddProperty(
                "LostSpecifier",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodesStateChanges).GetProperty("LostSpecifier", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodesStateChanges).GetField("<LostSpecifier>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lostSpecifier.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var message = runtimeEntityType.AddProperty(
                "Message",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodesStateChanges).GetProperty("Message", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodesStateChanges).GetField("<Message>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            message.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // State is a plain int with no generation, so 0 is stored like any other value.
            var state = runtimeEntityType.AddProperty(
                "State",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodesStateChanges).GetProperty("State", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodesStateChanges).GetField("<State>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            state.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key contains ID alone, so Code may repeat across rows and keep one history row
            // per state change.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // The unnamed index on Code is not unique. It serves lookups of all state changes that
            // belong to one code.
            var index = runtimeEntityType.AddIndex(
                new[] { code });

            return runtimeEntityType;
        }

        /// <summary>
        /// Must run after Create has built both entity types, because FindProperty and FindKey need
        /// their Code properties and the principal key to exist already.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The principal side uses the UserCodes key on Code, so every Code here must match an
            // existing UserCodes row (required: true). Cascade means that deleting a UserCodes
            // also deletes its state changes tracked by EF Core. unique: false lets one code have
            // many changes.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Code") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Code") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true,
                requiredDependent: false,
                ownership: false);

            // Adds the reference from each state change to its UserCodes. It is not eager loaded,
            // so the reference is filled only by explicit loading, an Include, or lazy loading
            // when that is active.
            var uSERCODES = declaringEntityType.AddNavigation("UserCodes",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.UserCodes),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodesStateChanges).GetProperty("UserCodes", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodesStateChanges).GetField("<UserCodes>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Adds the inverse List collection on UserCodes. It is bound to the backing field of
            // that type's auto-property, so the field name must stay in sync with the property.
            var userCodesStateChanges = principalEntityType.AddNavigation("UserCodesStateChanges",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.UserCodesStateChanges>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetProperty("UserCodesStateChanges", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetField("<UserCodesStateChanges>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Runs on the entity type after Create, adding table-level settings that the property
        /// definitions do not carry.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view entries leave the type mapped only to a table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the VELNONIX schema, so generated SQL qualifies it as
            // VELNONIX.UserCodesStateChanges.
            runtimeEntityType.AddAnnotation("Relational:Schema", "VELNONIX");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "UserCodesStateChanges");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Turns off the OUTPUT clause for saves to this table, so SQL Server fetches the
            // generated ID by another statement.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
