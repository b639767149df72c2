/*
 * Builds the Entity Framework Core runtime metadata for the VorgängeArbeitsschritteStatus entity
 * and its SQL Server table mapping. Create registers the type with an integer identity key and a
 * text field limited to 200 characters, then makes the integer its primary key. CreateAnnotations
 * takes the entity type that Create returns, so Create must run first; it then attaches the table
 * name and schema, and marks that no view, function or SQL query is mapped.
 */
namespace Priletra.life.data.CompiledModels
{
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class VorgängeArbeitsschritteStatusEntityType
    {
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.VorgängeArbeitsschritteStatus",
                typeof(Priletra.life.data.EntityClasses.VorgängeArbeitsschritteStatus),
                baseEntityType,
                propertyCount: 2,
                navigationCount: 1,
                complexPropertyCount: 0,
                keyCount: 1,
                foreignKeyCount: 0,
                unnamedIndexCount: 0);

            // EF reads and writes the auto-property's backing field directly. With sentinel 0, a
            // new entity whose ID is still 0 counts as unset and gets its value from the database
            // on insert. Because afterSaveBehavior is Throw, changing the ID of a row that is
            // already saved raises an error.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.VorgängeArbeitsschritteStatus).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.VorgängeArbeitsschritteStatus).GetField("<ID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            // The ID value comes from a SQL Server identity column.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.VorgängeArbeitsschritteStatus).GetProperty("Bezeichnung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.VorgängeArbeitsschritteStatus).GetField("<Bezeichnung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 200);
            // Marks that neither EF nor the database generates values for this text column.
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key consists of ID alone.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // These null entries state that the entity maps to a table, not to a function, a
            // custom SQL query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the VALDELOR schema, not the default one, so raw SQL must qualify
            // the name.
            runtimeEntityType.AddAnnotation("Relational:Schema", "VALDELOR");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "VorgängeArbeitsschritteStatus");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Tells SaveChanges to read generated values such as the new ID without using an
            // OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
