/*
 * Lets the user tick which filter categories an entity belongs to, and edits the registration
 * collection given as DataContext in place. The rows are rebuilt whenever the DataContext or the
 * FilterKategorien list changes, because both values are needed. Each category becomes a
 * FilterClass<T>, where T is the first generic argument of the DataContext's type. Its IsChecked
 * adds a registration object to that collection or removes it. The OK handler closes the window
 * only if the collection is null or non-empty.
 */
using Priletra.life.Managers.Permissions;
using Raldero.Components.Dialogs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Priletra.life
{
    /// <summary>
    /// For the XAML - The Namespace is Ambigous between Class an the XAML Resources namespace.
    /// </summary>
    public partial class FilterKategorieWindow : seltania.controlsWPF.EditDialogWindow
    {
        public FilterKategorieWindow()
        {
            InitializeComponent();
            // This handler and the FilterKategorien callback both rebuild the rows, so the two
            // values can be set in either order and the later one completes the list.
            this.DataContextChanged += DC;
            this.OkButtonClicked += Ok;
            (FindResource("Kategorien") as CollectionViewSource).Source = Kategorielist;
        }
        #region Dependency Properties
        public static readonly DependencyProperty FilterKategorienProperty =
            DependencyProperty.Register("FilterKategorien", typeof(IEnumerable), typeof(FilterKategorieWindow), new PropertyMetadata(null, NeueFilterliste));

        public IEnumerable FilterKategorien
        {
            get => (IEnumerable)GetValue(FilterKategorienProperty);
            set => SetValue(FilterKategorienProperty, value);
        }

        #endregion Dependency Properties
        #region PropertyChangedCallbacks

        private static void NeueFilterliste(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            FilterKategorieWindow me = (FilterKategorieWindow)dp;
            me.Kategorielist.Clear();
            // Without a generic DataContext there is no registration type to build rows for, so
            // the list stays empty after the Clear.
            if (me.DataContext != null && me.DataContext.GetType().IsGenericType && e.NewValue != null)
            {
                var TheRegType = me.DataContext.GetType().GetGenericArguments().First();
                // Categories whose IDs are in this list get visible rows; all others are still
                // created but collapsed.
                var CatIDs = ((RightsGuard)MainWindow.PageManager.RightManager).GetKategorieIDs();

                foreach (var row in ((IEnumerable)e.NewValue).OfType<data.EntityClasses.FilterCategoriesBase>())
                {
                    // The constructor is matched by its arguments, so the DataContext must be an
                    // ICollection of the generic argument taken above. For example, a collection
                    // of KontaktefilterReg yields FilterClass<KontaktefilterReg> rows.
                    me.Kategorielist.Add((FilterClass)Activator.CreateInstance(typeof(FilterClass<>).MakeGenericType(TheRegType), row, me.DataContext, CatIDs.Contains(row.ID)));
                }
            }
        }
        #endregion PropertyChangedCallbacks
        private readonly ObservableCollection<FilterClass> Kategorielist = new ObservableCollection<FilterClass>();

        #region Event Handlers

        /// <summary>
        /// Does the same rebuild as the property callback, but reads FilterKategorien from the
        /// property instead of the event's new value.
        /// </summary>
        private void DC()
        {
            Kategorielist.Clear();
            if (DataContext != null && DataContext.GetType().IsGenericType && FilterKategorien != null)
            {
                var TheRegType = DataContext.GetType().GetGenericArguments().First();
                var CatIDs = ((RightsGuard)MainWindow.PageManager.RightManager).GetKategorieIDs();

                foreach (var row in FilterKategorien.OfType<data.EntityClasses.FilterCategoriesBase>())
                {
                    Kategorielist.Add((FilterClass)Activator.CreateInstance(typeof(FilterClass<>).MakeGenericType(TheRegType), row, DataContext, CatIDs.Contains(row.ID)));
                }
            }
        }

        private void DC(object sender, DependencyPropertyChangedEventArgs e) => DC();

        private void Ok()
        {
            // A null DataContext closes the window directly. An empty collection keeps it open and
            // shows a message, so at least one category must stay ticked before OK succeeds.
            if (DataContext != null && !((IEnumerable<object>)DataContext).Any())
                Msg.Show("Adressbücherzuweisen", "Kein Adressbuch zugewiesen", "Ein Kontakt muss immer min. einem Adressbuch zugewiesen sein.", MsgButtons.OK, MsgIcons.Information, MsgResult.None, null);
            else
                Close();
        }

        private void Ok(object sender, seltania.controlsWPF.EditDialogWindow e) => Ok();

        #endregion Event Handlers

        #region FilterClass

        /// <summary>
        /// Basisklasse für 3 Filter-Rückgaben
        /// </summary>
        public class FilterClass
        {
            /// <summary>
            /// Konstruktor
            /// </summary>
            public FilterClass(data.EntityClasses.FilterCategoriesBase Filter) => this.Filter = Filter;
            /// <summary>
            /// Category entity whose ID links registrations to this row.
            /// </summary>
            protected data.EntityClasses.FilterCategoriesBase Filter;

            /// <summary>
            /// Der Filtername
            /// </summary>
            public string Bezeichnung => Filter.Bezeichnung;
        }

        public class FilterClass<T> : FilterClass
        {
            /// <summary>
            /// Stays collapsed unless the constructor receives true, which the window passes when
            /// the category ID is in the rights list.
            /// </summary>
            public Visibility Visibility { get; set; } = Visibility.Collapsed;
            /// <summary>
            /// Konstruktor
            /// </summary>
            public FilterClass(data.EntityClasses.FilterCategoriesBase Filter, ICollection<T> Collection, bool Visible) : base(Filter)
            {
                if (Visible)
                    Visibility = Visibility.Visible;
                this.Collection = Collection;
                Type RegType = typeof(T);
                // Each registration type keys the category differently: KategorieID for the first
                // two types and VorgangsfilterID for the third. The first matching entry, if any,
                // becomes Reg.
                if (RegType == typeof(data.EntityClasses.KontaktefilterReg))
                {
                    Reg = Collection.OfType<data.EntityClasses.KontaktefilterReg>().Where(t => t.KategorieID == Filter.ID).OfType<T>().FirstOrDefault();
                }
                else if (RegType == typeof(data.EntityClasses.TeilnehmerfilterReg))
                {
                    Reg = Collection.OfType<data.EntityClasses.TeilnehmerfilterReg>().Where(t => t.KategorieID == Filter.ID).OfType<T>().FirstOrDefault();
                }
                else if (RegType == typeof(data.EntityClasses.VorgangsfilterReg))
                {
                    Reg = Collection.OfType<data.EntityClasses.VorgangsfilterReg>().Where(t => t.VorgangsfilterID == Filter.ID).OfType<T>().FirstOrDefault();
                }
            }
            /// <summary>
            /// This is the DataContext collection itself, so ticking a row changes it directly.
            /// IsChecked reads true only while Reg exists and is contained in this collection.
            /// </summary>
            private readonly ICollection<T> Collection;
            /// <summary>
            /// Registry für den Filter
            /// </summary>
            private T Reg;

            /// <summary>
            /// Gibt an, ob der Kontakt diesem Filter zugeordnet ist.
            /// </summary>
            public bool IsChecked { get => Reg != null && Collection.Contains(Reg); set
                {
                    // Ticking a category that has no registration yet creates one of type T
                    // carrying this category's ID. Wrapping it in a one-element array and applying
                    // OfType and Single turns the concrete object into T. Reg is kept after
                    // unticking, so unticking category 7 removes its entry and ticking it again
                    // adds the same instance back.
                    if (Reg == null)
                    {
                        var RegType = typeof(T);
                        if (RegType == typeof(data.EntityClasses.KontaktefilterReg))
                        {
                            Reg = new data.EntityClasses.KontaktefilterReg[] { new data.EntityClasses.KontaktefilterReg { KategorieID = Filter.ID } }.OfType<T>().Single();
                        }
                        else if (RegType == typeof(data.EntityClasses.TeilnehmerfilterReg))
                        {
                            Reg = new data.EntityClasses.TeilnehmerfilterReg[] { new data.EntityClasses.TeilnehmerfilterReg { KategorieID = Filter.ID } }.OfType<T>().Single();
                        }
                        else if (RegType == typeof(data.EntityClasses.VorgangsfilterReg))
                        {
                            Reg = new data.EntityClasses.VorgangsfilterReg[] { new data.EntityClasses.VorgangsfilterReg { VorgangsfilterID = Filter.ID } }.OfType<T>().Single();
                        }
                    }
                    if (value)
                        Collection.Add(Reg);
                    else
                        Collection.Remove(Reg);
                } }
        }
        #endregion FilterClass
    }
}
