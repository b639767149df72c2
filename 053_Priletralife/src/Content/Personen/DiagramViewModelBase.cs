/*
 * Base view model for a chart of grades (Note), with one series entry per filter item. A subclass
 * fills Items and SecondFilterArray, then calls LoadData. LoadData wraps Items in a collection
 * view and installs a filter that shows an entry only while its filter item has ShowInVerlauf set.
 * It then picks the axis scale from the grade values and applies the selection. ActionCommand
 * switches between the 1–6 and the 0–15 scale. UpdateZeugnisIDs swaps in an empty view until the
 * next load.
 */
using Range = DevExpress.Xpf.Charts.Range;
using DevExpress.Xpf.Charts;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Personen
{
    internal abstract class DiagramViewModelBase : ViewModelBase
    {
        protected long[] ZeugnisIds;
        protected VerlaufChartViewModel[] Items;

        protected DiagramViewModelBase(long[] zeugnisIds)
        {
            ZeugnisIds = zeugnisIds;

            this.HinweisVisibility = Visibility.Hidden;
            this.DiagramVisibility = Visibility.Visible;

            this.ActionCommand = new RelayCommand(ActionCommandExecuted);
        }

        public virtual void LoadData()
        {
            this.InitializeViewItems();
        }

        /// <summary>
        /// Items and SecondFilterArray must be set before this runs, or the Any call or the filter
        /// throws.
        /// </summary>
        protected void InitializeViewItems()
        {
            this.VerlaufChartData = this.InitializeVergleichData();
            this.InitializeFilterDescriptions();

            // The school-grade scale is chosen only when every Note lies in 1..6. For example,
            // notes 2, 3.5 and 5 select it, while a single 12 selects points. An empty Items also
            // selects school grades, because Any is then false.
            this.IsYAxisReversed = !Items.Any(x => x.Note > 6 || x.Note < 1);

            // Setting IsYAxisReversed above also hands SetAxis to SetValue. The explicit call here
            // still rebuilds both ranges on every load.
            SetAxis();

            this.SelectionChanged();
        }

        private ICollectionView InitializeVergleichData()
        {
            // ClearChart briefly installs an empty view with its filter. The returned view over
            // Items then replaces it in InitializeViewItems.
            ClearChart();

            return new CollectionViewSource() { Source = Items }.View;
        }

        private void InitializeFilterDescriptions()
        {
            this.VerlaufChartData.Filter = x =>
            {
                if (x != null)
                {
                    VerlaufChartViewModel Entry = (VerlaufChartViewModel)x;
                    // Single throws unless SecondFilterArray holds exactly one filter item with
                    // the entry's FilterItemId.
                    return this.SecondFilterArray.Single(sf => sf.FilterItemId == Entry.FilterItemId).ShowInVerlauf;
                }
                else
                {
                    return false;
                }
            };
        }

        protected void SelectionChanged()
        {
            // The chart counts as collapsed when fewer than VisibilityThreshold filters are
            // checked. With the default of 2, one checked filter collapses it and two show it.
            var collapsed = this.SecondFilterArray.Count(f => f.ShowInVerlauf) < VisibilityThreshold;

            this.DiagramVisibility = collapsed.ToVisibilityReverse();

            if (!collapsed)
            {
                // Refresh re-runs the filter so that toggled ShowInVerlauf flags take effect. It
                // runs only while the chart is shown.
                this.VerlaufChartData.Refresh();
            }
        }

        public void UpdateZeugnisIDs(long[] zeugnisIds)
        {
            ZeugnisIds = zeugnisIds;

            ClearChart();
        }

        /// <summary>
        /// An empty list view replaces the chart data, so nothing is plotted until
        /// InitializeViewItems runs again.
        /// </summary>
        private void ClearChart()
        {
            this.VerlaufChartData = new CollectionViewSource() { Source = new System.Collections.Generic.List<int>() }.View;

            if (this.VerlaufChartData != null)
            {
                this.InitializeFilterDescriptions();
            }
        }

        public ICollectionView VerlaufChartData
        {
            get { return GetValue<ICollectionView>(); }
            set { SetValue(value); }
        }

        public SekundaryFilterViewModelBase[] SecondFilterArray
        {
            get { return GetValue<SekundaryFilterViewModelBase[]>(); }
            set { SetValue(value); }
        }

        public Visibility HinweisVisibility
        {
            get { return GetValue<Visibility>(); }
            set { SetValue(value); }
        }
        public string HinweisText
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public Visibility DiagramVisibility
        {
            get { return GetValue<Visibility>(); }
            set { SetValue(value); }
        }

        protected virtual int VisibilityThreshold => 2;

        /// <summary>
        /// New Range objects replace the old ones before their limits are set.
        /// </summary>
        protected virtual void SetAxis()
        {
            this.VisualRange = new Range();
            this.WholeRange = new Range();

            if (IsYAxisReversed)
            {
                SetToSchulnote();
            }
            else
            {
                SetToPunkte();
            }
        }

        protected void SetToSchulnote()
        {
            this.WholeRange.SetMinMaxValues(1, 6);
            this.VisualRange.SetMinMaxValues(1, 6);

            this.GridSpacing = 1;
        }

        /// <summary>
        /// Points run from 0 to 15 with a grid step of 3, giving lines at 0, 3, 6, 9, 12 and 15.
        /// </summary>
        protected void SetToPunkte()
        {
            this.WholeRange.SetMinMaxValues(0, 15);
            this.VisualRange.SetMinMaxValues(0, 15);

            this.GridSpacing = 3;
        }

        public Range VisualRange
        {
            get { return GetValue<Range>(); }
            set { SetValue(value); }
        }
        public Range WholeRange
        {
            get { return GetValue<Range>(); }
            set { SetValue(value); }
        }

        public bool IsYAxisReversed
        {
            get { return GetValue<bool>(); }
            set { SetValue(value, SetAxis); }
        }

        public int GridSpacing
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public RelayCommand ActionCommand { get; }

        private void ActionCommandExecuted(object param)
        {
            // Flipping the flag makes the setter call SetAxis, which switches scales without
            // reloading data.
            IsYAxisReversed = !IsYAxisReversed;
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
