/*
 * Groups an optional CoSachID, an MRF Massnahmenummer and a Bezeichnung text defaulting to empty,
 * serialized as a reference-preserving data contract.
 */
using System.Runtime.Serialization;

namespace Priletra.emaw.data.ValueTypeClasses
{
  [DataContract(IsReference = true)]
  [Serializable()]
  public class MassnahmeTyp : CommonValueTypeBase
  {
    #region Eigenschaften

    [DataMember]
    public Guid? CoSachID { get; set; }
    [DataMember]
    public MRF Massnahmenummer { get; set; }
    [DataMember]
    public string Bezeichnung { get; set; } = string.Empty;

    #endregion Eigenschaften
  }
}
