/*
 * Holds the medical profile of one person, keyed by PersonId, with scalar vitals and four child
 * lists: diagnoses, medication, examinations and vaccinations. The diagnosis, medication and
 * vaccination types point back to MedDat, so the graph is cyclic and depends on DataContract
 * IsReference to serialize each object once.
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
  /// MedDat
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class MedDat : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public MedDat()
    {
      // All four lists are created empty so children can be added at once; DataContractSerializer
      // skips this constructor when it rebuilds the object.
      this.Diagnosen = new List<MedDatDiagnosen>();
      this.Medikation = new List<MedDatMedikation>();
      this.Untersuchungen = new List<MedDatUntersuchungen>();
      this.Impfungen = new List<MedDatImpfungen>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int PersonId { get; set; }
    [DataMember] public string Belastbarkeit { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public string Besonderheiten { get; set; }
    [DataMember, StringLength(50)] public string Blutdruck { get; set; }
    [DataMember, StringLength(50)] public string Blutgruppe { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// Gewicht and Größe are nullable doubles, and this code fixes no unit for them; null means no
    /// value is recorded.
    /// </summary>
    [DataMember] public double? Gewicht { get; set; }
    [DataMember] public double? Größe { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<MedDatDiagnosen> Diagnosen { get; set; }
    [DataMember, Browsable(false)] public virtual PersonenBase Person { get; set; }
    [DataMember] public virtual List<MedDatMedikation> Medikation { get; set; }
    [DataMember] public virtual List<MedDatUntersuchungen> Untersuchungen { get; set; }
    [DataMember] public virtual List<MedDatImpfungen> Impfungen { get; set; }
    #endregion
  }
}
