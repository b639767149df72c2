/*
 * Abstract base view model for entry entities. The constructor sets the read-only flags, enables
 * categories and responsibilities only when their arrays are passed, and then loads the entity.
 * Category handling watches two collections through weak CollectionChanged listeners: the category
 * definitions and the entry's own link collection. A change is routed through ReceiveWeakEvent to
 * a dispatcher-posted refresh of the category views, the ID string, up to five small markers and a
 * banded gradient brush. WriteValues copies view-model values back onto the entity, assigning only
 * fields that differ.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using System.Linq.Expressions;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;
using Raldero.Types;
using Raldero.Types.Enums;
using Raldero.Types.Support;
using Raldero.Types.ModelInterfaces;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using Raldero.Components.UI;
using Raldero.Components.Dialogs;
using Ql.Collections;
using Raldero.Components.Controls.DataGrid.Aggregations;
using Raldero.Components.Threading;
using Raldero.Components.Media;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;

namespace Priletra.life
{
    /// <summary>
    /// Basisklasse für EntryViewModels
    /// </summary>
    /// <typeparam name="TEntity">Eine Unterklasse von EntryBase</typeparam>
    public abstract class EntryBaseDataItemViewModel<TEntity> : SingleDbDataItemViewModel<TEntity>, IWeakEventListener, ISupportsMarkierungen, ISupportsHandlungsbedarf where TEntity : EntryBase
    {
        /// <summary>
        /// Fixed at construction by whether the categories and responsibilities arrays were
        /// non-null; they gate category and Handlungsbedarf writes in WriteValues.
        /// </summary>
        readonly bool UseTags;
        readonly bool UseResponse;


        public override bool SupportsTechDaten { get; } = true;

        protected EntryBaseDataItemViewModel(TEntity dbItem, EntryCategories[] categories, ZuständigkeitModel[] responsibilities, bool isReadOnly = false, bool isVorgängerTn = false)
        {
            IsVorgängerTn = isVorgängerTn;
            IsReadOnly = isReadOnly;
            UseTags = categories != null;
            UseResponse = responsibilities != null;

            // Both collections are set up before InitializeOriginalItem runs, so
            // EntryCategoryLinks and the definition list already exist when item values are read.
            if (UseTags) InitializeCategories(categories);
            if (UseResponse) InitializeResponsibilities(responsibilities);

            InitializeOriginalItem(dbItem);
        }

        /// <summary>
        /// Each access builds a new command that shows this view model in the named application
        /// resource template; FindResource throws if the key is missing.
        /// </summary>
        internal ContentUiCommand HandlungsbedarfDialogCommand => new ContentUiCommand() { ContentTemplate = (DataTemplate)Application.Current.FindResource("HandlungsbedarfEntryBaseTemplate"), Content = this };
        internal ContentUiCommand SichtbarkeitDialogCommand => new ContentUiCommand() { ContentTemplate = (DataTemplate)Application.Current.FindResource("SichtbarkeitEntryBaseTemplate"), Content = this };
        internal ContentUiCommand MarkierungenDialogCommand => new ContentUiCommand() { ContentTemplate = (DataTemplate)Application.Current.FindResource("CategoryEntryBaseTemplate"), Content = this };

        public bool IsReadOnly
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }
        public string IsReadOnlyReason => "Dieser Eintrag ist schreibgeschützt.";

        public bool IsEnabled => !IsReadOnly;

        public bool IsVorgängerTn
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }
        public string IsVorgängerTnText => "Dieser Eintrag stammt aus einer vorherigen Teilnahme.";


        public Int64 Id
        {
            get => GetValue<Int64>();
            set => SetValue(value);
        }

        public string Name
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public Sichtbarkeit Sichtbarkeit
        {
            get => GetValue<Sichtbarkeit>();
            set => SetValue(value);
        }

        public decimal ErledigungProzent
        {
            get => GetValue<decimal>();
            set => SetValue(value, OnErledigungProzentChanged);
        }

        public virtual void HandlungsbedarfPopupClosed() { }

        public virtual void OnErledigungProzentChanged()
        {
            RaisePropertiesChanged(nameof(ErledigungProzentDisplay));
        }

        /// <summary>
        /// Zero maps to null, so a bound display stays empty instead of showing 0.
        /// </summary>
        public decimal? ErledigungProzentDisplay => ErledigungProzent != 0 ? ErledigungProzent : default(decimal?);

        public HandlungsbedarfType Handlungsbedarf
        {
            get => GetValue<HandlungsbedarfType>();
            set => SetValue(value, OnHandlungsbedarfChanged);
        }

        /// <summary>
        /// The ValueChanged subscription moves from the old instance to the new one, so only the
        /// current object keeps reporting changes. It then raises the change once for the swap
        /// itself.
        /// </summary>
        void OnHandlungsbedarfChanged(HandlungsbedarfType oldValue)
        {
            if (oldValue != null) oldValue.ValueChanged -= HandlungsbedarfChanged;
            if (Handlungsbedarf != null) Handlungsbedarf.ValueChanged += HandlungsbedarfChanged;

            HandlungsbedarfChanged();
        }

        /// <summary>
        /// Der Handlungsbedarf muss auch im Code ausgelöst werden können, weil hierher das Aendern einer Eigenschaft von
        /// Handlungsbedarf propagiert wird
        /// </summary>
        public void HandlungsbedarfChanged() => RaisePropertyChanged(nameof(HasHandlungsbedarf));

        /// <summary>
        /// True only when a Handlungsbedarf object exists and its ZustaendigkeitArt is set.
        /// </summary>
        public bool HasHandlungsbedarf => Handlungsbedarf?.ZustaendigkeitArt != null;


        public TechDatenType TechDaten
        {
            get => GetValue<TechDatenType>();
            set => SetValue(value);
        }

        /// <summary>
        /// Each field is assigned only when it differs, so unchanged entity properties are left
        /// untouched. Sichtbarkeit is stored on the entity as int, and ErledigungProzent is stored
        /// as double, converted for the comparison and back on write.
        /// </summary>
        public override void WriteValues(TEntity item)
        {
            if (!Object.Equals(Name, item.Name)) item.Name = Name;
            if (!Object.Equals((int)Sichtbarkeit, item.Sichtbarkeit)) item.Sichtbarkeit = (int)Sichtbarkeit;
            if (!Object.Equals(ErledigungProzent, (decimal?)item.ErledigungProzent)) item.ErledigungProzent = (double)ErledigungProzent;


            if (UseTags) WriteCategories(item.Categories);
            if (UseResponse) WriteHandlungsbedarf(item.Handlungsbedarf, Handlungsbedarf);

            WriteTechDaten(item.TechDaten, TechDaten);
        }

        /// <summary>
        /// Copies the five fields one by one when they differ, and dereferences both arguments, so
        /// both objects must be non-null.
        /// </summary>
        void WriteHandlungsbedarf(HandlungsbedarfType targetHandlungsbedarf, HandlungsbedarfType sourceHandlungsbedarf)
        {
            if (!Object.Equals(targetHandlungsbedarf.Bezeichnung, sourceHandlungsbedarf.Bezeichnung)) targetHandlungsbedarf.Bezeichnung = sourceHandlungsbedarf.Bezeichnung;
            if (!Object.Equals(targetHandlungsbedarf.Datum, sourceHandlungsbedarf.Datum)) targetHandlungsbedarf.Datum = sourceHandlungsbedarf.Datum;
            if (!Object.Equals(targetHandlungsbedarf.Status, sourceHandlungsbedarf.Status)) targetHandlungsbedarf.Status = sourceHandlungsbedarf.Status;
            if (!Object.Equals(targetHandlungsbedarf.ZustaendigkeitArt, sourceHandlungsbedarf.ZustaendigkeitArt)) targetHandlungsbedarf.ZustaendigkeitArt = sourceHandlungsbedarf.ZustaendigkeitArt;
            if (!Object.Equals(targetHandlungsbedarf.ZustaendigkeitUser, sourceHandlungsbedarf.ZustaendigkeitUser)) targetHandlungsbedarf.ZustaendigkeitUser = sourceHandlungsbedarf.ZustaendigkeitUser;
        }

        #region Kategorien

        private CategoryView[] smallCategories;
        private CategoryView[] smallCategoriesWithEmpty;

        public IEnumerable<CategoryView> SmallCategories => this.smallCategories;
        public IEnumerable<CategoryView> SmallCategoriesWithEmpty => this.smallCategoriesWithEmpty;

        /// <summary>
        /// A single marker, including the empty placeholder, or no markers gives 16; two or more
        /// give 24.
        /// </summary>
        public double MaxWidth => (smallCategoriesWithEmpty == null || smallCategoriesWithEmpty.Length == 1) ? 16d : 24d;

        /// <summary>
        /// Der LinearGradient für den Hintergrund der grünen Kategorienanzeige (also nicht in der letzen Spalte)
        /// </summary>
        [DontShowInReport]
        public LinearGradientBrush DisplayGradient
        {
            get => GetValue<LinearGradientBrush>();
            set => SetValue(value);
        }

        // READonly to prevent set-triggering WriteValues
        CategoryView[] categoriesCollection;
        public IEnumerable<CategoryView> CategoriesCollection => categoriesCollection;

        /// <summary>
        /// Builds views from the link collection. No links gives an empty result, as does any link
        /// without a loaded Category when there are no definitions. Without definitions, each
        /// link's own Category is used. Otherwise an inner join on CategoryID drops links whose ID
        /// has no definition. Both paths sort by Bezeichnung.
        /// </summary>
        public IEnumerable<CategoryView> Categories
        {
            get
            {
                var entries = EntryCategories?.ToArray();
                if (entries == null || (categoryEntityCollection == null && entries.Any(x => x.Category == null)))
                    return Array.Empty<CategoryView>();
                if (categoryEntityCollection == null)
                    return entries.OrderBy(e => e.Category.Bezeichnung).Select(e => new CategoryView(e.Category)).ToArray();
                return entries.Join(categoryEntityCollection, e => e.CategoryID, c => c.ID, (e, c) => new { e, c }).OrderBy(a => a.c.Bezeichnung).Select(a => new CategoryView(a.c)).ToArray();
            }
        }


        public ObservableCollection<EntryBaseCategoryLinks> EntryCategoryLinks
        {
            get => GetValue<ObservableCollection<EntryBaseCategoryLinks>>();
            set => SetValue(value);
        }

        /// <summary>
        /// Reading this property also switches the weak listener whenever EntryCategoryLinks has
        /// been replaced: the old collection is unhooked and the new one hooked. A newly assigned
        /// collection is therefore observed only once something reads EntryCategories.
        /// </summary>
        public IList<EntryBaseCategoryLinks> EntryCategories
        {
            get
            {
                var newValue = EntryCategoryLinks;
                if (!ReferenceEquals(this.LastEntryCategories, newValue))
                {
                    if (this.LastEntryCategories != null)
                    {
                        CollectionChangedEventManager.RemoveListener(this.LastEntryCategories, this);
                        this.LastEntryCategories = null;
                    }
                    if (newValue != null)
                    {
                        this.LastEntryCategories = newValue;
                        CollectionChangedEventManager.AddListener(this.LastEntryCategories, this);
                    }
                }
                return newValue;
            }
        }

        /// <summary>
        /// Sorted IDs are wrapped in commas on both sides: IDs 7 and 3 give ",3,7,", and no
        /// categories give ",,".
        /// </summary>
        public string CategoryIDString
        {
            get
            {
                var src = Categories.Select(x => x.ID).OrderBy(x => x);
                return "," + string.Join(",", src) + ",";
            }
        }
        #endregion

        #region Responsibility

        public virtual ZuständigkeitModel[] ResponsibilitiesCollection { get; private set; }

        #endregion



        #region Private Implementation
        /// <summary>
        /// ApplyCategories runs here, before EntryCategoryLinks exists, so only the definition
        /// views are built at this point. The link collection is created last and becomes observed
        /// on the first read of EntryCategories.
        /// </summary>
        private void InitializeCategories(EntryCategories[] categories)
        {
            this.ReportCategories = new DelayedSubProcess(ProcessExecutionMode.WhenThereIsSomethingPresentedToChange, new Action(UpdateCategories));
            this.ReportSmallCategories = new DelayedSubProcess(ProcessExecutionMode.WhenThereIsSomethingPresentedToChange, new Action(UpdateSmallCategories), StdDelay: 50, StdMaxDelay: 800);
            this.LastEntryCategories = null;
            categoryEntityCollection = categories;
            ApplyCategories();

            var coll = categoryEntityCollection as INotifyCollectionChanged;
            if (coll != null) CollectionChangedEventManager.AddListener(coll, this);
            this.EntryCategoryLinks = new ObservableCollection<EntryBaseCategoryLinks>();
        }

        public IEnumerable<EntryCategories> categoryEntityCollection;
        INotifyCollectionChanged LastEntryCategories;

        private void InitializeResponsibilities(ZuständigkeitModel[] responsibilities)
        {
            ResponsibilitiesCollection = responsibilities;
        }

        protected DelayedSubProcess ReportCategories;
        protected DelayedSubProcess ReportSmallCategories;

        private void UpdateCategories()
        {
            ApplyCategories();
            RaisePropertiesChanged(nameof(Categories), nameof(EntryCategories), nameof(CategoryIDString), nameof(CategoriesCollection));
        }

        /// <summary>
        /// Builds one view per definition, whether or not the entry links to it.
        /// </summary>
        private void ApplyCategories()
        {
            categoriesCollection = categoryEntityCollection.Select(c => new CategoryView(c)).ToArray();
        }

        private void UpdateSmallCategories()
        {
            ApplySmallCategories();
            RaisePropertiesChanged(nameof(SmallCategories), nameof(SmallCategoriesWithEmpty), nameof(MaxWidth));
        }

        private void ApplySmallCategories()
        {
            // Takes the first five sorted categories and gives them all one width from
            // GetCategoryWidth, so three categories get 6 each. With none, a single white
            // placeholder of width 10 is used, so the gradient and MaxWidth still have a marker to
            // work with.
            var smallCategories = Categories.Take(5).ToArray();
            var w = GetCategoryWidth(smallCategories.Length);
            foreach (var category in smallCategories) category.Width = w;
            this.smallCategories = smallCategories;
            if (smallCategories.Any()) smallCategoriesWithEmpty = this.smallCategories;
            else smallCategoriesWithEmpty = new[] { new CategoryView { Color = "#FFFFFF", Width = 10 } };
            this.DisplayGradient = CreateDisplayGradient(this.smallCategoriesWithEmpty);
        }

        /// <summary>
        /// Splits the brush into equal bands with two stops per color, at band start and band end,
        /// which gives hard edges. Two markers put the first color at 0 and 0.5 and the second at
        /// 0.5 and 1. A parse result that is not a Color falls back to white, and the color is
        /// adjusted for the theme. Freezing makes the brush immutable and usable across threads.
        /// </summary>
        public static LinearGradientBrush CreateDisplayGradient(CategoryView[] markierungen)
        {
            GradientStopCollection gradientStops = new GradientStopCollection();
            double last = 0d, count = markierungen.Length;
            for (int i = 0; i < count; i++)
            {
                var color = ColorHelper.GetThemedColor(ColorConverter.ConvertFromString(markierungen[i].Color) as System.Windows.Media.Color? ?? Colors.White, App.IsInDarkTheme());
                double position = (i + 1) / count;
                gradientStops.Add(new GradientStop(color, last));
                gradientStops.Add(new GradientStop(color, position));
                last = position;
            }
            var gb = new LinearGradientBrush(gradientStops, new Point(0d, 0.5), new Point(1d, 0.5));
            gb.Freeze();
            return gb;
        }

        /// <summary>
        /// Five or more categories fall through to the default width of 4.
        /// </summary>
        private double GetCategoryWidth(int count)
        {
            return count switch
            {
                1 => 10d,
                2 => 8d,
                3 => 6d,
                4 => 5d,
                _ => 4d,
            };
        }

        /// <summary>
        /// Hook for derived classes. It is also called after a built-in handler runs, but its
        /// return value counts only for events the base did not handle.
        /// </summary>
        protected virtual bool OnReceiveWeakEvent(Type managerType, object sender, EventArgs e) { return false; }
        /// <summary>
        /// Returning true reports the event as handled to the weak event manager. Only
        /// CollectionChanged from the definition list or the current link collection is handled
        /// here.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(CollectionChangedEventManager))
            {
                NotifyCollectionChangedEventArgs ce = e as NotifyCollectionChangedEventArgs;
                if (ce != null)
                {
                    if (sender == categoryEntityCollection)
                    {
                        CategoriesChanged();
                        OnReceiveWeakEvent(managerType, sender, e);
                        return true;
                    }
                    else if (sender == this.LastEntryCategories)
                    {
                        EntryCollectionChanged(sender, ce);
                        OnReceiveWeakEvent(managerType, sender, e);
                        return true;
                    }
                }
            }
            return OnReceiveWeakEvent(managerType, sender, e);
        }
        #endregion

        /// <summary>
        /// BeginInvoke queues the refresh on the UI thread without waiting, so the view updates
        /// after the current change has finished.
        /// </summary>
        private void CategoriesChanged()
        {
            Application.Current.Dispatcher.BeginInvoke(() =>
            {
                UpdateCategories();
                UpdateSmallCategories();
            });

        }

        protected void EntryCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Application.Current.Dispatcher.BeginInvoke(() =>
            {
                UpdateCategories();
                // this is an optimization to prevent doing this twice
                if (((IList<EntryBaseCategoryLinks>)(sender ?? this.LastEntryCategories)).Count <= 5) UpdateSmallCategories();

                OnCategoriesChanged();
            });
        }

        protected virtual void OnCategoriesChanged()
        {

        }

        /// <summary>
        /// Syncs the entity's links to EntryCategoryLinks unless they are the same instance. Saved
        /// links (ID not 0) whose ID is gone from the view model are removed. View-model links not
        /// yet present are added, with unsaved ones matched by reference and saved ones by ID.
        /// Unsaved links that exist only on the entity are kept. ToArray takes a snapshot, so
        /// removing items during the loop is allowed.
        /// </summary>
        protected virtual void WriteCategories(ICollection<EntryBaseCategoryLinks> Categories)
        {
            if (!Object.Equals(Categories, EntryCategoryLinks))
            {

                foreach (var EntryLink in Categories.ToArray())
                {
                    if (EntryLink.ID != 0 && !EntryCategoryLinks.Any(x => x.ID == EntryLink.ID)) Categories.Remove(EntryLink);
                }
                foreach (var EntryLink in EntryCategoryLinks)
                {
                    if (!Categories.Any(x => EntryLink.ID == 0 ? ReferenceEquals(x, EntryLink) : x.ID == EntryLink.ID)) Categories.Add(EntryLink);
                }




            }

        }

        /// <summary>
        /// Refills the existing collection instead of replacing it, so the weak listener stays
        /// attached. Each Clear and Add raises CollectionChanged and queues a refresh.
        /// ApplySmallCategories then runs immediately, but raises no change for SmallCategories or
        /// MaxWidth itself.
        /// </summary>
        protected virtual void ReadCategories(ICollection<EntryBaseCategoryLinks> Categories)
        {
            EntryCategoryLinks.Clear();

            foreach (var EntryCategory in Categories)
            {
                EntryCategoryLinks.Add(EntryCategory);
            }

            ApplySmallCategories();

        }
    }
}
