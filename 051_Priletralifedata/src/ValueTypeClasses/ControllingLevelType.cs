/*
 * Holds one level of controlling status: a user string, a status date, a percentage, a text, an
 * integer value and a due date, all of which may be null. Every setter follows one pattern:
 * compare the new value with the field and return early when they are equal; otherwise store it
 * and call the inherited RaisePropertyChanged with the property name, so listeners hear only real
 * changes. DataContract with IsReference lets DataContractSerializer write a shared instance once
 * and refer back to it.
 */
using System;
using System.Runtime.Serialization;
using Priletra.life.data;

namespace Priletra.life.data.ValueTypeClasses
{
  [Serializable]
  [DataContract(IsReference = true)]
  public class ControllingLevelType : CommonValueTypeBase
  {
    private System.String _benutzer;
    private System.Nullable<System.DateTime> _statusDatum;
    private System.Nullable<System.Double> _statusProzent;
    private System.String _statusText;
    private System.Nullable<System.Int32> _statusWert;
    private System.Nullable<System.DateTime> _termin;

    [DataMember]
    public System.String Benutzer
    {
      get
      {
        return this._benutzer;
      }
      set
      {
        if (value == this._benutzer)
        {
          return;
        }

        this._benutzer = value;
        this.RaisePropertyChanged(propertyName: "Benutzer");
      }
    }

    [DataMember]
    public System.Nullable<System.DateTime> StatusDatum
    {
      get
      {
        return this._statusDatum;
      }
      set
      {
        // Nullable.Equals treats two nulls as equal and compares DateTime by ticks only, so a
        // value with the same ticks but a different Kind is ignored, and StatusDatum keeps its old
        // Kind.
        if (System.Nullable.Equals<System.DateTime>(value, this._statusDatum))
        {
          return;
        }

        this._statusDatum = value;
        this.RaisePropertyChanged(propertyName: "StatusDatum");
      }
    }

    [DataMember]
    public System.Nullable<System.Double> StatusProzent
    {
      get
      {
        return this._statusProzent;
      }
      set
      {
        // Double equality here counts NaN as equal to NaN, so assigning double.NaN twice raises
        // one change, not two.
        if (System.Nullable.Equals<System.Double>(value, this._statusProzent))
        {
          return;
        }

        this._statusProzent = value;
        this.RaisePropertyChanged(propertyName: "StatusProzent");
      }
    }

    [DataMember]
    public System.String StatusText
    {
      get
      {
        return this._statusText;
      }
      set
      {
        if (value == this._statusText)
        {
          return;
        }

        this._statusText = value;
        this.RaisePropertyChanged(propertyName: "StatusText");
      }
    }

    [DataMember]
    public System.Nullable<System.Int32> StatusWert
    {
      get
      {
        return this._statusWert;
      }
      set
      {
        if (System.Nullable.Equals<System.Int32>(value, this._statusWert))
        {
          return;
        }

        this._statusWert = value;
        this.RaisePropertyChanged(propertyName: "StatusWert");
      }
    }

    [DataMember]
    public System.Nullable<System.DateTime> Termin
    {
      get
      {
        return this._termin;
      }
      set
      {
        if (System.Nullable.Equals<System.DateTime>(value, this._termin))
        {
          return;
        }

        this._termin = value;
        this.RaisePropertyChanged(propertyName: "Termin");
      }
    }
  }
}
