/*
 * Registers the Kontaktefilter entity class in an EF Core runtime model and maps it to the
 * FILTER.Kontaktefilter table. Create adds the type without declaring any properties, keys or
 * indexes here. CreateForeignKey1 makes a one-to-one link on ID to a principal type, and
 * CreateAnnotations sets the table mapping.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class KontaktefilterEntityType
    {
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The counts size internal collections up front. baseEntityType is passed through
            // unchanged.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Kontaktefilter",
                typeof(global::Priletra.life.data.EntityClasses.Kontaktefilter),
                baseEntityType,
                discriminatorValue: "Kontaktefilter",
                propertyCount: 2,
                foreignKeyCount: 1);

            return runtimeEntityType;
        }

        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Because the link is unique and required, a principal row with ID 9 has at most one
            // filter row with ID 9. Cascade removes that row with its principal. No navigations
            // are added, so the link is not reachable through class properties.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true,
                unique: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null function, query and view entries leave the table below as the only mapping; it
            // lives in the FILTER schema rather than QBASE.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Kontaktefilter");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False means SaveChanges reads back generated values without an OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
