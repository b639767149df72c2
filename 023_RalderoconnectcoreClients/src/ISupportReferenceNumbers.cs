/*
 * Implementers expose Referenznummern through a getter only, so the collection is changed in
 * place, never replaced.
 */
#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{
	using System.ComponentModel.DataAnnotations;
	using Microsoft.OData.Client;

	public interface ISupportReferenceNumbers
	{
		System.Collections.ObjectModel.Collection<Referenznummern> ReferenceNumbers { get; }
	}
}
#pragma warning restore 1591
