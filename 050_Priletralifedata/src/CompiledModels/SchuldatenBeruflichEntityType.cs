/*
 * Builds the runtime Entity Framework Core model entry for the SchuldatenBeruflich entity. Create
 * registers four columns and an index. CreateForeignKey1 and CreateForeignKey2 link the entity to
 * two principal types, and CreateAnnotations maps it to a table. Create must run first, because
 * both foreign-key methods look up properties by name on the type it returned. CreateForeignKey2
 * also adds a collection navigation to the principal type, so that type must already exist in the
 * same model.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Static factory holder: it keeps no state, and every method works on the model objects passed
    /// to it.
    /// </summary>
    [EntityFrameworkInternal]
    public class SchuldatenBeruflichEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type's internal collections and match what this class adds. One
            // navigation is added here in CreateForeignKey2, and its partner lands on the
            // principal type.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.SchuldatenBeruflich",
                typeof(global::Priletra.life.data.EntityClasses.SchuldatenBeruflich),
                baseEntityType,
                discriminatorValue: "SchuldatenBeruflich",
                propertyCount: 4,
                navigationCount: 1,
                foreignKeyCount: 2,
                unnamedIndexCount: 1);

            // Nullable text up to 50 characters. The fieldInfo lets EF read and write the
            // auto-property's backing field directly, bypassing the setter.
            var abschlussklasse = runtimeEntityType.AddProperty(
                "Abschlussklasse",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBeruflich).GetProperty("Abschlussklasse", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBeruflich).GetField("<Abschlussklasse>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50);
            // None means no identity or sequence is set up for the column. The same holds for
            // every property here.
            abschlussklasse.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same pattern as Abschlussklasse, but allows up to 200 characters.
            var gruppe = runtimeEntityType.AddProperty(
                "Gruppe",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBeruflich).GetProperty("Gruppe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBeruflich).GetField("<Gruppe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200);
            gruppe.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var lehrer = runtimeEntityType.AddProperty(
                "Lehrer",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBeruflich).GetProperty("Lehrer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBeruflich).GetField("<Lehrer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200);
            lehrer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable int with sentinel 0, so EF treats an unset value of 0 as "not
            // assigned". It holds the foreign key used by CreateForeignKey2.
            var schuldatenTeilnehmerID = runtimeEntityType.AddProperty(
                "SchuldatenTeilnehmerID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBeruflich).GetProperty("SchuldatenTeilnehmerID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBeruflich).GetField("<SchuldatenTeilnehmerID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: 0);
            schuldatenTeilnehmerID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // This unnamed index backs the SchuldatenTeilnehmerID foreign key and is the one
            // counted in unnamedIndexCount.
            runtimeEntityType.AddIndex(new[] { schuldatenTeilnehmerID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links this type's ID to the principal's ID key. FindProperty also searches base types,
        /// so ID need not be among the four properties Create adds. Because the key is required and
        /// unique, there is at most one dependent per principal row. ClientSetNull only nulls
        /// tracked references in memory and issues no database cascade.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true,
                unique: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Unlike CreateForeignKey1, this key is not unique, so one principal can have many
        /// SchuldatenBeruflich rows. The principal key is TeilnehmerID, not ID, so that key must
        /// already be defined on the principal type, or FindKey finds nothing.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SchuldatenTeilnehmerID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("TeilnehmerID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // The dependent-side reference back to Schuldaten is eager loaded, so queries for
            // SchuldatenBeruflich include it without an explicit Include.
            var schuldaten = declaringEntityType.AddNavigation("Schuldaten",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Schuldaten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBeruflich).GetProperty("Schuldaten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.SchuldatenBeruflich).GetField("<Schuldaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            // The inverse collection is typed as List and is also eager loaded. Loading a
            // Schuldaten therefore pulls in all of its SchuldatenBeruflich rows.
            var beruflich = principalEntityType.AddNavigation("Beruflich",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.SchuldatenBeruflich>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("Beruflich", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<Beruflich>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            // Only the key is returned. The two navigations are reachable through it.
            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, query and view annotations leave the entity mapped only to the table
            // named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the ZALLELIO schema, not dbo. Queries and migrations must use that
            // schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "SchuldatenBeruflich");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, saves for this table are generated without an SQL OUTPUT
            // clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
