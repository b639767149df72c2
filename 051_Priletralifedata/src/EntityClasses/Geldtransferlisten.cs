/*
 * Data-contract entity tied to a Mandanten record through MandantID and to a
 * GeldtransferlistenProfile through ProfilID, and optionally to an Auftraege record. It owns lists
 * of Buchungen and Spalteneinstellungen. It implements both ISupportClientReference and its
 * int-typed generic form, alongside the TechDaten and enhanced-property interfaces.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses;

[Serializable]
[DataContract(IsReference = true)]
public class Geldtransferlisten : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, ISupportClientReference, ISupportClientReference<int>
{
    /// <summary>
    /// Both child lists start empty for new objects, but deserialization does not run this
    /// constructor.
    /// </summary>
    public Geldtransferlisten()
    {
        Buchungen = new List<GeldtransferlistenBuchungen>();
        Spalteneinstellungen = new List<GeldtransferlistenSpalteneinstellungen>();
    }

    [DataMember, Key]
    public int ID { get; set; }
    [DataMember]
    public int MandantID { get; set; }
    [DataMember]
    public int Status { get; set; }
    [DataMember]
    public string Bezeichnung { get; set; }
    [DataMember]
    public ZeitraumType Zeitraum { get; set; }
    [DataMember]
    public ControllingType Controlling { get; set; }
    [DataMember]
    public TechDatenType TechDaten { get; set; }
    /// <summary>
    /// Nullable, so a list can exist without an Auftrag. ProfilID, in contrast, is a plain int that
    /// holds 0 on a new instance until a profile ID is set.
    /// </summary>
    [DataMember]
    public int? AuftragID { get; set; }
    [DataMember]
    public int ProfilID { get; set; }
    [DataMember]
    public string Eigenschaften { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual Auftraege Auftrag { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual Mandanten Mandant { get; set; }
    [DataMember]
    public virtual List<GeldtransferlistenBuchungen> Buchungen { get; set; }
    [DataMember, System.ComponentModel.Browsable(false)]
    public virtual GeldtransferlistenProfile Profil { get; set; }
    [DataMember]
    public virtual List<GeldtransferlistenSpalteneinstellungen> Spalteneinstellungen
    { get; set; }
}
