/*
 * Describes the KontaktefilterReg entity to Entity Framework Core at runtime: each row links one
 * Kontaktefilter (through KategorieID) to one Kontakte (through KontaktID) and has its own
 * identity key. Create must run first, because it registers the entity type, its three int
 * properties, the primary key and the two indexes. CreateForeignKey1 and CreateForeignKey2 then
 * look those properties up by name and attach the two required relationships, with navigations on
 * both ends. CreateAnnotations maps the type to the table FILTER.KontaktefilterReg on SQL Server.
 */
namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class KontaktefilterRegEntityType
    {
        /// <summary>
        /// The counts passed to AddEntityType must match what the methods below add: 3 properties,
        /// 2 dependent-side navigations, 2 foreign keys, 2 indexes and 1 key. A null baseEntityType
        /// means the type has no mapped base type.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.KontaktefilterReg",
                typeof(global::Priletra.life.data.EntityClasses.KontaktefilterReg),
                baseEntityType,
                propertyCount: 3,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ValueGenerated.OnAdd with sentinel 0 means an ID still at 0 counts as unset, so the
            // store generates it on insert. PropertySaveBehavior.Throw makes any change to ID
            // after the row is saved throw rather than update the key.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.KontaktefilterReg).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.KontaktefilterReg).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn lets SQL Server assign ID itself, so the application never writes
            // this value on insert.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // KategorieID has no value generation and 0 as its sentinel, so the caller must set
            // it, or set the Kategorie navigation, before saving.
            var kategorieID = runtimeEntityType.AddProperty(
                "KategorieID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.KontaktefilterReg).GetProperty("KategorieID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.KontaktefilterReg).GetField("<KategorieID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            // The None strategy stops SQL Server from treating this int column as an identity,
            // even though it is numeric.
            kategorieID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // KontaktID follows the same rules as KategorieID but points at the Kontakte side.
            var kontaktID = runtimeEntityType.AddProperty(
                "KontaktID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.KontaktefilterReg).GetProperty("KontaktID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.KontaktefilterReg).GetField("<KontaktID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            kontaktID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The single-column key on ID is the only key, and it becomes the primary key on the
            // next line.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);
            // Unnamed index on KategorieID, the column that CreateForeignKey1 uses as its foreign
            // key.
            var index = runtimeEntityType.AddIndex(
                new[] { kategorieID });

            // Unnamed index on KontaktID, the column that CreateForeignKey2 uses as its foreign
            // key.
            var index0 = runtimeEntityType.AddIndex(
                new[] { kontaktID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Precondition: Create has already added KategorieID to declaringEntityType, and
        /// principalEntityType has a key on its ID property, because both are found by name. The
        /// relationship is required and cascades, so deleting a Kontaktefilter deletes its
        /// KontaktefilterReg rows.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KategorieID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // Reference navigation on the dependent side: KontaktefilterReg.Kategorie holds the
            // Kontaktefilter whose ID equals KategorieID.
            var kategorie = declaringEntityType.AddNavigation("Kategorie",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontaktefilter),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.KontaktefilterReg).GetProperty("Kategorie", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.KontaktefilterReg).GetField("<Kategorie>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Inverse collection on the principal. Kontaktefilter.Kontakte is a List of
            // KontaktefilterReg rows, not of Kontakte entities.
            var kontakte = principalEntityType.AddNavigation("Kontakte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.KontaktefilterReg>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontaktefilter).GetProperty("Kontakte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontaktefilter).GetField("<Kontakte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            // The caller receives the foreign key, with both navigations already attached to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, but joins KontaktID to the ID key of Kontakte. It is
        /// also required and cascading, so deleting a Kontakte removes its link rows.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KontaktID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // KontaktefilterReg.Kontakt is the reference back to the linked Kontakte.
            var kontakt = declaringEntityType.AddNavigation("Kontakt",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.KontaktefilterReg).GetProperty("Kontakt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.KontaktefilterReg).GetField("<Kontakt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Kontakte.FilterkategorienReg collects every link row of one contact. Together with
            // Kontaktefilter.Kontakte, it lets queries go from a contact to its filter categories
            // and back.
            var filterkategorienReg = principalEntityType.AddNavigation("FilterkategorienReg",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.KontaktefilterReg>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("FilterkategorienReg", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<FilterkategorienReg>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Relational and SQL Server mapping, applied to the entity type that Create built.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view settings leave the entity mapped to a table only.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the FILTER schema, so SQL names it FILTER.KontaktefilterReg.
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "KontaktefilterReg");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause off, EF Core does not use OUTPUT to read back the generated
            // ID on insert into this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
