/*
 * Lays its children out in one horizontal row and splits that row into pages no wider than the
 * selector control, keeping each page's start offset in PagePositions. ScrollToPosition is the
 * target offset: setting it updates CanGoBackward and CanGoForward and starts a stepped animation
 * that moves CurrentPosition toward it on the UI thread. Because CurrentPosition affects arrange,
 * each step re-arranges the children shifted left by that amount. MeasureOverride reads
 * PageSelector's width, so a selector must be assigned before there are children to measure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using seltania.controlsWPF.BindingTypesWPF;
using seltania.controlsWPF;

namespace Priletra.life.drive
{
    public class PagingPanel : Panel, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as a single page at offset 0, which matches the first entry that every measure
        /// pass builds.
        /// </summary>
        private IEnumerable<double> _PagePositions = new double[] { 0 };
        /// <summary>
        /// Guarded by ScrollingSync and true while one animation step is queued, so only one step
        /// chain runs at a time.
        /// </summary>
        private bool IsScrolling;
        private object ScrollingSync = new object();
        private bool _CanGoForward = false;
        private bool _CanGoBackward = false;

        private Dictionary<UIElement, double> ChildPositions = new Dictionary<UIElement, double>();

        public event PropertyChangedEventHandler PropertyChanged;

        public IEnumerable<double> PagePositions
        {
            get
            {
                return _PagePositions;
            }
            set
            {
                _PagePositions = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("PagePositions"));
            }
        }

        public PagingPageSelector PageSelector
        {
            get
            {
                return (PagingPageSelector)GetValue(PageSelectorProperty);
            }
            set
            {
                SetValue(PageSelectorProperty, value);
            }
        }

        public static readonly DependencyProperty PageSelectorProperty = DependencyProperty.Register(
            "PageSelector", typeof(PagingPageSelector), typeof(PagingPanel), new PropertyMetadata(null, new PropertyChangedCallback(SelectorChanged)));

        private static void SelectorChanged(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            // Clears the old selector's link only if it still points at this panel, so a selector
            // already moved to another panel keeps that link.
            if (e.OldValue != null && ((PagingPageSelector)e.OldValue).PagePanel == (PagingPanel)dp)
            {
                ((PagingPageSelector)e.OldValue).PagePanel = null;
            }
            if (e.NewValue != null)
            {
                ((PagingPageSelector)e.NewValue).PagePanel = (PagingPanel)dp;
            }
        }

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

        public static readonly DependencyProperty CurrentPositionProperty = DependencyProperty.Register(
            "CurrentPosition", typeof(double), typeof(PagingPanel), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsArrange));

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

        public static readonly DependencyProperty ScrollToPositionProperty = DependencyProperty.Register(
            "ScrollToPosition", typeof(double), typeof(PagingPanel), new PropertyMetadata(0.0, new PropertyChangedCallback(Scroll)));

        private static void Scroll(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            ((PagingPanel)dp).Scroll();

            // The flags follow the target, not the animated position: backward whenever the target
            // is past 0, forward whenever some page starts beyond it.
            var CurrentHeight = (double)e.NewValue;
            ((PagingPanel)dp).CanGoBackward = CurrentHeight > 0;
            ((PagingPanel)dp).CanGoForward = ((PagingPanel)dp).PagePositions.Any(x => x > CurrentHeight);
        }

        private void Scroll()
        {
            lock (ScrollingSync)
            {
                // Nothing starts while a step is pending or once the position has reached the
                // target; each step re-calls this method to continue the chain.
                if (!IsScrolling && CurrentPosition != ScrollToPosition)
                {
                    IsScrolling = true;
                    Task.Run(() =>
                    {
                        try
                        {
                            if (Thread.CurrentThread.Name == null)
                            {
                                Thread.CurrentThread.Name = "Priletra.drive.ScrollThread";
                            }
                            Thread.Sleep(10);
                            // The property changes run through the dispatcher because they belong
                            // to the UI thread, not the pool thread.
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                // Each step covers a tenth of the remaining gap and snaps once the
                                // gap is under 2: from 0 toward 300 the position runs 30, 57, 81.3
                                // and onward.
                                if (Math.Abs(ScrollToPosition - CurrentPosition) < 2)
                                {
                                    CurrentPosition = ScrollToPosition;
                                }
                                else
                                {
                                    CurrentPosition += (ScrollToPosition - CurrentPosition) * 0.1;
                                }

                                // The flag is cleared before the re-call so that the next step can
                                // be queued.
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

        public bool CanGoForward
        {
            get
            {
                return _CanGoForward;
            }
            set
            {
                _CanGoForward = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CanGoForward"));
            }
        }

        public bool CanGoBackward
        {
            get
            {
                return _CanGoBackward;
            }
            set
            {
                _CanGoBackward = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CanGoBackward"));
            }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // Children get unbounded width, so each one reports its natural width.
            var Height = double.IsInfinity(availableSize.Height) ? ActualHeight : availableSize.Height;
            if (InternalChildren.Count == 0)
            {
                return new Size(this.ActualWidth, Height);
            }
            var ChildAvailableSize = new Size(double.PositiveInfinity, Height);
            double TotalWidth = 0;

            var PagePositionsList = new List<double>(new double[] { 0 });

            foreach (UIElement Child in InternalChildren)
            {
                Child.Measure(ChildAvailableSize);

                var ChildSize = Child.DesiredSize;
                // A page breaks only after at least one child is on it, so a child wider than the
                // selector still gets a page of its own. With a 500-wide selector and three
                // 200-wide children, the starts are {0, 400}.
                if (TotalWidth > 0 && TotalWidth + ChildSize.Width > PageSelector.ActualWidth)
                {
                    PagePositionsList.Add(PagePositionsList.Last() + TotalWidth);
                    TotalWidth = 0;
                }
                TotalWidth += ChildSize.Width;
            }

            // The lists are compared as sets in both directions, so the properties are reassigned
            // only when a page start appears or disappears.
            if (PagePositions.Any(x => !PagePositionsList.Contains(x)) || PagePositionsList.Any(x => !PagePositions.Contains(x)))
            {
                if (!PagePositionsList.Contains(CurrentPosition))
                {
                    // A position that is no longer a page start jumps to the nearest start.
                    // PagePositions is assigned before ScrollToPosition, so the Scroll callback
                    // computes CanGoForward from the new starts. Both positions then match, so no
                    // animation starts.
                    CurrentPosition = PagePositionsList.OrderBy(x => Math.Abs(x - CurrentPosition)).First();
                    PagePositions = PagePositionsList.ToArray();
                    ScrollToPosition = CurrentPosition;
                }
                else
                {
                    CanGoBackward = CurrentPosition > 0;
                    CanGoForward = PagePositionsList.Any(x => x > CurrentPosition);
                    PagePositions = PagePositionsList.ToArray();
                }
            }

            // Width is the last page start plus one visible width, enough to hold the final page.
            return new Size(PagePositionsList.Last() + ActualWidth, Height);
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            // Children are placed starting from minus the scroll offset, which lines up the page
            // at CurrentPosition with the left edge.
            var CurrentPosition = -this.CurrentPosition;
            // Cleared first so removed children drop out; each stored value adds the offset back,
            // giving the child's place in the unscrolled row.
            ChildPositions.Clear();
            foreach (UIElement Child in InternalChildren)
            {
                var size = Child.DesiredSize;
                Child.Arrange(new Rect(CurrentPosition, 0, size.Width, arrangeSize.Height));
                ChildPositions.Add(Child, CurrentPosition + this.CurrentPosition);
                CurrentPosition += size.Width;
            }
            return arrangeSize;
        }

        public double GetPosition(UIElement Child)
        {
            // Children that no arrange pass has seen yet report 0.
            return ChildPositions.ContainsKey(Child) ? ChildPositions[Child] : 0;
        }
    }
}
