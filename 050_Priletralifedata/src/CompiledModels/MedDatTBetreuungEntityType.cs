/*
 * Registers MedDatTBetreuung in the compiled Entity Framework Core model with the same shape as
 * its P counterpart: two nullable string columns, one required foreign key on ID, and a table in
 * the ZALLELIO schema. Create returns the RuntimeEntityType that CreateForeignKey1 and
 * CreateAnnotations then extend.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Runtime metadata for MedDatTBetreuung, mapped to table ZALLELIO.MedDatTBetreuung. Create must
    /// run before CreateForeignKey1, which looks up the ID property on the entity type built here.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class MedDatTBetreuungEntityType
    {
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts presize the type's storage: two properties are added below and one
            // foreign key later. The discriminatorValue is the class name, which identifies rows
            // of this type within its hierarchy.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.MedDatTBetreuung",
                typeof(global::Priletra.life.data.EntityClasses.MedDatTBetreuung),
                baseEntityType,
                discriminatorValue: "MedDatTBetreuung",
                propertyCount: 2,
                foreignKeyCount: 1);

            // The backing-field name is the one the C# compiler gives an auto-property, so EF
            // bypasses the Auswertung getter and setter. Leaving out maxLength allows a string of
            // any length.
            var auswertung = runtimeEntityType.AddProperty(
                "Auswertung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MedDatTBetreuung).GetProperty("Auswertung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MedDatTBetreuung).GetField("<Auswertung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // No SQL Server value generation applies, so an insert sends whatever Auswertung
            // holds, including null.
            auswertung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // maxLength 50 limits Zeitraum, for example to a short period label of up to 50
            // characters.
            var zeitraum = runtimeEntityType.AddProperty(
                "Zeitraum",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.MedDatTBetreuung).GetProperty("Zeitraum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.MedDatTBetreuung).GetField("<Zeitraum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            // Again no identity or sequence generation applies, matching the annotation on
            // Auswertung.
            zeitraum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            return runtimeEntityType;
        }

        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // ID is not declared in Create, so the lookup depends on the ID property inherited
            // from the base entity type. The key is required and not unique, and ownership is
            // false, so the principal is an ordinary entity rather than an owner.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                required: true,
                requiredDependent: true,
                ownership: false,
                unique: false);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Because FunctionName, SqlQuery and both view entries are null, queries and updates
            // target the table only.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "MedDatTBetreuung");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // When this is false, SaveChanges for this table does not use SQL Server's OUTPUT
            // clause to read back values.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
