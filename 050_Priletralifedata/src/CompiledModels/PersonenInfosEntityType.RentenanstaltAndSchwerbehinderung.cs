/*
 * Describes two date-range values on the PersonenInfos entity for the Entity Framework Core
 * runtime model, so they are stored as columns of that entity's own table rather than as separate
 * rows. Each of the two nested classes has a Create method that takes the already-built entity
 * type and adds one complex property of type ZeitraumType. It then adds that type's two nullable
 * DateTime members, Bis and Von, and names their columns. The two Create methods differ only in
 * the property name and the column prefix, so a change to one usually belongs in the other as
 * well.
 */
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    ///     Partial class that represents the EF Core model for the
    ///     Priletra.life.data.EntityClasses.PersonenInfos entity type.
    /// </summary>
    public partial class PersonenInfosEntityType
    {
        /// <summary>
        /// Holds the metadata for the RentenanstaltZeitraum range; it keeps no state, and each call
        /// to Create adds a fresh complex property to the type it is given.
        /// </summary>
        public static class RentenanstaltZeitraumComplexProperty
        {
            /// <summary>
            /// Expects a declaring type that has no complex property of this name yet, and returns
            /// the complex property after its inner members and table annotations are all in place.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(
                global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The backing field name follows the C# pattern for auto-properties, and
                // PreferField makes EF read and write through that field rather than the property.
                // propertyCount 2 must stay equal to the number of AddProperty calls below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "RentenanstaltZeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.PersonenInfos.RentenanstaltZeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenInfos).GetProperty("RentenanstaltZeitraum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenInfos).GetField("<RentenanstaltZeitraum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    propertyCount: 2);

                // Member properties belong on the complex type rather than on the entity, because
                // EF keeps them scoped to the ZeitraumType instance held in RentenanstaltZeitraum.
                var complexType = runtimeComplexProperty.ComplexType;
                // Mapped through the private field named bis, and nullable, so an open-ended range
                // with no end date is written as SQL NULL.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                // The column name joins the outer property name with the member name, so the two
                // ZeitraumType values on the same table get distinct columns, for example
                // RentenanstaltZeitraumBis and SchwerbehinderungGültigkeitBis.
                bis.AddAnnotation("Relational:ColumnName", "RentenanstaltZeitraumBis");
                // None stops the SQL Server provider from treating this date column as
                // database-generated, so the value saved is exactly what the entity holds.
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Built the same way as Bis. A value set in Von of RentenanstaltZeitraum lands in
                // the column RentenanstaltZeitraumVon.
                var von = complexType.AddProperty(
                    "Von",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "RentenanstaltZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // The null function, SQL query, view and view schema annotations mean the complex
                // type is read from a plain table, not from a function, a raw query or a view.
                complexType.AddAnnotation("Relational:FunctionName", (string?)null);
                // Schema and table name must match the owning entity's table, since the complex
                // type's columns live in that same row.
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", (string?)null);
                complexType.AddAnnotation("Relational:TableName", "PersonenInfos");
                complexType.AddAnnotation("Relational:ViewName", (string?)null);
                complexType.AddAnnotation("Relational:ViewSchema", (string?)null);

                // Returned so the caller can keep a reference to the finished complex property.
                return runtimeComplexProperty;
            }
        }

        /// <summary>
        /// Same shape as RentenanstaltZeitraumComplexProperty, for the validity range of the
        /// SchwerbehinderungGültigkeit property, with its own column prefix.
        /// </summary>
        public static class SchwerbehinderungGültigkeitComplexProperty
        {
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(
                global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // Reflection looks up the public instance property and its auto-property backing
                // field by the exact name, umlaut included, so a rename on PersonenInfos has to be
                // made here as well.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "SchwerbehinderungGültigkeit",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.PersonenInfos.SchwerbehinderungGültigkeit#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenInfos).GetProperty("SchwerbehinderungGültigkeit", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenInfos).GetField("<SchwerbehinderungGültigkeit>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    propertyCount: 2);

                // Bis and Von are added to this complex type, which belongs only to
                // SchwerbehinderungGültigkeit, even though RentenanstaltZeitraum uses the same
                // ZeitraumType.
                var complexType = runtimeComplexProperty.ComplexType;
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                // Uses the SchwerbehinderungGültigkeit prefix so these columns do not clash with
                // the RentenanstaltZeitraum columns in the same table.
                bis.AddAnnotation("Relational:ColumnName", "SchwerbehinderungGültigkeitBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                var von = complexType.AddProperty(
                    "Von",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                // Maps Von to SchwerbehinderungGültigkeitVon. Like Bis, it allows null for a range
                // that has no start.
                von.AddAnnotation("Relational:ColumnName", "SchwerbehinderungGültigkeitVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Same table-only mapping as the first range: no function, query or view source.
                complexType.AddAnnotation("Relational:FunctionName", (string?)null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", (string?)null);
                complexType.AddAnnotation("Relational:TableName", "PersonenInfos");
                complexType.AddAnnotation("Relational:ViewName", (string?)null);
                complexType.AddAnnotation("Relational:ViewSchema", (string?)null);

                // Hands back the complex property, with the same contract as the first Create
                // method.
                return runtimeComplexProperty;
            }
        }
    }
}
