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
  /// ZeugnisseFaecher
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class ZeugnisseFaecher : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public ZeugnisseFaecher()
    {
      // Both back-reference lists start empty on new instances; DataContract deserialization does
      // not run this constructor.
      this.ZeugnisseEintraege = new List<ZeugnisseEintraege>();
      this.VerwendeteEintraege = new List<ZeugnisseVorlagenEintraege>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Bezeichnung { get; set; }
    [DataMember] public string Gruppierung { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<ZeugnisseEintraege> ZeugnisseEintraege { get; set; }
    [DataMember] public virtual List<ZeugnisseVorlagenEintraege> VerwendeteEintraege { get; set; }
    #endregion
  }
}
