/*
 * Holds one Unterricht with its optional Auftrag, Kategorie, Lehrkraft, Lehrplan and Produkt, a
 * Zeitraum, free text, and five child collections: Filterfelder, Inhalte, Klassenbuch, TnReg and
 * Durchführung entries. The parent references are all optional, so an Unterricht can exist alone.
 * Several children, such as UnterrichteInhalte, point back to it, and IsReference lets
 * DataContractSerializer emit those back-references instead of looping.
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
  /// Unterrichte
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Unterrichte : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Unterrichte()
    {
      // All five lists are created so a new Unterricht can take children at once. Deserialization
      // bypasses the constructor, so lists missing from the payload stay null.
      this.FilterfelderKurse = new List<FilterfelderUnterrichte>();
      this.Inhalte = new List<UnterrichteInhalte>();
      this.Klassenbuch = new List<UnterrichteKlassenbuch>();
      this.TnReg = new List<UnterrichteTnReg>();
      this.Unterrichtsdurchführung = new List<Unterrichtsdurchführung>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Every foreign key below is nullable; leaving one null simply means the Unterricht has no
    /// such link.
    /// </summary>
    [DataMember] public int? AuftragID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember, StringLength(200)] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public int? KategorieID { get; set; }
    [DataMember] public int? LehrkraftID { get; set; }
    [DataMember] public int? LehrplanID { get; set; }
    /// <summary>
    /// Lernziel, Bemerkungen and Eigenschaften carry no length limit; only Bezeichnung is capped,
    /// at 200.
    /// </summary>
    [DataMember] public string Lernziel { get; set; }
    [DataMember] public int? ProduktID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// The member name differs from its element type: FilterfelderKurse holds
    /// FilterfelderUnterrichte objects.
    /// </summary>
    [DataMember] public virtual List<FilterfelderUnterrichte> FilterfelderKurse { get; set; }
    [DataMember, Browsable(false)] public virtual Auftraege Auftrag { get; set; }
    [DataMember, Browsable(false)] public virtual UnterrichteKategorien Kategorie { get; set; }
    /// <summary>
    /// Lehrkraft is typed as PersonenBase, the same type used for persons in the other classes
    /// here.
    /// </summary>
    [DataMember, Browsable(false)] public virtual PersonenBase Lehrkraft { get; set; }
    [DataMember, Browsable(false)] public virtual Lehrpläne Lehrplan { get; set; }
    [DataMember, Browsable(false)] public virtual Produkte Produkt { get; set; }
    [DataMember] public virtual List<UnterrichteInhalte> Inhalte { get; set; }
    [DataMember] public virtual List<UnterrichteKlassenbuch> Klassenbuch { get; set; }
    [DataMember] public virtual List<UnterrichteTnReg> TnReg { get; set; }
    [DataMember] public virtual List<Unterrichtsdurchführung> Unterrichtsdurchführung { get; set; }
    #endregion
  }
}
