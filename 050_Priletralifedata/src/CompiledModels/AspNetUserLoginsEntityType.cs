/*
 * Describes the AspNetUserLogins entity to Entity Framework Core's runtime model as prebuilt
 * metadata rather than through convention-based model building. Create registers three string
 * properties, a composite primary key and an index. CreateForeignKey1 links UserId to the users
 * type's Id key and adds a navigation on each side. CreateAnnotations maps the entity to a table.
 * Create must already have run on this type and on the users type before CreateForeignKey1 is
 * called, because that method looks up properties and keys by name and forces the results non-null
 * with '!'.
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
    public class AspNetUserLoginsEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // These counts match what the methods below add: three properties, one key, one
            // unnamed index, one foreign key, and one navigation on this side. The users-side
            // collection belongs to the users type. Snapshot tracking finds changes by comparing
            // current values against a copy taken at load time.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AspNetUserLogins",
                typeof(Priletra.life.data.EntityClasses.AspNetUserLogins),
                baseEntityType,
                propertyCount: 3,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1,
                changeTrackingStrategy: ChangeTrackingStrategy.Snapshot,
                indexerPropertyInfo: null,
                propertyBag: false);

            // All three columns share these settings. The database never generates the value, so
            // the caller must set it before saving. Changing it after the row is saved throws,
            // because the property is part of the primary key. The column length is capped at 128.
            var LoginProvider = runtimeEntityType.AddProperty(
                "LoginProvider",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AspNetUserLogins).GetProperty("LoginProvider", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AspNetUserLogins).GetField("<LoginProvider>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                maxLength: 128,
                sentinel: null);
            // States that SQL Server uses no identity or sequence for this column, which agrees
            // with ValueGenerated.Never above.
            LoginProvider.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var ProviderKey = runtimeEntityType.AddProperty(
                "ProviderKey",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AspNetUserLogins).GetProperty("ProviderKey", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AspNetUserLogins).GetField("<ProviderKey>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                maxLength: 128,
                sentinel: null);
            ProviderKey.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var UserId = runtimeEntityType.AddProperty(
                "UserId",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AspNetUserLogins).GetProperty("UserId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AspNetUserLogins).GetField("<UserId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                maxLength: 128,
                sentinel: null);
            UserId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A login row is identified by the triple (LoginProvider, ProviderKey, UserId), so the
            // same provider and key pair can appear again only under a different UserId.
            var key = runtimeEntityType.AddKey(
                new[] { LoginProvider, ProviderKey, UserId });
            runtimeEntityType.SetPrimaryKey(key);

            // UserId is the key's last column, so looking up a user's logins cannot use the key's
            // leading columns; this unnamed index serves those lookups and the foreign key.
            var index = runtimeEntityType.AddIndex(
                new[] { UserId },
                name: null);

            return runtimeEntityType;
        }

        /// <summary>
        /// Adds a required many-to-one link from UserId to the principal's key on Id. Cascade means
        /// that deleting a user deletes that user's login rows. Setting unique to false lets one
        /// user have many logins.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("UserId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // Reference from the login row to its user; with eagerLoaded false, the user is loaded
            // only when a query asks for it.
            var AspNetUsers = declaringEntityType.AddNavigation("AspNetUsers",
                runtimeForeignKey,
                onDependent: true,
                clrType: typeof(Priletra.life.data.EntityClasses.AspNetUsers),
                eagerLoaded: false,
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AspNetUserLogins).GetProperty("AspNetUsers", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AspNetUserLogins).GetField("<AspNetUsers>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse List collection on the users type, paired with the reference above through
            // the same foreign key.
            var AspNetUserLogins = principalEntityType.AddNavigation("AspNetUserLogins",
                runtimeForeignKey,
                onDependent: false,
                clrType: typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.AspNetUserLogins>),
                eagerLoaded: false,
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AspNetUsers).GetProperty("AspNetUserLogins", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AspNetUsers).GetField("<AspNetUserLogins>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, query and view annotations mean the entity maps to a plain table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the "VELNONIX" schema, not the default one, so raw SQL against it
            // must name this schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "VELNONIX");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AspNetUserLogins");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, SaveChanges does not use a SQL Server OUTPUT clause when
            // writing rows of this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
