/*
 * Shared base for the academic, vocational and general school records. It holds the key,
 * completion date, note, name, institute and school-leaving-certificate links, a current flag, an
 * int status, tech data and a time range. The three subclasses add their own fields and the link
 * to the parent record.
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
  /// SchuldatenBase
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class SchuldatenBase : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public SchuldatenBase()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Nullable&lt;DateTime&gt; and Nullable&lt;int&gt; are the same types as DateTime? and int?,
    /// so null means no date or no linked row.
    /// </summary>
    [DataMember] public Nullable<DateTime> Abschlussdatum { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember, StringLength(200)] public string Bezeichnung { get; set; }
    [DataMember] public Nullable<int> InstitutID { get; set; }
    [DataMember] public bool IstAktuell { get; set; }
    [DataMember] public Nullable<int> SchulabschlussID { get; set; }
    [DataMember] public int Status { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Kontakte Institut { get; set; }
    [DataMember, Browsable(false)] public virtual Schulabschluesse Schulabschluss { get; set; }
    /// <summary>
    /// Unlike most entities here, TechDaten and Zeitraum sit with the navigations, marked virtual
    /// and hidden from designers.
    /// </summary>
    [DataMember, Browsable(false)] public virtual TechDatenType TechDaten { get; set; }
    [DataMember, Browsable(false)] public virtual ZeitraumType Zeitraum { get; set; }
    #endregion
  }
}
