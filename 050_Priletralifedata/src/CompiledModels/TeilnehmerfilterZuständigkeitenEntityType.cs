/*
 * Registers the TeilnehmerfilterZuständigkeiten entity type in an EF Core RuntimeModel and maps it
 * to table TeilnehmerfilterZuständigkeiten in schema FILTER. Create adds the type, its int
 * TeilnehmerfilterID property and a non-unique index on that property. Create must run before
 * CreateForeignKey2, because that method looks up TeilnehmerfilterID on the declaring type.
 * CreateForeignKey1 links ID one-to-one to the principal's ID. CreateForeignKey2 links many rows
 * to one Teilnehmerfilter and adds navigations on both sides.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;

#pragma warning disable 219, 612, 618
#nullable disable annotations

namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class TeilnehmerfilterZuständigkeitenEntityType
    {
        /// <summary>
        /// The counts passed below match what this class adds to the type: one property, one
        /// navigation, two foreign keys and one unnamed index.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.TeilnehmerfilterZuständigkeiten",
                typeof(TeilnehmerfilterZuständigkeiten),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                discriminatorValue: "TeilnehmerfilterZuständigkeiten",
                propertyCount: 1,
                navigationCount: 1,
                foreignKeyCount: 2,
                unnamedIndexCount: 1);

            // DeclaredOnly means the property and its auto-property backing field must be declared
            // on TeilnehmerfilterZuständigkeiten itself. The ! operator does no runtime check, so
            // a missing member gives null.
            var tEFilterId = runtimeEntityType.AddProperty(
                "TeilnehmerfilterID",
                typeof(int),
                propertyInfo: typeof(TeilnehmerfilterZuständigkeiten).GetProperty("TeilnehmerfilterID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(TeilnehmerfilterZuständigkeiten).GetField("<TeilnehmerfilterID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            // With strategy None, values for this column are not produced by the database and must
            // come from the application.
            tEFilterId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The index is unnamed and non-unique, so many rows may share one TeilnehmerfilterID.
            var index = runtimeEntityType.AddIndex(
                new[] { tEFilterId },
                name: null,
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// The principal must have a key on its ID property.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ID must already be findable on the declaring type, since Create adds only
            // TeilnehmerfilterID. With unique set to true, each principal row has at most one
            // dependent here. No navigation is added for this key.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Unlike CreateForeignKey1, this key is not unique, so one Teilnehmerfilter can own many
        /// rows. Cascade deletes those rows along with it.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnehmerfilterID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // This navigation is on the dependent side and holds the single Teilnehmerfilter
            // reference.
            var teilnehmerfilter = declaringEntityType.AddNavigation("Teilnehmerfilter",
                runtimeForeignKey,
                onDependent: true,
                typeof(Teilnehmerfilter),
                propertyInfo: typeof(TeilnehmerfilterZuständigkeiten).GetProperty("Teilnehmerfilter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(TeilnehmerfilterZuständigkeiten).GetField("<Teilnehmerfilter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);

            // This is the inverse navigation on the principal, a List collection that gathers
            // every row pointing at that Teilnehmerfilter.
            var zuständigkeiten = principalEntityType.AddNavigation("Zuständigkeiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<TeilnehmerfilterZuständigkeiten>),
                propertyInfo: typeof(Teilnehmerfilter).GetProperty("Zuständigkeiten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Teilnehmerfilter).GetField("<Zuständigkeiten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);

            return runtimeForeignKey;
        }

        /// <summary>
        /// The null values state that the type maps to a table, not to a view, function or raw SQL
        /// query.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "TeilnehmerfilterZuständigkeiten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, SQL Server saves for this table are done without an OUTPUT
            // clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
