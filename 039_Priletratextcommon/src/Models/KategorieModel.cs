/*
 * Category tree node that caches its path from the root and reports its changes to the collection
 * that owns it. Each property notification schedules a delayed, run-once FireChanged call on
 * Container when Container is a SmartCollection of categories; that collection then replays the
 * change as a Move event. A Parent change rebuilds the cached path of this node and, recursively,
 * of all its category children.
 */
namespace Priletra.text.common.Models
{
    using Microsoft.Win32;
    using Raldero.Components.Threading;
    using Priletra.text.common.Classes;
    using Priletra.text.common.Collections;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Windows.Media;

    public class KategorieModel : BaseTreeModel
    {

        public DateTime LastUpdate { get; set; } = new DateTime(0);

        /// <summary>
        /// Child nodes; InvalidateCategoryPath visits the KategorieModel entries among them.
        /// </summary>
        public ObservableCollection<BaseTreeModel> Children { get; set; } = new ObservableCollection<BaseTreeModel>();

        private int? _ContextID;

        public KategorieModel() : base()
        {
            this.propertychangednotifier = new DelayedSubProcess(ProcessExecutionMode.RunOnce, () =>
            {
                (Container as SmartCollection<KategorieModel>)?.FireChanged(this);
            });
            this.propertychangednotifierBase = new DelayedProcess<object>(ProcessExecutionMode.RunOnce, (e) =>
            {
                base.FirePropertyChanged(e?.ToString());
            });
        }

        bool ParentWatchMediaColor = default;

        public bool MediaColorInherited => ParentWatchMediaColor;

        bool _HasNotSavedChanges;
        public bool HasNotSavedChanges
        {
            get => _HasNotSavedChanges;
            set
            {
                // Assigning the same value again raises no notification.
                if (value == _HasNotSavedChanges) return;
                _HasNotSavedChanges = value;
                FirePropertyChanged(nameof(HasNotSavedChanges));
            }
        }

        #region "Categorie pfad"
        /// <summary>
        /// Path from the root down to this node, with this node last; it is null until
        /// InvalidateCategoryPath first runs.
        /// </summary>
        IEnumerable<KategorieModel> _CachedKategoriePfadObjects;
        public IEnumerable<KategorieModel> GetKategoriePfadObjects => _CachedKategoriePfadObjects;

        /// <summary>
        /// Calls the converter directly with an arrow separator; while the path is still null the
        /// converter returns an empty string.
        /// </summary>
        public string KategoriePfad => ArrayToStringConverter.Instance.Convert(GetKategoriePfadObjects, typeof(string), "→", CultureInfo.CurrentCulture)?.ToString();
        #endregion

        public int ClientId { get; set; }

        public Raldero.connect.core.Clients.Textbausteinfilter TextBausteinFilter { get; set; }

        public Raldero.connect.core.Clients.Textbausteinfilter Filter { get; set; }

        private DelayedSubProcess propertychangednotifier;
        private DelayedProcess<object> propertychangednotifierBase;

        /// <summary>
        /// A Parent change rebuilds the path first; the path's own notifications use other names,
        /// so this does not recurse. The collection notification starts only when none is waiting,
        /// so a burst of changes yields one FireChanged.
        /// </summary>
        protected override void FirePropertyChanged(string propertyName)
        {
            if (propertyName == nameof(Parent))
                InvalidateCategoryPath();
            if (!propertychangednotifier.IsWaiting)
                propertychangednotifier.Start(100);
            base.FirePropertyChanged(propertyName);
        }

        public override bool IsValid()
        {
            return false;
        }

        public override void SaveEdited()
        {
        }

        public override void SaveLocal()
        {
        }

        public override void SaveNew()
        {

        }

        public override void Delete()
        {
        }

        public override void Cancel()
        {

        }

        private void ParentChangedParameter(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Builds the path from the parent's cached path plus this node, so a parent must be
        /// rebuilt before its children; the loop then rebuilds each category child in that order.
        /// Example: parent path [R, P] gives [R, P, this]. A parent that is not a KategorieModel,
        /// or whose path is still null, makes this node the first entry.
        /// </summary>
        public void InvalidateCategoryPath()
        {
            IEnumerable<KategorieModel> _list = new List<KategorieModel>();
            var _cachedPrentPath = (Parent as KategorieModel)?.GetKategoriePfadObjects;
            if (_cachedPrentPath is not null)
                _list = _cachedPrentPath;

            // ToArray materialises the concatenation, so each read does not run it again.
            _list = _list.Concat(new List<KategorieModel>() { this }).ToArray();
            _CachedKategoriePfadObjects = _list;

            foreach (var item in Children.OfType<KategorieModel>())
                (item as KategorieModel)?.InvalidateCategoryPath();


            FirePropertyChanged(nameof(GetKategoriePfadObjects));
            FirePropertyChanged(nameof(KategoriePfad));
        }

        public override string ToString()
        {
            return null;
        }

        static ColorConverter ColorConverter = new ColorConverter();
    }
}
