/*
 * Builds the Entity Framework Core runtime metadata for Institutionsarten, the principal that
 * Institutionen rows reference. It has a database-generated int ID as primary key and a
 * description of at most 100 characters. Create must run before
 * InstitutionenEntityType.CreateForeignKey2, which looks up the primary key set here.
 * CreateAnnotations maps the type to table Institutionsarten in schema QBASE.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class InstitutionsartenEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Institutionsarten",
                typeof(Institutionsarten),
                baseEntityType,
                propertyCount: 2,
                navigationCount: 1,
                keyCount: 1);
            // OnAdd means the database supplies ID on insert, and an entity whose ID equals
            // sentinel 0 is treated as needing one. Throw makes EF reject any change to ID once
            // the row has been saved.
            var iD = runtimeEntityType.AddProperty("ID", typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Institutionsarten).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Institutionsarten).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // IdentityColumn makes SQL Server create ID as an IDENTITY column, which is where the
            // OnAdd value comes from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);
            // Because nullable is not set, the column is NOT NULL: every row needs a description
            // of up to 100 characters.
            var bezeichnung = runtimeEntityType.AddProperty("Bezeichnung", typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Institutionsarten).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Institutionsarten).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 100,
                propertyAccessMode: PropertyAccessMode.PreferField);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // A foreign key can only target a key, not an index. SetPrimaryKey also makes this the
            // value EF uses to identify tracked instances.
            var key = runtimeEntityType.AddKey(new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);
            return runtimeEntityType;
        }

        /// <summary>
        /// These annotations map the type only to table Institutionsarten in QBASE. The final flag
        /// leaves out the OUTPUT clause when EF reads back the identity value after inserts.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Institutionsarten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
