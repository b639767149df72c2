/*
 * Holds one Bereich of a Sozialanalyseprofile together with the SozialanalyseprofileIndikatoren
 * listed under it, as a plain serializable record with no logic of its own. The parent Profil and
 * the child Indikatoren both point at this object, so the graph has cycles; DataContract with
 * IsReference writes repeated objects as references instead of recursing through them.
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
  /// SozialanalyseprofileBereiche
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class SozialanalyseprofileBereiche : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public SozialanalyseprofileBereiche()
    {
      // Starts empty so callers can Add Indikatoren to a new Bereich straight away.
      // DataContractSerializer skips constructors, so after deserialization the list is null
      // unless the payload contained it.
      this.Indikatoren = new List<SozialanalyseprofileIndikatoren>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public int ProfilID { get; set; }
    /// <summary>
    /// Nullable, so a Bereich may have no position at all; code that sorts Bereiche must decide
    /// where null entries go.
    /// </summary>
    [DataMember] public int? Reihenfolge { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// Browsable(false) hides this parent reference from TypeDescriptor-based property lists such
    /// as a PropertyGrid. The collections in these classes do not carry the attribute.
    /// </summary>
    [DataMember, Browsable(false)] public virtual Sozialanalyseprofile Profil { get; set; }
    [DataMember] public virtual List<SozialanalyseprofileIndikatoren> Indikatoren { get; set; }
    #endregion
  }
}
