/*
 * Builds the Entity Framework Core runtime metadata for the Institutionen entity class. That class
 * depends on Institutionsarten and, through the Ansprechpartner collection set up in
 * InstitutionenAnsprechpartnerEntityType, is also a principal. Create adds the InsitutionsartID
 * and Nummer properties and an index. The two foreign-key methods run once both entity types they
 * join have been created, and they add the relationships and navigations. CreateAnnotations maps
 * the type to table Institutionen in schema QBASE.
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
    public class InstitutionenEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // propertyCount 2 matches the two AddProperty calls below. baseEntityType and
            // discriminatorValue let the caller place this type under a base type in a hierarchy.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Institutionen",
                typeof(Institutionen),
                baseEntityType,
                discriminatorValue: "Institutionen",
                propertyCount: 2,
                navigationCount: 3,
                foreignKeyCount: 2,
                unnamedIndexCount: 1);
            // The variable iD holds InsitutionsartID, the int column CreateForeignKey2 links to
            // Institutionsarten. The caller must set it, and with sentinel 0, a value of 0 counts
            // as not set.
            var iD = runtimeEntityType.AddProperty("InsitutionsartID", typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Institutionen).GetProperty("InsitutionsartID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Institutionen).GetField("<InsitutionsartID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Nummer may be null and is limited to 20 characters. With the default Unicode
            // mapping, SQL Server gives the column a type such as nvarchar(20).
            var number = runtimeEntityType.AddProperty("Nummer", typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Institutionen).GetProperty("Nummer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Institutionen).GetField("<Nummer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 20,
                propertyAccessMode: PropertyAccessMode.PreferField);
            number.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Adds a non-unique index on InsitutionsartID, so any number of institutions may share
            // one type while lookups by type stay indexed.
            var key = runtimeEntityType.AddIndex(new[] { iD });
            return runtimeEntityType;
        }

        /// <summary>
        /// Marking the link unique makes it one-to-one from this type's ID to the principal's ID
        /// key, with cascade delete. It adds no navigation on either side.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: true);
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links InsitutionsartID to the ID primary key of Institutionsarten. FindKey can only
        /// return that key if InstitutionsartenEntityType.Create has already run on the principal.
        /// Required plus Cascade means deleting a type also deletes every institution of that type.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("InsitutionsartID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // This reference navigation on Institutionen exposes the single Institutionsarten row
            // its InsitutionsartID points at.
            var insitutionsart = declaringEntityType.AddNavigation("Insitutionsart",
                runtimeForeignKey,
                onDependent: true,
                typeof(Institutionsarten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Institutionen).GetProperty("Insitutionsart", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Institutionen).GetField("<Insitutionsart>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Adds the inverse collection of all institutions of one type to Institutionsarten.
            // The List type tells EF what to create when it loads them.
            var institutionen = principalEntityType.AddNavigation("Institutionen",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Institutionen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Institutionsarten).GetProperty("Institutionen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Institutionsarten).GetField("<Institutionen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // These annotations map the type only to table Institutionen in QBASE, not to a
            // function, SQL query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Institutionen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, EF does not use an OUTPUT clause for this table's inserts and updates,
            // which SQL Server requires when triggers are present.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
