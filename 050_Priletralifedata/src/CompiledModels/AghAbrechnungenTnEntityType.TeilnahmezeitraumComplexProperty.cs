/*
 * Builds the Entity Framework Core runtime metadata for the required complex property
 * Teilnahmezeitraum on AghAbrechnungenTn, whose ZeitraumType value is stored in columns of the
 * owning row rather than in a table of its own. Create adds the complex property to the given
 * entity type and then adds the two nullable DateTime members Bis and Von to the complex type,
 * each with its own column name. Finally it stamps the table mapping on the complex type and
 * returns the new property to the caller.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    public partial class AghAbrechnungenTnEntityType
    {
        public static class TeilnahmezeitraumComplexProperty
        {
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(
                Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // PreferField with the compiler-generated backing field makes EF read and write
                // the field directly; nullable: false makes the complex value required, and
                // propertyCount: 2 matches the two members added below.
                var property = declaringType.AddComplexProperty(
                    "Teilnahmezeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.AghAbrechnungenTn.Teilnahmezeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    typeof(Priletra.life.data.EntityClasses.AghAbrechnungenTn).GetProperty("Teilnahmezeitraum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.EntityClasses.AghAbrechnungenTn).GetField("<Teilnahmezeitraum>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    collection: false,
                    nullable: false,
                    propertyCount: 2);

                var type = property.ComplexType;

                // EF accesses Bis through the private field bis because of PreferField, so any
                // logic in the Bis accessors is skipped when values are loaded.
                var bis = type.AddProperty(
                    "Bis",
                    typeof(System.Nullable<System.DateTime>),
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                // The complex property's name is prefixed to the member name, so Bis is stored in
                // the TeilnahmezeitraumBis column of the owning row.
                bis.AddAnnotation("Relational:ColumnName", "TeilnahmezeitraumBis");
                // None means the database generates no identity or sequence value for this column.
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var von = type.AddProperty(
                    "Von",
                    typeof(System.Nullable<System.DateTime>),
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true);
                // Von follows the same pattern as Bis and is stored in the TeilnahmezeitraumVon
                // column.
                von.AddAnnotation("Relational:ColumnName", "TeilnahmezeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type maps to the owner's table AghAbrechnungenTn in schema EMAW; the
                // null function, SQL query and view annotations mean there is no function,
                // raw-query or view mapping.
                type.AddAnnotation("Relational:FunctionName", null);
                type.AddAnnotation("Relational:Schema", "EMAW");
                type.AddAnnotation("Relational:SqlQuery", null);
                type.AddAnnotation("Relational:TableName", "AghAbrechnungenTn");
                type.AddAnnotation("Relational:ViewName", null);
                type.AddAnnotation("Relational:ViewSchema", null);

                return property;
            }
        }

    }
}
