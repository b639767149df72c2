/*
 * Describes the MedDatUntersuchungen entity to an Entity Framework Core runtime model. Create
 * registers the entity type with its seven scalar properties and two indexes. The three
 * CreateForeignKey methods then link it to principal entity types and attach navigations.
 * CreateAnnotations maps it to its table. Create must run first, because the other methods work on
 * the entity type it returns, and each principal type passed in must already hold the key that is
 * looked up on it.
 */
namespace Priletra.life.data.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Conventions;
    using Microsoft.EntityFrameworkCore.Storage;
    using Priletra.life.data.EntityClasses;
    
    [EntityFrameworkInternal]
    public class MedDatUntersuchungenEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The count arguments size the type's member collections and match what this file adds
            // to it: 7 properties, 2 navigations (Arzt and MedDat), 3 foreign keys and 2 unnamed
            // indexes. No key is declared here, so any key on the type has to come from elsewhere,
            // such as baseEntityType.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.MedDatUntersuchungen",
                typeof(MedDatUntersuchungen),
                baseEntityType,
                discriminatorValue: "MedDatUntersuchungen",
                propertyCount: 7,
                navigationCount: 2,
                foreignKeyCount: 3,
                unnamedIndexCount: 2);
            
            // Art is a non-nullable int. Sentinel 0 tells EF that 0, the CLR default, means the
            // value has not been set.
            var art = runtimeEntityType.AddProperty(
                "Art",
                typeof(int),
                propertyInfo: typeof(MedDatUntersuchungen).GetProperty("Art", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MedDatUntersuchungen).GetField("<Art>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // Strategy None keeps SQL Server from treating this column as an identity. Every
            // property below repeats the same annotation.
            art.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            
            // ArztID is nullable, so a row can exist without the relationship built in
            // CreateForeignKey1.
            var arztID = runtimeEntityType.AddProperty(
                "ArztID",
                typeof(int?),
                propertyInfo: typeof(MedDatUntersuchungen).GetProperty("ArztID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MedDatUntersuchungen).GetField("<ArztID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            arztID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            
            var befund = runtimeEntityType.AddProperty(
                "Befund",
                typeof(string),
                propertyInfo: typeof(MedDatUntersuchungen).GetProperty("Befund", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MedDatUntersuchungen).GetField("<Befund>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            befund.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            
            // Only Datum uses PreferField, so EF reads and writes its auto-property backing field
            // directly instead of going through the property accessors. Its sentinel equals
            // default(DateTime).
            var datum = runtimeEntityType.AddProperty(
                "Datum",
                typeof(DateTime),
                propertyInfo: typeof(MedDatUntersuchungen).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MedDatUntersuchungen).GetField("<Datum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            
            var empfehlung = runtimeEntityType.AddProperty(
                "Empfehlung",
                typeof(string),
                propertyInfo: typeof(MedDatUntersuchungen).GetProperty("Empfehlung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MedDatUntersuchungen).GetField("<Empfehlung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            empfehlung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            
            // MedDatTeilnehmerID is the nullable column that CreateForeignKey3 turns into a
            // foreign key.
            var medDatTeilnehmerID = runtimeEntityType.AddProperty(
                "MedDatTeilnehmerID",
                typeof(int?),
                propertyInfo: typeof(MedDatUntersuchungen).GetProperty("MedDatTeilnehmerID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MedDatUntersuchungen).GetField("<MedDatTeilnehmerID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            medDatTeilnehmerID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            
            var tauglichkeit = runtimeEntityType.AddProperty(
                "Tauglichkeit",
                typeof(int?),
                propertyInfo: typeof(MedDatUntersuchungen).GetProperty("Tauglichkeit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MedDatUntersuchungen).GetField("<Tauglichkeit>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            tauglichkeit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            
            // There is one unnamed index on each foreign key column, ArztID and
            // MedDatTeilnehmerID. Together they are the two indexes counted in unnamedIndexCount.
            var index = runtimeEntityType.AddIndex(
                new[] { arztID });
            
            var index0 = runtimeEntityType.AddIndex(
                new[] { medDatTeilnehmerID });
            
            return runtimeEntityType;
        }
        
        /// <summary>
        /// This method makes ArztID a foreign key to the principal's key on ID. With ClientSetNull,
        /// deleting a principal makes EF set ArztID to null on tracked dependents, and they are not
        /// deleted.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ArztID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);
            
            // onDependent true places Arzt on this type, so each row reaches its single principal
            // through it.
            var arzt = declaringEntityType.AddNavigation("Arzt",
                runtimeForeignKey,
                onDependent: true,
                typeof(Kontakte),
                propertyInfo: typeof(MedDatUntersuchungen).GetProperty("Arzt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MedDatUntersuchungen).GetField("<Arzt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            
            // The inverse side is a List on Kontakte, holding every MedDatUntersuchungen row whose
            // ArztID points at that principal.
            var untersuchungen = principalEntityType.AddNavigation("MedDatUntersuchungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<MedDatUntersuchungen>),
                propertyInfo: typeof(Kontakte).GetProperty("MedDatUntersuchungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Kontakte).GetField("<MedDatUntersuchungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            
            return runtimeForeignKey;
        }
        
        /// <summary>
        /// This method links this type's ID to the principal's ID one-to-one. Because the key is
        /// required and unique, each row matches exactly one principal row, and Cascade removes the
        /// row when that principal is deleted. No navigation is added. ID is not among the
        /// properties Create adds, so it must already be found on the declaring type, for example
        /// through its base type.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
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
        /// This follows the pattern of CreateForeignKey1, but the principal key is PersonId rather
        /// than ID. MedDatTeilnehmerID therefore holds a PersonId value, and ClientSetNull again
        /// nulls it on tracked dependents when their principal is deleted.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MedDatTeilnehmerID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("PersonId") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);
            
            // MedDat is the reference from this type to its principal. Untersuchungen, below, is
            // the matching collection on the principal.
            var medDat = declaringEntityType.AddNavigation("MedDat",
                runtimeForeignKey,
                onDependent: true,
                typeof(MedDat),
                propertyInfo: typeof(MedDatUntersuchungen).GetProperty("MedDat", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MedDatUntersuchungen).GetField("<MedDat>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            
            var untersuchungen = principalEntityType.AddNavigation("Untersuchungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<MedDatUntersuchungen>),
                propertyInfo: typeof(MedDat).GetProperty("Untersuchungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MedDat).GetField("<Untersuchungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            
            return runtimeForeignKey;
        }
        
        /// <summary>
        /// Maps to ZALLELIO.MedDatUntersuchungen as a plain table, with no function, query or view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "MedDatUntersuchungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, EF does not use the SQL Server OUTPUT clause to read values
            // back in the statements it sends when saving this entity.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
