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
  /// ZuschlagNichtErhaltenGruende
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class ZuschlagNichtErhaltenGruende : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public ZuschlagNichtErhaltenGruende()
    {
      // Empty list on new instances only; DataContract deserialization does not call this
      // constructor.
      this.Angebote = new List<Angebote>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Grund { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<Angebote> Angebote { get; set; }
    #endregion
  }
}
