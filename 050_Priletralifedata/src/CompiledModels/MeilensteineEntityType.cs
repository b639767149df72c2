/*
 * Builds the runtime EF Core metadata for the Meilensteine entity. Create registers seven scalar
 * properties, three complex properties whose columns live in the same table, and a primary key on
 * Id. CreateAnnotations then maps that entity type to the QBASE.Meilensteine table for SQL Server.
 * The complex properties are built by the nested TechDatenComplexProperty,
 * TerminAbsolutComplexProperty and TerminRelativComplexProperty classes, and each is handed the
 * entity type that Create has just added. CreateAnnotations takes the object that Create returns,
 * so it can only run after Create.
 */
namespace Priletra.life.data.CompiledModels
{
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public partial class MeilensteineEntityType
    {
        /// <summary>
        /// Adds the entity type to the given model and returns it with its members and key but
        /// without any table mapping. When baseEntityType is left null, the type has no base type
        /// in the model.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // These capacity hints match what follows: seven AddProperty calls, three complex
            // properties and one key. Adding or removing a mapped member means changing these
            // numbers too.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Meilensteine",
                typeof(Priletra.life.data.EntityClasses.Meilensteine),
                baseEntityType,
                propertyCount: 7,
                complexPropertyCount: 3,
                keyCount: 1);

            // Id maps to the auto-property's backing field, so EF Core reads and writes the field
            // directly. The DeclaredOnly lookups find only members declared on Meilensteine
            // itself, and the null-forgiving GetProperty relies on a public Id property existing
            // under exactly that name. The value is produced when the entity is added and may be
            // supplied before the first save. Changing it after a save makes EF Core throw.
            var iD = runtimeEntityType.AddProperty(
                "Id",
                typeof(System.Guid),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Meilensteine).GetProperty("Id", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Meilensteine).GetField("<Id>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: new System.Guid("00000000-0000-0000-0000-000000000000"));
            // Strategy None means no SQL Server identity or sequence strategy applies to this key
            // column.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Bemerkungen and Eigenschaften are optional strings with no length limit set, so a
            // null value is stored as NULL.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Meilensteine).GetProperty("Bemerkungen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Meilensteine).GetField("<Bemerkungen>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Bezeichnung has no nullable flag, so its column is required, and maxLength 255 caps
            // the column length at 255 characters.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Meilensteine).GetProperty("Bezeichnung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Meilensteine).GetField("<Bezeichnung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 255);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Meilensteine).GetProperty("Eigenschaften", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Meilensteine).GetField("<Eigenschaften>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Priorität, Status and TerminTyp are required ints. Sentinel 0 equals the CLR default
            // of int, so to EF Core an unset property and an explicit 0 look the same.
            var priorität = runtimeEntityType.AddProperty(
                "Priorität",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Meilensteine).GetProperty("Priorität", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Meilensteine).GetField("<Priorität>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            priorität.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Meilensteine).GetProperty("Status", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Meilensteine).GetField("<Status>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var terminTyp = runtimeEntityType.AddProperty(
                "TerminTyp",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Meilensteine).GetProperty("TerminTyp", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Meilensteine).GetField("<TerminTyp>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            terminTyp.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The three complex properties are added before the key. Their members are stored in
            // the Meilensteine row itself under prefixed column names, which each nested Create
            // sets.
            var meilensteineTechDatenComplexProperty = Priletra.life.data.CompiledModels.MeilensteineEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            var meilensteineTerminAbsolutComplexProperty = Priletra.life.data.CompiledModels.MeilensteineEntityType.TerminAbsolutComplexProperty.Create(runtimeEntityType);

            var meilensteineTerminRelativComplexProperty = Priletra.life.data.CompiledModels.MeilensteineEntityType.TerminRelativComplexProperty.Create(runtimeEntityType);

            // The single-column key on Id becomes the primary key, so every Meilensteine row is
            // identified and tracked by this Guid.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Expects the entity type returned by Create. These annotations decide where the entity is
        /// stored and how saves are issued.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view settings leave the entity mapped only to a table,
            // namely Meilensteine in schema QBASE. Each complex type repeats this same table and
            // schema.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Meilensteine");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause switched off, the SQL Server statements that save this table
            // do not return values through OUTPUT, and EF Core reads back store values another
            // way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
