/*
 * Builds the runtime Entity Framework Core metadata for the ProfilingTnWerte entity as a
 * precompiled part of the model. Create must run first: it registers the entity, its four scalar
 * properties and one index per foreign-key column. The CreateForeignKey methods then look those
 * properties up by name and link each one to a principal's ID key. Three of them also add a
 * reference navigation on this entity and a List collection back on the principal.
 * CreateAnnotations finally maps the entity to its table. Every method only changes the metadata
 * objects passed in, and the class keeps no state of its own.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// A compiled version of the entity type 'ProfilingTnWerte'.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1506:Avoid excessive class coupling", Justification = "Generated code.")]
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class ProfilingTnWerteEntityType
    {
        /// <summary>
        /// Registers the entity on the given RuntimeModel and returns it, so the caller can hand
        /// the same RuntimeEntityType to the CreateForeignKey methods and CreateAnnotations
        /// afterwards.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity's member collections and match what this class adds: four
            // properties, three navigations (Indikator, Punkte, TnFormular), four foreign keys
            // from CreateForeignKey1 to 4, and the three indexes below.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ProfilingTnWerte",
                typeof(global::Priletra.life.data.EntityClasses.ProfilingTnWerte),
                baseEntityType,
                discriminatorValue: "ProfilingTnWerte",
                propertyCount: 4,
                navigationCount: 3,
                foreignKeyCount: 4,
                unnamedIndexCount: 3);

            // Each property is bound to both its public PropertyInfo and the auto-property backing
            // field, so EF can read and write values through the field. The null-forgiving-free
            // lookups here return null if a member is renamed on the entity class.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTnWerte).GetProperty("Bemerkungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTnWerte).GetField("<Bemerkungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // None means the database neither generates nor supplies this column's value, so
            // whatever the entity holds is written as is.
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // IndikatorID is a non-nullable int, and the sentinel 0 is the value EF compares
            // against to treat the property as not set. A new row carrying IndikatorID 0 therefore
            // counts as having no value.
            var indikatorID = runtimeEntityType.AddProperty(
                "IndikatorID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTnWerte).GetProperty("IndikatorID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTnWerte).GetField("<IndikatorID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            // No identity or sequence is used for this column; it carries the foreign key to an
            // indicator that already exists.
            indikatorID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // PunkteID is int? and nullable, so it needs no sentinel, and null simply means the
            // row has no linked entry. That is what lets the relationship in CreateForeignKey3 be
            // optional.
            var punkteID = runtimeEntityType.AddProperty(
                "PunkteID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTnWerte).GetProperty("PunkteID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTnWerte).GetField("<PunkteID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            punkteID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The sentinel must have the property's CLR type, which is why it is 0L for this long
            // column rather than 0.
            var tnFormularID = runtimeEntityType.AddProperty(
                "TnFormularID",
                typeof(long),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTnWerte).GetProperty("TnFormularID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTnWerte).GetField("<TnFormularID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0L);
            tnFormularID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Each foreign-key column gets its own single-column index, in the same order the
            // columns were added, so lookups and joins on each key can use an index.
            var idx0 = runtimeEntityType.AddIndex(
                new[] { indikatorID });
            var idx1 = runtimeEntityType.AddIndex(
                new[] { punkteID });
            var idx2 = runtimeEntityType.AddIndex(
                new[] { tnFormularID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Relates this entity's ID one-to-one to the principal's ID key and adds no navigation on
        /// either side.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // unique: true makes this one-to-one, and Restrict blocks deleting a principal row
            // that still has a matching row here. The ! operators assume both ID properties and
            // the principal's key on ID are already registered, so this must run after both entity
            // types are fully created.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict,
                unique: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links IndikatorID to the principal's ID key and adds the navigation pair for that link.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // required: true pairs with the non-nullable IndikatorID, so every row must point to
            // an indicator. Restrict refuses deletion of an indicator that still has values rather
            // than cascading it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("IndikatorID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict,
                required: true);

            // onDependent: true places this reference navigation on the entity holding
            // IndikatorID. Its type must match the principal's CLR type,
            // ProfilingVorlagenIndikatoren.
            var indikator = declaringEntityType.AddNavigation("Indikator",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.ProfilingVorlagenIndikatoren),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTnWerte).GetProperty("Indikator", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTnWerte).GetField("<Indikator>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse side is a List collection on the principal, bound to that class's own
            // property and backing field. Loading an indicator with this navigation gathers all
            // rows whose IndikatorID equals its ID.
            var profilingTnWerte = principalEntityType.AddNavigation("ProfilingTnWerte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.ProfilingTnWerte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingVorlagenIndikatoren).GetProperty("ProfilingTnWerte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingVorlagenIndikatoren).GetField("<ProfilingTnWerte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links PunkteID to the principal's ID key. Because neither required nor deleteBehavior is
        /// passed, the relationship is optional and uses the library's default delete behaviour,
        /// which fits the nullable PunkteID.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PunkteID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // Reference from a row to its optional ProfilingVorlagenPunkte entry; it stays null
            // when PunkteID is null.
            var punkte = declaringEntityType.AddNavigation("Punkte",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.ProfilingVorlagenPunkte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTnWerte).GetProperty("Punkte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTnWerte).GetField("<Punkte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Collection back from a ProfilingVorlagenPunkte entry to every row that references
            // it.
            var profilingTnWerte = principalEntityType.AddNavigation("ProfilingTnWerte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.ProfilingTnWerte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingVorlagenPunkte).GetProperty("ProfilingTnWerte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingVorlagenPunkte).GetField("<ProfilingTnWerte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links TnFormularID to the principal's ID key. The principal must expose an ID whose key
        /// type matches the long TnFormularID.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey4(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // As with IndikatorID, the link is required and Restrict, so a ProfilingTnFormulare
            // row cannot be deleted while values still reference it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TnFormularID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict,
                required: true);

            // Reference from a row to the form it belongs to.
            var tnFormular = declaringEntityType.AddNavigation("TnFormular",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.ProfilingTnFormulare),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTnWerte).GetProperty("TnFormular", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTnWerte).GetField("<TnFormular>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Gives each ProfilingTnFormulare a List of its rows here, the third principal type to
            // carry a navigation named ProfilingTnWerte.
            var profilingTnWerte = principalEntityType.AddNavigation("ProfilingTnWerte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.ProfilingTnWerte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTnFormulare).GetProperty("ProfilingTnWerte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ProfilingTnFormulare).GetField("<ProfilingTnWerte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Supplies the relational mapping and must run on the entity returned by Create. The null
        /// entries state that the entity is mapped to a table and not to a function, raw SQL query
        /// or view.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the ZALLELIO schema, so SQL is generated as ZALLELIO.ProfilingTnWerte
            // rather than in the default schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is stated explicitly, so generated SQL uses ProfilingTnWerte whatever
            // the naming conventions would produce.
            runtimeEntityType.AddAnnotation("Relational:TableName", "ProfilingTnWerte");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider does not use an OUTPUT clause to read back
            // values when saving rows of this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
