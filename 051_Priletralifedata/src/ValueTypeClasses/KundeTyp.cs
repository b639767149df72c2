/*
 * Holds customer data as strings and nullable values: an Arbeitsamtsnummer, a CoSachID Guid, a
 * Geschlecht integer, a Kundennummer, a Name and a Vorname. Every setter returns early when the
 * new value equals the field; otherwise it stores the value and calls the inherited
 * RaisePropertyChanged with the exact property name, so renaming a property also means updating
 * its string. No value is validated or normalised here.
 */
using System;
using System.Runtime.Serialization;
using Priletra.life.data;

namespace Priletra.life.data.ValueTypeClasses
{
  [Serializable]
  [DataContract(IsReference = true)]
  public class KundeTyp : CommonValueTypeBase
  {
    private System.String _arbeitsamtsnummer;
    private System.Nullable<System.Guid> _coSachID;
    private System.Nullable<System.Int32> _geschlecht;
    private System.String _kundennummer;
    private System.String _name;
    private System.String _vorname;

    [DataMember]
    public System.String Arbeitsamtsnummer
    {
      get
      {
        return this._arbeitsamtsnummer;
      }
      set
      {
        // Strings compare by content with ordinal rules, so replacing "A1" with "a1" raises a
        // change, and a trailing space counts too.
        if (value == this._arbeitsamtsnummer)
        {
          return;
        }

        this._arbeitsamtsnummer = value;
        this.RaisePropertyChanged(propertyName: "Arbeitsamtsnummer");
      }
    }

    [DataMember]
    public System.Nullable<System.Guid> CoSachID
    {
      get
      {
        return this._coSachID;
      }
      set
      {
        if (System.Nullable.Equals<System.Guid>(value, this._coSachID))
        {
          return;
        }

        this._coSachID = value;
        this.RaisePropertyChanged(propertyName: "CoSachID");
      }
    }

    [DataMember]
    public System.Nullable<System.Int32> Geschlecht
    {
      get
      {
        return this._geschlecht;
      }
      set
      {
        // Any integer is stored as given; null and a value are always unequal, so clearing
        // Geschlecht raises a change.
        if (System.Nullable.Equals<System.Int32>(value, this._geschlecht))
        {
          return;
        }

        this._geschlecht = value;
        this.RaisePropertyChanged(propertyName: "Geschlecht");
      }
    }

    [DataMember]
    public System.String Kundennummer
    {
      get
      {
        return this._kundennummer;
      }
      set
      {
        if (value == this._kundennummer)
        {
          return;
        }

        this._kundennummer = value;
        this.RaisePropertyChanged(propertyName: "Kundennummer");
      }
    }

    [DataMember]
    public System.String Name
    {
      get
      {
        return this._name;
      }
      set
      {
        if (value == this._name)
        {
          return;
        }

        this._name = value;
        this.RaisePropertyChanged(propertyName: "Name");
      }
    }

    [DataMember]
    public System.String Vorname
    {
      get
      {
        return this._vorname;
      }
      set
      {
        if (value == this._vorname)
        {
          return;
        }

        this._vorname = value;
        this.RaisePropertyChanged(propertyName: "Vorname");
      }
    }
  }
}
