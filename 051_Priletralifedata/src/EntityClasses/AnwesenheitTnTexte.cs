/*
 * Holds a text of a given Art attached to one day row, with no single foreign key. The three
 * Tag-prefixed fields, TagTeilnahmeverlaufID, TagDatum and TagHerkunft, carry the key values for
 * both the Tag and TagLÄ navigations.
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
  /// AnwesenheitTnTexte
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class AnwesenheitTnTexte : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public AnwesenheitTnTexte()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int Art { get; set; }
    [DataMember] public DateTime TagDatum { get; set; }
    [DataMember] public int TagHerkunft { get; set; }
    [DataMember] public int TagTeilnahmeverlaufID { get; set; }
    [DataMember] public string Text { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// Both navigations come from the same Tag key values: Tag leads to AnwesenheitTn and TagLÄ to
    /// AnwesenheitTnLetzteÄnderung.
    /// </summary>
    [DataMember, Browsable(false)] public virtual AnwesenheitTn Tag { get; set; }
    [DataMember, Browsable(false)] public virtual AnwesenheitTnLetzteÄnderung TagLÄ { get; set; }
    #endregion
  }
}
