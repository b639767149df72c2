/*
 * Builds the runtime Entity Framework Core metadata for the ProfilingTnErgebnisse1 entity so the
 * model can be loaded without being discovered by reflection at startup. Create registers the
 * entity type with four scalar properties and two single-column indexes. The three
 * CreateForeignKey methods then link it to its principal types, and CreateAnnotations attaches the
 * relational table mapping. Create must run before the foreign-key methods, because they look up
 * properties by name with FindProperty. Each principal type must already have a key on its "ID"
 * property.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marked as Entity Framework internal, so this type is meant to be called by the model builder
    /// and not by application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class ProfilingTnErgebnisse1EntityType
    {
        /// <summary>
        /// The counts passed to AddEntityType must match what gets attached to this type: four
        /// properties here, two indexes here, three foreign keys from CreateForeignKey1 to
        /// CreateForeignKey3, and two navigations, Kompetenz and TnFormular. The inverse
        /// collections are counted on the principal types instead.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The discriminator value marks rows of this type when the entity type sits in a
            // hierarchy, which the optional baseEntityType parameter allows.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ProfilingTnErgebnisse1",
                typeof(ProfilingTnErgebnisse1),
                baseEntityType,
                discriminatorValue: "ProfilingTnErgebnisse1",
                propertyCount: 4,
                navigationCount: 2,
                foreignKeyCount: 3,
                unnamedIndexCount: 2);

            // PreferField makes EF read and write the compiler-generated backing field directly
            // rather than going through the property accessors; nullable: true leaves the column
            // optional.
            var bewertung = runtimeEntityType.AddProperty(
                "Bewertung",
                typeof(string),
                propertyInfo: typeof(ProfilingTnErgebnisse1).GetProperty("Bewertung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ProfilingTnErgebnisse1).GetField("<Bewertung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // Strategy None keeps SQL Server from treating this column as an identity or sequence
            // column; the same annotation is repeated for every property.
            bewertung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var foerderbedarf = runtimeEntityType.AddProperty(
                "Foerderbedarf",
                typeof(string),
                propertyInfo: typeof(ProfilingTnErgebnisse1).GetProperty("Foerderbedarf", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ProfilingTnErgebnisse1).GetField("<Foerderbedarf>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            foerderbedarf.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel is the value EF treats as "not set"; for example, a new entity whose
            // KompetenzID is still 0 is considered to have no value for it.
            var kompetenzID = runtimeEntityType.AddProperty(
                "KompetenzID",
                typeof(int),
                propertyInfo: typeof(ProfilingTnErgebnisse1).GetProperty("KompetenzID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ProfilingTnErgebnisse1).GetField("<KompetenzID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            kompetenzID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same pattern as KompetenzID, but the column is a long, so the sentinel must be the
            // long literal 0L to match the CLR type.
            var tnFormularID = runtimeEntityType.AddProperty(
                "TnFormularID",
                typeof(long),
                propertyInfo: typeof(ProfilingTnErgebnisse1).GetProperty("TnFormularID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ProfilingTnErgebnisse1).GetField("<TnFormularID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0L);
            tnFormularID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Each foreign-key column gets its own non-unique, unnamed index, matching
            // unnamedIndexCount: 2.
            var index = runtimeEntityType.AddIndex(
                new[] { kompetenzID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { tnFormularID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Maps the type's own "ID" onto the principal's "ID" as a unique, required key, which
        /// gives a one-to-one link that shares the primary key. "ID" is not added by Create, so it
        /// has to be found on the declaring type through its base type. No navigation is added for
        /// this link.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Many-to-one link to Kompetenzen through KompetenzID; because it is not unique, many
            // result rows can point to one Kompetenz, and deleting that Kompetenz cascades to
            // them.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KompetenzID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation on the dependent side, so each result exposes the Kompetenz its
            // KompetenzID points to.
            var kompetenz = declaringEntityType.AddNavigation("Kompetenz",
                runtimeForeignKey,
                onDependent: true,
                typeof(Kompetenzen),
                propertyInfo: typeof(ProfilingTnErgebnisse1).GetProperty("Kompetenz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ProfilingTnErgebnisse1).GetField("<Kompetenz>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // Inverse collection on Kompetenzen; it is typed as List, so EF fills it with every
            // result that shares that Kompetenz's ID.
            var profilingTnErgebnisse = principalEntityType.AddNavigation("ProfilingTnErgebnisse1",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<ProfilingTnErgebnisse1>),
                propertyInfo: typeof(Kompetenzen).GetProperty("ProfilingTnErgebnisse1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Kompetenzen).GetField("<ProfilingTnErgebnisse1>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required many-to-one link to ProfilingTnFormulare through TnFormularID; deleting a
            // form cascades to all of its results.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TnFormularID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            var tnFormular = declaringEntityType.AddNavigation("TnFormular",
                runtimeForeignKey,
                onDependent: true,
                typeof(ProfilingTnFormulare),
                propertyInfo: typeof(ProfilingTnErgebnisse1).GetProperty("TnFormular", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ProfilingTnErgebnisse1).GetField("<TnFormular>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // The form's Ergebnisse list is the inverse of TnFormular and shares the same foreign
            // key, so both ends stay consistent when EF fixes up relationships.
            var ergebnisse = principalEntityType.AddNavigation("Ergebnisse",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<ProfilingTnErgebnisse1>),
                propertyInfo: typeof(ProfilingTnFormulare).GetProperty("Ergebnisse", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ProfilingTnFormulare).GetField("<Ergebnisse>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view annotations state that this type maps only to
            // the table named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the ZALLELIO schema rather than the default one.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ProfilingTnErgebnisse1");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SaveChanges does not use an OUTPUT clause when writing rows to this
            // table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
