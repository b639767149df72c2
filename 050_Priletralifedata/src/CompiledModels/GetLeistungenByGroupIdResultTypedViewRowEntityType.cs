/*
 * Builds Entity Framework Core runtime metadata for the GetLeistungenByGroupIdResultTypedViewRow
 * type, mapping it to the dbo table GetLeistungenByGroupIdResult with four nullable columns.
 * Create registers the type and its properties on the given model and returns the new entity type.
 * CreateAnnotations then adds relational annotations to an entity type, such as the one Create
 * returns. The relational mapping is therefore complete only after both methods have run on the
 * same instance.
 */
namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class GetLeistungenByGroupIdResultTypedViewRowEntityType
    {
        /// <summary>
        /// The type is registered under its full CLR name, and baseEntityType defaults to null,
        /// meaning no base type. The propertyCount of 4 matches the four AddProperty calls below,
        /// so it must change whenever a property is added or removed.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.TypedViewClasses.GetLeistungenByGroupIdResultTypedViewRow",
                typeof(global::Priletra.life.data.TypedViewClasses.GetLeistungenByGroupIdResultTypedViewRow),
                baseEntityType,
                propertyCount: 4);
            
            // Each property is bound to both its public getter and its auto-property backing
            // field. If a property becomes a hand-written one with another field name, GetField
            // returns null and the field binding is lost.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.TypedViewClasses.GetLeistungenByGroupIdResultTypedViewRow).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.TypedViewClasses.GetLeistungenByGroupIdResultTypedViewRow).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                nullable: true);
            // With strategy None, SQL Server does not treat the column as an identity or otherwise
            // database-generated value. The same annotation is repeated for every property.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // Id is int? with nullable true, so a null in that column reads as null instead of
            // failing conversion to int.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.TypedViewClasses.GetLeistungenByGroupIdResultTypedViewRow).GetProperty("Id", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.TypedViewClasses.GetLeistungenByGroupIdResultTypedViewRow).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                nullable: true);
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // ParentId follows the same nullable int mapping as Id.
            var parentId = runtimeEntityType.AddProperty(
                "ParentId",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.TypedViewClasses.GetLeistungenByGroupIdResultTypedViewRow).GetProperty("ParentId", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.TypedViewClasses.GetLeistungenByGroupIdResultTypedViewRow).GetField("<ParentId>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                nullable: true);
            parentId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            
            // Pfad is mapped like Bezeichnung, as a nullable string bound through its backing
            // field.
            var pfad = runtimeEntityType.AddProperty(
                "Pfad",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.TypedViewClasses.GetLeistungenByGroupIdResultTypedViewRow).GetProperty("Pfad", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.TypedViewClasses.GetLeistungenByGroupIdResultTypedViewRow).GetField("<Pfad>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                nullable: true);
            pfad.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The caller gets back the same instance that was added to the model, so later
            // annotations apply to the registered type.
            return runtimeEntityType;
        }

        /// <summary>
        /// Only relational annotations are set here, and this method adds no properties.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // The function name, SQL query, view name and view schema are all set to null, which
            // leaves the table mapping set below as the only data source.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "dbo");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Together with the dbo schema above, this maps the type to
            // dbo.GetLeistungenByGroupIdResult.
            runtimeEntityType.AddAnnotation("Relational:TableName", "GetLeistungenByGroupIdResult");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
