/*
 * Registers the EF Core runtime metadata for the ZielvereinbarungenFoerderbedarf entity: its
 * columns, key, indexes, relationships and table mapping. Create adds the entity type to the model
 * with six properties, a primary key on ID and two indexes. CreateForeignKey1 and
 * CreateForeignKey2 then link it to Kompetenzen and Zielvereinbarungen, adding a navigation on
 * each side. Both look up columns by name with FindProperty, so they depend on Create having run
 * first, and on each principal type already having a key on its ID property. CreateAnnotations
 * maps the entity to a table rather than a view, function or SQL query.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks this class as part of EF Core's internal surface, meant to be called
    /// while the model is assembled, not from application code.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class ZielvereinbarungenFoerderbedarfEntityType
    {
        /// <summary>
        /// The counts passed to AddEntityType must stay in step with what is added for this type.
        /// That means six AddProperty calls here, one key, two unnamed indexes, two foreign keys
        /// and two dependent-side navigations from the foreign-key methods. Adding a column or
        /// relationship means updating these numbers too.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf",
                typeof(global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 6,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID is an int filled in by the store on insert (ValueGenerated.OnAdd). The sentinel
            // of 0 means an entity whose ID is still 0 is treated as having no value yet.
            // PropertySaveBehavior.Throw makes EF throw if code changes ID after the row has been
            // saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // The IdentityColumn strategy makes ID a SQL Server IDENTITY column, so EF reads the
            // new value back after each insert.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // AlternativeID is an optional int, and null is its unset value. EF generates nothing
            // for it, so the stored value is whatever the entity carries.
            var alternativeID = runtimeEntityType.AddProperty(
                "AlternativeID",
                typeof(global::System.Nullable<int>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf).GetProperty("AlternativeID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf).GetField("<AlternativeID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            // The None strategy on this and the following columns stops SQL Server from treating
            // them as identity or sequence columns.
            alternativeID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // BasiskompetenzID is nullable because the relationship to Kompetenzen set up in
            // CreateForeignKey1 is optional (required: false).
            var basiskompetenzID = runtimeEntityType.AddProperty(
                "BasiskompetenzID",
                typeof(global::System.Nullable<int>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf).GetProperty("BasiskompetenzID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf).GetField("<BasiskompetenzID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            basiskompetenzID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Inhalt is a nullable string column; no length or type is set here.
            var inhalt = runtimeEntityType.AddProperty(
                "Inhalt",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf).GetProperty("Inhalt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf).GetField("<Inhalt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            inhalt.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Inhaltstyp is a non-nullable int without ValueGenerated, so the value on the entity
            // is always written, including 0.
            var inhaltstyp = runtimeEntityType.AddProperty(
                "Inhaltstyp",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf).GetProperty("Inhaltstyp", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf).GetField("<Inhaltstyp>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            inhaltstyp.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ZielvereinbarungID is non-nullable, which matches the required relationship in
            // CreateForeignKey2: every row must point to a Zielvereinbarungen row.
            var zielvereinbarungID = runtimeEntityType.AddProperty(
                "ZielvereinbarungID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf).GetProperty("ZielvereinbarungID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf).GetField("<ZielvereinbarungID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            zielvereinbarungID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key is ID alone; AlternativeID is not part of any key.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // One index on each foreign-key column, BasiskompetenzID and ZielvereinbarungID. They
            // have no names and are counted by unnamedIndexCount: 2 above.
            var index = runtimeEntityType.AddIndex(
                new[] { basiskompetenzID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { zielvereinbarungID });

            // At this point the entity has columns, key and indexes but no relationships or table
            // mapping. Those come from the other three methods.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links BasiskompetenzID to the principal's ID key as an optional relationship. With
        /// ClientSetNull, deleting a tracked Kompetenzen row makes EF set BasiskompetenzID to null
        /// on the dependents it has loaded. No cascade is asked of the database, so dependents that
        /// are not tracked still reference the deleted row.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // FindProperty and FindKey resolve by name, so "BasiskompetenzID" and "ID" must match
            // the names given in Create and on the principal type.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BasiskompetenzID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull,
                required: false);

            // The reference navigation on this entity, typed Kompetenzen, that lets code reach the
            // linked competence through the Basiskompetenz property.
            var basiskompetenz = declaringEntityType.AddNavigation("Basiskompetenz",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kompetenzen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf).GetProperty("Basiskompetenz", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf).GetField("<Basiskompetenz>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse collection on Kompetenzen, typed List<ZielvereinbarungenFoerderbedarf>,
            // so EF fills both ends of the same foreign key.
            var zielvereinbarungenFoerderbedarf = principalEntityType.AddNavigation("ZielvereinbarungenFoerderbedarf",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kompetenzen).GetProperty("ZielvereinbarungenFoerderbedarf", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kompetenzen).GetField("<ZielvereinbarungenFoerderbedarf>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Returns the foreign key so the caller can keep working with the relationship.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links ZielvereinbarungID to the principal's ID key as a required relationship with
        /// Cascade. Deleting a Zielvereinbarungen row deletes all of its
        /// ZielvereinbarungenFoerderbedarf rows as well, for example the three entries in its
        /// Foerderbedarfe list.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ZielvereinbarungID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // The reference navigation on this entity, typed Zielvereinbarungen, exposed through
            // the Zielvereinbarung property.
            var zielvereinbarung = declaringEntityType.AddNavigation("Zielvereinbarung",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Zielvereinbarungen),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf).GetProperty("Zielvereinbarung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf).GetField("<Zielvereinbarung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse collection on Zielvereinbarungen, named Foerderbedarfe rather than after
            // the entity, backed by a List<ZielvereinbarungenFoerderbedarf>.
            var foerderbedarfe = principalEntityType.AddNavigation("Foerderbedarfe",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.ZielvereinbarungenFoerderbedarf>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Zielvereinbarungen).GetProperty("Foerderbedarfe", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Zielvereinbarungen).GetField("<Foerderbedarfe>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Returns the foreign key so the caller can keep working with the relationship.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Mapping annotations are set on the entity type itself. EF uses them to build the table
        /// name and schema in the SQL it emits.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // A null function name means the entity is not read from a table-valued function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the ZALLELIO schema, not dbo. Raw SQL against this table has to
            // qualify it as ZALLELIO.ZielvereinbarungenFoerderbedarf.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            // A null SqlQuery means the entity is not defined by a raw SQL query.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name matches the entity name exactly.
            runtimeEntityType.AddAnnotation("Relational:TableName", "ZielvereinbarungenFoerderbedarf");
            // The null view name and view schema mean the entity is mapped only to the table, with
            // no view for reads.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause off, SQL Server saves read back the identity ID without
            // OUTPUT. This matters because SQL Server rejects a plain OUTPUT clause on tables that
            // have triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
