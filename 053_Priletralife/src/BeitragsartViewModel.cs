/*
 * Wraps one contribution entity for a list and adds a selection flag. The selection flag raises
 * change notifications, while the entity itself is exposed read-only.
 */
using System.Windows;

using Raldero.Components.UI;
using Raldero.Components.Commands;

using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
    public class BeitragsartViewModel
        : ViewModelBase
    {
        /// <summary>
        /// Set once in the constructor.
        /// </summary>
        private readonly Beiträge _DbEntry;
        public Beiträge DbEntry => _DbEntry;

        public BeitragsartViewModel(Beiträge DbEntry)
        {
            _DbEntry = DbEntry;
        }

        private bool _IsSelected;
        public bool IsSelected
        {
            get => _IsSelected;
            set
            {
                _IsSelected = value;
                Changed(nameof(IsSelected));
            }
        }



        protected override bool ChangeTrackingEnabled
            => false;
    }
}
