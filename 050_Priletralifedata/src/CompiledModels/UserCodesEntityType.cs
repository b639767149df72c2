/*
 * Builds the runtime metadata that describes the UserCodes entity to Entity Framework Core. Create
 * registers the type with its eight properties, its primary key on Code and two indexes.
 * CreateForeignKey1 and CreateForeignKey2 then link ProviderID to FirmenBase and UserId to
 * AspNetUsers, adding a navigation on each side. CreateAnnotations maps the type to a table.
 * Create must run before the foreign-key methods, because they find properties by name through
 * FindProperty. Each principal type must already have its key on ID or Id, or FindKey has nothing
 * to return.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;


namespace Priletra.life.data.CompiledModels
{
   /// <summary>
   /// The class holds only static builder methods and is never instantiated here; the attribute
   /// marks it as part of Entity Framework's internal surface.
   /// </summary>
   [EntityFrameworkInternal]
   public class UserCodesEntityType
   {
      /// <summary>
      /// The returned type has properties, a key and indexes only; relationships and table mapping
      /// are added later by the other methods. baseEntityType is passed straight through, so null
      /// gives a type with no base entity.
      /// </summary>
      public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
      {
         // These counts size the type's collections ahead of time: eight AddProperty calls, two
         // AddIndex calls, one key and the two foreign keys built by the methods below. Keep them
         // in step when you add or remove members.
         var runtimeEntityType = model.AddEntityType(
             "Priletra.life.data.EntityClasses.UserCodes",
             typeof(Priletra.life.data.EntityClasses.UserCodes),
             baseEntityType,
             propertyCount: 8,
             navigationCount: 4,
             foreignKeyCount: 2,
             unnamedIndexCount: 2,
             keyCount: 1);

         // Code is the primary key and cannot be null, with at most 12 characters. Throw as the
         // after-save behaviour means changing Code on an already saved row raises an exception
         // instead of updating it. PreferField makes the context read and write the backing field
         // instead of calling the property accessors.
         var code = runtimeEntityType.AddProperty(
             "Code",
             typeof(string),
             propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetProperty("Code", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetField("<Code>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             afterSaveBehavior: PropertySaveBehavior.Throw,
             sentinel: null,
             nullable: false,
             maxLength: 12,
             propertyAccessMode: PropertyAccessMode.PreferField);
         // With no generation strategy the database assigns no value, so Code must be set before
         // the row is inserted.
         code.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

         // ValueGenerated.Never and Save for both phases mean the application's value is written
         // on insert and on every update. The sentinel equals default(DateTime), so a property
         // left at that default counts as not set.
         var creationDate = runtimeEntityType.AddProperty(
             "CreationDate",
             typeof(DateTime),
             propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetProperty("CreationDate", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetField("<CreationDate>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             propertyAccessMode: PropertyAccessMode.PreferField,
             valueGenerated: ValueGenerated.Never,
             beforeSaveBehavior: PropertySaveBehavior.Save,
             afterSaveBehavior: PropertySaveBehavior.Save,
             sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
         creationDate.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

         // DisplayText may be null and holds at most 500 characters.
         var displayText = runtimeEntityType.AddProperty(
             "DisplayText",
             typeof(string),
             propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetProperty("DisplayText", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetField("<DisplayText>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             nullable: true,
             maxLength: 500);
         displayText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

         // The sentinel is 0, so an unassigned LabelCount is treated the same as an explicit zero.
         var labelCount = runtimeEntityType.AddProperty(
             "LabelCount",
             typeof(int),
             propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetProperty("LabelCount", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetField("<LabelCount>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             sentinel: 0);
         labelCount.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

         // No maxLength is given, so Notes has no length limit in this model.
         var notes = runtimeEntityType.AddProperty(
             "Notes",
             typeof(string),
             propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetProperty("Notes", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetField("<Notes>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             nullable: true);
         notes.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

         // ProviderID is nullable, so the FirmenBase link built in CreateForeignKey1 is optional.
         // A row with a null ProviderID has no provider.
         var providerID = runtimeEntityType.AddProperty(
             "ProviderID",
             typeof(int?),
             propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetProperty("ProviderID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetField("<ProviderID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             nullable: true);
         providerID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

         // ProviderState is a nullable int that takes part in no key, index or relationship here.
         var providerState = runtimeEntityType.AddProperty(
             "ProviderState",
             typeof(int?),
             propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetProperty("ProviderState", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetField("<ProviderState>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             nullable: true);
         providerState.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

         // UserId is limited to 128 characters. Its relationship in CreateForeignKey2 is marked
         // required.
         var userId = runtimeEntityType.AddProperty(
             "UserId",
             typeof(string),
             propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetProperty("UserId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetField("<UserId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             maxLength: 128);
         userId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

         // The key has the single column Code, so two rows with the same Code conflict.
         // SetPrimaryKey promotes this key to the primary key.
         var key = runtimeEntityType.AddKey(
             new[] { code });
         runtimeEntityType.SetPrimaryKey(key);

         // The two unnamed indexes cover the foreign-key columns ProviderID and UserId, so lookups
         // from a provider or a user to its codes can use an index.
         var index = runtimeEntityType.AddIndex(
             new[] { providerID });

         var index0 = runtimeEntityType.AddIndex(
             new[] { userId });

         return runtimeEntityType;
      }

      /// <summary>
      /// Links the ProviderID column to the key on the principal's ID property. With Cascade,
      /// deleting a FirmenBase row also deletes its UserCodes rows. No required flag is passed,
      /// which matches the nullable ProviderID.
      /// </summary>
      public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
      {
         var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ProviderID") },
             principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
             principalEntityType,
             deleteBehavior: DeleteBehavior.Cascade);

         // Adds the reference from a UserCodes row to its FirmenBase on the dependent side; with
         // lazy loading enabled it can be filled on first access.
         var firmenBase = declaringEntityType.AddNavigation("FirmenBase",
             runtimeForeignKey,
             onDependent: true,
             typeof(Priletra.life.data.EntityClasses.FirmenBase),
             propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetProperty("FirmenBase", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetField("<FirmenBase>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             lazyLoadingEnabled: true);

         // Adds the inverse collection on FirmenBase as a List of UserCodes, read through its
         // backing field.
         var userCodes = principalEntityType.AddNavigation("UserCodes",
             runtimeForeignKey,
             onDependent: false,
             typeof(List<Priletra.life.data.EntityClasses.UserCodes>),
             propertyInfo: typeof(Priletra.life.data.EntityClasses.FirmenBase).GetProperty("UserCodes", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             fieldInfo: typeof(Priletra.life.data.EntityClasses.FirmenBase).GetField("<UserCodes>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             lazyLoadingEnabled: true);

         return runtimeForeignKey;
      }

      /// <summary>
      /// Links UserId to the principal's Id property. This principal property is spelled Id, while
      /// the FirmenBase key is ID, and FindProperty must get the exact name.
      /// </summary>
      public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
      {
         // required: true means every UserCodes row must reference an existing AspNetUsers row;
         // Cascade deletes a user's codes together with the user.
         var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("UserId") },
             principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
             principalEntityType,
             deleteBehavior: DeleteBehavior.Cascade,
             required: true);

         var aspNetUsers = declaringEntityType.AddNavigation("AspNetUsers",
             runtimeForeignKey,
             onDependent: true,
             typeof(Priletra.life.data.EntityClasses.AspNetUsers),
             propertyInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetProperty("AspNetUsers", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             fieldInfo: typeof(Priletra.life.data.EntityClasses.UserCodes).GetField("<AspNetUsers>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             lazyLoadingEnabled: true);

         // The collection is also called UserCodes, but it is declared on AspNetUsers, so it does
         // not clash with the FirmenBase navigation of the same name.
         var userCodes = principalEntityType.AddNavigation("UserCodes",
             runtimeForeignKey,
             onDependent: false,
             typeof(List<Priletra.life.data.EntityClasses.UserCodes>),
             propertyInfo: typeof(Priletra.life.data.EntityClasses.AspNetUsers).GetProperty("UserCodes", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             fieldInfo: typeof(Priletra.life.data.EntityClasses.AspNetUsers).GetField("<UserCodes>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
             lazyLoadingEnabled: true);

         return runtimeForeignKey;
      }

      /// <summary>
      /// Maps the entity to the UserCodes table in the VELNONIX schema. The null function, query
      /// and view entries mean it is read from and written to that table only.
      /// </summary>
      public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
      {
         runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
         runtimeEntityType.AddAnnotation("Relational:Schema", "VELNONIX");
         runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
         runtimeEntityType.AddAnnotation("Relational:TableName", "UserCodes");
         runtimeEntityType.AddAnnotation("Relational:ViewName", null);
         runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
         // With this set to false, SQL Server saves for this table read back database-set values
         // without an OUTPUT clause.
         runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
      }
   }
}
