/*
 * A WPF control that edits a collection of language skills held in its DataContext, with a
 * dependency property for label visibility and three routed commands whose handlers live here.
 * Adding appends an entry with an empty language. Deleting marks the entry's technical data as
 * deleted instead of removing it, then refreshes MainControl's items. The note command hides the
 * toolbar button passed to it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Priletra.life.data.EntityClasses;
using Priletra.life;
using Raldero.Components.Editors;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für PersonSprachkenntnisControl.xaml
    /// </summary>
    public partial class PersonSprachkenntnisControl : UserControl
    {
        public static readonly DependencyProperty LabelVisibilityProperty =
            DependencyProperty.Register(nameof(LabelVisibility),
                                        typeof(Visibility),
                                        typeof(PersonSprachkenntnisControl),
                                        new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Static, so every instance of the control shares the same command objects.
        /// </summary>
        public static RoutedCommand AddCommand = new RoutedCommand();
        public static RoutedCommand DelCommand = new RoutedCommand();
        public static RoutedCommand AddNotizCommand = new RoutedCommand();

        public PersonSprachkenntnisControl()
        {
            InitializeComponent();
        }

        public Visibility LabelVisibility
        {
            get => (Visibility)GetValue(LabelVisibilityProperty);
            set => SetValue(LabelVisibilityProperty, value);
        }

        /// <summary>
        /// Assumes DataContext is an ICollection of Sprachkenntnisse; the new entry starts with an
        /// empty language string.
        /// </summary>
        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ((ICollection<Sprachkenntnisse>)DataContext).Add(new Sprachkenntnisse
                                                              {
                                                                  Sprache = string.Empty
                                                              });
        }

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void AddNotizCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ((ToolbarButton)e.Parameter).Visibility = Visibility.Hidden;
        }

        private void AddNotizCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only a ToolbarButton parameter enables the command, which guards the cast in
            // AddNotizCommandExecuted.
            e.CanExecute = e.Parameter is ToolbarButton;
        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Checks only the DataContext, while the executed handler casts the parameter to
            // Sprachkenntnisse.
            e.CanExecute = DataContext != null;
        }

        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            TechDatenType td = ((Sprachkenntnisse) e.Parameter).TechDaten;
            // Soft delete: the entry stays in the collection, marked with the deletion flag, the
            // local time and the current user's acronym.
            td.Geloescht      = true;
            td.GeloeschtDatum = DateTime.Now;
            td.GeloeschtUser  = MainModule.ActUser.Acronym;

            // Refreshes the items so the view re-evaluates the changed entry.
            MainControl.Items.Refresh();
        }
    }
}
