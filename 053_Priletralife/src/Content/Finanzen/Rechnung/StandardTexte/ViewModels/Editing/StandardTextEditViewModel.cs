/*
 * Edits one StandardTextViewModel and narrows the Rechnungsart and KonfigArt choices so the text
 * cannot take a combination another text already uses. The constructor drops the edited text from
 * the existing texts, works out which Rechnungsart values still have room, and fills the KonfigArt
 * lookup. It then filters the KonfigArt choices for the current Rechnungsart. A PropertyChanged
 * subscription on Data refilters on each Rechnungsart change until Dispose removes it.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Finanzen.Rechnung.StandardTexte.ViewModels.Editing
{
    internal class StandardTextEditViewModel : ViewModelBase, IDisposable
    {
        private readonly StandardTextViewModel[] ExistingStandardTexte;

        public Dictionary<RechnungArten, string> VorgangCollection;
        public Dictionary<RechnungKonfigArten, string> KonfigArtCollection;

        public StandardTextEditViewModel(StandardTextViewModel data, List<StandardTextViewModel> existingTexte)
        {
            Data = data;
            AddPropertyChangedHandler();

            ExistingStandardTexte = RemoveCurrentText(existingTexte).ToArray();
            // SetKonfigArtCollection reads ExistingStandardTexte, so it must follow the line
            // above. It must also precede the check below, which needs SelectableVorgangArten and
            // KonfigArtCollection.
            SetKonfigArtCollection();

            // A Rechnungsart that is no longer selectable is replaced by the first selectable one
            // through the Data setter, which can reach PropertyChangedHandler. Otherwise the
            // choices are filtered directly. First() throws InvalidOperationException when no
            // Rechnungsart is selectable.
            if (!SelectableVorgangArten.Any(s => s.Key == data.Rechnungsart))
                data.Rechnungsart = SelectableVorgangArten.First().Key;
            else
                OnRechnungsartChanged(Data.Rechnungsart);
        }

        public StandardTextViewModel Data
        {
            get { return GetValue<StandardTextViewModel>(); }
            set { this.SetValue(value); }
        }

        public System.Windows.Visibility KeineArtVisibility
        {
            get { return GetValue<System.Windows.Visibility>(); }
            set { SetValue(value); }
        }

        public List<KeyValuePair<RechnungArten, string>> SelectableVorgangArten
        {
            get { return GetValue<List<KeyValuePair<RechnungArten, string>>>(); }
            set { this.SetValue(value); }
        }

        public List<KeyValuePair<RechnungKonfigArten, string>> SelectableKonfigArten
        {
            get { return GetValue<List<KeyValuePair<RechnungKonfigArten, string>>>(); }
            set { this.SetValue(value); }
        }


        /// <summary>
        /// Removes the first text whose Id equals Data's from the caller's list itself, not from a
        /// copy, and returns that same list.
        /// </summary>
        private List<StandardTextViewModel> RemoveCurrentText(List<StandardTextViewModel> existingTexte)
        {
            var EditedText = existingTexte.FirstOrDefault(t => t.Id == Data.Id);

            if (EditedText is not null)
                existingTexte.Remove(EditedText);

            return existingTexte;
        }

        /// <summary>
        /// A KonfigArt stays selectable only if no other text with this Rechnungsart uses it. For
        /// example, with three KonfigArt values of which two are used, one is offered and
        /// KeineArtVisibility is Collapsed; with all three used, the list is empty and it becomes
        /// Visible.
        /// </summary>
        public void OnRechnungsartChanged(RechnungArten rechnungsart)
        {
            var List = ExistingStandardTexte
                .Where(t => t.Rechnungsart == rechnungsart)
                .ToArray();

            SelectableKonfigArten = KonfigArtCollection
                .Where(c => List.All(i => i.KonfigArt != c.Key))
                .ToList();

            KeineArtVisibility = SelectableKonfigArten.Any() ? System.Windows.Visibility.Collapsed
                                                             : System.Windows.Visibility.Visible;

        }

        private void SetKonfigArtCollection()
        {         
            SelectableVorgangArten = new List<KeyValuePair<RechnungArten, string>>();

            // A Rechnungsart is offered while the number of other texts with it differs from the
            // count of RechnungKonfigArten names. With four names, four such texts hide it and
            // three keep it; a count above four also keeps it.
            var MaxCount = Enum.GetNames(typeof(RechnungKonfigArten)).Length;

            foreach (var pair in GetEnumDisplayValuePairs<RechnungArten>())
            {
                var CountInList = ExistingStandardTexte.Where(t => t.Rechnungsart == pair.Key).ToArray().Length;

                if (CountInList != MaxCount)
                    SelectableVorgangArten.Add(pair);
            }

            KonfigArtCollection = new Dictionary<RechnungKonfigArten, string>();

            foreach (var pair in GetEnumDisplayValuePairs<RechnungKonfigArten>())
                KonfigArtCollection[pair.Key] = pair.Value;
        }


        /// <summary>
        /// Lazily pairs each enum value with the Name of its Display2Attribute, so attributes are
        /// read only when the sequence is enumerated.
        /// </summary>
        private IEnumerable<KeyValuePair<T, string>> GetEnumDisplayValuePairs<T>() where T : struct, Enum
        {
            foreach (T value in EnumHelper<T>.GetValues())
            {
                var DisplayName = value.GetAttribute<Display2Attribute>().Name;

                yield return new KeyValuePair<T, string>(value, DisplayName); 
            }
        }

        public async Task UpdateItemAsync()
        {
            await Data.UpdateItemAsync();
        }

        private void AddPropertyChangedHandler()
        {
            Data.PropertyChanged += PropertyChangedHandler;
        }

        private void RemovePropertyChangedHandler()
        {
            Data.PropertyChanged -= PropertyChangedHandler;
        }

        private void PropertyChangedHandler(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Data.Rechnungsart))
                OnRechnungsartChanged(Data.Rechnungsart);
        }

        protected override bool ChangeTrackingEnabled => false;

        #region IDisposable Support
        /// <summary>
        /// Unsubscribing removes the reference Data's event holds to this edit model and stops
        /// later Rechnungsart changes from refiltering.
        /// </summary>
        public void Dispose()
        {
            RemovePropertyChangedHandler();
        }
        #endregion

    }
}
