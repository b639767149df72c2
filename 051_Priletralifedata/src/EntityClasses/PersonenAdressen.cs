/*
 * Adds a PersonID key, a NameType name and a Person navigation to the address fields inherited
 * from AdressenBase; PersonenBase.Adressen holds the list of these rows for a person.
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
  /// PersonenAdressen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class PersonenAdressen : AdressenBase
  {
    #region Konstruktoren

    public PersonenAdressen()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int PersonID { get; set; }
    [DataMember] public NameType Name { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// Person is typed as PersonenBase, so it can also hold a Mitarbeiter or Mitglieder instance.
    /// </summary>
    [DataMember, Browsable(false)] public virtual PersonenBase Person { get; set; }
    #endregion
  }
}
