/*
 * Registers the Kontakte entity class in an EF Core runtime model and maps it to the
 * QBASE.Kontakte table. Create adds the type with its MandantenId property and an index.
 * CreateForeignKey1 makes a one-to-one link on ID, CreateForeignKey2 ties each contact to a
 * Mandanten row, and CreateAnnotations sets the table mapping. The foreign-key methods need Create
 * to have run for both the dependent and the principal type. Kontakte is also the principal that
 * KontakteAnsprechpartner's CreateForeignKey2 expects, so cascades chain from Mandanten through
 * Kontakte to KontakteAnsprechpartner.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class KontakteEntityType
    {
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The counts size the type's internal collections up front. baseEntityType is passed
            // through unchanged.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Kontakte",
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                baseEntityType,
                discriminatorValue: "Kontakte",
                propertyCount: 28,
                foreignKeyCount: 2,
                unnamedIndexCount: 1,
                keyCount: 1);

            // MandantenId is a non-null int bound to the property and to its backing field. The
            // sentinel 0 marks it as "not set" to EF Core.
            var mandantenId = runtimeEntityType.AddProperty(
                "MandantenId",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("MandantenId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<MandantenId>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);

            // SQL Server does not generate this value; it has to be set before the row is saved.
            mandantenId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-unique index on MandantenId, the foreign-key column of CreateForeignKey2, so a
            // Mandanten row's contacts can be looked up through it.
            var key = runtimeEntityType.AddIndex(
                new[] { mandantenId });

            return runtimeEntityType;
        }

        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Unique and required on ID: a principal row with ID 5 has at most one Kontakte row
            // with ID 5. That row is deleted with its principal. No navigations are added.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true,
                unique: true);

            return runtimeForeignKey;
        }

        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Many-to-one link: many contacts can share one MandantenId. Deleting Mandanten row 3
            // deletes every contact with MandantenId 3, and through KontakteAnsprechpartner's
            // cascade, their contact persons as well.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantenId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("Mandant", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<Mandant>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // This navigation is read from the Mandanten class, so the caller must pass the
            // Mandanten entity type as the principal. The list collects every contact whose
            // MandantenId equals that row's ID.
            var kontakte = principalEntityType.AddNavigation("Kontakte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Kontakte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetProperty("Kontakte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetField("<Kontakte>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // With no function, query or view mapping, the type maps only to the table named
            // below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Kontakte");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // False stops SaveChanges from using an OUTPUT clause to read back database-generated
            // values on this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
