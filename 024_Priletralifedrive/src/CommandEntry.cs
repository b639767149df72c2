/*
 * Builds the tray menu as a tree of CommandEntry items and picks a WPF template for each. TrayMenu
 * turns each Mandant view model into one entry, with a submenu when it is mounted, then appends
 * settings and quit. CommandEntryTemplateSelector renders entries with a null Name as separators,
 * entries with submenu items as menus, and the rest as plain commands.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priletra.life.drive
{
    /// <summary>
    /// One menu line: a null Name marks a separator, and a non-empty SubItems makes it a submenu;
    /// Command and CommandParameter hold what the line triggers.
    /// </summary>
    public class CommandEntry
    {
        private string _Name;
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }
        private ICommand _Command;
        public ICommand Command
        {
            get
            {
                return this._Command;
            }
            set
            {
                this._Command = value;
            }
        }
        private object _CommandParameter;
        public object CommandParameter
        {
            get
            {
                return this._CommandParameter;
            }
            set
            {
                this._CommandParameter = RuntimeHelpers.GetObjectValue(value);
            }
        }
        private IEnumerable<CommandEntry> _SubItems;
        /// <summary>
        /// Left null for leaf entries; the selector treats null and empty alike.
        /// </summary>
        public IEnumerable<CommandEntry> SubItems
        {
            get
            {
                return this._SubItems;
            }
            set
            {
                this._SubItems = value;
            }
        }

        /// <summary>
        /// The tray menu of Priletra.drive (MainWindowViewModel.MenuEntries1, renewed by renewMenu): an entry per drive,
        /// then the settings (opening the window) and quitting.
        /// </summary>
        public static CommandEntry[] TrayMenu(IEnumerable<MandantViewModel> Mandanten, ICommand OpenCommand, ICommand CloseCommand, ICommand OpenMandantCommand, ICommand OpenLibCommand, ICommand MountMandantCommand)
        {
            // Each Mandant yields exactly one top-level entry, in input order. ToArray runs the
            // projection once, so Any and Concat below do not repeat it.
            var Entries = Mandanten.Select(x =>
            {
                CommandEntry e;
                List<CommandEntry> Submenu = new List<CommandEntry>();
                if (x.IsMounted)
                {
                    // The library list is built only when the root entry is a QLRootEntry; a
                    // missing or different root falls back to a single open entry.
                    if ((x.Root != null) && (x.Root.GetRootEntry() is QLRootEntry))
                    {
                        // Only libraries whose HasRight returns true appear, each labelled by
                        // FileName and passing the library itself to OpenLibCommand.
                        Submenu.AddRange(x.Root.GetRootEntry().ChildrenArray.OfType<QLLibEntry>().Where(b => b.HasRight()).Select(l => new CommandEntry() { Name = l.FileName, Command = OpenLibCommand, CommandParameter = l }).ToArray());
                        // With three visible libraries the submenu is the 3 libraries, a
                        // separator, then the deactivate entry; with exactly one library no
                        // separator is added.
                        if (Submenu.Count > 1)
                        {
                            Submenu.Add(new CommandEntry());
                        }
                    }
                    else
                    {
                        Submenu.Add(new CommandEntry { Name = "Öffnen", Command = OpenMandantCommand, CommandParameter = x });
                    }
                    Submenu.Add(new CommandEntry { Name = "Deaktivieren", Command = MountMandantCommand, CommandParameter = x });
                    // The selector picks MenuTemplate for this entry because the submenu always
                    // holds at least the deactivate entry.
                    e = new CommandEntry() { Name = x.Bezeichnung, Command = OpenMandantCommand, CommandParameter = x, SubItems = Submenu };
                }
                else
                {
                    // Unmounted entries get no SubItems, so they render as plain commands that
                    // pass the Mandant to MountMandantCommand.
                    e = new CommandEntry() { Name = x.Bezeichnung, Command = MountMandantCommand, CommandParameter = x };
                }
                return e;
            }).ToArray();
            // The leading separator is added only when there are Mandant entries, so an empty
            // input yields just settings, separator, quit.
            if (Entries.Any())
            {
                return Entries.Concat(new CommandEntry[]
                {
                    new CommandEntry(),
                    new CommandEntry { Name = "Einstellungen", Command = OpenCommand },
                    new CommandEntry(),
                    new CommandEntry { Name = "Beenden", Command = CloseCommand }
                }).ToArray();
            }
            else
            {
                return new CommandEntry[]
                {
                    new CommandEntry { Name = "Einstellungen", Command = OpenCommand },
                    new CommandEntry(),
                    new CommandEntry { Name = "Beenden", Command = CloseCommand }
                };
            }
        }
    }

    public class CommandEntryTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _CommandTemplate;
        public DataTemplate CommandTemplate
        {
            get
            {
                return _CommandTemplate;
            }
            set
            {
                _CommandTemplate = value;
            }
        }

        private DataTemplate _MenuTemplate;
        public DataTemplate MenuTemplate
        {
            get
            {
                return _MenuTemplate;
            }
            set
            {
                _MenuTemplate = value;
            }
        }

        private DataTemplate _SeperatorTemplate;
        public DataTemplate SeperatorTemplate
        {
            get
            {
                return _SeperatorTemplate;
            }
            set
            {
                _SeperatorTemplate = value;
            }
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The cast throws InvalidCastException for an item that is not a CommandEntry, and a
            // null item fails at the Name check below.
            CommandEntry entry = (CommandEntry)item;
            // Separators are entries built with the parameterless constructor, whose Name stays
            // null.
            if (entry.Name != null)
            {
                IEnumerable<CommandEntry> subItems = entry.SubItems;
                if (subItems == null || !subItems.Any())
                {
                    return this.CommandTemplate;
                }
                return this.MenuTemplate;
            }
            else
            {
                return this.SeperatorTemplate;
            }
        }
    }
}
