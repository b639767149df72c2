/*
 * A lookup of institution kinds, identified by a Bezeichnung of up to 100 characters.
 * Institutionen lists every institution whose InsitutionsartID points to this kind.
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
  /// Institutionsarten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Institutionsarten : CommonEntityBase
  {
    #region Konstruktoren

    public Institutionsarten()
    {
      this.Institutionen = new List<Institutionen>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// Institutionen.InsitutionsartID refers to this key, and that reference is required.
    /// </summary>
    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(100)] public string Bezeichnung { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<Institutionen> Institutionen { get; set; }
    #endregion
  }
}
