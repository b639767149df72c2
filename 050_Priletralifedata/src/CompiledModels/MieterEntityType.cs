/*
 * Builds the compiled EF Core runtime metadata for the Mieter entity. Create registers the type on
 * the model, and its returned RuntimeEntityType is the input that CreateForeignKey1 and
 * CreateAnnotations then fill in, so Create must run first.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class MieterEntityType
    {
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // foreignKeyCount of 1 matches the single relationship added by CreateForeignKey1.
            // Snapshot tracking detects changes by comparing current values against stored
            // originals.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Mieter",
                typeof(global::Priletra.life.data.EntityClasses.Mieter),
                baseEntityType,
                sharedClrType: false,
                changeTrackingStrategy: global::Microsoft.EntityFrameworkCore.ChangeTrackingStrategy.Snapshot,
                indexerPropertyInfo: null,
                propertyBag: false,
                discriminatorProperty: null,
                discriminatorValue: "Mieter",
                foreignKeyCount: 1);

            return runtimeEntityType;
        }

        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The dependent's ID is both its key and the foreign key to the principal's ID, and
            // unique makes the relationship one-to-one. Deleting a principal row cascades to its
            // Mieter row.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: false,
                ownership: false);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // The null function, query and view annotations leave Mieter mapped only to the
            // QRENT.Mieter table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QRENT");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Mieter");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves skip the OUTPUT clause, which tables with triggers
            // need.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
