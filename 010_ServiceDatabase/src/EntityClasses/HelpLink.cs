/*
 * Serializable entry pairing a Keyword and SubKeyword with a Url, where IsRelativeUrl flags
 * whether that Url is relative.
 */
using ServiceDatabase.ValueTypeClasses;
using System.Runtime.Serialization;

namespace ServiceDatabase.EntityClasses;

[DataContract(IsReference = true)]
[Serializable]
public class HelpLink : CommonEntityBase
{
	[DataMember]
	public bool IsRelativeUrl { get; set; }

	[DataMember]
	public string Keyword { get; set; }

	[DataMember]
	public string SubKeyword { get; set; }

	[DataMember]
	public string Url { get; set; }
}
