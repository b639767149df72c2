/*
 * Holds an optional lower bound From and an optional upper bound To. The two ends are set
 * independently, with no ordering between them enforced here, and either may be null.
 */
using System;
using System.Runtime.Serialization;
using Priletra.life.data;

namespace Priletra.life.data.ValueTypeClasses
{
  [Serializable]
  [DataContract(IsReference = true)]
  public class IntegerRange : CommonValueTypeBase
  {
    private System.Nullable<System.Int32> _from;
    private System.Nullable<System.Int32> _to;

    [DataMember]
    public System.Nullable<System.Int32> From
    {
      get
      {
        return this._from;
      }
      set
      {
        // Nullable.Equals matches null with null and 5 with 5, so setting From to 5 twice raises
        // one change, while null followed by 0 raises one because 0 is a value.
        if (System.Nullable.Equals<System.Int32>(value, this._from))
        {
          return;
        }

        this._from = value;
        this.RaisePropertyChanged(propertyName: "From");
      }
    }

    [DataMember]
    public System.Nullable<System.Int32> To
    {
      get
      {
        return this._to;
      }
      set
      {
        if (System.Nullable.Equals<System.Int32>(value, this._to))
        {
          return;
        }

        this._to = value;
        this.RaisePropertyChanged(propertyName: "To");
      }
    }
  }
}
