/*
 * Builds the read-only Entity Framework Core metadata for FilterfelderKontakte, a join entity that
 * pairs a Filterfelder row with a Kontakte row and carries an optional string Eintrag. Create
 * registers the type with its three properties, a composite primary key and an index on KontaktID.
 * CreateForeignKey1 and CreateForeignKey2 then attach the two required, cascading relationships
 * and the navigations on both ends. CreateAnnotations maps the type to the
 * FILTER.FilterfelderKontakte table. The foreign key methods look up FilterfeldID, KontaktID and
 * ID by name, so Create must run first, and the principal types must already have their ID keys.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class FilterfelderKontakteEntityType
    {
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts state how many members are added here and in the two foreign key methods:
            // three properties, two dependent-side navigations (Filterfeld, Kontakt), two foreign
            // keys, one unnamed index and one key. Keep them in step when the model changes.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.FilterfelderKontakte",
                typeof(global::Priletra.life.data.EntityClasses.FilterfelderKontakte),
                baseEntityType,
                propertyCount: 3,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The property is bound to the auto-property's compiler-generated backing field, so EF
            // Core can read and write it directly. Throw after save means changing this key part
            // on a saved entity raises an error. Sentinel 0 is the int default that EF Core treats
            // as "not yet set".
            var filterfeldID = runtimeEntityType.AddProperty(
                "FilterfeldID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderKontakte).GetProperty("FilterfeldID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderKontakte).GetField("<FilterfeldID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                sentinel: 0);
            // With strategy None, SQL Server does not generate this value. The caller supplies it
            // from the related Filterfelder row.
            filterfeldID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Configured like FilterfeldID: a key part that cannot change after save, read through
            // its backing field, with 0 as the unset sentinel.
            var kontaktID = runtimeEntityType.AddProperty(
                "KontaktID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderKontakte).GetProperty("KontaktID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderKontakte).GetField("<KontaktID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                sentinel: 0);
            kontaktID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This is the only optional property. No length, unicode, precision or scale is given,
            // so none of these limits is set, and null is its sentinel.
            var eintrag = runtimeEntityType.AddProperty(
                "Eintrag",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderKontakte).GetProperty("Eintrag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderKontakte).GetField("<Eintrag>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                sentinel: null);
            eintrag.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The composite key makes each (FilterfeldID, KontaktID) pair unique. For example, (5,
            // 7) can exist once, while (5, 8) and (6, 7) are separate rows.
            var key = runtimeEntityType.AddKey(
                new[] { filterfeldID, kontaktID });
            runtimeEntityType.SetPrimaryKey(key);

            // The composite key leads with FilterfeldID, so it already serves lookups by that
            // column. Lookups by KontaktID alone need this separate non-unique index.
            var index2 = runtimeEntityType.AddIndex(
                new[] { kontaktID },
                name: null,
                unique: false);

            return runtimeEntityType;
        }

        /// <summary>
        /// Links FilterfeldID to the principal's ID key. The link is required and not unique, so
        /// one Filterfelder can own many rows here. With cascade delete, deleting that Filterfelder
        /// also deletes its link rows.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FilterfeldID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // Reference navigation on the dependent side, from a link row to its Filterfelder.
            var filterfeld = declaringEntityType.AddNavigation("Filterfeld",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Filterfelder),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderKontakte).GetProperty("Filterfeld", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderKontakte).GetField("<Filterfeld>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Collection navigation on the principal side. Filterfelder.FilterfelderKontakte holds
            // a List of link rows for that field.
            var filterfelderKontakte = principalEntityType.AddNavigation("FilterfelderKontakte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.FilterfelderKontakte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Filterfelder).GetProperty("FilterfelderKontakte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Filterfelder).GetField("<FilterfelderKontakte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Same shape as CreateForeignKey1, but for KontaktID. Each link row requires a
            // Kontakte, and deleting a Kontakte cascades to its link rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KontaktID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // Reference navigation from a link row to its Kontakte.
            var kontakt = declaringEntityType.AddNavigation("Kontakt",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderKontakte).GetProperty("Kontakt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderKontakte).GetField("<Kontakt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Although named Filterfelder, this collection on Kontakte holds FilterfelderKontakte
            // link rows, not Filterfelder entities. Reach the fields themselves through each row's
            // Filterfeld.
            var filterfelderKontakte = principalEntityType.AddNavigation("Filterfelder",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.FilterfelderKontakte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("Filterfelder", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<Filterfelder>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping. The null function, SQL query and view entries leave the
        /// type mapped only to a table.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema and table name together place the entity in FILTER.FilterfelderKontakte.
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "FilterfelderKontakte");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, EF Core's SQL Server provider does not use an OUTPUT clause in the
            // statements it generates to save this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
