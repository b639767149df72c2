/*
 * Defines a filter category type with no members of its own; all its data comes from
 * FilterCategoriesBase. Because it is partial, other declarations can extend it, and it takes part
 * in the same DataContract reference handling as the other entities.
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
  /// Bausteinfilter
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Bausteinfilter : FilterCategoriesBase
  {
    #region Konstruktoren

    public Bausteinfilter()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    #endregion

    #region Navigations-Eigenschaften

    #endregion
  }
}
