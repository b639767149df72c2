/*
 * Builds the Entity Framework Core runtime metadata for the InstitutionenAnsprechpartner entity
 * class and its table mapping. Create registers the entity type on a RuntimeModel with its
 * InstitutionenID property and an index over that column. CreateForeignKey1 and CreateForeignKey2
 * are then called with entity types that already exist, and they wire up the relationships.
 * CreateAnnotations maps the type to its table. The foreign-key methods look properties and keys
 * up by name, so those properties and keys must already be on the types passed in.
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
    public class InstitutionenAnsprechpartnerEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts let the runtime type size its property, navigation, foreign-key and index
            // collections before the following calls and the foreign-key methods fill them.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.InstitutionenAnsprechpartner",
                typeof(InstitutionenAnsprechpartner),
                baseEntityType,
                discriminatorValue: "InstitutionenAnsprechpartner",
                propertyCount: 1,
                navigationCount: 1,
                foreignKeyCount: 2,
                unnamedIndexCount: 1);
            // PreferField makes EF read and write the compiler-generated backing field directly
            // instead of going through the property. ValueGenerated.Never means the application
            // must supply the value. Sentinel 0 is the value EF treats as not yet set.
            var institutionenID = runtimeEntityType.AddProperty("InstitutionenID", typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.InstitutionenAnsprechpartner).GetProperty("InstitutionenID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.InstitutionenAnsprechpartner).GetField("<InstitutionenID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // With strategy None, SQL Server does not make this int an IDENTITY column, which
            // keeps it consistent with ValueGenerated.Never above.
            institutionenID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Adds a non-unique index over InstitutionenID, the column CreateForeignKey2 uses as
            // its foreign key, so many rows may carry the same institution.
            var key = runtimeEntityType.AddIndex(new[] { institutionenID });
            return runtimeEntityType;
        }

        /// <summary>
        /// Setting unique makes this a one-to-one link from this type's ID to the principal's ID
        /// key: each principal row has at most one such dependent row, and deleting the principal
        /// deletes it too. No navigation is added, so neither class gets a property for this link.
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
        /// This is a many-to-one link from InstitutionenID to the principal's ID key. Required
        /// means a row cannot exist without its institution, and Cascade removes all of an
        /// institution's rows when the institution is deleted.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("InstitutionenID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent true places this reference navigation on InstitutionenAnsprechpartner,
            // pointing at the single related Institutionen.
            var institutionen = declaringEntityType.AddNavigation("Institutionen",
                runtimeForeignKey,
                onDependent: true,
                typeof(Institutionen),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.InstitutionenAnsprechpartner).GetProperty("Institutionen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.InstitutionenAnsprechpartner).GetField("<Institutionen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // This is the inverse collection on the principal class. The List type tells EF what
            // to create when it fills the property with all rows that point at one institution.
            var ansprechpartner = principalEntityType.AddNavigation("Ansprechpartner",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<InstitutionenAnsprechpartner>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Institutionen).GetProperty("Ansprechpartner", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Institutionen).GetField("<Ansprechpartner>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// The relational provider reads these annotations. The null entries state that the type
        /// maps to no function, SQL query or view, only to the table in schema QBASE.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "InstitutionenAnsprechpartner");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, EF retrieves values after inserts and updates without an OUTPUT clause,
            // which SQL Server does not allow without INTO on tables that have triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
