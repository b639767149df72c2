/*
 * Data-contract entity with dates, value-type groups, a type link and three child lists: Angebot,
 * Vergabeart and Referenznummern. Angebote and AusschreibungenVergabearten objects can refer back
 * to this one, and IsReference = true lets those cycles serialize.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses;

[Serializable]
[DataContract(IsReference = true)]
public class Ausschreibungen : CommonEntityBase, ISupportTechDaten, ISupportReferenceNumbers
{
    /// <summary>
    /// Child lists start empty for new instances, but deserialization skips this constructor.
    /// </summary>
    public Ausschreibungen()
    {
        Angebot = new List<Angebote>();
        Vergabeart = new List<AusschreibungenVergabearten>();
        Referenznummern = new List<Referenznummern>();
    }

    [DataMember, Key]
    public int ID { get; set; }
    [DataMember]
    public int MandantenID { get; set; }
    [DataMember]
    public string Leistungstitel { get; set; }
    [DataMember]
    public string GesetzlicheGrundlage { get; set; }
    [DataMember]
    public string Leistungsbeschreibung { get; set; }
    /// <summary>
    /// Non-nullable, so a new instance holds DateTime.MinValue until it is set, while
    /// EndeAngebotsfrist and GeplanterZuschlagstermin stay null.
    /// </summary>
    [DataMember]
    public DateTime Veroeffentlichungsdatum { get; set; }
    [DataMember]
    public DateTime? EndeAngebotsfrist { get; set; }
    [DataMember]
    public DateTime? GeplanterZuschlagstermin { get; set; }
    [DataMember]
    public TechDatenType TechDaten { get; set; }
    [DataMember]
    public ControllingType Controlling { get; set; }
    [DataMember]
    public int? TypID { get; set; }
    [DataMember]
    public string Anzeigename { get; set; }
    [DataMember]
    public virtual List<Angebote> Angebot { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual AuftraegeTypen Typ { get; set; }
    [DataMember]
    public virtual List<AusschreibungenVergabearten> Vergabeart { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual Mandanten Mandant { get; set; }
    [DataMember]
    public virtual List<Referenznummern> Referenznummern { get; set; }

    /// <summary>
    /// Read-only, unmapped and non-serialized, it returns the same list object as Referenznummern.
    /// </summary>
    [NotMapped]
    public System.Collections.Generic.List<Referenznummern> Numbers { get => Referenznummern; }
}
