/*
 * Builds the Entity Framework Core runtime metadata for the EintraegeAusbildungsdoku entity.
 * Create registers the type, CreateForeignKey1 links its ID to a principal type, and
 * CreateAnnotations maps it to a SQL Server table. CreateForeignKey1 and CreateAnnotations both
 * take the RuntimeEntityType that Create returns, so Create must run first.
 */
namespace Priletra.life.data.CompiledModels
{
	[Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
	public partial class EintraegeAusbildungsdokuEntityType
	{
		public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
		{
			// The declared counts match what this class adds: one property (Bemerkungen), one
			// foreign key (from CreateForeignKey1) and no keys.
			var runtimeEntityType = model.AddEntityType(
				"Priletra.life.data.EntityClasses.EintraegeAusbildungsdoku",
				typeof(Priletra.life.data.EntityClasses.EintraegeAusbildungsdoku),
				baseEntityType,
				discriminatorValue: "EintraegeAusbildungsdoku",
				propertyCount: 1,
				navigationCount: 0,
				foreignKeyCount: 1,
				unnamedIndexCount: 0,
				keyCount: 0);

			// fieldInfo points at the auto-property's backing field, so EF Core can set the value
			// without going through the property setter.
			var bemerkungen = runtimeEntityType.AddProperty(
				"Bemerkungen",
				typeof(string),
				propertyInfo: typeof(Priletra.life.data.EntityClasses.EintraegeAusbildungsdoku).GetProperty("Bemerkungen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
				fieldInfo: typeof(Priletra.life.data.EntityClasses.EintraegeAusbildungsdoku).GetField("<Bemerkungen>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
				nullable: true);
			// None means SQL Server generates no value for this column, such as by identity.
			bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

			return runtimeEntityType;
		}

		public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
		{
			// Create does not add ID, so it must already be reachable from this type, for example
			// through baseEntityType.
			var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
				principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
				principalEntityType,
				deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
				required: true,
				requiredDependent: true);

			return runtimeForeignKey;
		}

		public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
		{
			runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
			runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
			runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
			runtimeEntityType.AddAnnotation("Relational:TableName", "EintraegeAusbildungsdoku");
			runtimeEntityType.AddAnnotation("Relational:ViewName", null);
			runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
			// With false, SQL Server saves to this table do not use an OUTPUT clause.
			runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);

			// If no other part of the class implements Customize, this call does nothing.
			Customize(runtimeEntityType);
		}

		static partial void Customize(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType);
	}
}
