/*
 * Builds the runtime Entity Framework Core metadata for the Sportarten entity. Create registers
 * three properties and makes the store-generated ID the primary key, so other types' foreign keys
 * can point to it. CreateAnnotations then takes the entity type that Create returned and maps it
 * to the Sportarten table. Nothing here declares foreign keys or navigations.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class SportartenEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Sportarten",
                typeof(Priletra.life.data.EntityClasses.Sportarten),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 3,
                navigationCount: 1,
                complexPropertyCount: 0,
                namedIndexCount: 0,
                keyCount: 1,
                foreignKeyCount: 0,
                unnamedIndexCount: 0);

            // ID is generated on insert: an entity whose ID is still the sentinel 0 gets its value
            // from the database, and afterSaveBehavior Throw turns any change to ID after saving
            // into an error.
            var ID = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Sportarten).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Sportarten).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0,
                valueGenerated: ValueGenerated.OnAdd);
            // With IdentityColumn, SQL Server numbers the rows; for example, a new Sportarten
            // saved with ID 0 receives the next identity value, which is then written back into
            // ID.
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // maxLength 500 caps the column, so a Unicode string maps to nvarchar(500) on SQL
            // Server instead of an unbounded type.
            var Bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Sportarten).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Sportarten).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 500);
            Bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // LsbNr is an optional int?, and nullable true lets a row store no number at all.
            var LsbNr = runtimeEntityType.AddProperty(
                "LsbNr",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Sportarten).GetProperty("LsbNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Sportarten).GetField("<LsbNr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            LsbNr.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // SetPrimaryKey is needed on top of AddKey; without it, the key on ID would exist but
            // would not be the primary key that foreign keys target.
            var key = runtimeEntityType.AddKey(
                new[] { ID });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in schema QCLUB, unlike the ZALLELIO schema of the link table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCLUB");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Sportarten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // As for the link table, false makes saves skip the OUTPUT clause when reading back
            // generated values such as the identity ID.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
