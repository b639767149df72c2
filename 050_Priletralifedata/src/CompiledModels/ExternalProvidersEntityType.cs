/*
 * Builds the runtime metadata for the ExternalProviders entity in an Entity Framework Core
 * compiled model, where each row ties one external login to a user. Create registers the six
 * scalar properties, the composite primary key and the index on UserID. CreateForeignKey1 then
 * links UserID to the principal User's ID and adds a navigation on each side. CreateAnnotations
 * maps the type to the SEC.ExternalProviders table. Create must run for this type and for User
 * before CreateForeignKey1, because that step looks up properties and keys which the Create calls
 * add.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Represents the EntityType 'ExternalProviders'.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class ExternalProvidersEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and returns it, so the caller can pass it to
        /// CreateForeignKey1 and CreateAnnotations. baseEntityType stays null unless the caller
        /// supplies one.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts size the type ahead of time and match what is added afterwards: six
            // properties, one key, one index, one foreign key and one navigation. The second
            // navigation is added to User, not to this type.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ExternalProviders",
                typeof(ExternalProviders),
                baseEntityType,
                propertyCount: 6,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);
            // Provider and ProviderUserId form the primary key, so both are written on insert, and
            // afterSaveBehavior Throw makes any later change to them fail instead of re-keying the
            // row. DeclaredOnly finds only members declared on ExternalProviders itself, and the
            // field is the auto-property's backing field.
            var provider = runtimeEntityType.AddProperty(
                "Provider",
                typeof(string),
                propertyInfo: typeof(ExternalProviders).GetProperty("Provider", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ExternalProviders).GetField("<Provider>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 50,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.Never);
            // None, together with ValueGenerated.Never, means the key value comes from the
            // application and not from an identity column or sequence.
            provider.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Holds the provider's own user identifier, up to 300 characters, and together with
            // Provider it identifies one login.
            var providerUserId = runtimeEntityType.AddProperty(
                "ProviderUserId",
                typeof(string),
                propertyInfo: typeof(ExternalProviders).GetProperty("ProviderUserId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ExternalProviders).GetField("<ProviderUserId>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 300,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.Never);
            providerUserId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // The sentinel is default(DateTime), which counts as unset. Because the model expects
            // no generated value here, the application has to set CreateDate before saving.
            var createDate = runtimeEntityType.AddProperty(
                "CreateDate",
                typeof(DateTime),
                propertyInfo: typeof(ExternalProviders).GetProperty("CreateDate", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ExternalProviders).GetField("<CreateDate>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            createDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // CreatedBy holds up to 200 characters and, unlike the key columns, may change after
            // the first save.
            var createdBy = runtimeEntityType.AddProperty(
                "CreatedBy",
                typeof(string),
                propertyInfo: typeof(ExternalProviders).GetProperty("CreatedBy", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ExternalProviders).GetField("<CreatedBy>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 200,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never);
            createdBy.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Eigenschaften is the only nullable property of this type, and its column is renamed
            // just below.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(ExternalProviders).GetProperty("Eigenschaften", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ExternalProviders).GetField("<Eigenschaften>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            // Maps the property to a column named ExtendedProperties, so generated SQL uses that
            // name instead of the property name.
            eigenschaften.AddAnnotation("Relational:ColumnName", "ExtendedProperties");
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // UserID is a non-nullable int whose sentinel 0 marks it as unset. It is the dependent
            // side of the foreign key that CreateForeignKey1 adds.
            var userID = runtimeEntityType.AddProperty(
                "UserID",
                typeof(int),
                propertyInfo: typeof(ExternalProviders).GetProperty("UserID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(ExternalProviders).GetField("<UserID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            userID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Two rows with the same Provider and ProviderUserId pair would collide on this key,
            // whatever their UserID is.
            var key = runtimeEntityType.AddKey(
                new[] { provider, providerUserId });
            runtimeEntityType.SetPrimaryKey(key);
            // This non-unique index on UserID backs lookups of a user's logins and the foreign key
            // that CreateForeignKey1 adds later.
            var index = runtimeEntityType.AddIndex(
                new[] { userID });
            return runtimeEntityType;
        }

        /// <summary>
        /// Links ExternalProviders.UserID to the principal's key on its ID property. Cascade means
        /// deleting a user deletes that user's ExternalProviders rows, and required means every row
        /// needs a user. The principal must already hold an ID property with a key on it.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("UserID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // This reference navigation sits on the dependent side, so ExternalProviders.User
            // points at the owning user.
            var user = declaringEntityType.AddNavigation("User",
                runtimeForeignKey,
                onDependent: true,
                typeof(User),
                propertyInfo: typeof(ExternalProviders).GetProperty("User", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ExternalProviders).GetField("<User>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));
            // This collection navigation sits on the principal side, typed as
            // List<ExternalProviders> and bound to User.ExternalProviders, so a loaded user can
            // carry its logins.
            var externalProviders = principalEntityType.AddNavigation("ExternalProviders",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<ExternalProviders>),
                propertyInfo: typeof(User).GetProperty("ExternalProviders", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(User).GetField("<ExternalProviders>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping to the ExternalProviders table in the SEC schema. The null
        /// function, SQL query, view and view-schema annotations leave that table as the only
        /// mapping.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "SEC");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ExternalProviders");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False makes SQL Server saves for this table run without an OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
