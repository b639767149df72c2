/*
 * Bundles an optional CoSachID, a TRF Traegernummer, a BezeichnungTyp and a Teilverfahren string
 * defaulting to empty, as a data contract that preserves object references.
 */
using System.Runtime.Serialization;

namespace Priletra.emaw.data.ValueTypeClasses
{
  [DataContract(IsReference = true)]
  [Serializable()]
  public class TraegerTyp : CommonValueTypeBase
  {
    #region Eigenschaften

    [DataMember]
    public Guid? CoSachID { get; set; }
    [DataMember]
    public TRF Traegernummer { get; set; }
    [DataMember]
    public BezeichnungTyp Bezeichnung { get; set; }
    [DataMember]
    public string Teilverfahren { get; set; } = string.Empty;

    #endregion Eigenschaften
  }
}
