/*
 * A data manager context with no content: it passes null to its base and shows blank busy text.
 */
using System;

namespace Priletra.life.Managers.Data
{
    public class EmptyDataManagerContext : DataManagerContextBase
    {
        public EmptyDataManagerContext() : base(null) { }
        public override string BusyText { get { return String.Empty; } }
    }
}
