/*
 * Builds the Entity Framework Core runtime metadata for HandlungsbedarfType, which is stored as
 * owned data inside the EntryBase row. Create registers the entity type, its properties and its
 * key. CreateForeignKey1 then links it to its owner and adds the owner's navigation.
 * CreateAnnotations maps it to the owner's table. CreateForeignKey1 looks up EntryBaseID by name,
 * so Create must have run on the same entity type first.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class HandlungsbedarfType0EntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The name follows the owner.navigation#type form used for shared CLR types. The
            // counts reserve capacity and must match what is added below: six AddProperty calls,
            // one key and one foreign key.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.EntryBase.Handlungsbedarf#HandlungsbedarfType",
                typeof(HandlungsbedarfType),
                baseEntityType,
                sharedClrType: true,
                propertyCount: 6,
                foreignKeyCount: 1,
                keyCount: 1);

            // With no PropertyInfo or FieldInfo this is a shadow property, so EF holds the value
            // and the class has no member for it. The sentinel 0L is the value EF reads as "not
            // yet set". Throw makes any change to the key after saving fail.
            var eNTRYBASEID = runtimeEntityType.AddProperty(
                "EntryBaseID",
                typeof(long),
                propertyInfo: null,
                fieldInfo: null,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0L);
            // With no generation strategy, the key value is not created by the database; it comes
            // from the owner's ID through the foreign key.
            eNTRYBASEID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EF reads and writes through the _bezeichnung backing field and falls back to the
            // property. DeclaredOnly means lookup fails (returns null) if the member is only
            // inherited.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                typeof(HandlungsbedarfType).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(HandlungsbedarfType).GetField("_bezeichnung", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            // Each column name is prefixed with Handlungsbedarf because these columns share the
            // EntryBase table with the owner's own columns.
            bezeichnung.AddAnnotation("Relational:ColumnName", "HandlungsbedarfBezeichnung");
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var datum = runtimeEntityType.AddProperty(
                "Datum",
                typeof(DateTime?),
                typeof(HandlungsbedarfType).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(HandlungsbedarfType).GetField("_datum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            datum.AddAnnotation("Relational:ColumnName", "HandlungsbedarfDatum");
            datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int?),
                typeof(HandlungsbedarfType).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(HandlungsbedarfType).GetField("_status", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            status.AddAnnotation("Relational:ColumnName", "HandlungsbedarfStatus");
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var zustaendigkeitArt = runtimeEntityType.AddProperty(
                "ZustaendigkeitArt",
                typeof(int?),
                typeof(HandlungsbedarfType).GetProperty("ZustaendigkeitArt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(HandlungsbedarfType).GetField("_zustaendigkeitArt", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            zustaendigkeitArt.AddAnnotation("Relational:ColumnName", "HandlungsbedarfZustaendigkeitArt");
            zustaendigkeitArt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var zustaendigkeitUser = runtimeEntityType.AddProperty(
                "ZustaendigkeitUser",
                typeof(int?),
                typeof(HandlungsbedarfType).GetProperty("ZustaendigkeitUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(HandlungsbedarfType).GetField("_zustaendigkeitUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            zustaendigkeitUser.AddAnnotation("Relational:ColumnName", "HandlungsbedarfZustaendigkeitUser");
            zustaendigkeitUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The shadow EntryBaseID is both primary key and foreign key, so there is at most one
            // HandlungsbedarfType per EntryBase row.
            var key = runtimeEntityType.AddKey(
                new[] { eNTRYBASEID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindKey expects the principal to already have a key on ID; otherwise a null key is
            // passed in. Ownership with unique and required makes this a one-to-one owned link,
            // and Cascade removes the owned data with its owner.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("EntryBaseID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: true,
                ownership: true);

            // onDependent false places the navigation on EntryBase, not on HandlungsbedarfType. It
            // is bound to the compiler-made backing field of the auto-property. eagerLoaded means
            // the owned values load together with each EntryBase.
            var handlungsbedarf = principalEntityType.AddNavigation("Handlungsbedarf",
                runtimeForeignKey,
                onDependent: false,
                typeof(HandlungsbedarfType),
                typeof(EntryBase).GetProperty("Handlungsbedarf", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(EntryBase).GetField("<Handlungsbedarf>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true,
                lazyLoadingEnabled: true);
            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, query and view names mark the type as mapped only to a table.
            // TableName EntryBase puts it in the same table as its owner.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "EntryBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", "dbo");
        }
    }
}
