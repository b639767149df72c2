/*
 * Builds precompiled Entity Framework Core metadata for the Aufgaben entity class, so this type
 * need not be discovered by reflection at startup. Create registers the type, optionally under a
 * base type, with one declared property. CreateForeignKey1 then links its ID to the principal
 * type's ID key, and CreateAnnotations maps it to a table. The foreign key step needs both entity
 * types to exist already, each exposing an ID property.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class AufgabenEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what is declared here: one property from Create and one foreign key
            // from CreateForeignKey1. The discriminator value "Aufgaben" marks rows of this type
            // among the types sharing the base.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Aufgaben",
                typeof(Priletra.life.data.EntityClasses.Aufgaben),
                baseEntityType,
                discriminatorValue: "Aufgaben",
                propertyCount: 1,
                foreignKeyCount: 1);

            // PreferField makes EF read and write the compiler-generated backing field directly
            // rather than going through the property accessor. The value is never
            // database-generated and is saved on both insert and update.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Aufgaben).GetProperty("Beschreibung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Aufgaben).GetField("<Beschreibung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // None stops SQL Server from applying identity or sequence generation to this column.
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // With unique set to true, each row matches at most one principal row with the same
            // ID, giving a one-to-one link. Cascade removes the row when that principal is
            // deleted.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together place this type in QBASE.Aufgaben. The null function,
            // query and view entries leave it mapped only to that table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Aufgaben");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves read back generated values without using an OUTPUT
            // clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
