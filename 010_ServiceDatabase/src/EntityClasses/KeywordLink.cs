/*
 * Serializable entry pairing a Keyword with a Url. Unlike HelpLink it has no SubKeyword, and
 * IsRelativeUrl flags a relative Url.
 */
using ServiceDatabase.ValueTypeClasses;
using System.Runtime.Serialization;

namespace ServiceDatabase.EntityClasses;

[DataContract(IsReference = true)]
[Serializable]
public class KeywordLink : CommonEntityBase
{
	[DataMember]
	public bool IsRelativeUrl { get; set; }

	[DataMember]
	public string Keyword { get; set; }

	[DataMember]
	public string Url { get; set; }
}
