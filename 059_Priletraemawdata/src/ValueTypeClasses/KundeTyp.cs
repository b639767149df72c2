/*
 * Serializable value holding an optional CoSachID plus Kundennummer, Name and Vorname strings that
 * start empty rather than null; IsReference keeps shared instances by identity when serialized.
 */
using System.Runtime.Serialization;

namespace Priletra.emaw.data.ValueTypeClasses
{
  [DataContract(IsReference = true)]
  [Serializable()]
  public class KundeTyp : CommonValueTypeBase
  {
    #region Eigenschaften

    [DataMember]
    public Guid? CoSachID { get; set; }
    [DataMember]
    public string Kundennummer { get; set; } = string.Empty;
    [DataMember]
    public string Name { get; set; } = string.Empty;
    [DataMember]
    public string Vorname { get; set; } = string.Empty;

    #endregion Eigenschaften
  }
}
