/*
 * Backs the template edit dialog: it holds the template view model being edited and the list of
 * subjects to choose from, and its two commands add or remove entries by calling into that view
 * model.
 */
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Options
{
    class ZeugnisConfigVorlageEditViewModel : ViewModelBase
    {
        public ZeugnisConfigVorlageEditViewModel(ZeugnisConfigVorlageViewModel data, ZeugnisseFaecher[] fächer)
        {
            Data = data;
            Fächer = fächer;

            AddFachCommand = new(AddFachCommandExecute, AddFachCommandCanExecute);
            RemoveFachCommand = new(RemoveFachCommandExecute, RemoveFachCommandCanExecute);
        }

        public ZeugnisConfigVorlageViewModel Data
        {
            get => GetValue<ZeugnisConfigVorlageViewModel>();
            set => SetValue(value);
        }

        public ZeugnisseFaecher[] Fächer
        {
            get => GetValue<ZeugnisseFaecher[]>();
            private set => SetValue(value);
        }

        public RelayCommand AddFachCommand { get; }
        public RelayCommand RemoveFachCommand { get; }

        private void AddFachCommandExecute(object sender)
        {
            Data.AddEintrag();
        }

        private bool AddFachCommandCanExecute(object sender)
        {
            return true;
        }

        private void RemoveFachCommandExecute(object sender)
        {
            // The command parameter is the entry to remove and must be a
            // ZeugnisConfigVorlageEintragViewModel, otherwise the cast throws.
            Data.RemoveEintrag((ZeugnisConfigVorlageEintragViewModel)sender);
        }

        private bool RemoveFachCommandCanExecute(object sender)
        {
            return true;
        }

        /// <summary>
        /// Change tracking is off for this wrapper because edits are made on Data.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;
    }
}
