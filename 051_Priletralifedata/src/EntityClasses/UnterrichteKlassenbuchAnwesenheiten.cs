/*
 * Records one participant's attendance against one class-register entry. KlassenbuchID links to an
 * UnterrichteKlassenbuch and TnRegID to an UnterrichteTnReg; both are plain ints, so every row
 * names both sides.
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
  /// UnterrichteKlassenbuchAnwesenheiten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class UnterrichteKlassenbuchAnwesenheiten : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public UnterrichteKlassenbuchAnwesenheiten()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public int KlassenbuchID { get; set; }
    [DataMember] public int Status { get; set; }
    [DataMember] public int TnRegID { get; set; }
    /// <summary>
    /// Verlängerungszeit and Verspätungszeit are nullable, so null stays distinct from 0. This
    /// class does not fix their unit.
    /// </summary>
    [DataMember] public int? Verlängerungszeit { get; set; }
    [DataMember] public int? Verspätungszeit { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// The id properties and these navigation objects are independent auto-properties. Setting
    /// Klassenbuch does not update KlassenbuchID here, so keep both consistent when building rows.
    /// </summary>
    [DataMember, Browsable(false)] public virtual UnterrichteKlassenbuch Klassenbuch { get; set; }
    [DataMember, Browsable(false)] public virtual UnterrichteTnReg TnReg { get; set; }
    #endregion
  }
}
