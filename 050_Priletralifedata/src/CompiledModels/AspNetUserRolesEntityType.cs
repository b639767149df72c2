/*
 * Describes the AspNetUserRoles link entity to EF Core's runtime model; each row pairs one role
 * with one user. Create registers two string properties that together form the primary key, plus
 * an index on UserId. CreateForeignKey1 ties RoleId to the roles type, and CreateForeignKey2 ties
 * UserId to the users type; each adds a reference here and a collection on the other side.
 * CreateAnnotations maps the entity to a table. Create must already have run on all three types
 * before either foreign key method is called, since those methods look up properties and keys by
 * name.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable enable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class AspNetUserRolesEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // Create supplies the two properties, the one key and the one index. The two foreign
            // key methods each add one foreign key and one reference navigation on this side,
            // which is why both of those counts are two.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AspNetUserRoles",
                typeof(Priletra.life.data.EntityClasses.AspNetUserRoles),
                baseEntityType,
                propertyCount: 2,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 1,
                keyCount: 1,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                indexerPropertyInfo: null,
                propertyBag: false);

            // Like UserId below, RoleId is never generated by the database. Changing it after
            // saving throws, because it is part of the key. Its length is capped at 128.
            var RoleId = runtimeEntityType.AddProperty(
                "RoleId",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AspNetUserRoles).GetProperty("RoleId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AspNetUserRoles).GetField("<RoleId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                maxLength: 128,
                sentinel: null);
            RoleId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var UserId = runtimeEntityType.AddProperty(
                "UserId",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AspNetUserRoles).GetProperty("UserId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AspNetUserRoles).GetField("<UserId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                maxLength: 128,
                sentinel: null);
            UserId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // With the key ordered as (RoleId, UserId), a user can hold a given role only once,
            // while a role can be granted to many users.
            var key = runtimeEntityType.AddKey(
                new[] { RoleId, UserId });
            runtimeEntityType.SetPrimaryKey(key);

            // RoleId leads the key, so finding all the roles of one user relies on this separate
            // index on UserId.
            var index = runtimeEntityType.AddIndex(
                new[] { UserId },
                name: null);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Links RoleId to the roles type's key on the property named exactly 'ID', unlike 'Id'
            // on the users type. If that type has no key made of that single property, FindKey
            // finds nothing. Deleting a role cascades to its link rows, and required means every
            // row must point to a role.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("RoleId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // Reference from the link row to its role, loaded only when a query asks for it.
            var AspNetRoles = declaringEntityType.AddNavigation("AspNetRoles",
                runtimeForeignKey,
                onDependent: true,
                clrType: typeof(Priletra.life.data.EntityClasses.AspNetRoles),
                eagerLoaded: false,
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AspNetUserRoles).GetProperty("AspNetRoles", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AspNetUserRoles).GetField("<AspNetRoles>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection on the roles type listing its link rows, paired with the reference above
            // through the same foreign key.
            var AspNetUserRoles = principalEntityType.AddNavigation("AspNetUserRoles",
                runtimeForeignKey,
                onDependent: false,
                clrType: typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.AspNetUserRoles>),
                eagerLoaded: false,
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AspNetRoles).GetProperty("AspNetUserRoles", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AspNetRoles).GetField("<AspNetUserRoles>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Follows the same pattern as CreateForeignKey1, but for the user side. Neither method
        /// depends on the other, yet both need Create to have run first.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Deleting a user cascades to all of that user's role links, so one user delete
            // removes rows both here and in the logins table.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("UserId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            var AspNetUsers = declaringEntityType.AddNavigation("AspNetUsers",
                runtimeForeignKey,
                onDependent: true,
                clrType: typeof(Priletra.life.data.EntityClasses.AspNetUsers),
                eagerLoaded: false,
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AspNetUserRoles).GetProperty("AspNetUsers", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AspNetUserRoles).GetField("<AspNetUsers>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Both the users type and the roles type have a collection named AspNetUserRoles; each
            // is a separate property on its own type, bound to its own foreign key.
            var AspNetUserRoles = principalEntityType.AddNavigation("AspNetUserRoles",
                runtimeForeignKey,
                onDependent: false,
                clrType: typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.AspNetUserRoles>),
                eagerLoaded: false,
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AspNetUsers).GetProperty("AspNetUserRoles", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AspNetUsers).GetField("<AspNetUserRoles>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, query and view annotations mean the entity maps to the plain
            // table named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Kept in the same "VELNONIX" schema as the logins table, so the two link tables and
            // their cascades sit side by side.
            runtimeEntityType.AddAnnotation("Relational:Schema", "VELNONIX");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AspNetUserRoles");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // SaveChanges does not use a SQL Server OUTPUT clause when writing rows of this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
