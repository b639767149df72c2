/*
 * Tree node base that keeps a saved parent and an edited, not yet saved parent side by side.
 * Parent returns the edited one while it is set; SaveLocal copies it into the saved parent and
 * Cancel discards it. Expanding a node, or selecting it, expands all its ancestors, and Delete
 * removes the node from its container list.
 */
namespace Priletra.text.common.Models
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public abstract class BaseTreeModel : BaseModel
    {
        protected BaseTreeModel _Parent { get; set; }
        /// <summary>
        /// Holds the pending parent; _verändertesParentHasValue tells a pending change to null
        /// apart from no pending change.
        /// </summary>
        private BaseTreeModel _verändertesParent { get; set; }
        private bool _verändertesParentHasValue { get; set; }

        public BaseTreeModel SavedParent => _Parent;

        /// <summary>
        /// Follows Parent, so it reflects an unsaved parent change; it is null when there is no
        /// parent or the parent has no ID.
        /// </summary>
        public int? ParentID => Parent?.ID;

        private bool _IsExpanded;
        public bool IsExpanded
        {
            get { return this._IsExpanded; }
            set
            {
                _IsExpanded = value;
                this.FirePropertyChanged("IsExpanded");
                var parent = this.Parent;
                // Assigning any value, even false, expands the parent, and this repeats up to the
                // root.
                if (this.Parent != null) parent.IsExpanded = true;
            }
        }

        private bool _IsSelected;
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                this._IsSelected = value;
                FirePropertyChanged("IsSelected");
                var parent = this.Parent;
                // Only selecting, not deselecting, expands the ancestors.
                if (this.Parent != null && _IsSelected) parent.IsExpanded = true;
            }
        }

        private int? _DBID;
        private int? _ContextID;
        private IList _Container;

        public virtual IList Container
        {
            get { return _Container; }
            set
            {
                // An equal non-null value is ignored; null is always stored and announced.
                if (value != null && value.Equals(_Container)) return;

                _Container = value;
                FirePropertyChanged("Container");
            }
        }

        public virtual BaseTreeModel Parent
        {
            get
            {
                if (this._verändertesParentHasValue) 
                    return _verändertesParent;
                return _Parent;
            }
            set
            {
                // Assigning the node itself, or the parent already pending, changes nothing.
                // Assigning the saved parent clears the pending change; any other value, null
                // included, becomes pending. Example: with saved A, setting B makes B pending, and
                // setting A again clears it so Parent is A.
                if (this.Equals(value)) return;
                if (_verändertesParent?.Equals(value) ?? false) return;
                if (_Parent?.Equals(value) ?? false)
                {
                    _verändertesParent = null;
                    _verändertesParentHasValue = false;
                }
                else
                {
                    _verändertesParent = value;
                    _verändertesParentHasValue = true;
                }
                FirePropertyChanged("Parent");
                FirePropertyChanged("ParentID");
            }
        }

        public virtual int? DBID => _DBID;
        public virtual int? ContextID => _ContextID;

        public virtual bool IsValid()
        {
            return false;
        }
        /// <summary>
        /// Copies a pending parent into _Parent and raises SavedParent; with no pending change
        /// nothing happens.
        /// </summary>
        public virtual void SaveLocal()
        {
            if (_verändertesParentHasValue)
            {
                _Parent = _verändertesParent;
                FirePropertyChanged("SavedParent");
                _verändertesParent = null;
                _verändertesParentHasValue = false;
            }
        }
        public virtual void SaveEdited()
        {
            SaveLocal();
        }
        public virtual void SaveNew()
        {
            SaveLocal();
        }
        /// <summary>
        /// Removes the node from its Container list; exceptions from the list, e.g. a read-only
        /// one, are caught.
        /// </summary>
        public virtual void Delete() {
            try {
                _Container?.Remove(this);

            } catch (Exception ex) { }
        }
        /// <summary>
        /// Drops the pending parent so Parent falls back to the saved one, then notifies both
        /// parent properties.
        /// </summary>
        public virtual void Cancel()
        {
            _verändertesParent = null;
            _verändertesParentHasValue = false;
            FirePropertyChanged("Parent");
            FirePropertyChanged("ParentID");
        }
    }
}
