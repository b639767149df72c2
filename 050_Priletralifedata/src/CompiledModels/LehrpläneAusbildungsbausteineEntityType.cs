/*
 * Describes to Entity Framework Core, at runtime, how the LehrpläneAusbildungsbausteine class maps
 * to a SQL Server table. Create registers the entity type with four nullable columns.
 * CreateForeignKey1 ties that type's ID to a principal type's ID as a one-to-one link.
 * CreateAnnotations sets the table, schema and SQL Server options. Create has to run first,
 * because both other methods take the entity type it returns.
 */
namespace Priletra.life.data.CompiledModels
{
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class LehrpläneAusbildungsbausteineEntityType
    {
        /// <summary>
        /// Adds the entity type to the given model and fills in its four scalar properties. When
        /// baseEntityType is given, the new type inherits from it; otherwise it stands alone.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts are stated ahead of time: four matches the AddProperty calls below, and
            // one matches the single key made in CreateForeignKey1. Keep them in step whenever a
            // property or key is added or removed.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.LehrpläneAusbildungsbausteine",
                typeof(global::Priletra.life.data.EntityClasses.LehrpläneAusbildungsbausteine),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                discriminatorValue: "LehrpläneAusbildungsbausteine",
                discriminatorProperty: null,
                propertyCount: 4,
                navigationCount: 0,
                complexPropertyCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 0);

            // Each property is bound both to its public property and to the compiler-made
            // auto-property backing field. DeclaredOnly means reflection only finds members
            // declared on this class itself, not on a base class. Save for both behaviours means
            // the value is written on insert and on update.
            var anwendungsbereich = runtimeEntityType.AddProperty(
                "Anwendungsbereich",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.LehrpläneAusbildungsbausteine).GetProperty("Anwendungsbereich", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.LehrpläneAusbildungsbausteine).GetField("<Anwendungsbereich>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 255);

            // None tells SQL Server that this column is not an identity column, so the database
            // never generates its values.
            anwendungsbereich.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The only non-string column is a nullable int. With a null sentinel, null is the
            // value EF Core treats as "not set" for it.
            var ausbildungsjahr = runtimeEntityType.AddProperty(
                "Ausbildungsjahr",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.LehrpläneAusbildungsbausteine).GetProperty("Ausbildungsjahr", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.LehrpläneAusbildungsbausteine).GetField("<Ausbildungsjahr>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: null);

            ausbildungsjahr.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This column is capped at 250 characters, while the other two string columns allow
            // 255.
            var berufsbezeichnung = runtimeEntityType.AddProperty(
                "Berufsbezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.LehrpläneAusbildungsbausteine).GetProperty("Berufsbezeichnung", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.LehrpläneAusbildungsbausteine).GetField("<Berufsbezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 250);

            berufsbezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var stellungGesamtausbildung = runtimeEntityType.AddProperty(
                "StellungGesamtausbildung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.LehrpläneAusbildungsbausteine).GetProperty("StellungGesamtausbildung", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.LehrpläneAusbildungsbausteine).GetField("<StellungGesamtausbildung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: 255);

            stellungGesamtausbildung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The caller gets the type back to pass on to CreateForeignKey1 and CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Makes this type's ID a foreign key to the principal type's ID key. The declaring type
        /// has to expose a property named ID, and the principal has to have a key on its own ID,
        /// because neither is created here.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Unique makes this a one-to-one link, so each principal row has at most one row here.
            // Cascade means deleting the principal row also deletes this one. Required means the
            // ID must always match an existing principal row.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: false);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // The null values for function, SQL query, view and view schema mean the type maps
            // only to a plain table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in the ZALLELIO schema, not the default schema, so raw SQL must qualify
            // it.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is the same as the CLR class name, umlaut included, so SQL written by
            // hand must use this exact spelling.
            runtimeEntityType.AddAnnotation("Relational:TableName", "LehrpläneAusbildungsbausteine");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider does not use an OUTPUT clause in the statements
            // it builds when saving rows to this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
