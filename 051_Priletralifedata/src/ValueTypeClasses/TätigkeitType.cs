/*
 * Pairs a Bezeichnung text with a Schlüssel string. Each setter skips equal values and otherwise
 * stores the value and calls the inherited RaisePropertyChanged with the property name, including
 * the umlaut in "Schlüssel".
 */
using System;
using System.Runtime.Serialization;
using Priletra.life.data;

namespace Priletra.life.data.ValueTypeClasses
{
  [Serializable]
  [DataContract(IsReference = true)]
  public class TätigkeitType : CommonValueTypeBase
  {
    private System.String _bezeichnung;
    private System.String _schlüssel;

    [DataMember]
    public System.String Bezeichnung
    {
      get
      {
        return this._bezeichnung;
      }
      set
      {
        if (value == this._bezeichnung)
        {
          return;
        }

        this._bezeichnung = value;
        this.RaisePropertyChanged(propertyName: "Bezeichnung");
      }
    }

    [DataMember]
    public System.String Schlüssel
    {
      get
      {
        return this._schlüssel;
      }
      set
      {
        // The key is compared as text, so "01" and "1" are different values, and swapping one for
        // the other raises a change.
        if (value == this._schlüssel)
        {
          return;
        }

        this._schlüssel = value;
        this.RaisePropertyChanged(propertyName: "Schlüssel");
      }
    }
  }
}
