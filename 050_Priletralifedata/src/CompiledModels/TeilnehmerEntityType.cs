/*
 * Registers the Teilnehmer entity with EF Core's runtime model and maps it to table
 * QBASE.Teilnehmer. Create adds the type with four scalar properties and a non-unique index on
 * MandantenID. CreateForeignKey1 and CreateForeignKey2 find properties and keys by name, so both
 * the Teilnehmer type and each principal type have to be created first. CreateForeignKey2 also
 * attaches the Mandant reference and the inverse Teilnehmer list on Mandanten. CreateAnnotations
 * sets the table mapping once the type exists.
 */
namespace Priletra.life.data.CompiledModels
{
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class TeilnehmerEntityType
    {
        /// <summary>
        /// baseEntityType is passed straight to AddEntityType. Teilnehmer declares no ID here, so
        /// the ID that CreateForeignKey1 looks up has to come through that base type. propertyCount
        /// 4 matches the four AddProperty calls, unnamedIndexCount 1 matches the single AddIndex,
        /// and derivedTypesCount 0 means no type inherits from Teilnehmer.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Teilnehmer",
                typeof(Priletra.life.data.EntityClasses.Teilnehmer),
                baseEntityType,
                discriminatorValue: "Teilnehmer",
                propertyCount: 4,
                navigationCount: 2,
                derivedTypesCount: 0,
                complexPropertyCount: 0,
                foreignKeyCount: 2,
                unnamedIndexCount: 1);

            // Geschreddert is a required bool accessed through its backing field. Its sentinel
            // false is the value EF treats as not set when deciding whether a store default would
            // apply.
            var geschreddert = runtimeEntityType.AddProperty(
                "Geschreddert",
                typeof(bool),
                typeof(Priletra.life.data.EntityClasses.Teilnehmer).GetProperty("Geschreddert", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                typeof(Priletra.life.data.EntityClasses.Teilnehmer).GetField("<Geschreddert>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: false);
            // Strategy None, ValueGenerated.Never and Save before and after saving together mean
            // the database generates nothing for this column. The application's value is written
            // on every insert and update. The other three properties follow the same rule.
            geschreddert.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // GeschreddertDatum is a nullable DateTime, so a null in the object is stored as NULL,
            // not as a default date.
            var geschreddertDatum = runtimeEntityType.AddProperty(
                "GeschreddertDatum",
                typeof(System.Nullable<System.DateTime>),
                typeof(Priletra.life.data.EntityClasses.Teilnehmer).GetProperty("GeschreddertDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                typeof(Priletra.life.data.EntityClasses.Teilnehmer).GetField("<GeschreddertDatum>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            geschreddertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // GeschreddertUser is a nullable string with maxLength 4. A value such as "ABCD" fits,
            // but a five-character value exceeds the mapped column length.
            var geschreddertUser = runtimeEntityType.AddProperty(
                "GeschreddertUser",
                typeof(string),
                typeof(Priletra.life.data.EntityClasses.Teilnehmer).GetProperty("GeschreddertUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                typeof(Priletra.life.data.EntityClasses.Teilnehmer).GetField("<GeschreddertUser>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 4,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            geschreddertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // MandantenID is a required int with sentinel 0. It is also the foreign key column
            // that CreateForeignKey2 ties to the principal's ID.
            var mandantenID = runtimeEntityType.AddProperty(
                "MandantenID",
                typeof(int),
                typeof(Priletra.life.data.EntityClasses.Teilnehmer).GetProperty("MandantenID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                typeof(Priletra.life.data.EntityClasses.Teilnehmer).GetField("<MandantenID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            mandantenID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This unnamed index on MandantenID alone is not unique, so many Teilnehmer rows may
            // share one MandantenID. It serves lookups along the relationship set up in
            // CreateForeignKey2.
            var index = runtimeEntityType.AddIndex(
                new[] { mandantenID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Ties Teilnehmer's ID to the principal type's ID key. Being unique makes this one-to-one,
        /// so at most one Teilnehmer exists per principal row, and being required means every
        /// Teilnehmer needs a matching row. Restrict keeps deletes of the principal from cascading.
        /// The ! operators assume both ID properties and the principal key already exist.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict,
                unique: true,
                required: true);

            return runtimeForeignKey;
        }

        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Without unique this relationship is one-to-many: many Teilnehmer can reference one
            // principal row through MandantenID. Required with Restrict means each Teilnehmer must
            // point at an existing row, and deleting that row is not cascaded to its Teilnehmer.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantenID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Restrict,
                required: true);

            // Mandant is the reference from a Teilnehmer to its principal.
            // PreferFieldDuringConstruction uses the backing field only while materializing and
            // the property otherwise. With eagerLoaded false the reference is not filled
            // automatically by queries, and lazyLoadingEnabled true allows it to be loaded on
            // first access when lazy loading is configured.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Teilnehmer).GetProperty("Mandant", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Teilnehmer).GetField("<Mandant>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferFieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The inverse collection Teilnehmer on Mandanten is a List<Teilnehmer>. Both
            // navigations are built on the same runtimeForeignKey, so EF keeps the two ends of
            // this one relationship in step during fix-up.
            var teilnehmer = principalEntityType.AddNavigation("Teilnehmer",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Teilnehmer>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("Teilnehmer", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<Teilnehmer>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferFieldDuringConstruction,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the type to table Teilnehmer in schema QBASE, with the null entries stating that no
        /// function, SQL query or view is mapped. With UseSqlOutputClause false, SQL Server saves
        /// do not read results through an OUTPUT clause, which SQL Server rejects on tables with
        /// enabled triggers.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Teilnehmer");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
