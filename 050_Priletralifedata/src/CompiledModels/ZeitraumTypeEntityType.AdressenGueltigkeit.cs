/*
 * Describes to Entity Framework Core how the ZeitraumType value held in AdressenBase's Gueltigkeit
 * is stored: as an owned entity that lives in the AdressenBase table itself. Create registers the
 * type with a key column and two nullable dates. CreateForeignKey1 ties that key to the owner's ID
 * key and adds the owner's navigation. CreateAnnotations sets the table and schema.
 * CreateForeignKey1 must run after both entity types exist, because it finds AdressenBaseID and ID
 * by name and its ! operators assume they are present.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class ZeitraumTypeEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // sharedClrType is true, so ZeitraumType may back other entity types too; the name
            // ending in #ZeitraumType tells this use apart. propertyCount 3 matches the three
            // AddProperty calls below.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AdressenBase.Gueltigkeit#ZeitraumType",
                typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                baseEntityType,
                sharedClrType: true,
                propertyCount: 3,
                foreignKeyCount: 1,
                keyCount: 1);

            // No propertyInfo or fieldInfo is given, so AdressenBaseID exists only in EF's model,
            // not on ZeitraumType. Throw forbids changing it after save, and the sentinel 0 marks
            // it as not yet set.
            var adressenBaseID = runtimeEntityType.AddProperty(
                "AdressenBaseID",
                typeof(int),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // None means the database does not generate this value; it comes from the owning
            // AdressenBase row.
            adressenBaseID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EF reads and writes through the Bis property and the non-public bis field; GetField
            // lacks the !, so a missing field yields null rather than a failure here.
            var bis = runtimeEntityType.AddProperty(
                "Bis",
                typeof(DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true);
            // The Gueltigkeit prefix keeps these columns distinct inside the shared AdressenBase
            // table.
            bis.AddAnnotation("Relational:ColumnName", "GueltigkeitBis");
            bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var von = runtimeEntityType.AddProperty(
                "Von",
                typeof(DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true);
            von.AddAnnotation("Relational:ColumnName", "GueltigkeitVon");
            von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The owner's ID doubles as this type's primary key, giving one row per owner.
            var key = runtimeEntityType.AddKey(new[] { adressenBaseID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Unique, required and ownership together make each AdressenBase own exactly one
            // Gueltigkeit, and deleting the owner cascades to it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AdressenBaseID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: true,
                ownership: true);

            // onDependent false places the navigation on AdressenBase; eagerLoaded true makes EF
            // load it with its owner without an explicit Include.
            var gueltigkeit = principalEntityType.AddNavigation("Gueltigkeit",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetProperty("Gueltigkeit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AdressenBase).GetField("<Gueltigkeit>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, query and view names mean this type maps only to the AdressenBase
            // table in schema QBASE.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AdressenBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", "dbo");
        }
    }
}
