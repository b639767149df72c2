/*
 * Holds a balance entry: an optional decimal amount, an optional booking date, and two strings, SH
 * and Währung. Each setter ignores equal values and otherwise stores the value and calls the
 * inherited RaisePropertyChanged with the property name.
 */
using System;
using System.Runtime.Serialization;
using Priletra.life.data;

namespace Priletra.life.data.ValueTypeClasses
{
  [Serializable]
  [DataContract(IsReference = true)]
  public class SaldoType : CommonValueTypeBase
  {
    private System.Nullable<System.Decimal> _betrag;
    private System.Nullable<System.DateTime> _buchungsdatum;
    private System.String _sh;
    private System.String _währung;

    [DataMember]
    public System.Nullable<System.Decimal> Betrag
    {
      get
      {
        return this._betrag;
      }
      set
      {
        // Decimal equality ignores scale, so setting 10.00m after 10.0m is skipped, and Betrag
        // keeps 10.0m with its single decimal place.
        if (System.Nullable.Equals<System.Decimal>(value, this._betrag))
        {
          return;
        }

        this._betrag = value;
        this.RaisePropertyChanged(propertyName: "Betrag");
      }
    }

    [DataMember]
    public System.Nullable<System.DateTime> Buchungsdatum
    {
      get
      {
        return this._buchungsdatum;
      }
      set
      {
        // DateTime equality uses ticks only, so a value with the same ticks but another Kind
        // leaves the old one in place.
        if (System.Nullable.Equals<System.DateTime>(value, this._buchungsdatum))
        {
          return;
        }

        this._buchungsdatum = value;
        this.RaisePropertyChanged(propertyName: "Buchungsdatum");
      }
    }

    [DataMember]
    public System.String SH
    {
      get
      {
        return this._sh;
      }
      set
      {
        if (value == this._sh)
        {
          return;
        }

        this._sh = value;
        this.RaisePropertyChanged(propertyName: "SH");
      }
    }

    [DataMember]
    public System.String Währung
    {
      get
      {
        return this._währung;
      }
      set
      {
        if (value == this._währung)
        {
          return;
        }

        this._währung = value;
        this.RaisePropertyChanged(propertyName: "Währung");
      }
    }
  }
}
