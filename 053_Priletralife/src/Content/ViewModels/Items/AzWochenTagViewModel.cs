/*
 * Holds the time entries for one weekday of an ArbeitszeitViewModel and exposes Add and Delete
 * commands for them. AddCommand appends a new ArbeitszeitenTage whose Wochentag comes from Tag.
 * DelCommand removes the last entry and keeps it in DeletedZeiten if it already has a database ID.
 * In regular-working-time mode each day holds at most one entry, and only the first entry added
 * across the week stays editable. Deleting the editable entry unlocks the first remaining one.
 */
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using static Priletra.life.Extensions.ValueTypes.TechdatenTypeExtensions;

namespace Priletra.life.Content.ViewModels.Items
{
    public class AzWochenTagViewModel : Raldero.Components.UI.ViewModelBase
    {
        internal Raldero.Types.Enums.WochentagEnum Tag;
        public AzWochenTagViewModel(ArbeitszeitViewModel parent, Raldero.Types.Enums.WochentagEnum tag )
        {
            AddCommand = new RelayCommand(AddCommandExecuted, AddCommandCanExecute);
            DelCommand = new RelayCommand(DelCommandExecuted, DelCommandCanExecute);
            Parent = parent;
            Tag = tag;
          
        }

        public ArbeitszeitViewModel Parent { get; set; }

        
        public string TagDisplay => Tag.ToString();

        public ObservableCollection<AzTagViewModel> Zeiten { get; set; } = new ObservableCollection<AzTagViewModel>();
        /// <summary>
        /// Collects removed entries that had a nonzero ID. Entries with ID 0 are dropped without
        /// being recorded.
        /// </summary>
        public List<AzTagViewModel> DeletedZeiten { get; set; } = new List<AzTagViewModel>();

        protected override bool ChangeTrackingEnabled => false;

        public RelayCommand AddCommand { get; set; }
        public RelayCommand DelCommand { get; set; }

        private bool AddCommandCanExecute(object a)
        {
            // Adding is blocked while the parent is read-only, and in regular mode as soon as this
            // day already has an entry.
            return 
                !Parent.IsReadOnly && (!Parent.IstRegelmäßigeArbeitszeit || !Zeiten.Any())
                ;
        }
        private void AddCommandExecuted(object a)
        {
            // In regular mode a new entry is read-only if any day in Parent.Tage already has one.
            // For example, adding Monday first and then Tuesday leaves Tuesday read-only.
            var readOnly = Parent.IstRegelmäßigeArbeitszeit && Parent.Tage.Any(t => t.Zeiten.Any());

            Zeiten.Add(new AzTagViewModel(this, new ArbeitszeitenTage() { Wochentag = (int)Tag }) { IsReadOnly = readOnly });
        }

        private bool DelCommandCanExecute(object a)
        {
            return 
                !Parent.IsReadOnly && Zeiten.Any();
        }
        private void DelCommandExecuted(object a)
        {
            // Last() needs a non-empty list, which DelCommandCanExecute guarantees by requiring at
            // least one entry.
            var zeit = Zeiten.Last();
            // DeletedNow is called before the entry is removed, so an entry kept in DeletedZeiten
            // carries that update.
            zeit.Techdaten.DeletedNow();
            Zeiten.Remove(Zeiten.Last());

            // Removing the editable entry passes editability to the first entry of the first day
            // in Parent.Tage that still has entries.
            if (!zeit.IsReadOnly)
            {
                var t = Parent.Tage.FirstOrDefault(t => t.Zeiten.Any());

                var z = t?.Zeiten.FirstOrDefault();

                if (z != null)
                    z.IsReadOnly = false;
            }

            if (!zeit.IsNewEntry)
            {
                DeletedZeiten.Add(zeit);
            }

        }
    }
}
