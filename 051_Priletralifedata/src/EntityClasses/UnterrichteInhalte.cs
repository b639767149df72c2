/*
 * Holds one content section of an Unterricht: section code and name, topic, method, links to a
 * Kompetenz and a Lehrplan section, an order value, a status and a relative period. Klassenbuch
 * and Durchführung entries can reference a section, so it owns both lists, and its own link to
 * Unterricht is optional. It implements ISupportTechDaten but carries no Eigenschaften.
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
  /// UnterrichteInhalte
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class UnterrichteInhalte : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public UnterrichteInhalte()
    {
      // Both lists start empty so a new section can collect Klassenbuch and Durchführung entries
      // at once.
      this.UnterrichteKlassenbuch = new List<UnterrichteKlassenbuch>();
      this.Unterrichtsdurchführung = new List<Unterrichtsdurchführung>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(20)] public string Abschnitt { get; set; }
    [DataMember, StringLength(200)] public string Abschnittsname { get; set; }
    /// <summary>
    /// BezugARP and BezugRLP are plain strings of up to 100 characters, not references to other
    /// entities.
    /// </summary>
    [DataMember, StringLength(100)] public string BezugARP { get; set; }
    [DataMember, StringLength(100)] public string BezugRLP { get; set; }
    [DataMember, StringLength(100)] public string Kategorie { get; set; }
    [DataMember] public int? KompetenzID { get; set; }
    [DataMember] public int? LehrplanabschnittID { get; set; }
    [DataMember, StringLength(500)] public string Methode { get; set; }
    /// <summary>
    /// Required here, unlike the nullable Reihenfolge in other classes, so every section has a
    /// position; a new instance reads 0.
    /// </summary>
    [DataMember] public int Reihenfolge { get; set; }
    /// <summary>
    /// Plain int with no range check in this class; a new instance reads 0.
    /// </summary>
    [DataMember] public int Status { get; set; }
    [DataMember] public string Thema { get; set; }
    /// <summary>
    /// Nullable, so a section may exist without belonging to any Unterricht.
    /// </summary>
    [DataMember] public int? UnterrichtID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    /// <summary>
    /// Uses RelativerZeitraumType, not the ZeitraumType used by Unterrichte and
    /// Staatsangehörigkeiten.
    /// </summary>
    [DataMember] public RelativerZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Kompetenzen Kompetenz { get; set; }
    [DataMember, Browsable(false)] public virtual LehrpläneInhalte Lehrplanabschnitt { get; set; }
    [DataMember, Browsable(false)] public virtual Unterrichte Unterricht { get; set; }
    [DataMember] public virtual List<UnterrichteKlassenbuch> UnterrichteKlassenbuch { get; set; }
    [DataMember] public virtual List<Unterrichtsdurchführung> Unterrichtsdurchführung { get; set; }
    #endregion
  }
}
