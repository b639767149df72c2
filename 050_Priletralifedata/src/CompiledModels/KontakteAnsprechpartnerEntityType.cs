/*
 * Registers the KontakteAnsprechpartner entity class in an EF Core runtime model, links it to
 * other entity types and maps it to the QBASE.KontakteAnsprechpartner table. Create adds the
 * entity type with its KontakteId property and an index. CreateForeignKey1 and CreateForeignKey2
 * each tie it to a principal type, and CreateAnnotations sets the table mapping. Both foreign-key
 * methods look up properties and keys on the dependent and principal types, so Create must already
 * have run for both before either is called.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class KontakteAnsprechpartnerEntityType
    {
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The count arguments size the entity type's internal collections up front.
            // baseEntityType is passed straight through. The discriminator value identifies rows
            // of this class when it is part of a type hierarchy.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.KontakteAnsprechpartner",
                typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner),
                baseEntityType,
                discriminatorValue: "KontakteAnsprechpartner",
                propertyCount: 8,
                foreignKeyCount: 2,
                unnamedIndexCount: 1,
                keyCount: 1);

            // KontakteId is a non-null int bound to the property and to the auto-property's
            // backing field, so EF Core can set it without calling the setter. EF Core treats the
            // sentinel value 0 as "not set".
            var kontakteId = runtimeEntityType.AddProperty(
                "KontakteId",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner).GetProperty("KontakteId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner).GetField("<KontakteId>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);

            // SQL Server does not generate KontakteId, so the application must supply the value.
            kontakteId.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Non-unique index on KontakteId, the column CreateForeignKey2 uses to point at a
            // contact, so all rows for one contact can be found through the index.
            var key = runtimeEntityType.AddIndex(
                new[] { kontakteId });

            return runtimeEntityType;
        }

        /// <summary>
        /// One-to-one link on ID: because it is unique and required, a principal row with ID 42 has
        /// at most one dependent row with ID 42. Cascade deletes that row together with its
        /// principal. No navigations are added for this link.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true,
                unique: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Many-to-one link: KontakteId is not unique, so every row with KontakteId 7 belongs to
        /// contact 7 and is deleted with it through Cascade.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KontakteId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            var kontakt = declaringEntityType.AddNavigation("Kontakt",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner).GetProperty("Kontakt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner).GetField("<Kontakt>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // This navigation is read from the Kontakte class, so the caller must pass the
            // Kontakte entity type as the principal. The list holds every row whose KontakteId
            // matches that contact's ID.
            var ansprechpartner = principalEntityType.AddNavigation("Ansprechpartner",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("Ansprechpartner", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<Ansprechpartner>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null function, query and view entries mean the type maps only to the table named
            // below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "KontakteAnsprechpartner");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SaveChanges does not use an OUTPUT clause to read back
            // database-generated values for this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
