/*
 * Describes to Entity Framework Core, in runtime model form, the link table that joins
 * Buchungslisten to Leistungsarten, so the model is built without scanning the entity class.
 * Create registers the entity type with its two int columns, a composite primary key and an index.
 * CreateForeignKey1 and CreateForeignKey2 then attach the two required relationships and their
 * navigations on both sides. CreateAnnotations sets the SQL Server table placement. Create has to
 * run before either foreign key method, because those look up the properties it adds by name.
 */
namespace Priletra.life.data.CompiledModels
{
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Priletra.life.data.EntityClasses;

    /// <summary>
    /// Runtime metadata for the BuchungslistenLeistungsarten link entity, built only from static
    /// methods that each take the model objects they change.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class BuchungslistenLeistungsartenEntityType
    {
        /// <summary>
        /// Adds the entity type to model and returns it for the later foreign key and annotation
        /// calls; baseEntityType stays null unless a caller passes a base type.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The counts size the entity's internal collections up front and match what this class
            // adds: two properties, one key, one unnamed index, two foreign keys and the two
            // dependent-side navigations.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.BuchungslistenLeistungsarten",
                typeof(global::Priletra.life.data.EntityClasses.BuchungslistenLeistungsarten),
                baseEntityType,
                propertyCount: 2,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Throw after save makes EF reject a change to this key part on an already saved row,
            // and sentinel 0 is the value EF reads as not yet set.
            var buchungslisteID = runtimeEntityType.AddProperty(
                "BuchungslisteID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungslistenLeistungsarten).GetProperty("BuchungslisteID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungslistenLeistungsarten).GetField("<BuchungslisteID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // None means SQL Server does not generate this column, so the caller must set both key
            // values before saving.
            buchungslisteID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Same rules as BuchungslisteID: part of the key, fixed after save, 0 counts as unset.
            var leistungsartID = runtimeEntityType.AddProperty(
                "LeistungsartID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungslistenLeistungsarten).GetProperty("LeistungsartID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungslistenLeistungsarten).GetField("<LeistungsartID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // The property is named LeistungsartID in C# but is read from and written to the
            // database column KostenartID, so raw SQL and migrations must use KostenartID.
            leistungsartID.AddAnnotation("Relational:ColumnName", "KostenartID");
            leistungsartID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key is the pair, so one Buchungsliste can hold many Leistungsarten and
            // each pairing can appear once; for example (5, 12) and (5, 13) may both exist, but
            // (5, 12) cannot appear twice.
            var key = runtimeEntityType.AddKey(
                new Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] { buchungslisteID, leistungsartID });
            runtimeEntityType.SetPrimaryKey(key);
            // The key's first column is BuchungslisteID, so this separate index on LeistungsartID
            // lets lookups by Leistungsart alone avoid a full scan.
            var index = runtimeEntityType.AddIndex(
                new Microsoft.EntityFrameworkCore.Metadata.RuntimeProperty[] { leistungsartID });
            return runtimeEntityType;
        }

        /// <summary>
        /// Links BuchungslisteID to the key on the principal's ID property; the principal entity
        /// type must already hold an ID property and a key on it.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Restrict blocks deleting a Buchungsliste that still has link rows, required means
            // every link row needs a Buchungsliste, and unique false allows many rows per
            // Buchungsliste.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BuchungslisteID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict,
                required: true,
                unique: false);

            // Reference navigation on the link row back to its Buchungsliste, bound to the
            // auto-property backing field so EF can set it directly.
            var buchungsliste = declaringEntityType.AddNavigation("Buchungsliste",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Buchungslisten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungslistenLeistungsarten).GetProperty("Buchungsliste", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungslistenLeistungsarten).GetField("<Buchungsliste>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            // Collection navigation on Buchungslisten, typed as List, that gathers every link row
            // pointing at that list.
            var leistungsarten = principalEntityType.AddNavigation("Leistungsarten",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.BuchungslistenLeistungsarten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Buchungslisten).GetProperty("Leistungsarten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Buchungslisten).GetField("<Leistungsarten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Mirror of CreateForeignKey1 for the other side: ties LeistungsartID to the ID key of the
        /// Leistungsarten entity type passed as principal.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Same Restrict, required and non-unique settings, so a Leistungsart with link rows
            // cannot be deleted while they remain.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LeistungsartID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict,
                required: true,
                unique: false);

            // Reference navigation from the link row to its Leistungsart.
            var leistungsart = declaringEntityType.AddNavigation("Leistungsart",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Leistungsarten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungslistenLeistungsarten).GetProperty("Leistungsart", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.BuchungslistenLeistungsarten).GetField("<Leistungsart>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            // Collection navigation on Leistungsarten listing the link rows that point at it.
            var buchungslistenLeistungsarten = principalEntityType.AddNavigation("BuchungslistenLeistungsarten",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.BuchungslistenLeistungsarten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Leistungsarten).GetProperty("BuchungslistenLeistungsarten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Leistungsarten).GetField("<BuchungslistenLeistungsarten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to a plain table, not a function, SQL query or view; the null entries
        /// state explicitly that those mappings are absent.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the QCASH schema, so SQL addresses it as
            // QCASH.BuchungslistenKostenarten.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name uses Kostenarten, not Leistungsarten, matching the KostenartID column
            // name.
            runtimeEntityType.AddAnnotation("Relational:TableName", "BuchungslistenKostenarten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves for this table do not read values back through an
            // OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
