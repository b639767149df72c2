/*
 * Represents an entry with an optional date, a done flag and an optional Guid ID. Each setter
 * skips equal values and otherwise stores the value and calls the inherited RaisePropertyChanged
 * with the property name.
 */
using System;
using System.Runtime.Serialization;
using Priletra.life.data;

namespace Priletra.life.data.ValueTypeClasses
{
  [Serializable]
  [DataContract(IsReference = true)]
  public class Ereignis : CommonValueTypeBase
  {
    private System.Nullable<System.DateTime> _datum;
    private System.Boolean _erledigt;
    private System.Nullable<System.Guid> _id;

    [DataMember]
    public System.Nullable<System.DateTime> Datum
    {
      get
      {
        return this._datum;
      }
      set
      {
        // Equality compares ticks only, so a new DateTime with equal ticks but another Kind is
        // dropped.
        if (System.Nullable.Equals<System.DateTime>(value, this._datum))
        {
          return;
        }

        this._datum = value;
        this.RaisePropertyChanged(propertyName: "Datum");
      }
    }

    [DataMember]
    public System.Boolean Erledigt
    {
      get
      {
        return this._erledigt;
      }
      set
      {
        if (value == this._erledigt)
        {
          return;
        }

        this._erledigt = value;
        this.RaisePropertyChanged(propertyName: "Erledigt");
      }
    }

    [DataMember]
    public System.Nullable<System.Guid> ID
    {
      get
      {
        return this._id;
      }
      set
      {
        // Null and Guid.Empty differ here, so setting Guid.Empty over null raises a change.
        if (System.Nullable.Equals<System.Guid>(value, this._id))
        {
          return;
        }

        this._id = value;
        this.RaisePropertyChanged(propertyName: "ID");
      }
    }
  }
}
