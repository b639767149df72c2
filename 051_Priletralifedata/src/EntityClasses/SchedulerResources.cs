/*
 * A scheduler resource with a display color stored as a nullable int, a description, an image as
 * raw bytes, a long and a short name, and a string ResourceID capped at 50 characters. It has no
 * navigation properties, so only its own fields are loaded or serialized.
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
  /// SchedulerResources
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class SchedulerResources : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public SchedulerResources()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int UniqueID { get; set; }
    [DataMember] public int? Color { get; set; }
    [DataMember] public string Description { get; set; }
    /// <summary>
    /// Serialized in full with the entity, so a large image enlarges every payload that carries
    /// this resource.
    /// </summary>
    [DataMember] public byte[] Image { get; set; }
    [DataMember] public string LongName { get; set; }
    [DataMember, StringLength(50)] public string ResourceID { get; set; }
    [DataMember] public string ResourceName { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    #endregion
  }
}
