/*
 * Conversation-note entry built on EintraegeBase. It adds a kind, a duration text, a communication
 * type and two short partner strings. It also holds a list of EinträgeGesprächsnotizenPartner rows
 * that point back through GesprächsnotizenID.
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
  /// EintraegeGespraechsnotizen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class EintraegeGespraechsnotizen : EintraegeBase
  {
    #region Konstruktoren

    public EintraegeGespraechsnotizen()
    {
      // Empty list, so partners can be added right after construction.
      this.Gesprächspartner = new List<EinträgeGesprächsnotizenPartner>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int Art { get; set; }
    /// <summary>
    /// The duration is stored as text of up to 50 characters, not as a number, so no arithmetic is
    /// done on it here.
    /// </summary>
    [DataMember, StringLength(50)] public string Dauer { get; set; }
    [DataMember] public int? Kommunikationsart { get; set; }
    [DataMember, StringLength(100)] public string PartnerEigen { get; set; }
    [DataMember, StringLength(100)] public string PartnerFremd { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<EinträgeGesprächsnotizenPartner> Gesprächspartner { get; set; }
    #endregion
  }
}
