/*
 * Builds Entity Framework Core runtime metadata for the Objects entity class and maps it to the
 * Objects table in the SEC schema on SQL Server. Create registers the entity type, binds its six
 * properties to the class's public properties and their auto-property backing fields through
 * reflection, then makes ID the primary key. CreateAnnotations must run afterwards on the entity
 * type that Create returned, to attach the table, schema and SQL Server options.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
#pragma warning disable 219, 162

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class ObjectsEntityType
    {
        /// <summary>
        /// Passing null for baseEntityType registers Objects as a root type with no inheritance
        /// parent.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The propertyCount of 6 and keyCount of 1 match the six AddProperty calls and the
            // single AddKey call below.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Objects",
                typeof(Objects),
                baseEntityType,
                propertyCount: 6,
                navigationCount: 1,
                keyCount: 1);

            // ID is generated on add, and 0 is its sentinel, so a new entity whose ID is still 0
            // gets its value from the database. For example, an entity with ID 0 is inserted and
            // receives the next identity value. Because afterSaveBehavior is Throw, changing ID
            // after the entity is saved raises an error.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Objects).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Objects).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);

            // Marks ID as a SQL Server identity column, so the database rather than the
            // application supplies its value.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Description is nullable and has no maxLength, so no length limit is recorded for it.
            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(Objects).GetProperty("Description", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Objects).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);

            description.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Displayname is limited to 200 characters in the mapping.
            var displayname = runtimeEntityType.AddProperty(
                "Displayname",
                typeof(string),
                propertyInfo: typeof(Objects).GetProperty("Displayname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Objects).GetField("<Displayname>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 200,
                valueGenerated: ValueGenerated.Never);

            displayname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IsStandard is never generated, so its sentinel of false is simply written as the
            // stored value.
            var isStandard = runtimeEntityType.AddProperty(
                "IsStandard",
                typeof(bool),
                propertyInfo: typeof(Objects).GetProperty("IsStandard", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Objects).GetField("<IsStandard>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                sentinel: false);

            isStandard.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Objectname is limited to 100 characters, half the limit of Displayname.
            var objectname = runtimeEntityType.AddProperty(
                "Objectname",
                typeof(string),
                propertyInfo: typeof(Objects).GetProperty("Objectname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Objects).GetField("<Objectname>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 100,
                valueGenerated: ValueGenerated.Never);

            objectname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Objecttype is a required int that is never generated, so 0 is stored as an ordinary
            // value.
            var objecttype = runtimeEntityType.AddProperty(
                "Objecttype",
                typeof(int),
                propertyInfo: typeof(Objects).GetProperty("Objecttype", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Objects).GetField("<Objecttype>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);

            objecttype.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The key contains only ID, and SetPrimaryKey then makes it the entity's identity for
            // tracking and updates.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Expects the entity type returned by Create, after its properties and key exist.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Setting the function, SQL query and view annotations to null records that the entity
            // has none of these mappings, so only the table mapping applies.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "SEC");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Objects");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Tells the SQL Server provider not to use an OUTPUT clause when saving rows of this
            // table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
