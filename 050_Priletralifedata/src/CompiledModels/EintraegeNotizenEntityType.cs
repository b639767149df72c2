#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class EintraegeNotizenEntityType
    {
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // Only a discriminator value and room for one foreign key are declared here. Because
            // no property is added, the ID that CreateForeignKey1 looks up can only be found on
            // the base type.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.EintraegeNotizen",
                typeof(global::Priletra.life.data.EntityClasses.EintraegeNotizen),
                baseEntityType,
                discriminatorValue: "EintraegeNotizen",
                foreignKeyCount: 1);

            return runtimeEntityType;
        }

        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // This is a required, unique ID-to-ID link with cascade delete, so deleting the
            // principal row also deletes the matching EintraegeNotizen row.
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
            // The null function, SQL query, view and view-schema annotations keep the table as the
            // type's only mapping.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Like the other entry types this sits in the ZALLELIO schema, with its own table named
            // after the type.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "EintraegeNotizen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider emits no OUTPUT clause when saving rows of this
            // table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
