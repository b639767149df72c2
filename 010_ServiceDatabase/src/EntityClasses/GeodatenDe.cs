/*
 * Serializable flat address row that combines a StrasseName and Postleitzahl with the Ort,
 * Gemeinde, Kreis and Bundesland levels above it. Each of Gemeinde, Kreis and Bundesland carries
 * its own name, Ags and Nutscode strings, and Gemeinde and Kreis also a Typ. Gemeinde and Ort each
 * add a latitude and longitude stored as decimal. The row has its own Id apart from OrtId.
 */
using ServiceDatabase.ValueTypeClasses;
using System.Runtime.Serialization;

namespace ServiceDatabase.EntityClasses;

[DataContract(IsReference = true)]
[Serializable]
public class GeodatenDe : CommonEntityBase
{
	[DataMember]
	public string BundeslandAgs { get; set; }

	[DataMember]
	public string BundeslandName { get; set; }

	[DataMember]
	public string BundeslandNutscode { get; set; }

	[DataMember]
	public string GemeindeAgs { get; set; }

	[DataMember]
	public decimal GemeindeLat { get; set; }

	[DataMember]
	public decimal GemeindeLon { get; set; }

	[DataMember]
	public string GemeindeName { get; set; }

	[DataMember]
	public string GemeindeNutscode { get; set; }

	[DataMember]
	public string GemeindeTyp { get; set; }

	[DataMember]
	public int Id { get; set; }

	[DataMember]
	public string KreisAgs { get; set; }

	[DataMember]
	public string KreisName { get; set; }

	[DataMember]
	public string KreisNutscode { get; set; }

	[DataMember]
	public string KreisTyp { get; set; }

	[DataMember]
	public int OrtId { get; set; }

	[DataMember]
	public decimal OrtLat { get; set; }

	[DataMember]
	public decimal OrtLon { get; set; }

	[DataMember]
	public string OrtName { get; set; }

	[DataMember]
	public string Postleitzahl { get; set; }

	[DataMember]
	public string StrasseName { get; set; }
}
