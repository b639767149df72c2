using Priletra.Service.Model;
using System;

namespace Raldero.Service.Rpc
{
    /// <summary>
    /// Handler slots for service commands; each slot is null until a handler is assigned.
    /// </summary>
    public class ServiceComEvents
    {
        public Action<Command> Navigate { get; set; }
        public Action<Command> Close { get; set; }

        public Action<Command> Logout { get; set; }

        public Action<Command> CustomCommand { get; set; }

        public Action<Command> TokenRefresh { get; set; }

        public Action<Command> TokenListRefresh { get; set; }

        /// <summary>
        /// No-op handler that can fill a slot without a null check.
        /// </summary>
        public static void Default(Command arg)
        {
          
        }
    }
}
