/*
 * Edits one Formularvorlagen database row and links it to a template document. ReadValues copies
 * entity values into observable properties. The change callbacks then refresh computed display
 * properties that have no setter of their own. WriteValues copies the values back, but only those
 * that differ. SelectTemplateCommand lets the user pick a template from the template manager and
 * stores its ID in DokumentID. GetTemplateStream later loads that template by DokumentID, fills it
 * with an export model for an Auftrag and its participants, and returns the rendered document with
 * its file extension.
 */
namespace Priletra.life.Formulare
{
    using System.ComponentModel.DataAnnotations;
    using System.Windows;

    using DevExpress.Mvvm;

    using Raldero.Components.Extensions;

    using Priletra.life.Components;
    using Priletra.life.Content.Library.Templates;
    using Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs;
    using Priletra.life.data.EntityClasses;
    using Priletra.life.data.ValueTypeClasses;

    public class FormularVorlageViewModel : SingleDbDataItemViewModel<Formularvorlagen>, ISupportServices
    {
        public FormularVorlageViewModel()
            : this(null)
        {
        }

        public FormularVorlageViewModel(Formularvorlagen Dbitem)
            : base(Dbitem)
        {
            // The command can execute only in the two Vorlagenmanager modes. This is the same
            // condition that IsVorlage evaluates.
            this.SelectTemplateCommand = new Raldero.Components.Commands.RelayCommand(nameof(SelectTemplateCommand), this.StartSelectTemplate, () => this.Modus == VorlagenModus.VorlagenmanagerA || this.Modus == VorlagenModus.VorlagenmanagerTn);
        }

        public override bool SupportsTechDaten => true;

        /// <summary>
        /// IsSeltaniaAndAddVisibility is computed from both IstIntern and ID, so this callback and
        /// IstIdChanged both raise it when either input changes.
        /// </summary>
        private void IstInternChanged()
        {
            this.RaisePropertyChanged("IsSeltaniaAndAddVisibility");
        }

        private void IstIdChanged()
        {
            this.RaisePropertyChanged("IsSeltaniaAndAddVisibility");
        }

        /// <summary>
        /// Modus drives both IsVorlage and IsVorlageVisibility, so both notifications are raised,
        /// or bindings to them would show stale values.
        /// </summary>
        private void VorlagenModusChanged()
        {
            this.RaisePropertyChanged("IsVorlageVisibility");
            this.RaisePropertyChanged("IsVorlage");
        }

        /// <summary>
        /// SelectTemplateText depends on DokumentID through HasDocumentId, so the button caption
        /// updates when a template is linked.
        /// </summary>
        private void DocumentIdChanged()
        {
            this.RaisePropertyChanged("SelectTemplateText");
        }

        /// <summary>
        /// ID of the linked template file. Any value of 0 or less counts as "no template linked"
        /// (see HasDocumentId).
        /// </summary>
        public int DokumentID { get => GetValue<int>(); set => SetValue<int>(value, DocumentIdChanged); }

        public bool IstIntern { get => GetValue<bool>(); set => SetValue<bool>(value, IstInternChanged); }

        public ZeitraumType Gültigkeitszeitraum { get => GetValue<ZeitraumType>(); set => SetValue<ZeitraumType>(value); }

        public int ID { get => GetValue<int>(); set => SetValue<int>(value, IstIdChanged); }

        public VorlagenModus Modus { get => GetValue<VorlagenModus>(); set => SetValue<VorlagenModus>(value, VorlagenModusChanged); }

        public string Beschreibung { get => GetValue<string>(); set => SetValue<string>(value); }

        public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue<TechDatenType>(value); }

        [Required(AllowEmptyStrings = false, ErrorMessage = "Geben Sie einen Namen für die Vorlage ein.")]
        public string Bezeichnung { get => GetValue<string>(); set => SetValue<string>(value); }

        public int? MandantID { get => GetValue<int?>(); set => SetValue<int?>(value); }

        public string Versionsnummer { get => GetValue<string>(); set => SetValue<string>(value); }

        public string Hilfelink { get => GetValue<string>(); set => SetValue<string>(value); }

        public bool Mandantenübergreifend { get => GetValue<bool>(); set => SetValue<bool>(value); }

        /// <summary>
        /// Visible only for an internal record whose ID is still 0. For example, IstIntern true
        /// with ID 0 gives Visible, while the same record with ID 5 is not visible.
        /// </summary>
        public Visibility IsSeltaniaAndAddVisibility => (IstIntern && ID == 0).ToVisibility();

        public Visibility IsVorlageVisibility => IsVorlage.ToVisibility();

