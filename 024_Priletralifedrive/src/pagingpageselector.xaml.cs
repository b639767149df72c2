/*
 * Gives a paging panel its Back and Forward commands and index jumps. Each one picks a page start
 * offset from the panel and writes it to the panel's ScrollToPosition, which the panel then
 * animates toward. PagePanel is set by the panel itself when this control is assigned as its
 * selector. The commands stay disabled while PagePanel is null or the panel reports no page in
 * that direction.
 */
using seltania.controlsWPF;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.drive
{
    public partial class PagingPageSelector : UserControl, INotifyPropertyChanged
    {
        private PagingPanel _PagePanel;
        private ConditionCommand _BackwardCommand;
        private ConditionCommand _ForwardCommand;

        public event PropertyChangedEventHandler PropertyChanged;

        public PagingPageSelector()
        {
            SizeChanged += PagingPageSelector_SizeChanged;
            BackwardCommand = new ConditionCommand(new Action<object>(Parameter =>
            {
                // Picks the last page start strictly before the current target; with starts {0,
                // 300, 650} and a target of 650 this gives 300.
                var PreviousHeight = PagePanel.PagePositions.TakeWhile(x => x < PagePanel.ScrollToPosition).Last();
                if (Convert.ToString(Parameter) == "Selection")
                {
                    // With the "Selection" parameter, selects the first ListBoxItem child whose
                    // recorded offset is at or past the new page start, so the selection follows
                    // the page.
                    PagePanel.Children.OfType<ListBoxItem>().SkipWhile(x => PagePanel.GetPosition(x) < PreviousHeight).First().IsSelected = true;
                }
                PagePanel.ScrollToPosition = PreviousHeight;
            }), this)
            .AddCondition(new BooleanCondition<PagingPageSelector>(this, (Control, Parameter) => Control.PagePanel != null && Control.PagePanel.CanGoBackward));

            ForwardCommand = new ConditionCommand(new Action<object>(Parameter =>
            {
                // Picks the first page start strictly after the current target; with the same
                // starts and a target of 300 this gives 650.
                var NextHeight = PagePanel.PagePositions.SkipWhile(x => x <= PagePanel.ScrollToPosition).First();
                if (Convert.ToString(Parameter) == "Selection")
                {
                    PagePanel.Children.OfType<ListBoxItem>().SkipWhile(x => PagePanel.GetPosition(x) < NextHeight).First().IsSelected = true;
                }
                PagePanel.ScrollToPosition = NextHeight;
            }), this)
            .AddCondition(new BooleanCondition<PagingPageSelector>(this, (Control, Parameter) => Control.PagePanel != null && Control.PagePanel.CanGoForward));

            InitializeComponent();
        }

        public PagingPanel PagePanel
        {
            get
            {
                return this._PagePanel;
            }
            set
            {
                this._PagePanel = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("PagePanel"));
            }
        }

        public ConditionCommand BackwardCommand
        {
            get
            {
                return _BackwardCommand;
            }
            set
            {
                _BackwardCommand = value;
            }
        }

        public ConditionCommand ForwardCommand
        {
            get
            {
                return _ForwardCommand;
            }
            set
            {
                _ForwardCommand = value;
            }
        }

        public void MoveToIndex(int Index)
        {
            // Any negative index is skipped, and so is any index past the last child. Index 0
            // maps to page start 0.
            if (Index >= 0 && PagePanel.Children.Count > Index)
            {
                // Finds the page that holds the child, which is the last page start not past the
                // child's recorded offset, so a child at 400 with starts {0, 300, 650} scrolls to
                // 300.
                var Height = this.PagePanel.PagePositions.TakeWhile(x => x <= this.PagePanel.GetPosition(this.PagePanel.Children[Index])).LastOrDefault();
                if (this.PagePanel.ScrollToPosition != Height)
                {
                    this.PagePanel.ScrollToPosition = Height;
                }
            }
        }

        private void PagingPageSelector_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The new width is the page width the panel splits by; the unbounded height makes the
            // panel fall back to its own ActualHeight.
            this.PagePanel.Measure(new Size(e.NewSize.Width, double.PositiveInfinity));
        }
    }
}
