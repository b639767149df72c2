/*
 * Describes one editing mode of the journal pane: a display name, an entry type and whether that
 * type may be read and written. The two permission flags are fixed when the object is built. They
 * come either from the caller or from the right manager, which checks the journal page with the
 * entry type as its argument. Afterwards only SetReadAllowed and SetWriteAllowed change them,
 * because their properties have no setter. Name and Mode can be changed freely.
 */
using Raldero.Types.Enums;

namespace Priletra.life.Panels
{
    /// <summary>
    /// Datenklasse für Bearbeitungsmodus
    /// </summary>
    public class DokuPaneMode
    {
        string _Name;
        Eintragstypen _Mode;
        bool _IsReadAllowed;
        bool _IsWriteAllowed;

        public DokuPaneViewModel Parent { get; set; }


        /// <summary>
        /// Reading and writing as the journal page of this entry type allows them to the signed-in
        /// user (neither before sign-in).
        /// </summary>
        public DokuPaneMode(DokuPaneViewModel Parent, string Name, Eintragstypen Mode)
            : this(Parent, Name, Mode,
                   MainModule.RightManager()?.AllowViewPage(typeof(EintraegePage), new object[] { Mode }) ?? false,
                   MainModule.RightManager()?.AllowSavePage(typeof(EintraegePage), new object[] { Mode }) ?? false)
        {
        }

        /// <summary>
        /// Takes the flags as given and performs no rights check, unlike the other constructor.
        /// </summary>
        public DokuPaneMode(DokuPaneViewModel Parent, string Name, Eintragstypen Mode, bool IsReadAllowed, bool IsWriteAllowed)
        {
            _Name = Name;
            _Mode = Mode;
            this.Parent = Parent;
            _IsReadAllowed = IsReadAllowed;
            _IsWriteAllowed = IsWriteAllowed;
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        /// <summary>
        /// Setting a new mode does not query the rights again. IsReadAllowed and IsWriteAllowed
        /// keep the values found for the mode given at construction.
        /// </summary>
        public Eintragstypen Mode
        {
            get
            {
                return _Mode;
            }
            set
            {
                _Mode = value;
            }
        }

        /// <summary>
        /// Read-only here; the value changes only through SetReadAllowed.
        /// </summary>
        public bool IsReadAllowed
        {
            get
            {
                return _IsReadAllowed;
            }
        }

        /// <summary>
        /// Read-only here; the value changes only through SetWriteAllowed.
        /// </summary>
        public bool IsWriteAllowed
        {
            get
            {
                return _IsWriteAllowed;
            }
        }

        public void SetReadAllowed(bool Allowed)
        {
            _IsReadAllowed = Allowed;
        }

        public void SetWriteAllowed(bool Allowed)
        {
            _IsWriteAllowed = Allowed;
        }
    }
}
