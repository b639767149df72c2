/*
 * Join entity that links a Frist, through the required FristID, to an optional Zuständigkeit and
 * Zuständigkeitsart, whose nullable keys let a row point at either, both or neither.
 * Frist.ZustReferenzen holds these rows, and IsReference keeps the two-way Frist cycle
 * serializable.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses;

[Serializable]
[DataContract(IsReference = true)]
public class FristZustReferenz : CommonEntityBase, ISupportTechDaten
{
    [DataMember]
    [Key]
    public int ID { get; set; }
    
    [DataMember]
    [ForeignKey("Frist")]
    public int FristID { get; set; }
    
    [DataMember]
    [ForeignKey("Zuständigkeitsart")]
    public int? ZuständigkeitsartID { get; set; }
    
    [DataMember]
    [ForeignKey("Zuständigkeit")]
    public int? ZuständigkeitID { get; set; }

	[DataMember]
	public Frist Frist { get; set; }
    
    [DataMember]
    [Browsable(false)]
    public ZustaendigkeitenBase? Zuständigkeit { get; set; }
	
    [DataMember]
    [Browsable(false)]
    public Zustaendigkeiten? Zuständigkeitsart { get; set; }
    
    
    [DataMember]
    [Browsable(false)] 
	public List<Frist> Fristen { get; set; } = [];

    /// <summary>
    /// It has no DataMember attribute, so the data contract serializer skips it.
    /// </summary>
    public TechDatenType TechDaten { get; set; }
}