        public bool IsVorlage => Modus == VorlagenModus.VorlagenmanagerA || Modus == VorlagenModus.VorlagenmanagerTn;

        public bool HasDocumentId => DokumentID > 0;

        /// <summary>
        /// With DokumentID 12 the caption offers linking other templates. With 0 it asks the user
        /// to select and link one.
        /// </summary>
        public string SelectTemplateText => HasDocumentId ? "Andere Vorlagen verknüpfen" : "Vorlage auswählen und verknüpfen";

        public Raldero.Components.Commands.RelayCommand SelectTemplateCommand { get; private set; }

        /// <summary>
        /// Loads every template usable for TnFormulare or AuftragFormulare. If none exist, it shows
        /// a message and returns without touching DokumentID. Otherwise it opens the selection
        /// dialog, and a confirmed choice with an ID becomes the new DokumentID, which also fires
        /// DocumentIdChanged.
        /// </summary>
        private void StartSelectTemplate()
        {
            TemplateManagerPageViewModel TemplateManager = new TemplateManagerPageViewModel(true, TemplateUsageType.TnFormulare | TemplateUsageType.AuftragFormulare);
            TemplateManager.LoadData(null);

            if (TemplateManager.Items.Count == 0)
            {
                Raldero.Components.Dialogs.Msg.Show("Vorlagenmanager", "Vorlagen nicht verfügbar", "Es liegen im Moment keine Vorlagen vor, die als Formular verwendet werden können." + "<br/>" + "<br/>" + "Vorlagen müssen mit Hilfe des Vorlagenmanagers konfiguriert werden, bevor Sie hier einsetzbar sind." + "<br/>" + "Informieren Sie ggfs. Ihren Administrator hierüber.");
                return;
            }

            if (OpenTemplate(TemplateManager))
            {
                // The selected item's ID is nullable. A selection without an ID leaves the
                // previous DokumentID in place.
                if (TemplateManager.SelectedItem.ID != null)
                {
                    this.DokumentID = (int)TemplateManager.SelectedItem.ID;
                }
            }
        }

        /// <summary>
        /// Stores the dialog's result as SelectedItem and reports whether one was returned. The
        /// dialog comes from the "OpenTemplateDialog" service obtained through ISupportServices.
        /// </summary>
        private bool OpenTemplate(TemplateManagerPageViewModel TemplateManager)
        {
            TemplateManager.SelectedItem = TemplateManager.OpenTemplateByDialog(GetDialogService("OpenTemplateDialog"));
            return TemplateManager.SelectedItem != null;
        }

        /// <summary>
        /// Returns the filled document as a MemoryStream positioned at 0, paired with the template
        /// manager's file format extension. The caller receives the stream and is responsible for
        /// it.
        /// </summary>
        internal async Task<Tuple<Stream, string>> GetTemplateStream(IDialogService dlg, Auftraege Auftrag, int[] TnIds, DateTime ReferenceDate)
        {
            TemplateManagerPageViewModel TemplateManager = new TemplateManagerPageViewModel(true, TemplateUsageType.TnFormulare | TemplateUsageType.AuftragFormulare);
            TemplateManager.LoadData(null);

            // SingleOrDefault yields null when no template has this DokumentID, which is turned
            // into an exception below. It throws instead if several templates share the ID.
            TemplateViewModel template = TemplateManager.Items.SingleOrDefault(x => x.ID == this.DokumentID);
            if (template is null) throw new ArgumentNullException("Template", "Die angeforderte Vorlage steht nicht zur Verfügung.");

            // SelectedItem.Save() is called on this item further down, so it has to be selected
            // here first.
            TemplateManager.SelectedItem = template;

            TemplateDataSettings TemplateSettings = new TemplateDataSettings();
            // The export model carries the Auftrag, the participant IDs and the reference date
            // that fill the template's data. The dialog service is handed over for sheet
            // selection.
            TemplateSettings.AuftragFormularSettings = this.CreateExportModel(Auftrag, TnIds, ReferenceDate);
            TemplateSettings.SheetSelectionDialogService = dlg;

            // Awaited so the preview data is complete before the item is saved and the document is
            // serialized.
            await TemplateManager.UpdateDataPreview(TemplateSettings);
            TemplateManager.SelectedItem.Save();
            MemoryStream stream = new MemoryStream();
            TemplateManager.SaveDocument(stream);
            // Writing leaves the position at the end of the stream. Without this rewind, the
            // caller would read zero bytes.
            stream.Position = 0;
            return new Tuple<Stream, string>(stream, TemplateManager.GetFileFormatExtension());
        }

