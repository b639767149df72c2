/*
 * Keeps the trip list, the selection and the trip being edited for the trips page, and runs its
 * load query. The query returns trips that are not deleted and in which the current user is a
 * traveller who is not deleted, with travellers included. Each trip is wrapped in a
 * ReiseViewModel.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Priletra.life
{
    public class ReisenPageViewModel : ViewModelBase
    {
        #region Properties

        public ObservableCollection<ReiseViewModel> Items { get; set; } = new ObservableCollection<ReiseViewModel>();
        private ReiseViewModel _EditedItem;
        public ReiseViewModel EditedItem
        {
            get
            {
                return _EditedItem;
            }
            set
            {
                _EditedItem = value;
                Changed("EditedItem");
            }
        }
        /// <summary>
        /// A plain list, so changing it raises no notifications; the page's command gates read its
        /// Count each time they are queried.
        /// </summary>
        public List<ReiseViewModel> SelectedItems { get; set; } = new List<ReiseViewModel>();

        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }

        #endregion 

        #region Datenzugriff

        internal bool CanLoadData(object argument)
        {
            return true;
        }

        internal object LoadDataAsync(QlDataContext db, BackgroundWorker worker, object argument, bool close)
        {
            // ToArray runs the query in the database here. The Select after it is deferred, so new
            // ReiseViewModel objects are built each time the result is enumerated.
            return db.Reisen.Include("Reisende").Where(x => x.TechDaten.Geloescht == false && x.Reisende.Any(r => r.PersonID == MainModule.ActUser.UserId && r.TechDaten.Geloescht == false)).ToArray().Select(x => new ReiseViewModel(x));
        }

        #endregion
    }
}
