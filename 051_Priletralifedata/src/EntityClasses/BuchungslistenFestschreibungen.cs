/*
 * Data-contract entity attached to one Buchungslisten object by BuchungslisteID. It holds two
 * required int IDs, text fields, technical data and a hidden virtual back-reference to that list.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses;

[Serializable]
[DataContract(IsReference = true)]
public class BuchungslistenFestschreibungen : CommonEntityBase, ISupportTechDaten
{
    public BuchungslistenFestschreibungen()
    {
    }

    [DataMember, Key]
    public int ID { get; set; }
    [DataMember]
    public int BuchungslisteID { get; set; }
    /// <summary>
    /// VonBuchungsID and BisBuchungsID are both non-nullable, so a new instance holds 0 in each
    /// until they are set.
    /// </summary>
    [DataMember]
    public int VonBuchungsID { get; set; }
    [DataMember]
    public int BisBuchungsID { get; set; }
    [DataMember]
    public string Grund { get; set; }
    [DataMember]
    public string Bemerkungen { get; set; }
    [DataMember]
    public TechDatenType TechDaten { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual Buchungslisten Buchungsliste { get; set; }
}
