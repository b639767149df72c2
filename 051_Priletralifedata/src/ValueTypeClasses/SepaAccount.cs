/*
 * Describes an account with a currency, an IBAN, a name, an other id with its scheme code, a type
 * code, and two nested objects: the owner as SepaPartyIdentification and the servicer as
 * SepaFinancialInstitutionIdentification. Every setter stores a differing value and calls the
 * inherited RaisePropertyChanged with the property name; equal values are dropped. The nested
 * objects raise their own notifications, so a change inside Owner or Servicer is not reported by
 * this class. IsReference lets DataContractSerializer keep a shared owner or servicer instance
 * shared after a round trip.
 */
using System;
using System.Runtime.Serialization;
using Priletra.life.data;

namespace Priletra.life.data.ValueTypeClasses
{
  [Serializable]
  [DataContract(IsReference = true)]
  public class SepaAccount : CommonValueTypeBase
  {
    private System.String _currency;
    private System.String _iban;
    private System.String _name;
    private System.String _otherId;
    private System.String _otherSchemeNameCode;
    private SepaPartyIdentification _owner;
    private SepaFinancialInstitutionIdentification _servicer;
    private System.String _typeCode;

    [DataMember]
    public System.String Currency
    {
      get
      {
        return this._currency;
      }
      set
      {
        if (value == this._currency)
        {
          return;
        }

        this._currency = value;
        this.RaisePropertyChanged(propertyName: "Currency");
      }
    }

    [DataMember]
    public System.String IBAN
    {
      get
      {
        return this._iban;
      }
      set
      {
        // No format check is made on the IBAN; the value is stored as given, and only a string
        // with equal ordinal content is skipped.
        if (value == this._iban)
        {
          return;
        }

        this._iban = value;
        this.RaisePropertyChanged(propertyName: "IBAN");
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
    public System.String OtherId
    {
      get
      {
        return this._otherId;
      }
      set
      {
        if (value == this._otherId)
        {
          return;
        }

        this._otherId = value;
        this.RaisePropertyChanged(propertyName: "OtherId");
      }
    }

    [DataMember]
    public System.String OtherSchemeNameCode
    {
      get
      {
        return this._otherSchemeNameCode;
      }
      set
      {
        if (value == this._otherSchemeNameCode)
        {
          return;
        }

        this._otherSchemeNameCode = value;
        this.RaisePropertyChanged(propertyName: "OtherSchemeNameCode");
      }
    }

    [DataMember]
    public SepaPartyIdentification Owner
    {
      get
      {
        return this._owner;
      }
      set
      {
        // object.Equals treats two nulls as equal and otherwise uses SepaPartyIdentification's
        // Equals, so assigning the same instance again raises nothing.
        if (object.Equals(objA: value, objB: this._owner))
        {
          return;
        }

        this._owner = value;
        this.RaisePropertyChanged(propertyName: "Owner");
      }
    }

    [DataMember]
    public SepaFinancialInstitutionIdentification Servicer
    {
      get
      {
        return this._servicer;
      }
      set
      {
        // Setting Servicer to null when it already holds an object counts as a change and raises a
        // notification for Servicer.
        if (object.Equals(objA: value, objB: this._servicer))
        {
          return;
        }

        this._servicer = value;
        this.RaisePropertyChanged(propertyName: "Servicer");
      }
    }

    [DataMember]
    public System.String TypeCode
    {
      get
      {
        return this._typeCode;
      }
      set
      {
        if (value == this._typeCode)
        {
          return;
        }

        this._typeCode = value;
        this.RaisePropertyChanged(propertyName: "TypeCode");
      }
    }
  }
}
