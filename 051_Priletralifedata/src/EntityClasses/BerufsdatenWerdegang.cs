/*
 * Records one step of a participant's career under Berufsdaten: the Tätigkeit text, a required
 * Tätigkeitsart code and its Zeitraum. It can also point to a Betrieb and a contact person there.
 * Each optional link is an int? key paired with a navigation, so an entry can exist with neither
 * filled in.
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
  /// BerufsdatenWerdegang
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class BerufsdatenWerdegang : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public BerufsdatenWerdegang()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Null when no contact person is recorded; pairs with the AnsprechpartnerBetrieb navigation.
    /// </summary>
    [DataMember] public int? AnsprechpartnerBetriebID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public int BerufsdatenTeilnehmerID { get; set; }
    [DataMember] public int? BetriebID { get; set; }
    [DataMember, StringLength(200)] public string Tätigkeit { get; set; }
    /// <summary>
    /// Plain int with no navigation, so the code value is stored as is and defaults to 0.
    /// </summary>
    [DataMember] public int Tätigkeitsart { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual KontakteAnsprechpartner AnsprechpartnerBetrieb { get; set; }
    [DataMember, Browsable(false)] public virtual Berufsdaten Berufsdaten { get; set; }
    /// <summary>
    /// Typed as Kontakte, not Betriebe, even though the key is named BetriebID.
    /// </summary>
    [DataMember, Browsable(false)] public virtual Kontakte Betrieb { get; set; }
    #endregion
  }
}
