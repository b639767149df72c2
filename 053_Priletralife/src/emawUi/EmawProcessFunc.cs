/*
 * A non-generic function node whose own predicate takes DataObject and NewValue. Its Run checks
 * that predicate first, and then the inherited Run also checks the tuple predicate against Param.
 */
using System;

namespace Priletra.life.emawUi
{
    public class EmawProcessFunc : EmawProcessFunc<ValueTuple<object, object>>
    {
        /// <summary>
        /// Hides the inherited tuple Func; both are consulted, this one first.
        /// </summary>
        public Func<object, object, bool> Func;
        public object NewValue
        {
            get { return GetValue<object>(); }
            set { SetValue(value); }
        }

        public object DataObject
        {
            get { return GetValue<object>(); }
            set { SetValue(value); }
        }

        public override bool Run()
        {
            // A null DataObject skips this predicate entirely instead of failing.
            if (IsProcessable)
                if (DataObject == null ||
                    Func == null ||
                    Func(DataObject, NewValue))
                    return base.Run();
            return false;
        }

        public EmawProcessFunc() : base()
        {
        }
    }
}
