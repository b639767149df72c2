/*
 * An institution is a FirmenBase with a required kind (Insitutionsart) and a short number, plus
 * contact persons and participant responsibilities. Its constructor runs after the FirmenBase
 * constructor, so the inherited lists already exist when these two are created.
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
  /// Institutionen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Institutionen : FirmenBase
  {
    #region Konstruktoren

    public Institutionen()
    {
      // Ansprechpartner holds InstitutionenAnsprechpartner entries, and their InstitutionenID
      // points back here.
      this.Ansprechpartner = new List<InstitutionenAnsprechpartner>();
      this.TeilnehmerZustaendigkeiten = new List<ZustaendigkeitenBase>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int InsitutionsartID { get; set; }
    /// <summary>
    /// Nummer is capped at 20 characters.
    /// </summary>
    [DataMember, StringLength(20)] public string Nummer { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<InstitutionenAnsprechpartner> Ansprechpartner { get; set; }
    [DataMember, Browsable(false)] public virtual Institutionsarten Insitutionsart { get; set; }
    /// <summary>
    /// TeilnehmerZustaendigkeiten holds ZustaendigkeitenBase, so it accepts any derived
    /// responsibility type.
    /// </summary>
    [DataMember] public virtual List<ZustaendigkeitenBase> TeilnehmerZustaendigkeiten { get; set; }
    #endregion
  }
}
