using Priletra.Service.Model;
using System;

namespace Raldero.Service.Rpc
{
    /// <summary>
    /// Handler slots for service commands; a slot given null holds Default.
    /// </summary>
    public class ServiceComEvents
    {
        public ServiceComEvents(Action<Command> navigate, Action<Command> close, Action<Command> logout, Action<Command> customCommand, Action<Command> tokenRefresh, Action<Command> tokenListRefresh)
        {
            Navigate = navigate ?? Default;
            Close = close ?? Default;
            Logout = logout ?? Default;
            CustomCommand = customCommand ?? Default;
            TokenRefresh = tokenRefresh ?? Default;
            TokenListRefresh = tokenListRefresh ?? Default;
        }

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
