/*
 * Holds one product's state for the update screen: its name, the installed version and path, the
 * candidate update entries and the one currently selected. Assigning Updates links every entry
 * back to this product, because the entries read it to compute Version and IsInstalling. Changing
 * the selection notifies the entries, moves required products that are not installed onto their
 * first entry, and then calls the callback passed to the constructor.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace Raldero.Update
{
    public class ProductViewModel : ViewModelBase
    {
        /// <summary>
        /// Invoked at the end of every SelectedUpdate assignment, including those made in an object
        /// initializer; a null callback is skipped.
        /// </summary>
        Action UpdateSelectionChanged;

        public ProductViewModel(Action updateSelectionChanged)
        {
            UpdateSelectionChanged = updateSelectionChanged;
        }

        /// <summary>
        /// Produktname
        /// </summary>
        public string Product { get; set; }

        /// <summary>
        /// Installierte Version
        /// </summary>
        public string InstalledVersion { get; set; }

        /// <summary>
        /// Installation Path
        /// </summary>
        public string InstalledPath { get; set; }

        IList<UpdateEntryViewModel> _Updates;
        /// <summary>
        /// Upadte-Einträge
        /// </summary>
        public IList<UpdateEntryViewModel> Updates
        {
            get
            {
                return _Updates;
            }
            set
            {
                _Updates = value;
                // A null list is accepted; it clears Updates without touching the entries.
                if (_Updates != null)
                    foreach (var item in _Updates)
						item.Product = this;

				Changed("Updates", true);
            }
        }

        UpdateEntryViewModel _SelectedUpdate;
        /// <summary>
        /// Aktuell ausgewählter Update-Eintrag
        /// </summary>
        public UpdateEntryViewModel SelectedUpdate
        {
            get
            {
                return _SelectedUpdate;
            }
            set
            {
                var old = _SelectedUpdate;
                _SelectedUpdate = value;
                Changed("SelectedUpdate", true);

                if (old != null)
                {
                    // IsInstalling of every entry depends on the index of the selected entry, so
                    // every entry is notified, not only the old and new selection.
                    if (Updates != null)
                        foreach (var item in Updates)
                            item.Changed("IsInstalling", true);

                    if (_SelectedUpdate != null)
                    {
                        // Requirements of both the new and the previous selection are mapped to
                        // their owning products, and this product is excluded so it never
                        // reselects itself.
                        var requiredUpdates = _SelectedUpdate.Requires.Concat(old.Requires).Select(x => x.Product).Where(x => x != this);

                        foreach (var item in requiredUpdates.Distinct().ToArray())
                        {
                            // This assignment runs the same setter on the required product, so the
                            // change can cascade through that product's own requirements.
                            if (item.InstalledVersion == null)
                                item.SelectedUpdate = item.Updates.First();
                        }
                    }
                }

                UpdateSelectionChanged?.Invoke();
            }
        }

        /// <summary>
        /// Ist es notwendig den Updates <see cref="Updates"/> Screen anzuzeigen?
        /// </summary>
        public Visibility UpdatesVisibility
        {
            get
            {
                if (Updates == null || !Updates.Any())
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Gibt es Updates für <see cref="Product"/>?
        /// </summary>
        public bool IsAktuell
        {
            get
            {
                // True when at least one entry exists, so it becomes false once
                // CheckUpdateableVersion sets Updates to null.
                return Updates != null && Updates.Any();
            }
        }

        /// <summary>
        /// Anzeigen des "Alles Aktuell!" Textes?
        /// </summary>
        public Visibility AktuellVisibility
        {
            get
            {
                if (!IsAktuell)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }
    }
}
