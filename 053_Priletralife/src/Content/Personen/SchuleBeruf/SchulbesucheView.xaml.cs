/*
 * Code-behind for a view that is fed through two dependency properties, Items holding ISchuldaten
 * entries and SchuldatenType, both with a null metadata default.
 */
using System;
using System.Collections.ObjectModel;

using Priletra.life.Content.Personen.SchuleBeruf.Models;

namespace Priletra.life.Content.Personen.SchuleBeruf
{
    public partial class SchulbesucheView
    {
        /// <summary>
        /// The default collection is created once in metadata; every instance gets its own
        /// collection in the constructor.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ItemsProperty
            = System.Windows.DependencyProperty.Register(nameof(Items),
                typeof(ObservableCollection<ISchuldaten>), typeof(SchulbesucheView), 
                new System.Windows.FrameworkPropertyMetadata(null));

        /// <summary>
        /// SchuldatenType remains null until a parent sets or binds it.
        /// </summary>
        public static readonly System.Windows.DependencyProperty SchuldatenTypeProperty
            = System.Windows.DependencyProperty.Register(nameof(SchuldatenType),
                typeof(Type), typeof(SchulbesucheView),
                new System.Windows.FrameworkPropertyMetadata(null));


        public ObservableCollection<ISchuldaten> Items
        {
            get => (ObservableCollection<ISchuldaten>)GetValue(ItemsProperty);
            set => SetValue(ItemsProperty, value);
        }

        public Type SchuldatenType
        {
            get => (Type)GetValue(SchuldatenTypeProperty);
            set => SetValue(SchuldatenTypeProperty, value);
        }

        public SchulbesucheView()
        {
            // SetCurrentValue gives each instance its own empty list before the XAML loads without
            // making it a local value, so a binding or XAML assignment to Items still replaces it.
            this.SetCurrentValue(ItemsProperty, new ObservableCollection<ISchuldaten>());
            this.InitializeComponent();
        }
    }
}
