/*
 * Stores the eM@w exchange data of one participation: the measure, provider and customer value
 * types, contact person fields and one Ereignis property for each exchange step. RegistrierungID
 * ties a row to a Teilnahmeverlauf, which lists these rows in EmawDaten, so one participation can
 * hold several. The Verfahrenszweig reference sits next to the plain VerfahrenszweigNummer string.
 * Eigenschaften supports enhanced properties, with no cache in this class.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.ValueTypeClasses;


#nullable disable

namespace Priletra.life.data.EntityClasses
{
  /// <summary>
  ///  Objektklasse tnregInfos
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public class TeilnehmerEmawDaten : CommonEntityBase, ISupportsEnhancedProperties, IImportable
  {

    #region Konstruktoren

    /// <summary>
    /// No collections need setting up here, because every navigation of this class is a single
    /// reference.
    /// </summary>
    public TeilnehmerEmawDaten()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften
    /// <summary>
    /// The category is "Personen", although the row hangs off a Teilnahmeverlauf, whose own stages
    /// import under "Teilnahmen".
    /// </summary>
    [NotMapped] public string ImportName => "Teilnehmer (EMAW-Daten)";
    [NotMapped] public string ImportCategory => "Personen";
    [DataMember] [Key] public int ID { get; set; }
    [DataMember] public MassnahmeTyp Massnahme { get; set; }
    [DataMember] public TraegerTyp Traeger { get; set; }
    [DataMember] public KundeTyp Kundendaten { get; set; }
    /// <summary>
    /// This ID is not nullable, so every row must point to a participation; Registrierung is the
    /// matching reference.
    /// </summary>
    [DataMember] public int RegistrierungID { get; set; }
    [DataMember] public string VerfahrenszweigNummer { get; set; }
    /// <summary>
    /// The four contact fields are plain strings that this class stores without checking their
    /// format.
    /// </summary>
    [DataMember] public string ApName { get; set; }
    [DataMember] public string ApAnrede { get; set; }
    [DataMember] public string ApTelefon { get; set; }
    [DataMember] public string ApEMail { get; set; }
    /// <summary>
    /// Each exchange step has its own Ereignis property, so steps do not share a value; a new step
    /// means a new property here.
    /// </summary>
    [DataMember] public Ereignis AnmeldungKontakt { get; set; }
    [DataMember] public Ereignis RueckmeldungKontakt { get; set; }
    [DataMember] public Ereignis Anmeldung { get; set; }
    [DataMember] public Ereignis Eintritt { get; set; }
    [DataMember] public Ereignis Austritt { get; set; }
    [DataMember] public Ereignis ZusageTräger { get; set; }
    [DataMember] public Ereignis AbsageTräger { get; set; }
    [DataMember] public Ereignis ZusageAA { get; set; }
    [DataMember] public Ereignis AbsageAA { get; set; }
    [DataMember] public Ereignis AustrittVorzeitigTräger { get; set; }
    [DataMember] public Ereignis AustrittVorzeitigAA { get; set; }
    [DataMember] public Ereignis AustrittBestätigung { get; set; }
    [DataMember] public Ereignis AustrittAblehnung { get; set; }
    [DataMember] public Ereignis LöschungAusEmaw { get; set; }
    [DataMember] public Ereignis FragebogenEsf { get; set; }
    [DataMember] public Ereignis NichtantrittTräger { get; set; }
    [DataMember] public Ereignis NichtantrittBestätigung { get; set; }
    [DataMember] public Ereignis NichtantrittAblehnung { get; set; }
    [DataMember] public Ereignis AsaPhase1Ende { get; set; }
    /// <summary>
    /// There are two separate free-text remark fields, Bemerkungen and BemerkungCoSach, and this
    /// class ties neither to any event.
    /// </summary>
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public string BemerkungCoSach { get; set; }


    /// <summary>
    /// Like the other entities, this raw string backs ISupportsEnhancedProperties, and nothing here
    /// parses it.
    /// </summary>
    [DataMember] public string Eigenschaften { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// Beziehung "Verfahrenszweige" zu tnEmawVerfahrenszweige
    /// </summary>
    [Browsable(false)] [DataMember] public virtual Verfahrenszweige Verfahrenszweig { get; set; }
    /// <summary>
    /// Beziehung "Teilnehmer" zu TeilnehmerRegistrierung
    /// </summary>
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Registrierung { get; set; }
    #endregion
  }
}
