/*
 * Holds the medication page's state and wraps each medication record for display.
 * MedikationPageViewModel carries the entry list and the selection that the page fills and reads.
 * MedikationViewModel wraps one MedDatMedikation together with the shared categories and
 * responsibilities, and colours an entry by whether it has been discontinued.
 */
using System.Collections.ObjectModel;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;
using Raldero.Components.Dialogs;
using Priletra.life.Resources;
using System.Windows.Threading;
using System.Windows.Media;

namespace Priletra.life
{
	internal class MedikationPageViewModel : ViewModelBase
    {
		private readonly ObservableCollection<MedikationViewModel> _MedikationEntries = new ObservableCollection<MedikationViewModel>();
		public ObservableCollection<MedikationViewModel> MedikationEntries { get { return this._MedikationEntries; } }

		private MedikationViewModel _SelectedItem;
		/// <summary>
		/// Change is raised on every set, even when the same item is assigned again.
		/// </summary>
		public MedikationViewModel SelectedItem { get { return this._SelectedItem; } set { this._SelectedItem = value; this.Changed("SelectedItem"); } }

		private ObservableCollection<MedikationViewModel> _SelectedItems = new ObservableCollection<MedikationViewModel>();
		public ObservableCollection<MedikationViewModel> SelectedItems { get { return this._SelectedItems; } set { this._SelectedItems = value; this.Changed("SelectedItems"); } }

        #region Constructor
        public MedikationPageViewModel()
		{
		}

		#endregion

		protected override bool ChangeTrackingEnabled
		{
			get { return false; }
		}
    }


	internal class MedikationViewModel : EntryViewModelBase<MedikationViewModel>
	{
		public MedDatMedikation DbEntry { get; set; }

        /// <summary>
        /// Black is used when there is no entry or no AbsetzungAm date. As soon as AbsetzungAm is
        /// set, the text turns red.
        /// </summary>
        public Brush TextColorBrush
		{
			get
			{
                if (DbEntry == null || DbEntry.AbsetzungAm == null)
                    return Brushes.Black;
                return Brushes.Red;
			}
		}

		/// <summary>
		/// Refresh is also called by MedikationPage after RejectChanges, so a cancelled edit
		/// re-reads the entry the same way construction does.
		/// </summary>
		public MedikationViewModel(MedDatMedikation Entry, IEnumerable<EntryCategories> Categories, IEnumerable<object> Responsibilities) : base (Categories, Responsibilities)
		{
			this.DbEntry = Entry;
			Refresh();
		}
	}
}
