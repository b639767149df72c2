/*
 * Event data naming a responsibility action and, optionally, the responsibility entry it applies
 * to.
 */
using System;

namespace Priletra.life
{
    public class ResponsibilityActionEventArgs
    {
        public ReponsibilityActions Action { get; set; }
        public data.EntityClasses.ZustaendigkeitenBase Entry { get; set; }
        /// <summary>
        /// Leaves Entry null; the two-argument constructor chains here, then sets Entry.
        /// </summary>
        public ResponsibilityActionEventArgs(ReponsibilityActions Action)
        {
            this.Action = Action;
        }
        public ResponsibilityActionEventArgs(ReponsibilityActions Action, data.EntityClasses.ZustaendigkeitenBase Entry)
            : this(Action)
        {
            this.Entry = Entry;
        }
    }
}
