#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class EintraegeSozpaedBetreuungEntityType
    {
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // No properties are added here, so FindProperty("ID") in CreateForeignKey1 can only
            // resolve through the base type.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.EintraegeSozpaedBetreuung",
                typeof(global::Priletra.life.data.EntityClasses.EintraegeSozpaedBetreuung),
                baseEntityType,
                discriminatorValue: "EintraegeSozpaedBetreuung",
                foreignKeyCount: 1);

            return runtimeEntityType;
        }

        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // unique and required make this a one-to-one link to exactly one principal row.
            // Cascade deletes the EintraegeSozpaedBetreuung row together with that principal row.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: true,
                required: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table is named after the type. The null function, query and view annotations
            // leave that table as the only mapping.
            runtimeEntityType.AddAnnotation("Relational:TableName", "EintraegeSozpaedBetreuung");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Turns off OUTPUT-clause use in the statements the SQL Server provider sends when
            // saving to this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
