/*
 * Returns a document type, reusing DocType's members and adding the IResponse marker.
 */
using Priletra.life.api.Implementation.DTO.Core;
using Priletra.life.api.Interfaces.Marker;
using Priletra.life.api.Interfaces.Transformers;

namespace Priletra.life.api.Implementation.DTO.RequestResponse
{
	public sealed class GetDocTypeResponse : DocType, IResponse
	{
	}
}
