/*
 * Base for controllers that exposes a logger and an authentication service as read-only
 * properties, plus the DevExpress process-wide default messenger.
 */
using Raldero.Infrastructure.Authorization;
using Raldero.Infrastructure.Logging;

using System.ComponentModel;
using System.Windows;

using DevExpress.Mvvm;

namespace Raldero.Infrastructure.BaseClasses
{
    public class ControllerBase
    {
        public ControllerBase()
        {
            bool InDesignmode = DesignerProperties.GetIsInDesignMode(new DependencyObject());
        }

        public ILoggerFacade Logger { get; }
        public IAuthenticationService AuthenticationService { get; }
        /// <summary>
        /// Read on each access, never cached here.
        /// </summary>
        protected IMessenger DefaultMessenger => Messenger.Default;
    }
}
