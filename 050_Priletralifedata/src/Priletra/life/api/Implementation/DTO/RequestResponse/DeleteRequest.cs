/*
 * Carries the identifier of the record to delete; only code in this assembly can set it.
 */
using System;
using Priletra.life.api.Implementation.DTO.Base;
using Priletra.life.api.Implementation.DTO.Enums;
using Priletra.life.api.Interfaces.Marker;

namespace Priletra.life.api.Implementation.DTO.RequestResponse
{
	public sealed class DeleteRequest: IRequest
	{
		public Guid ID				{ get; internal set; }
	}
}
