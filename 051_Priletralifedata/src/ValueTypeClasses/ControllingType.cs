/*
 * Groups two ControllingLevelType instances, L1 and L2, and calls the inherited
 * RaisePropertyChanged only when a level is replaced by an unequal object.
 */
using System;
using System.Runtime.Serialization;
using Priletra.life.data;

namespace Priletra.life.data.ValueTypeClasses
{
  [Serializable]
  [DataContract(IsReference = true)]
  public class ControllingType : CommonValueTypeBase
  {
    private ControllingLevelType _l1;
    private ControllingLevelType _l2;

    [DataMember]
    public ControllingLevelType L1
    {
      get
      {
        return this._l1;
      }
      set
      {
        // object.Equals is true for two nulls and otherwise defers to ControllingLevelType's
        // Equals; edits made inside an existing level do not pass through this setter.
        if (object.Equals(objA: value, objB: this._l1))
        {
          return;
        }

        this._l1 = value;
        this.RaisePropertyChanged(propertyName: "L1");
      }
    }

    [DataMember]
    public ControllingLevelType L2
    {
      get
      {
        return this._l2;
      }
      set
      {
        if (object.Equals(objA: value, objB: this._l2))
        {
          return;
        }

        this._l2 = value;
        this.RaisePropertyChanged(propertyName: "L2");
      }
    }
  }
}
