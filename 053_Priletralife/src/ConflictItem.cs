/*
 * Holds one conflict with three candidate values, old, new and own, and records which one is
 * chosen. The choice is meant for binding to three mutually exclusive check boxes. It starts at
 * own. Assigning any of the three Checked properties selects that entry. It then raises change
 * notifications for the other two, so bound controls refresh their state. SelectedObject returns
 * the object behind the current choice. Old and new may be null, but the own object is expected to
 * be set.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Priletra.life
{
    public class ConflictItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        private enum Entry
        {
            OldEntry,
            NewEntry,
            OwnEntry
        }

        /// <summary>
        /// Own is selected until a setter changes it, so SelectedObject first returns
        /// OwnEntryObject.
        /// </summary>
        private Entry CurrentSelected = Entry.OwnEntry;

        public object Source { get; set; } = null!;
        public object? OldEntryObject { get; set; }
        public object? NewEntryObject { get; set; }
        /// <summary>
        /// null! only silences the nullable warning; callers must assign this before reading
        /// SelectedObject.
        /// </summary>
        public object OwnEntryObject { get; set; } = null!;

        /// <summary>
        /// Any value besides old or new falls to the own object.
        /// </summary>
        public object? SelectedObject => CurrentSelected switch
        {
            Entry.OldEntry => OldEntryObject,
            Entry.NewEntry => NewEntryObject,
            _ => OwnEntryObject
        };

        public bool OldEntryChecked
        {
            get
            {
                return CurrentSelected == Entry.OldEntry;
            }
            set
            {
                // The assigned value is not read, so any assignment selects the old entry.
                CurrentSelected = Entry.OldEntry;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(OwnEntryChecked)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NewEntryChecked)));
            }
        }

        public bool NewEntryChecked
        {
            get
            {
                return CurrentSelected == Entry.NewEntry;
            }
            set
            {
                // The assigned value is not read, so any assignment selects the new entry.
                CurrentSelected = Entry.NewEntry;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(OwnEntryChecked)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(OldEntryChecked)));
            }
        }

        public bool OwnEntryChecked
        {
            get
            {
                return CurrentSelected == Entry.OwnEntry;
            }
            set
            {
                // The assigned value is not read, so any assignment selects the own entry.
                CurrentSelected = Entry.OwnEntry;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NewEntryChecked)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(OldEntryChecked)));
            }
        }
    }
}
