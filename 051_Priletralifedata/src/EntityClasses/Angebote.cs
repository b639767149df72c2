/*
 * Holds one record as a data-contract entity. It combines scalar columns, the value-type groups
 * ZeitraumType, ControllingType and TechDatenType, nullable IDs and virtual navigation properties.
 * IsReference = true makes the DataContractSerializer write a shared object once and refer back to
 * it. The two-way links here need that, because an Ausschreibungen instance lists its Angebote and
 * each Angebote can point back through Ausschreibung.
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
public class Angebote : CommonEntityBase, ISupportTechDaten, ISupportReferenceNumbers
{
    /// <summary>
    /// The lists start empty so a new instance can be added to at once. The DataContractSerializer
    /// does not run this constructor when it rebuilds an object, so after deserialization the lists
    /// hold whatever the stream held.
    /// </summary>
    public Angebote()
    {
        Auftraege = new List<Auftraege>();
        Referenznummern = new List<Referenznummern>();
    }

    [DataMember, Key]
    public int ID { get; set; }
    [DataMember]
    public int MandantenID { get; set; }
    [DataMember]
    public int? ProdukteID { get; set; }
    [DataMember]
    public int? AusschreibungenID { get; set; }
    [DataMember]
    public string Leistungstitel { get; set; }
    [DataMember]
    public string GesetzlicheGrundlage { get; set; }
    [DataMember]
    public string Leistungsbeschreibung { get; set; }
    [DataMember]
    public DateTime Angebotsdatum { get; set; }
    [DataMember]
    public ZeitraumType Durchfuehrungszeitraum { get; set; }
    [DataMember]
    public int? AnzahlTn { get; set; }
    /// <summary>
    /// Three states: null when nothing was set, otherwise true or false, so readers must not treat
    /// null as false by accident.
    /// </summary>
    [DataMember]
    public bool? ZuschlagErhalten { get; set; }
    [DataMember]
    public int? ZuschlagNichtErhaltenGruendeId { get; set; }
    [DataMember]
    public string ZuschlagNichtErhaltenWettbewerber { get; set; }
    [DataMember]
    public DateTime? Zuschlagsdatum { get; set; }
    [DataMember]
    public string PreisBerechnungsart { get; set; }
    [DataMember]
    public double? PreisGeplanterUmsatz { get; set; }
    [DataMember]
    public double? PreisPauschal { get; set; }
    [DataMember]
    public double? PreisProTn { get; set; }
    [DataMember]
    public double? PreisZuschlagUmsatz { get; set; }
    [DataMember]
    public int? Kostenstelle { get; set; }
    [DataMember]
    public ControllingType Controlling { get; set; }
    [DataMember]
    public TechDatenType TechDaten { get; set; }
    [DataMember]
    public int StandortID { get; set; }
    [DataMember]
    public int? TypID { get; set; }
    [DataMember]
    public string Anzeigename { get; set; }
    [DataMember]
    public virtual List<Auftraege> Auftraege { get; set; }
    /// <summary>
    /// Browsable(false) hides this navigation property from property grids and designers, but it
    /// stays a data member and is still serialized.
    /// </summary>
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual AuftraegeTypen Typ { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual Ausschreibungen Ausschreibung { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual FirmenAdressen Standort { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual Mandanten Mandant { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual Produkte Produkt { get; set; }
    [DataMember]
    public virtual List<Referenznummern> Referenznummern { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual ZuschlagNichtErhaltenGruende ZuschlagNichtErhaltenGrund { get; set; }

    /// <summary>
    /// Not mapped and not a data member, so it is neither stored nor serialized. It returns the
    /// same list instance as Referenznummern, so items added through Numbers land in
    /// Referenznummern.
    /// </summary>
    [NotMapped]
    public System.Collections.Generic.List<Referenznummern> Numbers { get => Referenznummern; }
}
