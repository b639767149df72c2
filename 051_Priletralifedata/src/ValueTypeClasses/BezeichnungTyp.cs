/*
 * Holds two text values, Name and Zusatz, as a serializable data-contract object. Each setter
 * stores a new value and calls the inherited RaisePropertyChanged with the property's name only
 * when that value differs from the current one.
 */
using System;
using System.Runtime.Serialization;
using Priletra.life.data;

namespace Priletra.life.data.ValueTypeClasses
{
  [Serializable]
  [DataContract(IsReference = true)]
  public class BezeichnungTyp : CommonValueTypeBase
  {
    private System.String _name;
    private System.String _zusatz;

    [DataMember]
    public System.String Name
    {
      get
      {
        return this._name;
      }
      set
      {
        // String == compares by content, so an equal copy is ignored, but null and an empty string
        // count as different.
        if (value == this._name)
        {
          return;
        }

        this._name = value;
        this.RaisePropertyChanged(propertyName: "Name");
      }
    }

    [DataMember]
    public System.String Zusatz
    {
      get
      {
        return this._zusatz;
      }
      set
      {
        if (value == this._zusatz)
        {
          return;
        }

        this._zusatz = value;
        this.RaisePropertyChanged(propertyName: "Zusatz");
      }
    }
  }
}
