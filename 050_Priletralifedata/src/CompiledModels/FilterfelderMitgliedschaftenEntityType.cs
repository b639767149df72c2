/*
 * Builds the read-only EF Core metadata for the entity that pairs a Filterfelder row with a
 * Mitgliedschaften row and carries an optional text value, mapped to table
 * FilterfelderMitgliedschaften in schema FILTER. Create must run first: it registers the three
 * properties, the composite primary key and the index. CreateForeignKey1 and CreateForeignKey2
 * look those properties up by name on the entity type Create returned, so they fail if called
 * before it. Each also needs the principal entity type, whose key on its ID property must already
 * exist. CreateAnnotations only attaches table-mapping annotations and can run once the entity
 * type exists.
 */
namespace Priletra.life.data.CompiledModels {
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class FilterfelderMitgliedschaftenEntityType
    {
        /// <summary>
        /// Registers the entity type on the runtime model and returns it; the caller keeps it to
        /// pass to the foreign-key and annotation methods.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts presize the type's collections and match what this method and the two
            // foreign-key methods add: 3 properties, 2 navigations declared here, 2 foreign keys,
            // 1 index and 1 key.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.FilterfelderMitgliedschaften",
                typeof(global::Priletra.life.data.EntityClasses.FilterfelderMitgliedschaften),
                baseEntityType,
                propertyCount: 3,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 1,
                keyCount: 1);

            // PreferField makes EF read and write the auto-property's backing field rather than
            // the property. Throw means changing this value on an entity that is already saved
            // raises an exception instead of updating the key. A sentinel of 0 is treated as "not
            // set".
            var filterfeldID = runtimeEntityType.AddProperty(
                "FilterfeldID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderMitgliedschaften).GetProperty("FilterfeldID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderMitgliedschaften).GetField("<FilterfeldID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // None means the database does not generate this column, so the caller must supply
            // both key values before saving.
            filterfeldID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var mitgliedschaftID = runtimeEntityType.AddProperty(
                "MitgliedschaftID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderMitgliedschaften).GetProperty("MitgliedschaftID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderMitgliedschaften).GetField("<MitgliedschaftID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            mitgliedschaftID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The only non-key column; it is nullable and has no after-save restriction, so it can
            // be updated freely.
            var eintrag = runtimeEntityType.AddProperty(
                "Eintrag",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderMitgliedschaften).GetProperty("Eintrag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderMitgliedschaften).GetField("<Eintrag>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            eintrag.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key is the pair (FilterfeldID, MitgliedschaftID), so each filter field
            // can be linked to a given membership only once: (5, 9) and (5, 10) can coexist, but a
            // second (5, 9) would violate the key.
            var key = runtimeEntityType.AddKey(
                new[] { filterfeldID, mitgliedschaftID });
            runtimeEntityType.SetPrimaryKey(key);
            // The key's leading column is FilterfeldID, so this separate index on MitgliedschaftID
            // covers lookups by membership alone, including the second foreign key's joins.
            var index = runtimeEntityType.AddIndex(
                new[] { mitgliedschaftID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links FilterfeldID to the ID key of the Filterfelder entity type passed as principal and
        /// wires navigations on both sides. FindKey returns null if that principal has no key on
        /// ID, so the principal must be fully built first.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Required with Cascade: every row must reference an existing principal, and deleting
            // a principal with ID 5 also deletes every row here whose FilterfeldID is 5.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FilterfeldID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // onDependent true puts this reference navigation on the entity declared in this file,
            // letting a row reach its Filterfelder object.
            var filterfeld = declaringEntityType.AddNavigation("Filterfeld",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Filterfelder),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderMitgliedschaften).GetProperty("Filterfeld", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderMitgliedschaften).GetField("<Filterfeld>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // The inverse collection lives on the principal and is typed List, so EF fills a List
            // of rows when loading a Filterfelder entity's links.
            var filterfelderMitgliedschaften = principalEntityType.AddNavigation("FilterfelderMitgliedschaften",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.FilterfelderMitgliedschaften>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Filterfelder).GetProperty("FilterfelderMitgliedschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Filterfelder).GetField("<FilterfelderMitgliedschaften>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, but joins MitgliedschaftID to the ID key of the
        /// Mitgliedschaften entity type, again as a required cascade-delete relationship.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MitgliedschaftID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            var mitgliedschaft = declaringEntityType.AddNavigation("Mitgliedschaft",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Mitgliedschaften),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderMitgliedschaften).GetProperty("Mitgliedschaft", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderMitgliedschaften).GetField("<Mitgliedschaft>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // This reuses the navigation name FilterfelderMitgliedschaften, but registers it on
            // the Mitgliedschaften type, so it does not clash with the same-named collection on
            // Filterfelder.
            var filterfelderMitgliedschaften = principalEntityType.AddNavigation("FilterfelderMitgliedschaften",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.FilterfelderMitgliedschaften>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Mitgliedschaften).GetProperty("FilterfelderMitgliedschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Mitgliedschaften).GetField("<FilterfelderMitgliedschaften>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Attaches the relational mapping to the entity type; the null values record explicitly
        /// that the entity is mapped to neither a function, a SQL query nor a view.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Table FilterfelderMitgliedschaften is looked up in schema FILTER, not the default
            // schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "FilterfelderMitgliedschaften");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Tells the SQL Server provider not to use an OUTPUT clause in the statements it
            // issues when saving rows of this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
