/*
 * Extends PersonenBase with staff-specific fields (an exit reason, a teacher flag and the owning
 * Mandanten row) and with lists of related Berichtshefte, Teilnahmeverlauf, Vorgänge,
 * VorgängeArbeitsschritte, VorgängeWiedervorlage, ZustaendigkeitenBase and MedDatImpfungen
 * records. Building a Mitarbeiter with new runs the PersonenBase constructor first and then this
 * one, so both sets of lists start empty.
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
  /// Mitarbeiter
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Mitarbeiter : PersonenBase
  {
    #region Konstruktoren

    public Mitarbeiter()
    {
      // The inherited lists already exist by this point, so only the Mitarbeiter-specific ones are
      // created here.
      this.Berichtshefte = new List<Berichtshefte>();
      this.TeilnahmeverläufeBetreuer = new List<Teilnahmeverlauf>();
      this.VorgängeArbeitsschritte = new List<VorgängeArbeitsschritte>();
      this.VorgängeZuständigkeiten = new List<Vorgänge>();
      this.VorgängeWiedervorlage = new List<VorgängeWiedervorlage>();
      this.TeilnehmerZustaendigkeiten = new List<ZustaendigkeitenBase>();
      this.MedDatImpfungen = new List<MedDatImpfungen>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public string Ausstiegsgrund { get; set; }
    [DataMember] public bool IstLehrkraft { get; set; }
    /// <summary>
    /// MandantID and Mandant are independent auto-properties; assigning Mandant does not change
    /// MandantID in this class.
    /// </summary>
    [DataMember] public int MandantID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<Berichtshefte> Berichtshefte { get; set; }
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    [DataMember] public virtual List<Teilnahmeverlauf> TeilnahmeverläufeBetreuer { get; set; }
    [DataMember] public virtual List<VorgängeArbeitsschritte> VorgängeArbeitsschritte { get; set; }
    [DataMember] public virtual List<Vorgänge> VorgängeZuständigkeiten { get; set; }
    [DataMember] public virtual List<VorgängeWiedervorlage> VorgängeWiedervorlage { get; set; }
    [DataMember] public virtual List<ZustaendigkeitenBase> TeilnehmerZustaendigkeiten { get; set; }
    [DataMember] public virtual List<MedDatImpfungen> MedDatImpfungen { get; set; }
    #endregion
  }
}
