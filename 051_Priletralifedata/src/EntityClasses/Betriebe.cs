/*
 * Holds the data for a company (Betrieb). This covers optional Berufsfeld, Branche and staff
 * references, three-state flags, a ranking value and a code of up to 10 characters. It owns two
 * child lists, Ausbildungsberufe and Tätigkeiten, whose items point back through their BetriebID.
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
  /// Betriebe
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Betriebe : CommonEntityBase
  {
    #region Konstruktoren

    public Betriebe()
    {
      // Starting the lists empty lets new objects add children without a null check.
      // DataContractSerializer skips constructors, though, so a deserialized Betriebe has these
      // lists only if they were present in the data.
      this.Ausbildungsberufe = new List<BetriebeAusbildungsberufe>();
      this.Tätigkeiten = new List<BetriebeTätigkeiten>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Bare nullable ints with no navigation here; null means no field is set.
    /// </summary>
    [DataMember] public int? BerufsfeldPrimaer { get; set; }
    [DataMember] public int? BerufsfeldSekundaer { get; set; }
    [DataMember] public int? BrancheID { get; set; }
    /// <summary>
    /// bool? gives three states: true, false, and null for not recorded.
    /// </summary>
    [DataMember] public bool? IstAusbildungsbetrieb { get; set; }
    [DataMember] public bool? IstPraktikumsbetrieb { get; set; }
    [DataMember] public bool? KontaktNurZustaendigerMitarbeiter { get; set; }
    [DataMember] public double? RankingWert { get; set; }
    [DataMember, StringLength(10)] public string Wz2008Code { get; set; }
    [DataMember] public int? ZustaendigerMitarbeiter { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<BetriebeAusbildungsberufe> Ausbildungsberufe { get; set; }
    [DataMember, Browsable(false)] public virtual Branchen Branche { get; set; }
    /// <summary>
    /// Unlike Branche, it has no key property of its own in this class.
    /// </summary>
    [DataMember, Browsable(false)] public virtual Kontakte Kontakt { get; set; }
    [DataMember] public virtual List<BetriebeTätigkeiten> Tätigkeiten { get; set; }
    #endregion
  }
}
