/*
 * Holds one primary-key column chosen for an import target, together with two settings: whether
 * the key may be null, and a partner key whose value must match. Each setter stores the value and
 * raises a change notification. It then asks the owning target to run CheckDoubles again, so that
 * check sees the new setting.
 */
namespace Priletra.life
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Raldero.Components.UI;
    using Raldero.Infrastructure.Extensions;
    using Priletra.life.data;
    using Priletra.life.data.EntityClasses;
    using Priletra.life.Resources;

    public class ImportTargetPrimarykey : ViewModelBase
    {
        /// <summary>
        /// Owning target; the members below use its PrimKeys list and its CheckDoubles method.
        /// </summary>
        private readonly ImportTarget Parent;

        public ImportColumnViewModel Column { get; set; }

        private bool _IsNullable;
        public bool IsNullable
        {
            get { return this._IsNullable; }
            set 
            {
                this._IsNullable = value;
                this.Changed("IsNullable");
                this.Parent.CheckDoubles();
            }
        }

        private ImportTargetPrimarykey _NeedsSameValue;
        public ImportTargetPrimarykey NeedsSameValue
        {
            get { return this._NeedsSameValue; }
            set 
            {
                this._NeedsSameValue = value;
                this.Changed("NeedsSameValue");
                this.Parent.CheckDoubles();
            }
        }

        public string Name
        {
            // Built as table name, a dot, then column name. For example, column ID of table Kunde
            // gives "Kunde.ID".
            get { return this.Column.ParentTable.TableName + "." + this.Column.ColumnName; }
        }

        public IEnumerable<ImportTargetPrimarykey> OtherKeys
        {
            get
            {
                // Returns the parent's keys without this one, copied into an array, so a result
                // already read does not follow later changes to PrimKeys.
                return this.Parent.PrimKeys.Where(x => x != this).ToArray();
            }
        }

        public ImportTargetPrimarykey(ImportTarget Parent, ImportColumnViewModel Column)
        {
            this.Parent = Parent;
            this.Column = Column;
        }

        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }
    }
}
