/*
 * Base for view models that describe a docking panel: caption, target dock group, size, visibility
 * and whether it may close. The panel's content is the view model itself, shown through a template
 * that creates a T. Assigning DockElement ties the docking layout item to this model with two-way
 * bindings, so user resizing or hiding flows back into PanelWidth, PanelHeight and Visibility.
 * Docking callers signal hide and show through the public methods, which forward to virtual hooks
 * that derived classes override.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

using DevExpress.Xpf.Docking;

using BelveNor.Enumerations;
using BelveNor.Services;

using BelveNor.HelperClasses;

namespace BelveNor.Mvvm
{
    public abstract class PanelViewModelBase<T> : ViewModelBase, IPanelViewModel, IMVVMDockingProperties
        where T : System.Windows.FrameworkElement
    {
        public string Caption { get; }
        public System.Windows.DataTemplate ContentTemplate { get; }
        public System.Windows.DataTemplate PanelHeaderTemplate { get; }

        /// <summary>
        /// Returning this makes the model the panel's content, so the T built by ContentTemplate
        /// gets it as DataContext.
        /// </summary>
        public PanelViewModelBase<T> Content { get { return this; } }

        public BelveNor.Enumerations.DockGroupNames PanelDockTarget
        {
            get { return GetValue<BelveNor.Enumerations.DockGroupNames>(); }
            set { SetValue(value, OnPanelDockTargetChanged); }
        }

        BaseLayoutItem DockLayoutItem = null;
        public BaseLayoutItem DockElement
        {
            set
            {
                // A null assignment runs OnDetach only when an item was attached before.
                if (value != null)
                    OnAttach(value);
                else if (DockLayoutItem != null)
                    OnDetach();

                DockLayoutItem = value;
            }
        }

        public GridLength PanelWidth
        {
            get { return GetValue<GridLength>(); }
            set { SetValue(value); }
        }

        public GridLength PanelHeight
        {
            get { return GetValue<GridLength>(); }
            set { SetValue(value); }
        }

        public Visibility Visibility
        {
            get { return GetValue<Visibility>(); }
            set { SetValue(value); }
        }

        protected void OnAttach(BaseLayoutItem dockLayoutItem)
        {
            BindingOperations.SetBinding(dockLayoutItem, BaseLayoutItem.ItemWidthProperty, new Binding("PanelWidth") { Mode = BindingMode.TwoWay, Source = this });
            BindingOperations.SetBinding(dockLayoutItem, BaseLayoutItem.ItemHeightProperty, new Binding("PanelHeight") { Mode = BindingMode.TwoWay, Source = this });
            BindingOperations.SetBinding(dockLayoutItem, UIElement.VisibilityProperty, new Binding("Visibility") { Mode = BindingMode.TwoWay, Source = this });
            BindingOperations.SetBinding(dockLayoutItem, BaseLayoutItem.ShowCloseButtonProperty, new Binding("CanClose") { Mode = BindingMode.TwoWay, Source = this });
        }

        protected void OnDetach()
        {
        }

        protected virtual void OnPanelDockTargetChanged() { }

        /// <summary>
        /// Enum.Parse is case-sensitive and throws ArgumentException for a name that is not a
        /// DockGroupNames member.
        /// </summary>
        public string TargetName { get => PanelDockTarget.ToString(); set => PanelDockTarget = (BelveNor.Enumerations.DockGroupNames)Enum.Parse(typeof(BelveNor.Enumerations.DockGroupNames), value); }

        public bool CanClose { get => GetValue<bool>(); set => SetValue(value); }

        /// <summary>
        /// Returns CanClose, so a panel that cannot close also refuses closing unless a subclass
        /// overrides this.
        /// </summary>
        public virtual bool Closing()
        {
            return CanClose;
        }

        protected PanelViewModelBase(string Caption, BelveNor.Enumerations.DockGroupNames Target, bool CanClose = true)
        {
            this.CanClose = CanClose;
            this.Caption = Caption;
            // Assigning the target passes OnPanelDockTargetChanged to SetValue, so that virtual
            // hook can run here before a derived constructor body has run.
            PanelDockTarget = Target;

            PanelHeaderTemplate = new DataTemplate() { };
            // FrameworkElementFactory builds a new T each time the template is applied.
            ContentTemplate = new DataTemplate()
            {
                VisualTree = new FrameworkElementFactory(typeof(T))
            };
            
        }

        protected virtual void OnBecomeHiddenPanel() { }
        protected virtual void OnBecomeVisiblePanel() { }

        protected virtual void OnShowHiddenPanel() { }
        protected virtual void OnHideHiddenPanel() { }

        public void BecomeHiddenPanel() => OnBecomeHiddenPanel();
        public void BecomeVisiblePanel() => OnBecomeVisiblePanel();

        public void ShowHiddenPanel() => OnShowHiddenPanel();
        public void HideHiddenPanel() => OnHideHiddenPanel();
    }
}
