/*
 * Pairs one Textbausteine entry with one Textbausteinfilter as a bare join record: its own ID, the
 * two keys and the two references. It carries no TechDaten or Eigenschaften and has no behaviour.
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
  /// TextbausteinfilterReg
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class TextbausteinfilterReg : CommonEntityBase
  {
    #region Konstruktoren

    public TextbausteinfilterReg()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Both keys are required ints, 0 until assigned; this class does not guard against duplicate
    /// pairs.
    /// </summary>
    [DataMember] public int TextbausteinID { get; set; }
    [DataMember] public int TextbausteinfilterID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Textbausteine Textbaustein { get; set; }
    /// <summary>
    /// The reference shares its name with its type, so in this class Textbausteinfilter always
    /// means the property.
    /// </summary>
    [DataMember, Browsable(false)] public virtual Textbausteinfilter Textbausteinfilter { get; set; }
    #endregion
  }
}
