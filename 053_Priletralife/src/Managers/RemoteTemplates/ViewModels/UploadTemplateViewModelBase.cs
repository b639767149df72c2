using Raldero.connect.core.DataModels;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Types.Enums;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Managers.RemoteTemplates.ViewModels {
    /// <summary>
    /// Stellt die Grundlage für alle Upload-ViewModels bereit.
    /// Verwaltet allgemeine Eigenschaften und Aktionen für Uploads.
    /// </summary>
    public abstract class UploadTemplateViewModelBase : ListDataItemsViewModel<RemoteTemplateViewModel> {

        #region Constructors

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="UploadTemplateViewModelBase"/> Klasse.
        /// </summary>
        public UploadTemplateViewModelBase() {
            // Defaults to invoice templates; the setter's change handler also clears the
            // sub-filters and triggers a load of the list.
            Verwendung = TemplateInternalUsageType.Rechnung;
            // Only major, minor and build of the running app are taken; revision is fixed at 0 so
            // the filter compares against whole releases.
            QlVersion = new VersionType(Priletra.life.App.Info.Version.Major, Priletra.life.App.Info.Version.Minor, Priletra.life.App.Info.Version.Build, 0);

            // The command parameter is a string action name; only "ADD" and "REPLACE" are
            // recognised.
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);


        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Ruft die Bezeichnung ab oder legt sie fest.
        /// </summary>
        public string Bezeichnung { get => GetValue<string>(nameof(Bezeichnung)); set => SetValue(value, nameof(Bezeichnung)); }

        /// <summary>
        /// Ruft die Beschreibung ab oder legt sie fest.
        /// </summary>
        public string Beschreibung { get => GetValue<string>(nameof(Beschreibung)); set => SetValue(value, nameof(Beschreibung)); }

        /// <summary>
        /// Ruft die Version von Leuv ab oder legt sie fest.
        /// </summary>
        public VersionType QlVersion { get => GetValue<VersionType>(nameof(QlVersion)); set => SetValue(value, OnQlVersionChanged, nameof(QlVersion)); }
        /// <summary>
        /// Every filter change reloads the remote list, so setting several filters in a row starts
        /// several loads.
        /// </summary>
        private void OnQlVersionChanged() => LoadData(LoadEventMessage.DefaultSelfRequest(this));

        /// <summary>
        /// Ruft die Verwendung ab oder legt sie fest.
        /// </summary>
        public TemplateInternalUsageType Verwendung { get => GetValue<TemplateInternalUsageType>(nameof(Verwendung)); set => SetValue(value, OnVerwendungChanged, nameof(Verwendung)); }
        /// <summary>
        /// Switching the usage invalidates the type-specific sub-filters, so they are reset before
        /// reloading.
        /// </summary>
        private void OnVerwendungChanged() {
            // Each of these assignments fires its own change handler and reload, so one usage
            // change can start up to five loads.
            AGHBerichtTyp = null;
            LuvTyp = null;
            Auftragstyp = null;
            SubIdentifier = null;

            LoadData(LoadEventMessage.DefaultSelfRequest(this));

        }

        /// <summary>
        /// Ruft den Pfad der Navigation ab oder legt sie fest.
        /// </summary>
        public string NavigationPath { get => GetValue<string>(nameof(NavigationPath)); set => SetValue(value, nameof(NavigationPath)); }

        /// <summary>
        /// Ruft die Art des Auftrages ab oder legt sie fest.
        /// </summary>
        public Auftragstyp? Auftragstyp { get => GetValue<Auftragstyp?>(nameof(Auftragstyp)); set => SetValue(value, OnAuftragstypChanged, nameof(Auftragstyp)); }
        private void OnAuftragstypChanged() => LoadData(LoadEventMessage.DefaultSelfRequest(this));

        /// <summary>
        /// Ruft die Art des Formulares ab oder legt sie fest.
        /// </summary>
        public LuvTypen? LuvTyp { get => GetValue<LuvTypen?>(nameof(LuvTyp)); set => SetValue(value, OnLuvTypChanged, nameof(LuvTyp)); }
        private void OnLuvTypChanged() => LoadData(LoadEventMessage.DefaultSelfRequest(this));

        /// <summary>
        /// Ruft die Art des AGH-Berichtes ab oder legt sie fest.
        /// </summary>
        public AGHBerichtTyp? AGHBerichtTyp { get => GetValue<AGHBerichtTyp?>(nameof(AGHBerichtTyp)); set => SetValue(value, OnAGHBerichtTypChanged, nameof(AGHBerichtTyp)); }
        private void OnAGHBerichtTypChanged() => LoadData(LoadEventMessage.DefaultSelfRequest(this));

        /// <summary>
        /// Ruft den Mikrodatenkatalog ab oder legt ihn fest.
        /// </summary>
        public string SubIdentifier { get => GetValue<string>(nameof(SubIdentifier)); set => SetValue(value, OnSubIdentifierChanged, nameof(SubIdentifier)); }
        private void OnSubIdentifierChanged() => LoadData(LoadEventMessage.DefaultSelfRequest(this));

        #endregion Properties

        #region Commands

        /// <summary>
        /// Ruft den Befehl für Aktionen ab oder legt ihn fest.
        /// </summary>
        public RelayCommand<string> ActionCommand { get; }
        /// <summary>
        /// REPLACE needs a selected template to overwrite; unknown names are always disabled.
        /// </summary>
        private bool ActionCommandCanExecute(string actionName) {
            return actionName switch {
                "ADD" => true,
                "REPLACE" => SelectedItem != null,
                _ => false,
            };
        }
        /// <summary>
        /// async void because the command delegate cannot return a Task; exceptions from the add or
        /// replace calls are not caught here.
        /// </summary>
        private async void ActionCommandExecuted(string actionName) {
            switch (actionName) {
                case "ADD": await AddTemplateAsync(); break;
                case "REPLACE": await ReplaceTemplateAsync(); break;
            }
        }

        #endregion Commands

        #region Methods

        /// <summary>
        /// Derived classes decide which service and file dialog are used for adding and replacing.
        /// </summary>
        internal abstract Task AddTemplateAsync();
        internal abstract Task ReplaceTemplateAsync();

        /// <summary>
        /// A null result from the service leaves an empty list rather than the previous items.
        /// </summary>
        private async Task StartLoadRemoteTemplatesAsync() {
            var templates = await LoadRemoteTemplatesAsync();
            if (templates == null) {
                Items = [];
                return;
            }
            // Each model is wrapped in a fresh view model, replacing the whole collection instead
            // of updating it in place.
            Items = new ObservableCollection<RemoteTemplateViewModel>(templates.Select(x => new RemoteTemplateViewModel(x)));
        }

        /// <summary>
        /// May return null, which the loader treats as "no templates".
        /// </summary>
        internal abstract Task<RemoteTemplateModel[]> LoadRemoteTemplatesAsync();

        /// <summary>
        /// Liefert den MIME-Type anhand der Dateiendung.
        /// </summary>
        internal static string GetContentType(string fileName) {
            // Lower-cased so ".DOCX" and ".docx" map alike; a name without extension falls through
            // to the generic binary type.
            var ext = Path.GetExtension(fileName).ToLowerInvariant();

            return ext switch {
                ".doc" => "application/msword",
                ".docx" => "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
                ".xls" => "application/vnd.ms-excel",
                ".xlsx" => "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                ".pdf" => "application/pdf",
                ".zip" => "application/zip",
                _ => "application/octet-stream",
            };
        }

        /// <inheritdoc/>
        protected override bool ChangeTrackingEnabled => false;

        /// <inheritdoc/>
        public override async void LoadData(LoadEventMessage data) {
            // The message content is ignored; every load request fetches the full list again.
            await StartLoadRemoteTemplatesAsync();
        }
        /// <inheritdoc/>
        public override bool LoadDataRequested(LoadEventMessage data) => true;

        /// <inheritdoc/>
        public override bool SaveDataRequested(SaveEventMessage data) => true;

        /// <inheritdoc/>
        public override bool SaveData(SaveEventMessage data) => true;


        #endregion Methods
    }

}
