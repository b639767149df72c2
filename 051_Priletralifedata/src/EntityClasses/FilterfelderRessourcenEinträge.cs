/*
 * Serializable row holding a text value for one Ressourcen record under one
 * FilterfelderRessourcenarten pairing of field and resource kind. That pairing has no single ID,
 * so this row refers to it with two integers that mirror its FilterfeldID and RessourcenartID.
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
  /// FilterfelderRessourcenEinträge
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FilterfelderRessourcenEinträge : CommonEntityBase
  {
    #region Konstruktoren

    public FilterfelderRessourcenEinträge()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int RessourceID { get; set; }
    /// <summary>
    /// Example: for the pairing FilterfeldID 7 and RessourcenartID 3, this row holds 7 and 3 in
    /// these two members, and both must match for RessourcenartEintrag to be that pairing.
    /// </summary>
    [DataMember] public int RessourcenartEintragFilterfeldID { get; set; }
    [DataMember] public int RessourcenartEintragRessourcenartID { get; set; }
    [DataMember] public string Eintrag { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Ressourcen Ressource { get; set; }
    [DataMember, Browsable(false)] public virtual FilterfelderRessourcenarten RessourcenartEintrag { get; set; }
    #endregion
  }
}
