/*
 * Groups the Berufsdaten of one PersonenBase. It holds the current activity as a TätigkeitType
 * value and lists of Ausbildungen, Praktika, Qualifikationen and Werdegang entries. It implements
 * ISupportTechDaten but not ISupportsEnhancedProperties, and it has no Eigenschaften text.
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
  /// Berufsdaten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Berufsdaten : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public Berufsdaten()
    {
      // Creates all four lists empty, so a new record can collect entries without null checks.
      this.Ausbildungen = new List<BerufsdatenAusbildungen>();
      this.Praktika = new List<BerufsdatenPraktika>();
      this.Qualifikationen = new List<BerufsdatenQualifikationen>();
      this.Werdegang = new List<BerufsdatenWerdegang>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// No property here carries [Key], and TeilnehmerID is the only id. BerufsdatenAusbildungen has
    /// a BerufsdatenTeilnehmerID next to its Berufsdaten navigation.
    /// </summary>
    [DataMember] public int TeilnehmerID { get; set; }
    [DataMember] public TätigkeitType AktTätigkeit { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<BerufsdatenAusbildungen> Ausbildungen { get; set; }
    [DataMember, Browsable(false)] public virtual PersonenBase Person { get; set; }
    [DataMember] public virtual List<BerufsdatenPraktika> Praktika { get; set; }
    [DataMember] public virtual List<BerufsdatenQualifikationen> Qualifikationen { get; set; }
    [DataMember] public virtual List<BerufsdatenWerdegang> Werdegang { get; set; }
    #endregion
  }
}
