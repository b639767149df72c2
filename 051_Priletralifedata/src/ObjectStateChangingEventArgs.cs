/*
 * Event arguments that carry one settable ObjectState value, NewState.
 */
using System;

namespace Priletra.life.data
{
    public class ObjectStateChangingEventArgs : EventArgs
    {
        public ObjectState NewState { get; set; }
    }

}
