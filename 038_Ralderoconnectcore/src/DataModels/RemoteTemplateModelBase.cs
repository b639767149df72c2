/*
 * Fields shared by the remote template models, each mapped to a fixed lower-case JSON name for
 * System.Text.Json.
 */
using System;
using System.Text.Json.Serialization;

namespace Raldero.connect.core.DataModels
{
	public abstract class RemoteTemplateModelBase
	{
		[JsonPropertyName("id")]
		public Guid Id { get; set; }

		[JsonPropertyName("name")]
		public string Name { get; set; }

		[JsonPropertyName("description")]
		public string Description { get; set; }

		/// <summary>
		/// Auftragstyp and LuvTyp stay null when the JSON omits them.
		/// </summary>
		[JsonPropertyName("auftragstyp")]
		public int? Auftragstyp { get; set; }

		[JsonPropertyName("luvtyp")]
		public int? LuvTyp { get; set; }

		[JsonPropertyName("data")]
		public string Data { get; set; }
	}
}
