#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class EintraegeGespraechsnotizenEntityType
    {
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The discriminator value separates rows of this type from other types under the same
            // base. propertyCount and foreignKeyCount state the expected member counts, which
            // match the five properties added below and the one key added in CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.EintraegeGespraechsnotizen",
                typeof(global::Priletra.life.data.EntityClasses.EintraegeGespraechsnotizen),
                baseEntityType,
                discriminatorValue: "EintraegeGespraechsnotizen",
                propertyCount: 5,
                navigationCount: 1,
                foreignKeyCount: 1);

            // Art is a non-null int, and sentinel 0 is the value EF treats as not set. The
            // DeclaredOnly lookups mean the property and its auto-property backing field must be
            // declared on this class itself rather than inherited. EF can read and write the value
            // through that field.
            var art = runtimeEntityType.AddProperty(
                "Art",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.EintraegeGespraechsnotizen).GetProperty("Art", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.EintraegeGespraechsnotizen).GetField("<Art>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            // With the None strategy, SQL Server identity generation stays off for this column.
            // Every property below gets the same annotation.
            art.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // maxLength 50 sets the length of the Dauer column when it is mapped to SQL Server.
            var dauer = runtimeEntityType.AddProperty(
                "Dauer",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.EintraegeGespraechsnotizen).GetProperty("Dauer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.EintraegeGespraechsnotizen).GetField("<Dauer>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 50);
            dauer.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Kommunikationsart is an int? and is the only property here marked nullable: true, so
            // a missing value is stored as NULL rather than as 0.
            var kommunikationsart = runtimeEntityType.AddProperty(
                "Kommunikationsart",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.EintraegeGespraechsnotizen).GetProperty("Kommunikationsart", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.EintraegeGespraechsnotizen).GetField("<Kommunikationsart>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            kommunikationsart.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // PartnerEigen and PartnerFremd below share the same 100-character limit.
            var partnerEigen = runtimeEntityType.AddProperty(
                "PartnerEigen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.EintraegeGespraechsnotizen).GetProperty("PartnerEigen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.EintraegeGespraechsnotizen).GetField("<PartnerEigen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 100);
            partnerEigen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var partnerFremd = runtimeEntityType.AddProperty(
                "PartnerFremd",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.EintraegeGespraechsnotizen).GetProperty("PartnerFremd", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.EintraegeGespraechsnotizen).GetField("<PartnerFremd>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 100);
            partnerFremd.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // CreateForeignKey1 and CreateAnnotations both expect a type built by this method.
            return runtimeEntityType;
        }

        /// <summary>
        /// Makes this type's ID a foreign key to the principal's key on its own ID. unique and
        /// required together give a one-to-one link in which each row here must match exactly one
        /// principal row. Cascade removes the row here when that principal row is deleted.
        /// FindProperty and FindKey look members up by name, so both ID properties and the
        /// principal key must already be registered before this runs.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: true,
                required: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the type to the EintraegeGespraechsnotizen table in the ZALLELIO schema. The null
        /// function, SQL query, view and view-schema annotations leave that table as its only
        /// mapping.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "EintraegeGespraechsnotizen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false stops the SQL Server provider from emitting an OUTPUT clause in the statements
            // it sends when saving rows of this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
