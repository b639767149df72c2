/*
 * Holds a command with a display name and parameter, and a page view model that only disables
 * change tracking.
 */
using System.Windows.Input;
using Ql.Core.XmlComments;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;

namespace Priletra.life
{
    internal class CommandContainer
    {
        public string Name { get; set; }
        public ICommand Command { get; set; }
        public object CommandParameter { get; set; }
    }

    public class VorgangBearbeitenPageViewModel : ViewModelBase
    {

        protected override bool ChangeTrackingEnabled => false;
    }
}
