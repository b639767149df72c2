/*
 * Data-contract entity for a list that belongs to one Auftraege record through AuftragID. It owns
 * three child collections: Buchungen, Festschreibungen and Leistungsarten. Each child type carries
 * BuchungslisteID and a back-reference to this class, and IsReference = true lets those cycles
 * serialize.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses;

[Serializable]
[DataContract(IsReference = true)]
public class Buchungslisten : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
{
    /// <summary>
    /// New instances start with empty child lists. The DataContractSerializer does not call this
    /// constructor, so deserialized lists come from the stream.
    /// </summary>
    public Buchungslisten()
    {
        Buchungen = new List<BuchungslistenBuchungen>();
        Festschreibungen = new List<BuchungslistenFestschreibungen>();
        Leistungsarten = new List<BuchungslistenLeistungsarten>();
    }

    [DataMember, Key]
    public int ID { get; set; }
    [DataMember]
    public int AuftragID { get; set; }
    [DataMember]
    public string Bezeichnung { get; set; }
    [DataMember]
    public string Bemerkungen { get; set; }
    [DataMember]
    public ControllingType Controlling { get; set; }
    [DataMember]
    public TechDatenType TechDaten { get; set; }
    [DataMember]
    public string Eigenschaften { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual Auftraege Auftrag { get; set; }
    [DataMember]
    public virtual List<BuchungslistenBuchungen> Buchungen { get; set; }
    [DataMember]
    public virtual List<BuchungslistenFestschreibungen> Festschreibungen { get; set; }
    [DataMember]
    public virtual List<BuchungslistenLeistungsarten> Leistungsarten { get; set; }
}
