/*
 * Identifies a financial institution by BIC, clearing system member identification, name, an other
 * id with its issuer, and a VAT id, all kept as strings. Each setter compares with ==, returns
 * when the values are equal, and otherwise stores the value and calls the inherited
 * RaisePropertyChanged with the property's name as a literal string, which must stay in step with
 * the property name if either is renamed.
 */
using System;
using System.Runtime.Serialization;
using Priletra.life.data;

namespace Priletra.life.data.ValueTypeClasses
{
  [Serializable]
  [DataContract(IsReference = true)]
  public class SepaFinancialInstitutionIdentification : CommonValueTypeBase
  {
    private System.String _bic;
    private System.String _clearingSystemMemberIdentification;
    private System.String _name;
    private System.String _otherId;
    private System.String _otherIssuer;
    private System.String _vatID;

    [DataMember]
    public System.String BIC
    {
      get
      {
        return this._bic;
      }
      set
      {
        // Null and an empty string are different here, so setting BIC from null to an empty string
        // raises a change even though neither holds a code.
        if (value == this._bic)
        {
          return;
        }

        this._bic = value;
        this.RaisePropertyChanged(propertyName: "BIC");
      }
    }

    [DataMember]
    public System.String ClearingSystemMemberIdentification
    {
      get
      {
        return this._clearingSystemMemberIdentification;
      }
      set
      {
        if (value == this._clearingSystemMemberIdentification)
        {
          return;
        }

        this._clearingSystemMemberIdentification = value;
        this.RaisePropertyChanged(propertyName: "ClearingSystemMemberIdentification");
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
        // OtherId and OtherIssuer are set separately, so one may change while the other stays
        // null.
        if (value == this._otherId)
        {
          return;
        }

        this._otherId = value;
        this.RaisePropertyChanged(propertyName: "OtherId");
      }
    }

    [DataMember]
    public System.String OtherIssuer
    {
      get
      {
        return this._otherIssuer;
      }
      set
      {
        if (value == this._otherIssuer)
        {
          return;
        }

        this._otherIssuer = value;
        this.RaisePropertyChanged(propertyName: "OtherIssuer");
      }
    }

    [DataMember]
    public System.String VatID
    {
      get
      {
        return this._vatID;
      }
      set
      {
        // No length or format rule applies; any string, including whitespace, is stored as given.
        if (value == this._vatID)
        {
          return;
        }

        this._vatID = value;
        this.RaisePropertyChanged(propertyName: "VatID");
      }
    }
  }
}
