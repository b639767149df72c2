/*
 * Describes the TextbausteinfilterReg entity, whose rows link one Textbausteine row to one
 * Textbausteinfilter row. Create registers three int columns, makes ID an identity primary key and
 * adds one index per link column. CreateForeignKey1 and CreateForeignKey2 each wire one link
 * column to its principal's ID key. Each of them adds a single reference navigation on this entity
 * and a List navigation back on the principal. Both foreign-key methods look up properties by
 * name, so they need Create to have run first. CreateAnnotations maps the type to table
 * FILTER.TextbausteinfilterReg.
 */
#pragma warning disable 219, 612, 618

namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class TextbausteinfilterRegEntityType
    {
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts match what the methods below declare: three properties, one key, two
            // indexes, and two foreign keys with two navigations on this side.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.TextbausteinfilterReg",
                typeof(global::Priletra.life.data.EntityClasses.TextbausteinfilterReg),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                propertyCount: 3,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // OnAdd with sentinel 0 means an ID still at 0 is treated as unset, so on insert the
            // database assigns the identity value and EF writes it back. Throw makes SaveChanges
            // fail if a saved row's ID is later changed.
            var ID = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TextbausteinfilterReg).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TextbausteinfilterReg).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);

            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Sentinel 0 here only marks 0 as the CLR default. ValueGenerated.Never means nothing
            // fills the value in, so the code must set a real Textbausteine ID or the relationship
            // navigation must supply it.
            var TextbausteinID = runtimeEntityType.AddProperty(
                "TextbausteinID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TextbausteinfilterReg).GetProperty("TextbausteinID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TextbausteinfilterReg).GetField("<TextbausteinID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);

            // The property is TextbausteinID but the column is TextbausteineID, so LINQ uses the
            // property name while raw SQL must use the column name.
            TextbausteinID.AddAnnotation("Relational:ColumnName", "TextbausteineID");
            TextbausteinID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None); 

            var TextbausteinfilterID = runtimeEntityType.AddProperty(
                "TextbausteinfilterID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TextbausteinfilterReg).GetProperty("TextbausteinfilterID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TextbausteinfilterReg).GetField("<TextbausteinfilterID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);

            // None stops SQL Server from generating this value, which must come from the linked
            // Textbausteinfilter row.
            TextbausteinfilterID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None); 

            // ID alone is the primary key, so the same Textbausteine and Textbausteinfilter pair
            // is not made unique by the key.
            var key = runtimeEntityType.AddKey(
                new[] { ID });
            runtimeEntityType.SetPrimaryKey(key);


            // The two indexes are declared without a unique flag. They speed up finding all link
            // rows for one Textbaustein or for one filter, and they do not prevent duplicate
            // pairs.
            var index = runtimeEntityType.AddIndex(
                new[] { TextbausteinID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { TextbausteinfilterID });

            return runtimeEntityType;
        }

        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Required with Cascade means every link row needs an existing Textbausteine row.
            // Deleting, say, Textbausteine 12 also deletes every link row whose TextbausteinID is
            // 12.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TextbausteinID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // This is the dependent-side reference from a link row to its single Textbausteine.
            var textbaustein = declaringEntityType.AddNavigation("Textbaustein",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Textbausteine),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TextbausteinfilterReg).GetProperty("Textbaustein", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TextbausteinfilterReg).GetField("<Textbaustein>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // The inverse collection is reflected from the Textbausteine class, so the principal
            // passed in must be the Textbausteine entity type. Each Textbausteine then lists its
            // link rows in a List.
            var textbausteinfilterReg = principalEntityType.AddNavigation("TextbausteinfilterReg",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.TextbausteinfilterReg>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Textbausteine).GetProperty("TextbausteinfilterReg", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Textbausteine).GetField("<TextbausteinfilterReg>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Required with Cascade means every link row needs an existing Textbausteinfilter row.
            // Deleting filter 4 deletes all link rows with TextbausteinfilterID 4.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TextbausteinfilterID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            var textbausteinfilter = declaringEntityType.AddNavigation("Textbausteinfilter",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Textbausteinfilter),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TextbausteinfilterReg).GetProperty("Textbausteinfilter", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TextbausteinfilterReg).GetField("<Textbausteinfilter>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // This collection has the same name as the one on Textbausteine, which works because
            // each navigation is declared on a different principal type. It lists the link rows of
            // one Textbausteinfilter.
            var textbausteinfilterReg = principalEntityType.AddNavigation("TextbausteinfilterReg",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.TextbausteinfilterReg>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Textbausteinfilter).GetProperty("TextbausteinfilterReg", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Textbausteinfilter).GetField("<TextbausteinfilterReg>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // This puts the table in the same FILTER schema as Textbausteinfilter, with no view,
            // function or SQL query mapping.
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "TextbausteinfilterReg");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SaveChanges does not emit a SQL OUTPUT clause when writing this table,
            // including when it reads back the identity ID after an insert.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
