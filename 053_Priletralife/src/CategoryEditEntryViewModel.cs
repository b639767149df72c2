/*
 * Wraps one EntryCategories record for binding in the category editor. Each property reads from
 * the wrapped record and writes straight back to it, then raises a change notification. The color
 * is stored on the record as text but exposed as a Color and as a cached brush. Replacing DbEntry
 * calls Refresh, so bound views re-read every property.
 */
using Raldero.Components.Media;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

using System.Windows.Media;

namespace Priletra.life
{
    public class CategoryEditEntryViewModel : ViewModelBase
    {
        public CategoryEditEntryViewModel(EntryCategories DbEntry)
        {
            this.DbEntry = DbEntry;
        }

        private EntryCategories _DbEntry;
        public EntryCategories DbEntry
        {
            get
            {
                return _DbEntry;
            }
            set
            {
                _DbEntry = value;
                Refresh();
            }
        }

        public string Bezeichnung
        {
            get
            {
                return DbEntry.Bezeichnung;
            }
            set
            {
                DbEntry.Bezeichnung = value;
                Changed("Bezeichnung");
            }
        }

        public Color Farbe
        {
            get
            {
                return ColorHelper.ConvertFromString(DbEntry.Farbe);
            }
            set
            {
                // Stores Color.ToString() in #AARRGGBB form; white, for example, becomes
                // "#FFFFFFFF", the same text new entries start with.
                DbEntry.Farbe = value.ToString();
                // Clearing the cached brush makes the next FarbeAnzeige read build a new one from
                // the new color. Both names are raised so bound swatches update.
                _FarbeAnzeige = null;
                Changed("Farbe");
                Changed("FarbeAnzeige");
            }
        }

        private Brush? _FarbeAnzeige;
        public Brush FarbeAnzeige
        {
            get
            {
                // The brush is created on first read and reused until the Farbe setter or
                // UpdateColor clears it.
                if (_FarbeAnzeige == null)
                {
                    _FarbeAnzeige = new SolidColorBrush(Farbe);

                }
                return _FarbeAnzeige;
            }
        }
        public string Beschreibung
        {
            get
            {
                return DbEntry.Beschreibung;
            }
            set
            {
                DbEntry.Beschreibung = value;
                Changed("Beschreibung");
            }
        }
        public CategoryNutzung Nutzung
        {
            get
            {
                // A null Nutzung on the record reads as None. The setter always stores a number.
                if (DbEntry.Nutzung == null)
                {
                    return CategoryNutzung.None;
                }
                return (CategoryNutzung)DbEntry.Nutzung;
            }
            set
            {
                DbEntry.Nutzung = (long)value;
                Changed("Nutzung");
            }
        }

        internal void UpdateColor()
        {
            _FarbeAnzeige = null;
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
