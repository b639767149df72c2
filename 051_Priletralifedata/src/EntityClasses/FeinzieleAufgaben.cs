/*
 * Serializable task row belonging to one Feinziele, reached back through Feinziel and keyed by
 * FeinzielID. It holds many free-text fields, flags for completion and stopping, two ordering
 * integers, a status pair and the time of the last action, plus technical data. No member derives
 * its value from another; all are plain stored properties.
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
  /// FeinzieleAufgaben
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FeinzieleAufgaben : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public FeinzieleAufgaben()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string ALGR_FK { get; set; }
    [DataMember] public string AUFZ { get; set; }
    [DataMember] public string ActionLink { get; set; }
    [DataMember] public string Activity { get; set; }
    [DataMember] public string Aufgabe { get; set; }
    [DataMember] public string Ausfuehrender { get; set; }
    [DataMember] public string Consequence { get; set; }
    [DataMember] public string Ergebnis { get; set; }
    [DataMember] public bool Erledigt { get; set; }
    [DataMember] public string Expectation { get; set; }
    [DataMember] public string FAKT { get; set; }
    [DataMember] public string FINT { get; set; }
    /// <summary>
    /// Key value for Feinziel; setting it does not load or replace the Feinziel object, and setting
    /// the object does not change this number.
    /// </summary>
    [DataMember] public long FeinzielID { get; set; }
    /// <summary>
    /// Null when no action time is recorded.
    /// </summary>
    [DataMember] public DateTime? LetzteAktion { get; set; }
    [DataMember] public bool OfScheduleDuration { get; set; }
    /// <summary>
    /// Reihenfolge and SortID are separate integers that the class does not keep equal, so code
    /// that sorts tasks must choose one of them.
    /// </summary>
    [DataMember] public int Reihenfolge { get; set; }
    [DataMember] public string Responsibility { get; set; }
    [DataMember] public string Result { get; set; }
    [DataMember] public string Roles { get; set; }
    [DataMember] public int SortID { get; set; }
    [DataMember] public int Status { get; set; }
    [DataMember] public int StatusAufgabeID { get; set; }
    [DataMember] public bool Stopped { get; set; }
    /// <summary>
    /// Limited to 256 characters by data-annotation validation, so a 257-character name fails it.
    /// </summary>
    [DataMember, StringLength(256)] public string UserName { get; set; }
    [DataMember] public string Zeitaufwand { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Feinziele Feinziel { get; set; }
    #endregion
  }
}
