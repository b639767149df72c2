/*
 * Presents one document entry of a settlement item for editing. The constructor copies
 * Bezeichnung, Bemerkungen, DocumentId and Filename from the entry into bindable properties and
 * keeps no reference to the entry. Edits made here therefore do not change the entry itself.
 */
using Raldero.Components.Commands;
using Raldero.Components.UI;

using Priletra.life.data.EnhancedProperties;

using CA = System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Controls;





namespace Priletra.life.Content.Personen.Teilnahme.ViewModels
{
    using Auftrag = Priletra.life.data.EnhancedProperties.TnEnhancedProperties;
    public class DokumentItemViewModel : ViewModelBase
    {
        public DokumentItemViewModel(Auftrag.AbrechnungItemBase.Dokument entry)
        {
            this.Bezeichnung = entry.Bezeichnung;
            this.Bemerkungen = entry.Bemerkungen;
            this.DocumentId = entry.DocumentId;
            this.Filename = entry.Filename;
        }


        public string Bezeichnung
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string? Bemerkungen
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string? Filename
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public int DocumentId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>
        /// File dialog filter in the description|pattern pair format, listing PDF files first and
        /// then all files.
        /// </summary>
        public string DocumentArtText
        {
            get => "PDF-Dokumente|*.pdf|Alle Dateien|*.*";
        }

        /// <summary>
        /// Unlike the four copied fields, Document is not set by the constructor.
        /// </summary>
        public object? Document
        {
            get => GetValue<object?>();
            set => SetValue(value);
        }

        public string[] DokumentTypen
        {
            // Returns a new array on each read, so a caller that changes it does not alter the
            // list that others see.
            get => new string[] { "Gutschein", "Bewilligung", "Bescheid", "Ablehnung" };
        }

        protected override bool ChangeTrackingEnabled => true;

        public bool CanChooseDocument
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

 
    }




}
