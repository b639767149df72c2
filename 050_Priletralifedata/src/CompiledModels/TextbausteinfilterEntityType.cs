/*
 * Describes the Textbausteinfilter entity to the EF Core runtime model in three steps. Create
 * registers the type under the given base entity type and adds its single own column, ParentID.
 * CreateForeignKey1 then ties the entity's ID to the principal's ID key, and CreateAnnotations
 * maps the type to table FILTER.Textbausteinfilter. Create declares no ID property, so
 * CreateForeignKey1 only finds "ID" when the base entity type passed to Create supplies it.
 */
#pragma warning disable 219, 612, 618

namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class TextbausteinfilterEntityType
    {
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The discriminator value "Textbausteinfilter" is what EF stores and matches to
            // recognise rows of this type within its base hierarchy.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Textbausteinfilter",
                typeof(global::Priletra.life.data.EntityClasses.Textbausteinfilter),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                discriminatorValue: "Textbausteinfilter",
                propertyCount: 1,
                navigationCount: 1,
                foreignKeyCount: 1);

            // PreferField makes EF read and write the compiler-generated backing field directly,
            // skipping the property accessors. Nullable int lets a row have no ParentID.
            var ParentID = runtimeEntityType.AddProperty(
                "ParentID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Textbausteinfilter).GetProperty("ParentID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Textbausteinfilter).GetField("<ParentID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // None keeps SQL Server from treating ParentID as an identity column, so the value
            // saved is the one the code assigns.
            ParentID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            return runtimeEntityType;
        }

        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Unique plus required makes this a one-to-one link on ID: a principal row with ID 7
            // pairs with at most one Textbausteinfilter row whose ID is also 7. Cascade removes
            // that row when the principal row is deleted.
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
            // The null function, query and view annotations, together with the table name below,
            // map the entity to a plain table rather than a function, SQL query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Textbausteinfilter");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SaveChanges does not emit a SQL OUTPUT clause when writing this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
