/*
 * EintraegeBase subtype that adds a single optional Wertung score to the shared entry data;
 * everything else, including the key, comes from the base class.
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
  /// EintraegeVerlaufsErfolgskontrolle
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class EintraegeVerlaufsErfolgskontrolle : EintraegeBase
  {
    #region Konstruktoren

    public EintraegeVerlaufsErfolgskontrolle()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// Nullable, so an entry without a rating is kept apart from one rated 0.
    /// </summary>
    [DataMember] public int? Wertung { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    #endregion
  }
}
