/*
 * Captures an outcome record for a Teilnahmeverlauf: optional termination and retention reason IDs
 * with free-text fields beside them, placement details, a follow-up status, and three generic bool
 * and string slots. Each of the reason IDs and KontaktID has its own navigation (Beendigungsgrund,
 * Verbleibsgrund, Kontakt), and that navigation is held separately from the ID. The whole object
 * serializes as a reference-tracked data contract.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Enums;
using Raldero.Types.Enums;

#nullable disable

namespace Priletra.life.data.EntityClasses
{
  /// <summary>
  /// MaßnahmeergebnisseWeitereEntwicklung
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class MaßnahmeergebnisseWeitereEntwicklung : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public MaßnahmeergebnisseWeitereEntwicklung()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string AussagenVerbleib { get; set; }
    [DataMember] public string AussagenVermittlungsfaehigkeit { get; set; }
    [DataMember] public int? BeendigungsgrundID { get; set; }
    [DataMember, StringLength(255)] public string BeendigungsgrundText { get; set; }
    [DataMember] public bool? Bool1 { get; set; }
    [DataMember] public bool? Bool2 { get; set; }
    [DataMember] public bool? Bool3 { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// This is a non-nullable DateTime, so an instance whose GültigAb was never assigned holds
    /// DateTime.MinValue rather than null; that value is the only sign of a missing date.
    /// </summary>
    [DataMember] public DateTime GültigAb { get; set; }
    [DataMember] public int? KontaktID { get; set; }
    [DataMember] public bool? MassnahmzielErreicht { get; set; }
    [DataMember] public string PostVermittlungBemerkung { get; set; }
    /// <summary>
    /// This is int, not int?, so an unset status reads as 0 and cannot be told apart from a stored
    /// 0.
    /// </summary>
    [DataMember] public int PostVermittlungsstatus { get; set; }
    [DataMember] public string String1 { get; set; }
    [DataMember] public string String2 { get; set; }
    [DataMember] public string String3 { get; set; }
    [DataMember] public string Taetigkeit { get; set; }
    [DataMember] public int TeilnahmeverlaufID { get; set; }
    [DataMember] public int? VerbleibsgrundID { get; set; }
    [DataMember, StringLength(255)] public string VerbleibsgrundText { get; set; }
    /// <summary>
    /// The nullable enums use null for no choice; a plain enum property would default to the member
    /// with value 0 instead.
    /// </summary>
    [DataMember] public VermittlungArbeitszeitform? VermittlungArbeitszeitform { get; set; }
    [DataMember, StringLength(255)] public string VermittlungAuftragstyp { get; set; }
    [DataMember] public Ausbildungsform? VermittlungAusbildungsform { get; set; }
    [DataMember] public string VermittlungBegruendung { get; set; }
    /// <summary>
    /// VermittlungDatum and VermittlungWirksamAb are independent nullable dates; nothing here
    /// enforces an order between them.
    /// </summary>
    [DataMember] public DateTime? VermittlungDatum { get; set; }
    [DataMember] public DateTime? VermittlungWirksamAb { get; set; }
    [DataMember] public int? Vermittlungsart { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Beendigungsgruende Beendigungsgrund { get; set; }
    [DataMember, Browsable(false)] public virtual FirmenBase Kontakt { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    [DataMember, Browsable(false)] public virtual Verbleibsgruende Verbleibsgrund { get; set; }
    #endregion
  }
}
