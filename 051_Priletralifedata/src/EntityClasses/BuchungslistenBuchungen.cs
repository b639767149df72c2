/*
 * Data-contract entity for one entry of a Buchungslisten object, holding its numbers, amounts,
 * date and IDs. It also has hidden virtual references to the owning list, a Leistungsarten record
 * and an optional AufträgeLeistungsfaktoren record.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses;

[Serializable]
[DataContract(IsReference = true)]
public class BuchungslistenBuchungen : CommonEntityBase, ISupportTechDaten
{
    public BuchungslistenBuchungen()
    {
    }

    [DataMember, Key]
    public int ID { get; set; }
    [DataMember]
    public int BuchungslisteID { get; set; }
    /// <summary>
    /// Nullable, so an entry may have no Leistungsfaktor. LeistungsartID is a plain int, which
    /// holds 0 on a new instance until it is set.
    /// </summary>
    [DataMember]
    public int? LeistungsfaktorID { get; set; }
    [DataMember]
    public int Status { get; set; }
    [DataMember]
    public int LfdNr { get; set; }
    /// <summary>
    /// Nullable, whereas LfdNr is a plain int, so an unset BezugLfdNr reads as null, not 0.
    /// </summary>
    [DataMember]
    public int? BezugLfdNr { get; set; }
    [DataMember]
    public string Buchungstext { get; set; }
    [DataMember]
    public double Anzahl { get; set; }
    [DataMember]
    public double Betrag { get; set; }
    [DataMember]
    public int LeistungsartID { get; set; }
    [DataMember]
    public int Gegenkonto { get; set; }
    [DataMember]
    public DateTime Datum { get; set; }
    [DataMember]
    public TechDatenType TechDaten { get; set; }
    [DataMember]
    public string SH { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual AufträgeLeistungsfaktoren Leistungsfaktor { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual Buchungslisten Buchungsliste { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual Leistungsarten Leistungsart { get; set; }
}
