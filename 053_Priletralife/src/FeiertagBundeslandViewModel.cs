/*
 * Wraps one FeiertageBundesländer entity for binding. It exposes ID, Bezeichnung, Bemerkungen and
 * a selection flag, and each setter raises Changed. Bemerkungen reads from and writes to the
 * attached entity when there is one, and keeps a local copy either way. Setting IsSelected also
 * announces SelectedVisibility, so views bound to the derived value stay in step.
 */
using System.Windows;
using System.Windows.Ink;
using System.Windows.Threading;

namespace Priletra.life
{
    public class FeiertagBundeslandViewModel : Raldero.Components.UI.ViewModelBase
    {
        private data.EntityClasses.FeiertageBundesländer _DbEntry;
        public data.EntityClasses.FeiertageBundesländer DbEntry { get { return _DbEntry; } set { _DbEntry = value; Changed(nameof(DbEntry)); } }

        private int _ID;
        public int ID
        {
            get => _ID;

            set
            {
                _ID = value;
                Changed(nameof(ID));
            }
        }


        private string _Bezeichnung;
        public string Bezeichnung
        {
            get => _Bezeichnung;

            set
            {
                _Bezeichnung = value;
                Changed(nameof(Bezeichnung));
            }
        }

        private string _Bemerkungen;
        public string Bemerkungen
        {
            get
            {
                // While an entity is attached, its value wins, so a value set before DbEntry was
                // assigned is hidden once it is.
                if (DbEntry != null)
                {
                    return DbEntry.Bemerkungen;
                }
                else
                    return _Bemerkungen;
            }

            set
            {
                if (DbEntry != null)
                {
                    DbEntry.Bemerkungen = value;
                }
                // The local field is written even when an entity is attached, so clearing DbEntry
                // later still returns the last value set.
                _Bemerkungen = value;
                Changed(nameof(Bemerkungen));
            }
        }

        private bool _IsSelected;
        public bool IsSelected
        {
            get => _IsSelected;

            set
            {
                _IsSelected = value;
                Changed(nameof(IsSelected));
                // SelectedVisibility is computed from IsSelected and has no setter, so its change
                // must be raised here or bindings to it stay stale.
                Changed(nameof(SelectedVisibility));
            }
        }

        public System.Windows.Visibility SelectedVisibility
        {
            get { return IsSelected ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Fixed to false for every instance; nothing in this class can switch it on.
        /// </summary>
        protected override bool ChangeTrackingEnabled { get { return false; } }
    }
}
