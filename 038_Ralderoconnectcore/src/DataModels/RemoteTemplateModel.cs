/*
 * Template entry as JSON, adding optional version and downloadUrl strings to the shared template
 * fields.
 */
using System.Text.Json.Serialization;

namespace Raldero.connect.core.DataModels;

public class RemoteTemplateModel : RemoteTemplateModelBase
{
	[JsonPropertyName("version")]
	public string? Version { get; set; }

	[JsonPropertyName("downloadUrl")]
	public string? DownloadUrl { get; set; }
}
