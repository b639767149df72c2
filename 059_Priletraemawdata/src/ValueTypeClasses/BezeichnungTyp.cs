/*
 * Holds a Name and an optional Zusatz; ToString puts the Zusatz on a second line only when it has
 * non-blank content.
 */
using System.Runtime.Serialization;

namespace Priletra.emaw.data.ValueTypeClasses
{
  [DataContract(IsReference = true)]
  [Serializable()]
  public class BezeichnungTyp : CommonValueTypeBase
  {
    #region Eigenschaften

    [DataMember]
    public string Name { get; set; } = string.Empty;
    [DataMember]
    public string Zusatz { get; set; }

    #endregion Eigenschaften

    #region Methoden

    public override string ToString()
    {
      // A null or whitespace-only Zusatz yields just the Name.
      if (this.Zusatz == null || this.Zusatz.Trim() == string.Empty)
        return this.Name;
      else
        return this.Name + Environment.NewLine + this.Zusatz;
    }

    #endregion
  }
}
