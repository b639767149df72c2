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
  /// Zustaendigkeiten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Zustaendigkeiten : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public Zustaendigkeiten()
    {
      this.FristZustReferenzen = new List<FristZustReferenz>();
      this.TeilnehmerZustaendigkeiten = new List<ZustaendigkeitenBase>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(200)] public string Bezeichnung { get; set; }
    /// <summary>
    /// Plain int, not a ZeitraumType like the period values elsewhere in this model.
    /// </summary>
    [DataMember] public int Gültigkeit { get; set; }
    /// <summary>
    /// Independent of IstIntern; the class does not tie the two together.
    /// </summary>
    [DataMember] public int? InternArt { get; set; }
    /// <summary>
    /// The Ist flags are separate bools, and nothing in the class stops several of them from being
    /// true at once.
    /// </summary>
    [DataMember] public bool IstAuftragZust { get; set; }
    [DataMember] public bool IstBenutzer { get; set; }
    [DataMember] public bool IstGruppenZust { get; set; }
    [DataMember] public bool IstInstitut { get; set; }
    [DataMember] public bool IstIntern { get; set; }
    [DataMember] public bool IstKontakt { get; set; }
    [DataMember] public bool IstKontaktAp { get; set; }
    [DataMember] public bool IstMaßnahmeZust { get; set; }
    [DataMember] public bool IstRehaZust { get; set; }
    [DataMember] public bool IstVertragZust { get; set; }
    /// <summary>
    /// Optional key of the Kontaktefilter row exposed as Kontaktkategorie.
    /// </summary>
    [DataMember] public int? KontaktkategorieID { get; set; }
    [DataMember] public int MandantID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<FristZustReferenz> FristZustReferenzen { get; set; }
    [DataMember] public virtual List<ZustaendigkeitenBase> TeilnehmerZustaendigkeiten { get; set; }
    [DataMember, Browsable(false)] public virtual Kontaktefilter Kontaktkategorie { get; set; }
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    #endregion
  }
}
