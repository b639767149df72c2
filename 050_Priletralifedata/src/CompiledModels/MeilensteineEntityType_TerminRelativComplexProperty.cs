/*
 * Maps the RelativerZeitraumType value held in the TerminRelativ property of Meilensteine as an EF
 * Core complex property. It has two optional members, Einheit as int and Wert as double, stored as
 * TerminRelativEinheit and TerminRelativWert in the Meilensteine table. Create is handed the
 * entity type, builds the complex type and returns the property.
 */
namespace Priletra.life.data.CompiledModels
{
    public partial class MeilensteineEntityType
    {
        public static class TerminRelativComplexProperty
        {
            /// <summary>
            /// declaringType has to be the Meilensteine entity type, because TerminRelativ and its
            /// backing field are looked up on Meilensteine.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The #RelativerZeitraumType suffix gives TerminRelativ its own complex type, and
                // propertyCount 2 matches Einheit and Wert below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TerminRelativ",
                    typeof(Priletra.life.data.ValueTypeClasses.RelativerZeitraumType),
                    "Priletra.life.data.EntityClasses.Meilensteine.TerminRelativ#RelativerZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.RelativerZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Meilensteine).GetProperty("TerminRelativ", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Meilensteine).GetField("<TerminRelativ>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyCount: 2);

                var runtimeComplexType = runtimeComplexProperty.ComplexType;
                // Einheit is a nullable int that EF Core reads and writes through the private
                // _einheit field rather than the public property.
                var einheit = runtimeComplexType.AddProperty(
                    "Einheit",
                    typeof(System.Nullable<int>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.RelativerZeitraumType).GetProperty("Einheit", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.RelativerZeitraumType).GetField("_einheit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 20);
                // Both column names follow the pattern of TerminRelativ plus the member name, and
                // they must match the columns in the Meilensteine table.
                einheit.AddAnnotation("Relational:ColumnName", "TerminRelativEinheit");
                einheit.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Wert is a nullable double accessed through _wert. A null Wert is stored as NULL
                // regardless of what Einheit holds.
                var wert = runtimeComplexType.AddProperty(
                    "Wert",
                    typeof(System.Nullable<double>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.RelativerZeitraumType).GetProperty("Wert", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.RelativerZeitraumType).GetField("_wert", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                wert.AddAnnotation("Relational:ColumnName", "TerminRelativWert");
                wert.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type repeats QBASE.Meilensteine as its table, so these two columns
                // share the entity's row.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QBASE");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Meilensteine");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }
    }
}
