/*
 * Defines the abstract data source an import reads from and the table view model it exposes.
 * Subclasses supply a display name and implement scalar queries, duplicate and count checks, and
 * row retrieval keyed by ImportTargetPrimarykey values, returning rows as column-to-value
 * dictionaries. IsReady and Tables raise change notifications for the UI, and setting a table's
 * Columns links each column back to that table.
 */
namespace Priletra.life
{
    using Raldero.Components.UI;
    using System.Collections.Generic;

    public abstract class ImportSource : ViewModelBase
    {
        #region ViewModel changing properties 
        /// <summary>
        /// Public backing field: writing it directly bypasses the change notification that the
        /// IsReady setter raises.
        /// </summary>
        public bool _IsReady = false;
        public bool IsReady
        {
            get
            {
                return _IsReady;
            }
            set
            {
                _IsReady = value;
                Changed(nameof(IsReady));
            }
        }
        #endregion

        public abstract string Bezeichnung { get; }

        private IEnumerable<ImportTableViewModel> _Tables;
        public IEnumerable<ImportTableViewModel> Tables
        {
            get { return _Tables; }
            set
            {
                _Tables = value;
                Changed("Tables");
            }
        }

        public abstract T QueryScalar<T>(string Query);
        public abstract bool HasDouble(IEnumerable<ImportTargetPrimarykey> keys);

        public abstract int GetCount(IEnumerable<ImportTargetPrimarykey> keys);

        public abstract IEnumerable<Dictionary<ImportColumnViewModel, object>> GetData(IEnumerable<ImportTargetPrimarykey> keys, IEnumerable<ImportColumnViewModel> columns);
        protected override bool ChangeTrackingEnabled => false;
    }
    public class ImportTableViewModel : ViewModelBase
    {
        public string TableName { get; set; }
        private IEnumerable<ImportColumnViewModel> _Columns;
        public IEnumerable<ImportColumnViewModel> Columns
        {
            get
            {
                return _Columns;
            }
            set
            {
                _Columns = value;
                // Sets ParentTable to this table on each column present at assignment; a null
                // value makes the foreach throw.
                foreach (var _column in _Columns)
                {
                    _column.ParentTable = this;
                }
            }
        }
        protected override bool ChangeTrackingEnabled => false;

    }
}
