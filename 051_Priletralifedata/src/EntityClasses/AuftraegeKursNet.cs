/*
 * Holds one course record tied to an Auftrag as a serializable entity. Its scalar properties hold
 * the course data, and its virtual properties link to related rows. It implements
 * ISupportTechDaten through TechDaten and ISupportsEnhancedProperties through the Eigenschaften
 * text. Because DataContract IsReference is set, the serializer writes each instance once and
 * refers back to it after that. That lets the cycle from a course to its Veranstaltungen, and back
 * through their AuftragKursNet property, serialize without endless nesting.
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
  /// AuftraegeKursNet
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class AuftraegeKursNet : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    /// <summary>
    /// Starts every new course with an empty Veranstaltungen list, so callers can add dates without
    /// a null check. A DataContractSerializer does not run this constructor, so a deserialized
    /// instance only has a list if the payload carried one.
    /// </summary>
    public AuftraegeKursNet()
    {
      this.Veranstaltungen = new List<AuftraegeKursNetVeranstaltungen>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int? AbschlussTyp { get; set; }
    [DataMember] public string Abschlussart { get; set; }
    [DataMember, StringLength(255)] public string Abschlussbezeichnung { get; set; }
    [DataMember] public string Anrechnung { get; set; }
    /// <summary>
    /// Non-nullable, so every course must belong to an Auftrag; the Auftrag navigation property is
    /// the object form of this id.
    /// </summary>
    [DataMember] public int AuftragID { get; set; }
    [DataMember] public string Behinderungen { get; set; }
    [DataMember, StringLength(4000)] public string Berechtigung { get; set; }
    [DataMember] public int? Bildungsart { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public string Förderung { get; set; }
    [DataMember] public string Inhalte { get; set; }
    [DataMember, StringLength(400)] public string Kommentar { get; set; }
    [DataMember, StringLength(50)] public string KursNetID { get; set; }
    [DataMember, StringLength(255)] public string Kurstitel { get; set; }
    [DataMember] public int Kurstyp { get; set; }
    [DataMember, StringLength(255)] public string LinkInfomaterial { get; set; }
    [DataMember] public int? RehaTrägerart { get; set; }
    [DataMember] public int? Schulart { get; set; }
    [DataMember] public string Serienelemente { get; set; }
    /// <summary>
    /// Status and StatusDatum are both nullable and are set independently; nothing in this class
    /// keeps them in step.
    /// </summary>
    [DataMember] public int? Status { get; set; }
    [DataMember] public DateTime? StatusDatum { get; set; }
    [DataMember] public string Suchworte { get; set; }
    [DataMember] public string Systematik { get; set; }
    [DataMember] public int Version { get; set; }
    [DataMember] public string Zertifizierungen { get; set; }
    [DataMember] public string Zielgruppe { get; set; }
    [DataMember] public string Zugang { get; set; }
    [DataMember, StringLength(4000)] public string Zusatzqualifikationen { get; set; }
    /// <summary>
    /// TechDaten is a value-type property carried inside the entity rather than a navigation to
    /// another row.
    /// </summary>
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Auftraege Auftrag { get; set; }
    [DataMember] public virtual List<AuftraegeKursNetVeranstaltungen> Veranstaltungen { get; set; }
    #endregion
  }
}
