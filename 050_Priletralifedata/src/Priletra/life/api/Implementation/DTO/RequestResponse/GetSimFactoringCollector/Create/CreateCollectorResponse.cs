/*
 * A list of GetSimFactoringCollectorResponse items that also carries the IResponse marker, so it
 * counts as a response.
 */
using System.Collections.Generic;
using Priletra.life.api.Implementation.DTO.Core;
using Priletra.life.api.Interfaces.Marker;

namespace Priletra.life.api.Implementation.DTO.RequestResponse.GetSimFactoringCollector.Create
{
	public sealed class CreateCollectorResponse : List<GetSimFactoringCollectorResponse>, IResponse
	{ 
	}
}
