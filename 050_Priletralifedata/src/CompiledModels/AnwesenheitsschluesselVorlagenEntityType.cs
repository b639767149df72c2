/*
 * Describes one table's entity type for Entity Framework Core's runtime model: its six columns,
 * primary key, two indexes, two required foreign keys and the SQL Server table it maps to. Create
 * registers the properties, key and indexes on the model. CreateForeignKey1 and CreateForeignKey2
 * find the foreign-key columns by name with FindProperty, so they rely on Create having run first
 * on the same entity type. Each of them also adds a reference navigation on this entity and a list
 * navigation back on the principal. CreateAnnotations then attaches the schema, table and save
 * options.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.SqlServer.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage;
namespace Priletra.life.data.CompiledModels
{
    [EntityFrameworkInternal]
    public class AnwesenheitsschluesselVorlagenEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The capacities passed here match what this file adds: six AddProperty calls, two
            // navigations on this type, two foreign keys, two unnamed indexes and one key. Adding
            // or removing a member below means changing the matching count too.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen",
                typeof(Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen),
                baseEntityType,
                propertyCount: 6,
                navigationCount: 2,
                complexPropertyCount: 0,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID is the store-generated key. With ValueGenerated.OnAdd and sentinel 0, an entity
            // whose ID is still 0 when inserted gets its value from the database, while any other
            // value is taken as already set. PropertySaveBehavior.Throw makes changing ID after
            // the row is saved raise an error instead of being written.
            var ID = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // The IdentityColumn strategy tells the SQL Server provider the column is an IDENTITY
            // column, which is where the value for OnAdd comes from.
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // This is the foreign-key column used by CreateForeignKey1. ValueGenerated.Never means
            // the caller or navigation fixup must supply it. Here 0 is only the CLR default used
            // as sentinel, not a value the database fills in.
            var AnwesenheitsschluesselID = runtimeEntityType.AddProperty(
                "AnwesenheitsschluesselID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen).GetProperty("AnwesenheitsschluesselID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen).GetField("<AnwesenheitsschluesselID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            // The None strategy keeps the provider from treating this int column as an identity
            // column, which it could otherwise assume for an int.
            AnwesenheitsschluesselID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This is the foreign-key column used by CreateForeignKey2. It follows the same rules
            // as AnwesenheitsschluesselID: never generated and always set by the application.
            var AuftragstypID = runtimeEntityType.AddProperty(
                "AuftragstypID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen).GetProperty("AuftragstypID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen).GetField("<AuftragstypID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            AuftragstypID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Eigenschaften is the only property declared nullable: true, so it is the only column
            // that may hold NULL. Being a string, it needs no sentinel.
            var Eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            Eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Reihenfolge and Untermenue have no valueGenerated argument. Their sentinels 0 and
            // false are just the CLR defaults for int and bool.
            var Reihenfolge = runtimeEntityType.AddProperty(
                "Reihenfolge",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen).GetProperty("Reihenfolge", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen).GetField("<Reihenfolge>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            Reihenfolge.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var Untermenue = runtimeEntityType.AddProperty(
                "Untermenue",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen).GetProperty("Untermenue", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen).GetField("<Untermenue>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            Untermenue.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The primary key has the single column ID. The foreign-key methods look up the
            // principal's key the same way, by its ID property.
            var key = runtimeEntityType.AddKey(
                new[] { ID });
            runtimeEntityType.SetPrimaryKey(key);

            // Each foreign-key column gets its own single-column index, registered here without a
            // name. These are the two unnamed indexes counted above.
            var index = runtimeEntityType.AddIndex(
                new[] { AnwesenheitsschluesselID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { AuftragstypID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links AnwesenheitsschluesselID to the ID key of principalEntityType. The inverse
        /// navigation is resolved by reflection on the Anwesenheitsschluessel class, so the
        /// principal passed in must be the entity type of that class.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // required: true means every row must reference an existing principal, and unique:
            // false lets many rows share one principal. With DeleteBehavior.Cascade, deleting that
            // principal also deletes all of its dependent rows here.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AnwesenheitsschluesselID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: false);

            // onDependent: true puts this single-reference navigation on the dependent side. Its
            // property lookup also allows non-public properties, while the backing field is found
            // by its auto-property name.
            var Anwesenheitsschluessel = declaringEntityType.AddNavigation("Anwesenheitsschluessel",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Anwesenheitsschluessel),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen).GetProperty("Anwesenheitsschluessel", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen).GetField("<Anwesenheitsschluessel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // This collection navigation on the principal is typed
            // List<AnwesenheitsschluesselVorlagen>. It gathers every dependent whose
            // AnwesenheitsschluesselID equals the principal's ID.
            var AnwesenheitsschluesselVorlagen = principalEntityType.AddNavigation("AnwesenheitsschluesselVorlagen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("AnwesenheitsschluesselVorlagen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<AnwesenheitsschluesselVorlagen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, but for AuftragstypID. The principal here must be the
        /// entity type of the AuftraegeTypen class, because that class is reflected for the inverse
        /// navigation.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragstypID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: false);

            // The navigation is named Auftragstyp, but its CLR type is AuftraegeTypen. Names here
            // must match the entity class members exactly, or the reflection lookups return null.
            var Auftragstyp = declaringEntityType.AddNavigation("Auftragstyp",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.AuftraegeTypen),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen).GetProperty("Auftragstyp", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen).GetField("<Auftragstyp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The collection name AnwesenheitsschluesselVorlagen is the same as in
            // CreateForeignKey1. It does not clash because it is added to a different principal
            // type.
            var AnwesenheitsschluesselVorlagen = principalEntityType.AddNavigation("AnwesenheitsschluesselVorlagen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.AnwesenheitsschluesselVorlagen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeTypen).GetProperty("AnwesenheitsschluesselVorlagen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftraegeTypen).GetField("<AnwesenheitsschluesselVorlagen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// The entity maps to the table ZALLELIO.AnwesenheitsschluesselVorlagen. The null function,
        /// SQL query and view annotations mean it is read from and written to that table directly.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AnwesenheitsschluesselVorlagen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider does not use an OUTPUT clause to read back
            // values such as the generated ID when saving rows to this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
