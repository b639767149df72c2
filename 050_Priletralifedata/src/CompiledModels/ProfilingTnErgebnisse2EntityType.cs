/*
 * Builds the runtime EF Core metadata for the ProfilingTnErgebnisse2 entity by hand instead of
 * from model building at startup. Create registers the type with two nullable string columns, an
 * int KompetenzID and a long ProfilingTnID, plus one index on each of those two ID columns. The
 * three CreateForeignKey methods then link the type by its ID column, to Kompetenzen and to
 * ProfilingTn, and the last two add navigations in both directions. They depend on properties that
 * Create has already added, so Create must run first, and CreateAnnotations adds the table
 * mapping.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion.Internal;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class ProfilingTnErgebnisse2EntityType
    {
        /// <summary>
        /// Returns the new entity type so the caller can hand it to the CreateForeignKey methods
        /// and to CreateAnnotations as their declaring type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what this class adds: four properties, two navigations on this type
            // (Kompetenz and ProfilingTn), three foreign keys and two unnamed indexes. Adding or
            // removing any of these means changing the matching count here as well.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ProfilingTnErgebnisse2",
                typeof(Priletra.life.data.EntityClasses.ProfilingTnErgebnisse2),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                discriminatorValue: "ProfilingTnErgebnisse2",
                propertyCount: 4,
                navigationCount: 2,
                complexPropertyCount: 0,
                foreignKeyCount: 3,
                unnamedIndexCount: 2,
                namedIndexCount: 0);

            // The sentinel null is the value EF treats as "not set" for this nullable column.
            // PreferField makes EF read and write the auto-property's backing field directly,
            // bypassing any logic in the setter.
            var Bewertung = runtimeEntityType.AddProperty(
                "Bewertung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ProfilingTnErgebnisse2).GetProperty("Bewertung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ProfilingTnErgebnisse2).GetField("<Bewertung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                afterSaveBehavior: PropertySaveBehavior.Save,
                propertyAccessMode: PropertyAccessMode.PreferField);
            // The None strategy stops SQL Server from treating this column as an identity or
            // sequence column, so the value always comes from the application.
            Bewertung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var Foerderbedarf = runtimeEntityType.AddProperty(
                "Foerderbedarf",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ProfilingTnErgebnisse2).GetProperty("Foerderbedarf", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ProfilingTnErgebnisse2).GetField("<Foerderbedarf>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                afterSaveBehavior: PropertySaveBehavior.Save,
                propertyAccessMode: PropertyAccessMode.PreferField);
            Foerderbedarf.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // KompetenzID is a non-nullable int, and its sentinel of 0 is how EF recognises an
            // unset value. Save as the after-save behavior lets an update change the column, which
            // moves the row to another Kompetenzen.
            var KompetenzID = runtimeEntityType.AddProperty(
                "KompetenzID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ProfilingTnErgebnisse2).GetProperty("KompetenzID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ProfilingTnErgebnisse2).GetField("<KompetenzID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0,
                afterSaveBehavior: PropertySaveBehavior.Save,
                propertyAccessMode: PropertyAccessMode.PreferField);
            KompetenzID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ProfilingTnID works like KompetenzID but is a long, so its sentinel has to be 0L to
            // match the CLR type.
            var ProfilingTnID = runtimeEntityType.AddProperty(
                "ProfilingTnID",
                typeof(long),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ProfilingTnErgebnisse2).GetProperty("ProfilingTnID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ProfilingTnErgebnisse2).GetField("<ProfilingTnID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0L,
                afterSaveBehavior: PropertySaveBehavior.Save,
                propertyAccessMode: PropertyAccessMode.PreferField);
            ProfilingTnID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The index is not unique, so many rows may share one KompetenzID. It backs the
            // foreign key that CreateForeignKey2 builds on this column.
            var index = runtimeEntityType.AddIndex(
                new[] { KompetenzID });

            // Also not unique, this index backs the ProfilingTnID foreign key from
            // CreateForeignKey3, where one ProfilingTn owns many result rows.
            var index0 = runtimeEntityType.AddIndex(
                new[] { ProfilingTnID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links this type's ID to the principal's ID. Create adds no ID property, so FindProperty
        /// has to resolve it from elsewhere on the type, for example baseEntityType.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Because required is true and the delete is cascaded, each row needs a matching
            // principal, and deleting the principal deletes this row.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The dependent column is KompetenzID, which points at the principal's ID key. Cascade
            // means deleting a Kompetenzen row also deletes its result rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KompetenzID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade);

            // The Kompetenz reference lives on the dependent side, on this type, and points at a
            // single Kompetenzen.
            var Kompetenz = declaringEntityType.AddNavigation("Kompetenz",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Kompetenzen),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ProfilingTnErgebnisse2).GetProperty("Kompetenz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ProfilingTnErgebnisse2).GetField("<Kompetenz>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // This is the inverse collection on Kompetenzen. Its List type has to match the
            // declared property, or the reflection lookup and the field access fail.
            var ProfilingTnErgebnisse2 = principalEntityType.AddNavigation("ProfilingTnErgebnisse2",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.ProfilingTnErgebnisse2>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Kompetenzen).GetProperty("ProfilingTnErgebnisse2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Kompetenzen).GetField("<ProfilingTnErgebnisse2>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Same shape as CreateForeignKey2, but for ProfilingTnID. Deleting a ProfilingTn
            // cascades to all of its result rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ProfilingTnID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade);

            var ProfilingTn = declaringEntityType.AddNavigation("ProfilingTn",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.ProfilingTn),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ProfilingTnErgebnisse2).GetProperty("ProfilingTn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ProfilingTnErgebnisse2).GetField("<ProfilingTn>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // The collection on ProfilingTn is named Ergebnisse, not after this type, so renaming
            // either property means changing the string here as well as the GetProperty and
            // GetField lookups.
            var Ergebnisse = principalEntityType.AddNavigation("Ergebnisse",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.ProfilingTnErgebnisse2>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ProfilingTn).GetProperty("Ergebnisse", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ProfilingTn).GetField("<Ergebnisse>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // Each CreateForeignKey method returns its key so the caller can keep it with the
            // model. Only the navigations on this type count toward navigationCount in Create.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Only relational and SQL Server mapping annotations are set here. Keys, indexes and
        /// navigations come from the methods above and do not depend on this call.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Maps the entity to table ZALLELIO.ProfilingTnErgebnisse2. The null function, SQL query
            // and view entries make it a plain table mapping. Turning off the OUTPUT clause makes
            // SQL Server saves use a form that still works when the table has triggers.
            runtimeEntityType.AddAnnotations(
                new Dictionary<string, object>
                {
                    { "Relational:FunctionName", null },
                    { "Relational:Schema", "ZALLELIO" },
                    { "Relational:SqlQuery", null },
                    { "Relational:TableName", "ProfilingTnErgebnisse2" },
                    { "Relational:ViewName", null },
                    { "Relational:ViewSchema", null },
                    { "SqlServer:UseSqlOutputClause", false }
                });
        }
    }
}
