/*
 * Holds the state of one database entry in a checkable list: whether it is checked, its name and
 * setup state, two flags, its run status and log text, its result tables, a title, and two
 * connection fields. Some setters call Changed with the property name so bound views refresh,
 * while others only store the value.
 */
using Raldero.Components.UI;
using Raldero.Types.Enums;
using System.Collections.ObjectModel;
using System.Data;

namespace Priletra.life
{
    public class CheckableDatenbankenViewModel :  ViewModelBase
    {
        TableViewModel _SelectedResult;
        /// <summary>
        /// The setter calls Changed on every assignment, even when the value is unchanged. Nothing
        /// here checks that the value is an item of Results.
        /// </summary>
        public TableViewModel SelectedResult
        {
            get { return _SelectedResult; }
            set
            {
                _SelectedResult = value;
                this.Changed(nameof(SelectedResult));
            }
        }

        /// <summary>
        /// Created once, and the setter is private, so bindings keep the same collection instance
        /// and see only items being added or removed.
        /// </summary>
        public ObservableCollection<TableViewModel> Results { get; private set; } = new ObservableCollection<TableViewModel>();

        /// <summary>
        /// Starts as true, so a new entry begins checked.
        /// </summary>
        bool _IsChecked = true;
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                _IsChecked = value;
                this.Changed(nameof(IsChecked));
            }
        }

        string _DbName;
        /// <summary>
        /// DbName, Einrichtungszustand, IstQL5 and IstQL6 never call Changed, so a bound view does
        /// not update when they are set after binding.
        /// </summary>
        public string DbName
        {
            get { return _DbName; }
            set
            {
                _DbName = value;
            }
        }

        PriletraDbEinrichtungszustände _Einrichtungszustand;
        public PriletraDbEinrichtungszustände Einrichtungszustand
        {
            get { return _Einrichtungszustand; }
            set
            {
                _Einrichtungszustand = value;
            }
        }


        bool _IstQL5;
        public bool IstQL5
        {
            get { return _IstQL5; }
            set
            {
                _IstQL5 = value;
            }
        }

        bool _IstQL6;
        public bool IstQL6
        {
            get { return _IstQL6; }
            set
            {
                _IstQL6 = value;
            }
        }

        ExecuteStates _ExecuteStatus;
        public ExecuteStates ExecuteStatus
        {
            get { return _ExecuteStatus; }
            set
            {
                _ExecuteStatus = value;
                this.Changed(nameof(ExecuteStatus));
            }
        }

        string _LogDetails;
        public string LogDetails
        {
            get { return _LogDetails; }
            set
            {
                _LogDetails = value;
                this.Changed(nameof(LogDetails));
            }
        }

        /// <summary>
        /// A plain auto-property with no change notification, kept apart from the Results
        /// collection.
        /// </summary>
        public DataSet Result { get; set; }

        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                this.Changed(nameof(Title));
            }
        }

        /// <summary>
        /// Overrides the base class's change-tracking switch to false for this type.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;
        /// <summary>
        /// CN and Server are public fields rather than properties, so assigning them raises no
        /// notification.
        /// </summary>
        public string CN;
        string _Title;
        public string Server;
    }
}
