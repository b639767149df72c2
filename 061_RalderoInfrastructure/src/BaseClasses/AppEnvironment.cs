/*
 * Declares AppEnvironment, a public class whose only member is an empty parameterless constructor,
 * so creating one sets up no state.
 */
using Raldero.Infrastructure.Authorization;
using Raldero.Infrastructure.UI;
using Raldero.Infrastructure.Logging;
using Raldero.Infrastructure.UI;

using System.Windows;

using DevExpress.Mvvm;
using DevExpress.Xpf.WindowsUI.Navigation;

using Raldero.Infrastructure.Core;
using DevExpress.Mvvm.UI.Interactivity;
using CommonServiceLocator;


namespace Raldero.Infrastructure.BaseClasses
{
    public class AppEnvironment
    {
        public AppEnvironment()
        {
        }

    }
}
