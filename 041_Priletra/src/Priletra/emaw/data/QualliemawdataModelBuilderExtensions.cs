using Microsoft.EntityFrameworkCore.Metadata;

namespace Priletra.emaw.data
{
	public static class QualliemawdataModelBuilderExtensions
	{
		private static readonly string READONLY_ANNOTATION = "custom:readonly";

		/// <summary>
		/// True when the entity type carries the read-only annotation with the value true.
		/// </summary>
		public static bool IsReadOnly(this IEntityType entity)
		{
			return entity.FindAnnotation(READONLY_ANNOTATION)?.Value is bool b && b;
		}
	}
}
