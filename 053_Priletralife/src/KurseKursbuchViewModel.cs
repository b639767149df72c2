using System;
using System.Collections.ObjectModel;
using Raldero.Components.UI;
using Raldero.Components.Commands;
using System.Windows.Controls;

namespace Priletra.life
{
    #region KurseKursbuchViewModel

    /// <summary>
    /// Präsentationsklasse eines Kursbuchtages.
    /// </summary>
    public class KurseKursbuchViewModel : ViewModelBase
    {
        #region [Felder]

        /// <summary>
        /// Owning course of this day; it is set only by the constructor that takes a parent.
        /// </summary>
        public KursViewModel Parent;

        #endregion

        #region [Eigenschaften]

        /// <summary>
        /// Ruft das Datum des Kursbuchtages ab oder legt es fest.
        /// </summary>
        public DateTime Datum { get; set; }

        /// <summary>
        /// Ruft die Liste der Kursbucheinträge ab oder legt sie fest.
        /// </summary>
        public ObservableCollection<KurseKursbuchEntryViewModel> KursbuchEntrys { get; set; } = new ObservableCollection<KurseKursbuchEntryViewModel>();
        /// <summary>
        /// Ruft den Befehl zum Duplizieren ab oder legt ihn fest.
        /// </summary>
        public RelayCommand DuplicateCommand { get; set; } = new RelayCommand(Parameter => { return; },
                Parameter => { return true; });

        #endregion

        #region [ViewModel]

        /// <summary>
        /// Change tracking is switched off; this view model only presents the course-book day.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region [c'tor]

        public KurseKursbuchViewModel() : base()
        {
        }

        /// <summary>
        /// Creates the day for the given date and keeps a reference to its course so commands and
        /// entries can reach it.
        /// </summary>
        public KurseKursbuchViewModel(DateTime Datum, KursViewModel Parent) : this()
        {
            this.Datum = Datum;
            this.Parent = Parent;
        }

        #endregion
    }
    #endregion
}
