/*
 * Holds the display state of one library entry for WPF binding: a local/online flag, a caption, an
 * icon template, a tool tip, a command with its parameter, and an id. Most setters store the value
 * and raise Changed for that property at once. The two flag properties instead share one field and
 * queue their notifications on the application dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Raldero.Components.UI;

namespace Priletra.life
{
    public class LibraryViewModel : ViewModelBase
    {
        /// <summary>
        /// A single backing field serves both IsLocalLibrary and IsOnlineLibrary, so the two always
        /// read as opposites.
        /// </summary>
        private bool _IsLocalLibrary;
        public bool IsLocalLibrary
        {
            get => _IsLocalLibrary;
            set
            {
                _IsLocalLibrary = value;
                // BeginInvoke queues the notifications instead of raising them inline, so bindings
                // see the change only after the dispatcher runs the action. Both names are raised
                // because one field backs both properties.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Changed(nameof(IsLocalLibrary));
                    Changed(nameof(IsOnlineLibrary));
                }));
            }
        }
        public bool IsOnlineLibrary
        {
            get => !_IsLocalLibrary;
            set
            {
                _IsLocalLibrary = !value;
                // The same queued pair of notifications as in IsLocalLibrary, since setting either
                // flag flips the other.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Changed(nameof(IsLocalLibrary));
                    Changed(nameof(IsOnlineLibrary));
                }));
            }
        }

        public string KindHeader => IsLocalLibrary ? "Lokale Bibliothek" : "Online-Bibliothek";

        private string _Caption;
        public string Caption
        {
            get => _Caption;
            set
            {
                _Caption = value;
                Changed(nameof(Caption));
            }
        }

        private DataTemplate _IconTemplate;
        public DataTemplate IconTemplate
        {
            get => _IconTemplate;
            set
            {
                _IconTemplate = value;
                Changed(nameof(IconTemplate));
            }
        }

        private string _ToolTip;
        public string ToolTip
        {
            // Null, empty or whitespace-only text is returned as null, so a tool tip of "  " reads
            // as no tool tip at all.
            get => string.IsNullOrWhiteSpace(_ToolTip) ? null : _ToolTip;
            set
            {
                _ToolTip = value;
                Changed(nameof(ToolTip));
            }
        }
        private ICommand _Command;
        public ICommand Command
        {
            get => _Command;
            set
            {
                _Command = value;
                Changed(nameof(Command));
            }
        }
        private object _CommandParameter;
        public object CommandParameter
        {
            get => _CommandParameter;
            set
            {
                _CommandParameter = value;
                Changed(nameof(CommandParameter));
            }
        }

        private string _Id;
        public string Id
        {
            get => _Id;
            set
            {
                _Id = value;
                Changed(nameof(Id));
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
