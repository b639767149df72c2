/*
 * Describes to Entity Framework Core, at runtime, how the AnwesenheitsschluesselMandanten entity
 * maps to SQL Server. Create registers the type with its seven scalar properties and two indexes.
 * The three CreateForeignKey methods then link it to its principal types, and CreateAnnotations
 * sets the table and schema. The foreign-key methods look up properties and keys by name, so they
 * need Create to have run on this type and the principal's key on ID to exist first. The methods
 * share no state beyond the RuntimeModel and entity types passed between them.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the class as Entity Framework internal infrastructure, so EF's analyzer warns if
    /// application code uses it directly.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class AnwesenheitsschluesselMandantenEntityType
    {
        /// <summary>
        /// Registers the entity type in the model and returns it so the foreign-key and annotation
        /// methods can extend it later; baseEntityType lets the type inherit members, and the
        /// discriminator value tells EF which stored rows belong to this type.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The counts presize EF's collections and match what the methods here add: seven
            // properties and two indexes in Create, three foreign keys from the CreateForeignKey
            // methods, and two navigations on this type from methods 1 and 3.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten",
                typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten),
                baseEntityType,
                discriminatorValue: "AnwesenheitsschluesselMandanten",
                propertyCount: 7,
                navigationCount: 2,
                foreignKeyCount: 3,
                unnamedIndexCount: 2);

            // Nullable foreign-key column with value generation set to Never, so the application
            // must set it; null is allowed and means the row has no Anwesenheitsschluessel link.
            // Both the public property and its auto-property backing field are given, so EF can
            // read and write the field directly without calling the setter.
            var anwesenheitsschluesselID = runtimeEntityType.AddProperty(
                "AnwesenheitsschluesselID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten).GetProperty("AnwesenheitsschluesselID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten).GetField("<AnwesenheitsschluesselID>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            // None keeps SQL Server from treating this int column as IDENTITY; the same annotation
            // is repeated on every property here.
            anwesenheitsschluesselID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-nullable flag with sentinel false: EF treats false, the CLR default, as the
            // value meaning "not set" when deciding whether a store default applies.
            var istAUBFolgeSchlüssel = runtimeEntityType.AddProperty(
                "IstAUBFolgeSchlüssel",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten).GetProperty("IstAUBFolgeSchlüssel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten).GetField("<IstAUBFolgeSchlüssel>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                sentinel: false);
            istAUBFolgeSchlüssel.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istAUBKindkrankSchlüssel = runtimeEntityType.AddProperty(
                "IstAUBKindkrankSchlüssel",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten).GetProperty("IstAUBKindkrankSchlüssel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten).GetField("<IstAUBKindkrankSchlüssel>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                sentinel: false);
            istAUBKindkrankSchlüssel.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istAUBSchlüssel = runtimeEntityType.AddProperty(
                "IstAUBSchlüssel",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten).GetProperty("IstAUBSchlüssel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten).GetField("<IstAUBSchlüssel>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                sentinel: false);
            istAUBSchlüssel.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var istUrlaubSchlüssel = runtimeEntityType.AddProperty(
                "IstUrlaubSchlüssel",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten).GetProperty("IstUrlaubSchlüssel", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten).GetField("<IstUrlaubSchlüssel>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                sentinel: false);
            istUrlaubSchlüssel.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Second nullable foreign key, used by CreateForeignKey3 to reach Mandanten; like
            // AnwesenheitsschluesselID it is never generated, so callers must supply it.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten).GetProperty("MandantID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten).GetField("<MandantID>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var untermenue = runtimeEntityType.AddProperty(
                "Untermenue",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten).GetProperty("Untermenue", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten).GetField("<Untermenue>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                sentinel: false);
            untermenue.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Two separate non-unique indexes, one per foreign-key column, so lookups by either
            // key alone can use an index.
            var index = runtimeEntityType.AddIndex(
                new[] { anwesenheitsschluesselID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { mandantID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links AnwesenheitsschluesselID to the principal's ID key. Restrict means deleting a
        /// principal row that still has these rows attached is refused instead of cascading or
        /// nulling the column. FindKey returns null when the principal has no key on ID; the ! only
        /// silences the nullable warning, so that key must be defined before this call.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AnwesenheitsschluesselID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

            // Reference navigation on this dependent type, pointing at its single
            // Anwesenheitsschluessel.
            var anwesenheitsschluessel = declaringEntityType.AddNavigation("Anwesenheitsschluessel",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten).GetProperty("Anwesenheitsschluessel", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten).GetField("<Anwesenheitsschluessel>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance));

            // Inverse collection on the principal, typed as List, so one Anwesenheitsschluessel
            // can hold many of these rows; EF keeps both sides in step through the shared foreign
            // key.
            var anwesenheitsschluesselMandanten = principalEntityType.AddNavigation("AnwesenheitsschluesselMandanten",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetProperty("AnwesenheitsschluesselMandanten", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Anwesenheitsschluessel).GetField("<AnwesenheitsschluesselMandanten>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// One-to-one link from this type's ID to the principal's ID, with no navigation on either
        /// side. Because unique is true, each principal row matches at most one of these rows, and
        /// Cascade deletes the matching row when its principal is deleted.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // ID is not among the properties Create adds; FindProperty also searches properties
            // inherited from the base entity type passed to Create.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, but keyed on MandantID and pointing at Mandanten;
        /// Restrict again blocks deleting a Mandanten row that still has rows here.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict);

            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten).GetProperty("Mandant", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten).GetField("<Mandant>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance));

            // The local name matches the one in CreateForeignKey1 but means something else here: a
            // collection on Mandanten named Anwesenheitsschluessel that holds
            // AnwesenheitsschluesselMandanten rows.
            var anwesenheitsschluessel = principalEntityType.AddNavigation("Anwesenheitsschluessel",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.AnwesenheitsschluesselMandanten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetProperty("Anwesenheitsschluessel", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetField("<Anwesenheitsschluessel>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping for the type; run after Create, because it annotates the
        /// entity type that Create returns.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null function, query and view annotations mean the type maps to neither a
            // table-valued function, a raw SQL query nor a view, so EF reads and writes the table
            // below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Queries and updates target the ZALLELIO schema, not the default dbo.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name matches the entity name; renaming either one in code does not rename
            // the table, because this string sets it.
            runtimeEntityType.AddAnnotation("Relational:TableName", "AnwesenheitsschluesselMandanten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False makes the SQL Server provider save changes to this table without an OUTPUT
            // clause and read back any store-generated values another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
