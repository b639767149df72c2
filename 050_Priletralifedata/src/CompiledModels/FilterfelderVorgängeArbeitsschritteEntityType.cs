/*
 * Describes the FilterfelderVorgängeArbeitsschritte entity to Entity Framework Core as runtime
 * metadata. Each row links one Filterfelder row to one VorgängeArbeitsschritte row and carries a
 * short text entry. Create registers the properties, the composite primary key and an index. It
 * must run before either foreign-key method, because those look up "FilterfeldID" and
 * "ArbeitsschrittID" by name on the entity it returns. CreateForeignKey1 and CreateForeignKey2
 * each add a required, cascading relationship with navigations on both ends, and CreateAnnotations
 * maps the entity to a table in the FILTER schema.
 */
#pragma warning disable 219, 612
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class FilterfelderVorgängeArbeitsschritteEntityType
    {
        /// <summary>
        /// Passing no baseEntityType registers the entity as a root type. The returned
        /// RuntimeEntityType is the declaringEntityType that both foreign-key methods and
        /// CreateAnnotations expect.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity for what this class adds: three properties here, two
            // navigations and two foreign keys from the foreign-key methods, one index and one
            // key.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.FilterfelderVorgängeArbeitsschritte",
                typeof(global::Priletra.life.data.EntityClasses.FilterfelderVorgängeArbeitsschritte),
                baseEntityType,
                propertyCount: 3,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Both the property and its auto-property backing field are handed over, so EF Core
            // can read and write the value without calling the setter. PropertySaveBehavior.Throw
            // makes any change to this key column after the row is saved throw. The sentinel 0 is
            // the value EF Core treats as "not set".
            var fILTERFeldID = runtimeEntityType.AddProperty(
                "FilterfeldID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVorgängeArbeitsschritte).GetProperty("FilterfeldID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVorgängeArbeitsschritte).GetField("<FilterfeldID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // With no value generation strategy this column gets no identity or sequence. The
            // value must be set before saving, normally from the related Filterfelder row's ID.
            fILTERFeldID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This is set up the same way as FilterfeldID: a non-nullable int key part that cannot
            // be changed once saved, with 0 as the unset sentinel.
            var aRBEITSSCHRITTID = runtimeEntityType.AddProperty(
                "ArbeitsschrittID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVorgängeArbeitsschritte).GetProperty("ArbeitsschrittID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVorgängeArbeitsschritte).GetField("<ArbeitsschrittID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            aRBEITSSCHRITTID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // maxLength 50 caps the entry at 50 characters in the column definition and in
            // parameters sent for it.
            var eintrag = runtimeEntityType.AddProperty(
                "Eintrag",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVorgängeArbeitsschritte).GetProperty("Eintrag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVorgängeArbeitsschritte).GetField("<Eintrag>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 50);
            eintrag.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The key is composite, so one filter field can link to many work steps and the
            // reverse. Each pair may appear only once, for example (3, 7) and (3, 8) can coexist
            // but a second (3, 7) cannot.
            var key = runtimeEntityType.AddKey(
                new[] { fILTERFeldID, aRBEITSSCHRITTID });
            runtimeEntityType.SetPrimaryKey(key);

            // Lookups by FilterfeldID alone can use the key, since it is the key's leading column.
            // Lookups by ArbeitsschrittID alone, such as those the foreign key from
            // CreateForeignKey1 needs, use this separate index.
            var index = runtimeEntityType.AddIndex(
                new[] { aRBEITSSCHRITTID });

            return runtimeEntityType;
        }

        /// <summary>
        /// This ties ArbeitsschrittID to the principal's "ID" key, so the principal must already
        /// have a key on a property named ID. Required means every link row needs a work step.
        /// Cascade means deleting a VorgängeArbeitsschritte row also deletes its link rows.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ArbeitsschrittID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // This is the reference navigation on the link row. onDependent: true places it on the
            // side that holds the foreign key.
            var arbeitsschritt = declaringEntityType.AddNavigation("Arbeitsschritt",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.VorgängeArbeitsschritte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVorgängeArbeitsschritte).GetProperty("Arbeitsschritt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVorgängeArbeitsschritte).GetField("<Arbeitsschritt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // This is the inverse collection on VorgängeArbeitsschritte, typed as List, that
            // gathers every link row pointing at that work step.
            var filterfelderVorgängeArbeitsschritte = principalEntityType.AddNavigation("FilterfelderVorgängeArbeitsschritte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.FilterfelderVorgängeArbeitsschritte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.VorgängeArbeitsschritte).GetProperty("FilterfelderVorgängeArbeitsschritte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.VorgängeArbeitsschritte).GetField("<FilterfelderVorgängeArbeitsschritte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// This follows the pattern of CreateForeignKey1 for FilterfeldID against the Filterfelder
        /// key "ID". Since both relationships cascade, a link row is removed when either of its two
        /// parents is deleted.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FilterfeldID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // This is the reference from the link row to its single Filterfelder row, read and
            // written through the property's backing field.
            var filterfeld = declaringEntityType.AddNavigation("Filterfeld",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Filterfelder),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVorgängeArbeitsschritte).GetProperty("Filterfeld", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FilterfelderVorgängeArbeitsschritte).GetField("<Filterfeld>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // This collection has the same name as the one on VorgängeArbeitsschritte. There is no
            // clash because it is declared on a different principal type, Filterfelder.
            var filterfelderVorgängeArbeitsschritte = principalEntityType.AddNavigation("FilterfelderVorgängeArbeitsschritte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.FilterfelderVorgängeArbeitsschritte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Filterfelder).GetProperty("FilterfelderVorgängeArbeitsschritte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Filterfelder).GetField("<FilterfelderVorgängeArbeitsschritte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Relational settings are added here rather than in Create, and they apply to the entity
        /// instance passed in.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view entries leave the entity mapped to a plain
            // table rather than a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with the table name, this schema places the rows in
            // [FILTER].[FilterfelderVorgängeArbeitsschritte].
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "FilterfelderVorgängeArbeitsschritte");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Setting false tells the SQL Server provider not to use an OUTPUT clause when saving
            // changes to this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
