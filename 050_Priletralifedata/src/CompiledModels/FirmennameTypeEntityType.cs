/*
 * Builds the runtime metadata that maps FirmennameType as a value owned by FirmenBase and stored
 * in FirmenBase's own table rows. Create registers the three properties and the key.
 * CreateForeignKey1 needs Create to have run already, and the owner type too, because it looks up
 * FirmenBaseID and the owner's ID by name. CreateAnnotations then points the type at the owner's
 * table and schema, so both types read and write one row.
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
using Microsoft.Extensions.DependencyInjection;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Enums;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class FirmennameTypeEntityType
    {
        /// <summary>
        /// Declares the type with room for exactly three properties, one key and one foreign key;
        /// the additions below must match these counts.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.ValueTypeClasses.FirmennameType",
                typeof(FirmennameType),
                baseEntityType,
                propertyCount: 3,
                foreignKeyCount: 1,
                keyCount: 1);

            // No property or field info is passed, so FirmenBaseID exists only in EF metadata.
            // Throw forbids changing the key after save, and the sentinel 0 marks an unset value.
            var firmenBaseID = runtimeEntityType.AddProperty(
                "FirmenBaseID",
                typeof(int),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // No identity strategy is set, because the key value is copied from the owner's ID
            // rather than produced by the database.
            firmenBaseID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var name1 = runtimeEntityType.AddProperty(
                "Name1",
                typeof(string),
                propertyInfo: typeof(FirmennameType).GetProperty("Name1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(FirmennameType).GetField("_name1", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // The prefixed column name lets Name1 share the FirmenBase table without clashing with
            // the owner's own columns.
            name1.AddAnnotation("Relational:ColumnName", "FirmennameName1");
            name1.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var name2 = runtimeEntityType.AddProperty(
                "Name2",
                typeof(string),
                propertyInfo: typeof(FirmennameType).GetProperty("Name2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(FirmennameType).GetField("_name2", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            name2.AddAnnotation("Relational:ColumnName", "FirmennameName2");
            name2.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A key on FirmenBaseID alone allows at most one FirmennameType per owner row.
            var key = runtimeEntityType.AddKey(
                new[] { firmenBaseID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Links FirmenBaseID to the owner's ID key. The unique, required and ownership flags
            // make this a one-to-one owned relation, and Cascade deletes it together with its
            // FirmenBase.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FirmenBaseID") }, 
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }), principalEntityType, 
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: true,
                ownership: true);

            // Adds the navigation on the owner side (onDependent false), bound to the
            // auto-property's backing field; eagerLoaded makes FirmenBase queries bring it in
            // without an explicit Include.
            var firmenname = principalEntityType.AddNavigation("Firmenname",
                runtimeForeignKey,
                onDependent: false,
                typeof(FirmennameType),
                propertyInfo: typeof(FirmenBase).GetProperty("Firmenname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(FirmenBase).GetField("<Firmenname>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);
            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table are the same as the owner's, which is what stores both types in one
            // row.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "FirmenBase");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", "dbo");
        }
    }
}
