/*
 * Registers Teilnehmerfilter with EF Core's runtime model and maps it to table
 * FILTER.Teilnehmerfilter. Create adds the type with no scalar properties of its own.
 * CreateForeignKey1 links its ID one-to-one to a principal's ID key, so both types must be created
 * before it runs. CreateAnnotations sets the table mapping.
 */
namespace Priletra.life.data.CompiledModels
{
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class TeilnehmerfilterEntityType
    {
        /// <summary>
        /// No properties are added here (propertyCount 0), so the ID that CreateForeignKey1 looks
        /// up has to be reachable through baseEntityType.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Teilnehmerfilter",
                typeof(Priletra.life.data.EntityClasses.Teilnehmerfilter),
                baseEntityType,
                discriminatorValue: "Teilnehmerfilter",
                derivedTypesCount: 0,
                propertyCount: 0,
                navigationCount: 6,
                complexPropertyCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 0);

            return runtimeEntityType;
        }

        /// <summary>
        /// Being unique and required makes this one-to-one: each Teilnehmerfilter row needs exactly
        /// one principal row with the same ID. Restrict leaves deletes of the principal uncascaded.
        /// No navigation is attached to this key here.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict,
                unique: true,
                required: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// As for Teilnehmer, UseSqlOutputClause false makes saves to FILTER.Teilnehmerfilter avoid
        /// an OUTPUT clause.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Teilnehmerfilter");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
