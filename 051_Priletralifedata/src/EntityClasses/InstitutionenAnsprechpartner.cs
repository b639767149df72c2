/*
 * A contact person of an institution, extending PersonenBase with the required InstitutionenID and
 * its Institutionen navigation. The institution's Ansprechpartner list is the reverse side.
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
  /// InstitutionenAnsprechpartner
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class InstitutionenAnsprechpartner : PersonenBase
  {
    #region Konstruktoren

    public InstitutionenAnsprechpartner()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// InstitutionenID is non-nullable, so a contact always names an institution. It is 0 until
    /// set.
    /// </summary>
    [DataMember] public int InstitutionenID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Institutionen Institutionen { get; set; }
    #endregion
  }
}
