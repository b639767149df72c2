/*
 * Maps the ZeitraumType value held in the TerminAbsolut property of Meilensteine as an EF Core
 * complex property. It has two optional DateTime members, Von and Bis, stored as TerminAbsolutVon
 * and TerminAbsolutBis in the Meilensteine table. Create takes the entity type, adds the complex
 * property to it and returns that property.
 */
namespace Priletra.life.data.CompiledModels
{
    public partial class MeilensteineEntityType
    {
        public static class TerminAbsolutComplexProperty
        {
            /// <summary>
            /// declaringType has to be the Meilensteine entity type, since the TerminAbsolut
            /// property and its backing field are looked up on Meilensteine.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The #ZeitraumType suffix makes this complex type specific to TerminAbsolut, and
                // propertyCount 2 matches Bis and Von below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TerminAbsolut",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Meilensteine.TerminAbsolut#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Meilensteine).GetProperty("TerminAbsolut", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Meilensteine).GetField("<TerminAbsolut>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyCount: 2);

                var runtimeComplexType = runtimeComplexProperty.ComplexType;
                // Bis and Von map to the lowercase private fields bis and von, so EF Core sets
                // those fields directly when it loads a row. Because both are nullable, either
                // value can stay NULL on its own.
                var bis = runtimeComplexType.AddProperty(
                    "Bis",
                    typeof(System.Nullable<System.DateTime>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                // Each column name is TerminAbsolut plus the member name, and it must match the
                // column in the Meilensteine table.
                bis.AddAnnotation("Relational:ColumnName", "TerminAbsolutBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                var von = runtimeComplexType.AddProperty(
                    "Von",
                    typeof(System.Nullable<System.DateTime>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "TerminAbsolutVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type uses the same table mapping as the entity, so both columns live
                // in QBASE.Meilensteine.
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
