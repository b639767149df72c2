/*
 * Code-behind for a view that receives its data through two dependency properties instead of
 * creating a view model: Items, an ObservableCollection of IBerufsdaten entries, and
 * BerufsdatenType, a Type whose metadata default is null. The constructor only loads the XAML, so
 * anything shown comes from whatever the parent binds or assigns to these properties.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

using Priletra.life.Content.Personen.SchuleBeruf.Models;

namespace Priletra.life.Content.Personen.SchuleBeruf
{
    public partial class AusbildungenView
    {
        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register("Items", typeof(ObservableCollection<IBerufsdaten>), typeof(AusbildungenView), new FrameworkPropertyMetadata(new ObservableCollection<IBerufsdaten>()));

        public static readonly DependencyProperty BerufsdatenTypeProperty =
            DependencyProperty.Register("BerufsdatenType", typeof(Type), typeof(AusbildungenView), new FrameworkPropertyMetadata(null));



        public ObservableCollection<IBerufsdaten> Items
        {
            get => (ObservableCollection<IBerufsdaten>)this.GetValue(ItemsProperty);
            set => this.SetValue(ItemsProperty, value);
        }

        public Type BerufsdatenType
        {
            get => (Type)this.GetValue(BerufsdatenTypeProperty);
            set => this.SetValue(BerufsdatenTypeProperty, value);
        }


        public AusbildungenView()
        {
            this.InitializeComponent();
        }
    }
}
