/*
 * Horizontal paging panel that lays its children out side by side and shows one page of them at a
 * time. MeasureOverride splits the children into pages that fit the available width and publishes
 * each page's start offset as PagePositions. ArrangeOverride shifts every child left by
 * CurrentPosition. Setting ScrollToPosition starts an animation that moves CurrentPosition toward
 * the target in repeated dispatcher steps. CanGoForward and CanGoBackward are raised through
 * PropertyChanged for binding, and an attached PagingPageSelector gets its PagePanel pointed at
 * this panel.
 */
namespace Raldero.Update
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using System.Windows.Threading;
    using System.Threading;

    public class PagingPanel : Panel, INotifyPropertyChanged
    {
        /// <summary>
        /// Guards against a second animation chain starting; it is set under ScrollingSync and
        /// cleared by each animation step.
        /// </summary>
        bool IsScrolling = false;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Starts as a single page at offset 0, so an empty panel still has one position.
        /// </summary>
        private IEnumerable<double> _PagePositions = new double[] { 0 };
        public IEnumerable<double> PagePositions
        {
            get { return _PagePositions; }
            set
            {
                _PagePositions = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("PagePositions"));
            }
        }

        public static readonly DependencyProperty PageSelectorProperty = DependencyProperty.Register("PageSelector", typeof(PagingPageSelector), typeof(PagingPanel), new PropertyMetadata(null, SelectorChanged));
        public PagingPageSelector PageSelector
        {
            get { return (PagingPageSelector)GetValue(PageSelectorProperty); }
            set { SetValue(PageSelectorProperty, value); }
        }
        static void SelectorChanged(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            // Unlinks the old selector only if it still points at this panel, so a selector moved
            // to another panel keeps its new link.
            if (e.OldValue != null && ((PagingPageSelector)e.OldValue).PagePanel == (PagingPanel)dp) ((PagingPageSelector)e.OldValue).PagePanel = null;
            if (e.NewValue != null) ((PagingPageSelector)e.NewValue).PagePanel = (PagingPanel)dp;
        }


        /// <summary>
        /// AffectsArrange makes each animation step re-run ArrangeOverride and move the children.
        /// </summary>
        public static readonly DependencyProperty CurrentPositionProperty = DependencyProperty.Register("CurrentPosition", typeof(double), typeof(PagingPanel), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsArrange));
        public double CurrentPosition
        {
            get
            {
                return (double)GetValue(CurrentPositionProperty);
            }
            set
            {
                SetValue(CurrentPositionProperty, value);
            }
        }

        public static readonly DependencyProperty ScrollToPositionProperty = DependencyProperty.Register("ScrollToPosition", typeof(double), typeof(PagingPanel), new PropertyMetadata(0.0, Scroll));
        public double ScrollToPosition
        {
            get
            {
                return (double)GetValue(ScrollToPositionProperty);
            }
            set
            {
                SetValue(ScrollToPositionProperty, value);
            }
        }

        /// <summary>
        /// CanGoBackward and CanGoForward are computed from the target position, so the buttons
        /// update before the animation finishes.
        /// </summary>
        static void Scroll(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            ((PagingPanel)dp).Scroll();
            double ScrollValue = (double)e.NewValue;
            ((PagingPanel)dp).CanGoBackward = ScrollValue > 0;
            ((PagingPanel)dp).CanGoForward = ((PagingPanel)dp).PagePositions.Any(x => x > ScrollValue);
        }

        private object ScrollingSync = new object();
        private void Scroll()
        {
            lock (ScrollingSync)
            {
                // Does nothing if a step is already queued or the target is reached; this is what
                // ends the chain.
                if (!IsScrolling && CurrentPosition != ScrollToPosition)
                {
                    IsScrolling = true;
                    Task.Run(() =>
                    {

                        try
                        {
                            // Each step waits about 10 ms on a pool thread, then runs on the UI
                            // thread at Input priority.
                            Thread.Sleep(10);
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                // Moves a tenth of the remaining distance and snaps once within 2
                                // units: from 0 toward 100 it goes 10, 19, 27.1 and so on, until
                                // the gap drops below 2 and it lands on 100.
                                if (Math.Abs(ScrollToPosition - CurrentPosition) < 2)
                                {
                                    CurrentPosition = ScrollToPosition;
                                }
                                else
                                {
                                    CurrentPosition += (ScrollToPosition - CurrentPosition) * 0.1;
                                }
                                // The flag is cleared before Scroll is called again, so the
                                // recursive call can queue the next step.
                                IsScrolling = false;
                                Scroll();

                            }), DispatcherPriority.Input);
                        }
                        catch (TaskCanceledException)
                        {
                        }
                    });
                }
            }
        }

        private bool _CanGoForward = false;
        public bool CanGoForward
        {
            get { return _CanGoForward; }
            set
            {
                _CanGoForward = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CanGoForward"));
            }
        }

        private bool _CanGoBackward = false;
        public bool CanGoBackward
        {
            get { return _CanGoBackward; }
            set
            {
                _CanGoBackward = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CanGoBackward"));
            }
        }


        protected override Size MeasureOverride(Size availableSize)
        {
            List<double> positions = new List<double>(new double[] { 0 });
            // Children are measured with unlimited space, so each reports its natural width.
            Size ZEROSIZE = new Size(double.PositiveInfinity, double.PositiveInfinity);
            double CurrentPanelWidth = 0;
            foreach (UIElement element in InternalChildren)
            {
                element.Measure(ZEROSIZE);
                Size elementsize = element.DesiredSize;
                // Starts a new page when the next child would overflow a non-empty page. With
                // width 300 and children 100, 150, 120 and 90, the third child breaks at 250, so
                // the positions are {0, 250}. A single child wider than the panel still gets a
                // page of its own.
                if (CurrentPanelWidth > 0 && CurrentPanelWidth + elementsize.Width > availableSize.Width)
                {
                    positions.Add(positions.Last() + CurrentPanelWidth);
                    CurrentPanelWidth = 0;
                }
                CurrentPanelWidth += elementsize.Width;
            }
            // PagePositions and the flags change only when the set of page starts differs, which
            // avoids PropertyChanged on every measure pass.
            if (PagePositions.Any(x => !positions.Contains(x)) ||
                positions.Any(x => !PagePositions.Contains(x)))
            {
                // If the current offset is no longer a page start, it snaps to the nearest new
                // start. Setting ScrollToPosition to the same value then starts no animation,
                // because Scroll sees the two positions as equal.
                if (!positions.Contains(CurrentPosition))
                {
                    PagePositions = positions.ToArray();
                    CurrentPosition = positions.OrderBy(x => Math.Abs(x - CurrentPosition)).First();
                    ScrollToPosition = CurrentPosition;
                    CanGoBackward = CurrentPosition > 0;
                    CanGoForward = positions.Any(x => x > CurrentPosition);
                }
                else
                {
                    CanGoBackward = CurrentPosition > 0;
                    CanGoForward = positions.Any(x => x > CurrentPosition);
                    PagePositions = positions.ToArray();
                }
            }
            return availableSize;
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            // Children are placed end to end, starting CurrentPosition units to the left, so the
            // page beginning at that offset lines up with the panel's left edge.
            double dx = -(CurrentPosition);
            foreach (UIElement element in InternalChildren)
            {
                Size elementSize = element.DesiredSize;
                element.Arrange(new Rect(dx, 0, elementSize.Width, arrangeSize.Height));
                dx += elementSize.Width;
            }

            return arrangeSize;
        }



    }
}
