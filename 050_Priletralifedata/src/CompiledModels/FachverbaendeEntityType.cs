/*
 * Builds the compiled-model metadata for the Fachverbände entity. Create adds the four properties
 * and the primary key on ID, and CreateAnnotations maps the type to the Fachverbände table in the
 * QCLUB schema. The type has no foreign keys or navigations, so no other step is needed for it.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Represents the EntityType 'Fachverbände'.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class FachverbändeEntityType
    {
        /// <summary>
        /// Registers the type and returns it. keyCount 1 matches the single primary key on ID, and
        /// propertyCount 4 matches the four properties added below.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Fachverbände",
                typeof(Fachverbände),
                baseEntityType,
                propertyCount: 4,
                keyCount: 1);
            // The database fills in ID on insert. Because the sentinel is 0, an ID still at 0
            // counts as unset and the insert leaves the value to the database. afterSaveBehavior
            // Throw forbids changing the ID once it has been saved.
            var id = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Fachverbände).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Fachverbände).GetField("<ID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn ties the OnAdd generation above to a SQL Server identity column.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
            // Bezeichnung is not marked nullable, so it is required, and it is limited to 500
            // characters.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Fachverbände).GetProperty("Bezeichnung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Fachverbände).GetField("<Bezeichnung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 500,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Eigenschaften is nullable and, unlike in ExternalProviders, keeps its property name
            // as the column name.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Fachverbände).GetProperty("Eigenschaften", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Fachverbände).GetField("<Eigenschaften>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // LsbNr is declared int? and nullable, so a missing number is stored as NULL.
            var lsbNr = runtimeEntityType.AddProperty(
                "LsbNr",
                typeof(int?),
                propertyInfo: typeof(Fachverbände).GetProperty("LsbNr", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Fachverbände).GetField("<LsbNr>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                beforeSaveBehavior: PropertySaveBehavior.Save);
            lsbNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // This single-column key on ID identifies each row by its generated number.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);
            return runtimeEntityType;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query, view and view-schema annotations leave the table below
            // as the only mapping.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Maps the type to the Fachverbände table in the QCLUB schema, a different schema from
            // ExternalProviders.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCLUB");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Fachverbände");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // SQL Server saves for this table run without an OUTPUT clause, even though ID is
            // generated on insert and has to be read back.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
