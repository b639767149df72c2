/*
 * Holds one registration row that links to two Mandanten records, Mandant and Mitgliedsdaten, with
 * a share value, remarks and a flag. The class is marked for DataContract serialization with
 * reference tracking, so both navigations can point into a shared object graph.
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
  /// MandantenBgRegistration
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class MandantenBgRegistration : CommonEntityBase
  {
    #region Konstruktoren

    public MandantenBgRegistration()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public double Anteil { get; set; }
    /// <summary>
    /// StringLength(60000) caps Bemerkungen only when DataAnnotations validation runs; the
    /// auto-property setter itself accepts text of any length.
    /// </summary>
    [DataMember, StringLength(60000)] public string Bemerkungen { get; set; }
    [DataMember] public bool IstHauptbieter { get; set; }
    [DataMember] public int MandantID { get; set; }
    [DataMember] public int MitgliedsdatenID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    [DataMember, Browsable(false)] public virtual Mandanten Mitgliedsdaten { get; set; }
    #endregion
  }
}
