using Raldero.Components.ActionMenu;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;


namespace Priletra.Navigator
{
    /// <summary>
    /// Menu item whose constructors chain through one another, each adding one setting on top of
    /// the previous overload, so every item gets the defaults set by the parameterless constructor.
    /// </summary>
    public class ActionMenuItem : MenuItem
    {
        public bool ForceLoadInModal = false;
        public bool BeginGroup { get; set; }

        /// <summary>
        /// Subtracted from the incoming width by the converter below to get the item width.
        /// </summary>
        private const Double MenuItemWidthBuffer = 40;


        /// <summary>
        /// An empty Header is set first, so an item built without a caption still has a string
        /// header rather than none.
        /// </summary>
        public ActionMenuItem() : base()
        {
            Header = "";
            HorizontalContentAlignment = HorizontalAlignment.Left;
            VerticalContentAlignment = VerticalAlignment.Top;
        }

        public ActionMenuItem(String Header, RoutedCommand Command) : this()
        {
            this.Header = Header;
            this.Command = Command;
        }

        public ActionMenuItem(String Header, RoutedCommand Command, Object Icon) : this(Header, Command)
        {
            this.Icon = Icon;
        }

        public ActionMenuItem(String Header, RoutedCommand Command, Object Icon, Boolean BeginGroup) : this(Header, Command, Icon)
        {
            this.BeginGroup = BeginGroup;
        }

        /// <summary>
        /// One-way converter that turns an available width into a menu item width.
        /// </summary>
        public class ActionMenuItemWidthConverter : IValueConverter
        {
            public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
            {
                // Written as System.Convert because the method's own name, Convert, hides the
                // static class inside this type.
                Double val = System.Convert.ToDouble(value);

                // Example: 500 gives NaN, so the item sizes itself; 300 gives 300 - 40 = 260; 50
                // gives max(20, 10) = 20, the lower bound.
                if (val > 400) return double.NaN; //Double.NaN is auto size

                return Math.Max(20, val - MenuItemWidthBuffer);
            }

            public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
            {
                // Returning null means any two-way binding gets no value back from the target.
                return null!;
            }
        }

        /// <summary>
        /// Just here because we didnt want to do any global resource dictioneary work to star tthis
        /// </summary>
        public static ActionMenuItemWidthConverter ItemWidthConverter { get; set; } = new ActionMenuItemWidthConverter();
    }

    /// <summary>
    /// Items control that wraps each item in a generated container and gives it a type-based
    /// template selector.
    /// </summary>
    public class MenuStyleContainer : ItemsControl
    {
        /// <summary>
        /// Returning false makes even MenuItem instances get a generated container, which the
        /// ContentPresenter cast below relies on.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(Object item)
        {
            return false;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, Object item)
        {
            // FindResource throws if either template key cannot be found from this control, and
            // each container gets its own selector instance.
            base.PrepareContainerForItemOverride(element, item);

            ((ContentPresenter)element).ContentTemplateSelector = new UnserTemplateSelector((DataTemplate)FindResource("MenuItemTemplate"), (DataTemplate)FindResource("SeparatorTemplate"));        }
    }

    public class UnserTemplateSelector : DataTemplateSelector
    {
        private DataTemplate MenuItemTemplate;
        private DataTemplate SeparatorTemplate;

        public UnserTemplateSelector(DataTemplate MenuItemTemplate, DataTemplate SeparatorTemplate) : base()
        {
            this.MenuItemTemplate = MenuItemTemplate;
            this.SeparatorTemplate = SeparatorTemplate;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // ActionMenuItem derives from MenuItem, so it also gets MenuItemTemplate here.
            if (item is MenuItem)
            {
                return MenuItemTemplate;
            }
            else if (item is Separator)
            {
                return SeparatorTemplate;
            }

            // Any other item falls through to the base selector, which returns no template.
            return base.SelectTemplate(item, container);
        }
    }

    public class ActionMenuItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ActionMenuItemTemplate { get; set; }
        public DataTemplate SeperatorTemplate { get; set; }

        public DataTemplate ActionItemTemplate { get; set; }
        public DataTemplate ActionHeaderItemTemplate { get; set; }


        /// <summary>
        /// Checks run in order, and any unmatched item, null included, gets SeperatorTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is ActionItem)
            {
                return ActionItemTemplate;
            }
            else if(item is ActionHeaderItem)
            {
                return ActionHeaderItemTemplate;
            }
            else if (item is ActionMenuItem)
            {
                return ActionMenuItemTemplate;
            }

            return SeperatorTemplate;
        }
    }
}
