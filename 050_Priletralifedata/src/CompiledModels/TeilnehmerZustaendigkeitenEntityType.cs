/*
 * Adds the TeilnehmerZustaendigkeiten entity to a prebuilt Entity Framework Core runtime model and
 * maps it to table QBASE.TeilnehmerZustaendigkeiten. Create adds the entity type under a base type
 * and a discriminator value, declares one column, TeilnahmeverlaufID, and indexes it. Both foreign
 * key methods look properties and keys up by name on the entity types they are given, so Create
 * must already have run for both sides. The first key ties this type's ID one-to-one to a
 * principal's ID, and the second links many rows to one Teilnahmeverlauf with a navigation in each
 * direction.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class TeilnehmerZustaendigkeitenEntityType
    {
        /// <summary>
        /// Declares no key of its own (no keyCount), and ID is not added here, so both come from
        /// the base entity type passed in.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.TeilnehmerZustaendigkeiten",
                typeof(global::Priletra.life.data.EntityClasses.TeilnehmerZustaendigkeiten),
                baseEntityType,
                sharedClrType: false,
                discriminatorValue: "TeilnehmerZustaendigkeiten",
                propertyCount: 1,
                navigationCount: 1,
                complexPropertyCount: 0,
                foreignKeyCount: 2,
                unnamedIndexCount: 1);

            // PreferField makes EF read and write the compiler-generated backing field rather than
            // going through the property; sentinel 0 is the value EF treats as not set.
            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerZustaendigkeiten).GetProperty("TeilnahmeverlaufID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerZustaendigkeiten).GetField("<TeilnahmeverlaufID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            // None keeps this int column from being a SQL Server identity column, so its value is
            // supplied rather than generated by the database.
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This unnamed index covers the column used by the second foreign key, so lookups of
            // every row for one Teilnahmeverlauf can use it.
            var index = runtimeEntityType.AddIndex(
                new[] { teilnahmeverlaufID });

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindProperty finds ID through the base type. unique: true makes this a one-to-one
            // link, and Cascade deletes this row when the principal with the same ID is deleted.
            // The ! operators only suppress nullable warnings and add no check.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true);

            return runtimeForeignKey;
        }

        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Not unique, so many rows may point to one principal. Because the key is required and
            // uses Cascade, each row needs a Teilnahmeverlauf and is deleted along with it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent: true places this reference navigation on TeilnehmerZustaendigkeiten
            // itself.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerZustaendigkeiten).GetProperty("Teilnahmeverlauf", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerZustaendigkeiten).GetField("<Teilnahmeverlauf>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection is added to the principal and typed as List, so
            // Teilnahmeverlauf.Zustaendigkeiten holds every row linked through this key.
            var zustaendigkeiten = principalEntityType.AddNavigation("Zustaendigkeiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.TeilnehmerZustaendigkeiten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Zustaendigkeiten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Zustaendigkeiten>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query, view name and view schema leave the type mapped only to
            // the table named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "TeilnehmerZustaendigkeiten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false makes SQL Server saves for this table run without an OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