        /// <summary>
        /// Looks up the library file with ID DokumentID and returns the text after the last dot of
        /// its Bezeichnung. "Antrag.v2.docx" gives "docx", and a name without a dot is returned
        /// whole. The result is null when the file or its name is missing. The library is disposed
        /// when the method ends.
        /// </summary>
        internal string GetFileExtension()
        {
            using OnlineDokumentenBibliothek VorlageLibrary = new OnlineDokumentenBibliothek("TemplateManager", MainModule.DbConnectionString, "[intern] TemplateProfiles_(Vorlagen-Manager)", Raldero.Types.Enums.InterneBibliotheksarten.Vorlagen_Manager);
            OnlineDirectoryEntryFile FormularTemplateFile = VorlageLibrary.GetFileByID(this.DokumentID, false);
            return FormularTemplateFile?.Bezeichnung?.Split('.').LastOrDefault();
        }

        /// <summary>
        /// The reference type goes through the constructor, which sets it before TokenizerIDs. Each
        /// participant ID becomes one row: TnIds [3, 7] gives two rows. The header starts as an
        /// empty collection.
        /// </summary>
        private AuftragFormularExportModel CreateExportModel(Auftraege Auftrag, int[] TnIds, DateTime ReferenceDate)
        {
            AuftragFormularExportModel templateModel = new AuftragFormularExportModel(Raldero.Tokens.ReferenceType.Teilnahme, TnIds)
            {
                Auftrag = Auftrag,
                Referenzdatum = ReferenceDate,
                Liste = TnIds.Select(r => new AuftragFormularExportRowModel(r)).ToArray(),
                Header = [],
            };
            return templateModel;
        }

        /// <summary>
        /// A null item leaves all properties unchanged. Setting DokumentID, IstIntern, ID and Modus
        /// here also fires their change callbacks.
        /// </summary>
        public override void ReadValues(Formularvorlagen Item)
        {
            if (Item is null) return;

            this.Beschreibung = Item.Beschreibung;
            this.Bezeichnung = Item.Bezeichnung;
            this.DokumentID = Item.DokumentID;
            this.Gültigkeitszeitraum = Item.Gültigkeitszeitraum;
            this.ID = Item.ID;
            this.IstIntern = Item.IstIntern;
            this.MandantID = Item.MandantID;
            // The entity stores the mode as an integer, so it is cast to the VorlagenModus enum
            // here and back to int in WriteValues.
            this.Modus = (VorlagenModus)Item.Modus;
            this.Versionsnummer = Item.Versionsnummer;
            this.Hilfelink = Item.Hilfelink;
            this.TechDaten = Item.TechDaten;
        }

        /// <summary>
        /// Assigns a property only when its value differs, so unchanged entity fields are not
        /// written. object.Equals also copes with null on either side.
        /// </summary>
        public override void WriteValues(Formularvorlagen Item)
        {
            if (!object.Equals(Item.Beschreibung, this.Beschreibung))
            {
                Item.Beschreibung = this.Beschreibung;
            }

            if (!object.Equals(Item.Bezeichnung, this.Bezeichnung))
            {
                Item.Bezeichnung = this.Bezeichnung;
            }

            if (!object.Equals(Item.DokumentID, this.DokumentID))
            {
                Item.DokumentID = this.DokumentID;
            }

            if (!object.Equals(Item.Gültigkeitszeitraum, this.Gültigkeitszeitraum))
            {
                Item.Gültigkeitszeitraum = this.Gültigkeitszeitraum;
            }

            if (!object.Equals(Item.ID, this.ID))
            {
                Item.ID = this.ID;
            }

            if (!object.Equals(Item.IstIntern, this.IstIntern))
            {
                Item.IstIntern = this.IstIntern;
            }

            if (!object.Equals(Item.MandantID, this.MandantID))
            {
                Item.MandantID = this.MandantID;
            }

            if (!object.Equals(Item.Modus, this.Modus))
            {
                Item.Modus = (int)this.Modus;
            }

            if (!object.Equals(Item.Versionsnummer, this.Versionsnummer))
            {
                Item.Versionsnummer = this.Versionsnummer;
            }

            if (!object.Equals(Item.Hilfelink, this.Hilfelink))
            {
                Item.Hilfelink = this.Hilfelink;
            }

            // SupportsTechDaten is overridden to true, so TechDaten are always passed through
            // WriteTechDaten rather than assigned directly.
            if (this.SupportsTechDaten)
            {
                this.WriteTechDaten(Item.TechDaten, this.TechDaten);
            }
        }
    }
}
