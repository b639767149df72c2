/*
 * One participant of a conversation note. Each row points to its EintraegeGespraechsnotizen
 * through GesprächsnotizenID. It records a role text, a source code with an ID within that source,
 * and a free property string.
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
  /// EinträgeGesprächsnotizenPartner
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class EinträgeGesprächsnotizenPartner : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public EinträgeGesprächsnotizenPartner()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// Unlike most sibling entities, this ID carries no [Key] attribute.
    /// </summary>
    [DataMember] public int Id { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// A long, matching the long ID that the conversation note inherits from EintraegeBase.
    /// </summary>
    [DataMember] public long GesprächsnotizenID { get; set; }
    [DataMember] public int Quelle { get; set; }
    [DataMember] public int QuelleId { get; set; }
    [DataMember, StringLength(200)] public string Rolle { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual EintraegeGespraechsnotizen Gesprächsnotizen { get; set; }
    #endregion
  }
}
