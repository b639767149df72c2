/*
 * Builds a backstage tab, placed at the bottom, whose pane offers light, dark and system-default
 * appearance as radio buttons wired to the main window manager resolved from the Prism container.
 * The tab's visibility and the light and dark choices come from bindings to that manager, so the
 * container must already be set up when this control is created.
 */
using DevExpress.Xpf.Ribbon;

using BelveNor.Services;

using Prism.Ioc;

using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;

namespace BelveNor.HelperClasses
{
    public class DarkModeBackstageTabItem : BackstageTabItem
    {
        public DarkModeBackstageTabItem()
        {
            Content = "Aussehen";
            Placement = BackstageItemPlacement.Bottom;
            var manager = (IMainWindowManager)ContainerLocator.Container.Resolve(typeof(IMainWindowManager));
            // BooleanToVisibilityConverter turns false into Collapsed, so the tab vanishes without
            // leaving space whenever IsDarkModePossible is false.
            SetBinding(VisibilityProperty, new Binding("IsDarkModePossible") { Source = manager, Converter = new BooleanToVisibilityConverter() });

            var grid = new Grid() { Margin = new Thickness(10, 5, 0, 0) };
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            var label = new Label() { Margin = new Thickness(5, 10, 5, 5), FontWeight = FontWeights.Bold, Content = "Aussehen:"};
            label.FontSize = 16;
            Grid.SetRow(label, 0);
            Grid.SetColumn(label, 0);
            Grid.SetColumnSpan(label, 2);
            grid.Children.Add(label);

            var rbLightMode = new RadioButton() { Margin = new Thickness(5, 0, 5, 0), Content = "Hell" };
            // IsChecked binds two-way by default, so clicking writes IsLightModeActive back to the
            // manager.
            rbLightMode.SetBinding(RadioButton.IsCheckedProperty, new Binding("IsLightModeActive") { Source = manager});
            Grid.SetRow(rbLightMode, 1);
            Grid.SetColumn(rbLightMode, 0);
            grid.Children.Add(rbLightMode);
            var rbDarkMode = new RadioButton() { Margin = new Thickness(5, 0, 5, 0), Content = "Dunkel" };
            rbDarkMode.SetBinding(RadioButton.IsCheckedProperty, new Binding("IsDarkModeActive") { Source = manager });
            Grid.SetRow(rbDarkMode, 1);
            Grid.SetColumn(rbDarkMode, 1);
            grid.Children.Add(rbDarkMode);
            // Starts checked and has no binding; all three buttons share the grid as parent and so
            // form one group, meaning checking either bound button clears this one.
            var rbSys = new RadioButton() { Margin = new Thickness(5, 0, 5, 0), Content = "Windows-Standard", IsChecked=true };
            Grid.SetRow(rbSys, 1);
            Grid.SetColumn(rbSys, 2);
            grid.Children.Add(rbSys);

            ControlPane = grid;
        }
    }
}
