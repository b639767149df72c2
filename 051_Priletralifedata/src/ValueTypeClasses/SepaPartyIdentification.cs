/*
 * Identifies a party in payment data through nine separate strings: a bank party identification,
 * BIC, creditor scheme identification, EBICS partner id, issuer, name, other identification, and a
 * scheme name given either as a code or as proprietary text. The class only stores and notifies:
 * each setter drops a value equal to the current one and otherwise assigns it and calls the
 * inherited RaisePropertyChanged with the property's name. No field depends on another, so the
 * order in which properties are set does not matter.
 */
using System;
using System.Runtime.Serialization;
using Priletra.life.data;

namespace Priletra.life.data.ValueTypeClasses
{
  [Serializable]
  [DataContract(IsReference = true)]
  public class SepaPartyIdentification : CommonValueTypeBase
  {
    private System.String _bankPartyIdentification;
    private System.String _bic;
    private System.String _creditorSchemeIdentification;
    private System.String _ebicsPartnerId;
    private System.String _issuer;
    private System.String _name;
    private System.String _otherIdentification;
    private System.String _schemeNameCode;
    private System.String _schemeNameProprietary;

    [DataMember]
    public System.String BankPartyIdentification
    {
      get
      {
        return this._bankPartyIdentification;
      }
      set
      {
        if (value == this._bankPartyIdentification)
        {
          return;
        }

        this._bankPartyIdentification = value;
        this.RaisePropertyChanged(propertyName: "BankPartyIdentification");
      }
    }

    [DataMember]
    public System.String BIC
    {
      get
      {
        return this._bic;
      }
      set
      {
        if (value == this._bic)
        {
          return;
        }

        this._bic = value;
        this.RaisePropertyChanged(propertyName: "BIC");
      }
    }

    [DataMember]
    public System.String CreditorSchemeIdentification
    {
      get
      {
        return this._creditorSchemeIdentification;
      }
      set
      {
        // Comparison is by exact string content, so replacing a value with the same text raises no
        // change, while a different case or an added space does.
        if (value == this._creditorSchemeIdentification)
        {
          return;
        }

        this._creditorSchemeIdentification = value;
        this.RaisePropertyChanged(propertyName: "CreditorSchemeIdentification");
      }
    }

    [DataMember]
    public System.String EBICSPartnerId
    {
      get
      {
        return this._ebicsPartnerId;
      }
      set
      {
        // The notified name is EBICSPartnerId, matching the property rather than the lower-case
        // field _ebicsPartnerId.
        if (value == this._ebicsPartnerId)
        {
          return;
        }

        this._ebicsPartnerId = value;
        this.RaisePropertyChanged(propertyName: "EBICSPartnerId");
      }
    }

    [DataMember]
    public System.String Issuer
    {
      get
      {
        return this._issuer;
      }
      set
      {
        // Issuer is kept apart from OtherIdentification; nothing here links the two.
        if (value == this._issuer)
        {
          return;
        }

        this._issuer = value;
        this.RaisePropertyChanged(propertyName: "Issuer");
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
    public System.String OtherIdentification
    {
      get
      {
        return this._otherIdentification;
      }
      set
      {
        // Assigning null over an existing value is a change and raises a notification for
        // OtherIdentification.
        if (value == this._otherIdentification)
        {
          return;
        }

        this._otherIdentification = value;
        this.RaisePropertyChanged(propertyName: "OtherIdentification");
      }
    }

    [DataMember]
    public System.String SchemeNameCode
    {
      get
      {
        return this._schemeNameCode;
      }
      set
      {
        // SchemeNameCode and SchemeNameProprietary are independent fields; setting one does not
        // clear the other, so both may hold values at once.
        if (value == this._schemeNameCode)
        {
          return;
        }

        this._schemeNameCode = value;
        this.RaisePropertyChanged(propertyName: "SchemeNameCode");
      }
    }

    [DataMember]
    public System.String SchemeNameProprietary
    {
      get
      {
        return this._schemeNameProprietary;
      }
      set
      {
        if (value == this._schemeNameProprietary)
        {
          return;
        }

        this._schemeNameProprietary = value;
        this.RaisePropertyChanged(propertyName: "SchemeNameProprietary");
      }
    }
  }
}
