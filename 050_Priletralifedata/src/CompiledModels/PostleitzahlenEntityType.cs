/*
 * Builds Entity Framework Core runtime metadata for the Postleitzahlen entity class. Create
 * registers the entity type on a RuntimeModel with four properties and an integer primary key, and
 * CreateAnnotations then adds the table mapping to the same RuntimeEntityType, so Create must run
 * first and its result be passed on. Each property is bound by reflection to its public instance
 * property and its auto-property backing field by name, so renaming a member of the entity class
 * means changing these strings too.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class PostleitzahlenEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // propertyCount 4 and keyCount 1 match the four AddProperty calls and the single
            // AddKey below and should be kept in step with them.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Postleitzahlen",
                typeof(global::Priletra.life.data.EntityClasses.Postleitzahlen),
                baseEntityType,
                propertyCount: 4,
                keyCount: 1);

            // ID is filled by the database on insert: a value equal to the sentinel 0 counts as
            // unset, and afterSaveBehavior Throw makes changing the key of an already saved row
            // fail.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Postleitzahlen).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Postleitzahlen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            
            // The identity strategy makes SQL Server produce ID as an IDENTITY column.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Each string property is nullable with a length limit, here 40 characters for
            // Ortsname, 5 for Postleitzahl and 10 for Vorwahl.
            var ortsname = runtimeEntityType.AddProperty(
                "Ortsname",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Postleitzahlen).GetProperty("Ortsname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Postleitzahlen).GetField("<Ortsname>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 40,
                sentinel: null);
            
            // Strategy None marks the column as having no database-generated value.
            ortsname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var postleitzahl = runtimeEntityType.AddProperty(
                "Postleitzahl",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Postleitzahlen).GetProperty("Postleitzahl", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Postleitzahlen).GetField("<Postleitzahl>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 5,
                sentinel: null);
            
            postleitzahl.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var vorwahl = runtimeEntityType.AddProperty(
                "Vorwahl",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Postleitzahlen).GetProperty("Vorwahl", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Postleitzahlen).GetField("<Vorwahl>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 10,
                sentinel: null);
            
            vorwahl.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key holds only ID and becomes the primary key used for identity tracking and
            // updates.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);


            return runtimeEntityType;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view annotations leave the entity mapped to a plain
            // table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema Common with table name Postleitzahlen gives the table Common.Postleitzahlen.
            runtimeEntityType.AddAnnotation("Relational:Schema", "Common");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Postleitzahlen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider saves rows of this table without an OUTPUT
            // clause when reading back values such as the generated ID.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
#pragma warning restore 219, 612, 618
