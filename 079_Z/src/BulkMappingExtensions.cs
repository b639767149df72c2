using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Z.EntityFramework.Extensions.Core.Mapping;

/// <summary>
/// EDMX and bulk column mapping helpers.
/// </summary>
internal static class BulkMappingExtensions
{
	/// <summary>
	/// Stores a cached list of SqlBulkCopyColumnMapping.
	/// </summary>
	internal static ConcurrentDictionary<string, List<SqlBulkCopyColumnMapping>> MappingCache = new ConcurrentDictionary<string, List<SqlBulkCopyColumnMapping>>();

    /// <summary>
    /// Converts the DbContext to an EDMX.
    /// </summary>
    /// <param name="this">The db context.</param>
    /// <returns>The EDMX document.</returns>
    internal static XDocument ToEdmxDocument(this DbContext @this)
    {
        XDocument document;
        using (var memoryStream = new MemoryStream())
        {
            // The writer must be disposed before loading, so that everything written is flushed
            // into the stream.
            using (var writer = XmlWriter.Create(memoryStream, new XmlWriterSettings() { Indent = true }))
            {
                EdmxWriter.WriteEdmx(@this, writer);
            }

            // Rewind after writing; otherwise the load would start at the end of the stream and
            // find nothing.
            memoryStream.Position = 0;
            document = XDocument.Load(memoryStream);
        }

        return document;
    }

	/// <summary>
	/// Gets a list of SqlBulkCopyColumnMapping corresponding to the entity type.
	/// </summary>
	/// <param name="this">The context to process.</param>
	/// <param name="elementName">Name of the entity type.</param>
	/// <returns>A list of SqlBulkCopyColumnMapping.</returns>
	internal static IEnumerable<SqlBulkCopyColumnMapping> GetBulkColumnMappings(this DbContext @this, string elementName)
	{
		string modelKey = DbContextExtensions.BuildModelCacheKey(@this);

		// The key combines model and entity name, so the same entity name in different models gets
		// separate lists.
		string cacheKey = "Z.EntityFramework.Extensions.GetSqlBulkColumnMapping;" + modelKey + ";" + elementName;

		// Two threads can both miss here and build the list; the later write simply replaces the
		// earlier one.
		if (MappingCache.ContainsKey(cacheKey))
			return MappingCache[cacheKey];

		var entityType = @this.GetModel().ConceptualModel.EntityTypes.Find(x => x.Name == elementName);

		var list = new List<SqlBulkCopyColumnMapping>();
		// Only storage-mapped, non-computed scalars are copied, because computed columns are
		// filled by the database.
		var scalarAccessorMappings = entityType.EntityTypeMapping.MappingFragment.ScalarAccessors
			.Where(x => x.IsStorageMapped && !x.IsComputed).ToList();

		scalarAccessorMappings.ForEach(scalarMap =>
		{
			if (scalarMap.IsAssociation)
			{
				// Association columns take their source from a "ZZZ_Association_" prefixed column
				// rather than from an accessor path.
				list.Add(new SqlBulkCopyColumnMapping("ZZZ_Association_" + scalarMap.ColumnName, scalarMap.ColumnName));
			}
			else
			{
				list.Add(new SqlBulkCopyColumnMapping(scalarMap.AccessorPath, scalarMap.ColumnName));
			}
		});

		MappingCache[cacheKey] = list;

		return list;
	}
}
