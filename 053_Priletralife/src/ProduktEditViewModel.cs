/*
 * Edits the versions of one product, each shown as a tab. Adding a tab copies the selected version
 * into a new change version whose validity starts the day after the selected version ends. Closing
 * a tab asks for confirmation. A confirmed close marks the version deleted in its TechDaten and
 * moves it from Versions to VersionsToDelete for the later save. Product fields are visible only
 * for the AFlex order types.
 */
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;

using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Types.Enums;


namespace Priletra.life
{
    public class ProduktEditViewModel : ViewModelBase
    {
        /// <summary>
        /// The only order types for which HasOrderTypeVisibility reports visible: AFlex30, AFlex40
        /// and AFlex40Demo.
        /// </summary>
        private readonly Auftragstyp[] AllowedOrderTypes;

        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// The editor for a product of a group with the given order type; only the AFlex order
        /// types have product fields of their own (see ProduktAuftragstypTemplateSelector).
        /// </summary>
        public ProduktEditViewModel(Auftragstyp? OrderTypeMT)
        {
            AllowedOrderTypes = new[] { Auftragstyp.AFlex30, Auftragstyp.AFlex40, Auftragstyp.AFlex40Demo };
            Versions = new ObservableCollection<ProductVersion>();
            VersionsToDelete = new List<ProductVersion>();
            this.OrderTypeMT = OrderTypeMT;
            // Both commands act on SelectedVersion, not on the tab named in the command argument.
            AddNewTabCommand = new RelayCommand<string>(AddNewVersionCommandExecuted, AddNewVersionCommandCanExecute);
            DeleteTabCommand = new RelayCommand<TabControlTabHidingEventArgs>(DeleteProductVersionCommandExecuted, DeleteProductVersionCommandCanExecute);
        }

        public Auftragstyp? OrderTypeMT
        {
            get => GetValue<Auftragstyp?>();
            set => SetValue(value, OnOrderTypeMTChanged);
        }

        /// <summary>
        /// HasOrderTypeVisibility is computed and has no setter, so it has to be re-raised whenever
        /// OrderTypeMT changes.
        /// </summary>
        void OnOrderTypeMTChanged()
        {
            this.RaisePropertyChanged(nameof(HasOrderTypeVisibility));
        }

        /// <summary>
        /// A null OrderTypeMT or any type outside AllowedOrderTypes gives the false result of
        /// ToVisibility. AFlex40 gives the true result.
        /// </summary>
        public Visibility HasOrderTypeVisibility
            => (OrderTypeMT.HasValue && AllowedOrderTypes.Contains(OrderTypeMT.Value))
                .ToVisibility();

        #region Properties

        public ObservableCollection<ProductVersion> Versions { get; set; }

        /// <summary>
        /// Versions removed in the editor. Their entities are updated only when the product is
        /// saved.
        /// </summary>
        public List<ProductVersion> VersionsToDelete { get; set; }

        public ProductVersion SelectedVersion
        {
            get { return GetValue<ProductVersion>(); }
            set { SetValue(value); }
        }


        public RelayCommand<string> AddNewTabCommand
        {
            get; set;
        }

        public RelayCommand<TabControlTabHidingEventArgs> DeleteTabCommand
        {
            get; set;
        }

        #endregion

        #region Command functions

        /// <summary>
        /// Adding requires a selected version that has an OriginalItem.
        /// </summary>
        bool AddNewVersionCommandCanExecute(string Args)
        {
            return SelectedVersion?.OriginalItem != null;
        }

        /// <summary>
        /// Has a side effect: it sets Args.Cancel, so a tab whose selected version has IstÄnderung
        /// false cannot be closed. SelectedVersion must not be null here.
        /// </summary>
        bool DeleteProductVersionCommandCanExecute(TabControlTabHidingEventArgs Args)
        {
            Args.Cancel = !this.SelectedVersion.IstÄnderung;

            return !Args.Cancel;
        }

        /// <summary>
        /// OriginalProduktID comes from the first tab, so Versions must start with a version that
        /// has an entity. The validity's first argument is the day after the selected version's
        /// Bis. For example, a Bis at 14:30 on some day yields midnight of the following day, and a
        /// null Bis yields null. The second argument is null. TechDaten starts empty. IstÄnderung
        /// is true, which lets this tab be closed later.
        /// </summary>
        void AddNewVersionCommandExecuted(string Args)
        {
            ProductVersion newValue = new ProductVersion()
            {
                IstÄnderung = true,
                OriginalProduktID = this.Versions.First().OriginalItem.ID,
                IsNewVersion = true,
                VersionHeader = "ÄNDERUNG",

                Bezeichnung = this.SelectedVersion.Bezeichnung,
                Kurzbezeichnung = this.SelectedVersion.Kurzbezeichnung,
                Beschreibung = this.SelectedVersion.Beschreibung,
                SteuerartID = this.SelectedVersion.SteuerartID,
                Buchungsschlüssel = this.SelectedVersion.Buchungsschlüssel,
                Einheit = this.SelectedVersion.Einheit,
                MengeProEinheit = this.SelectedVersion.MengeProEinheit,
                Erlöskonto = this.SelectedVersion.Erlöskonto,
                Kostenkonto = this.SelectedVersion.Kostenkonto,
                Kostenstelle = this.SelectedVersion.Kostenstelle,
                Kostentraeger = this.SelectedVersion.Kostentraeger,
                KostenträgerAlt = this.SelectedVersion.KostenträgerAlt,
                Preis = this.SelectedVersion.Preis,
                ProduktNr = this.SelectedVersion.ProduktNr,
                ProduktgruppenID = this.SelectedVersion.ProduktgruppenID,

                Gültigkeit = new ZeitraumType(this.SelectedVersion.Gültigkeit.Bis?.Date.AddDays(1), null),
                TechDaten = new TechDatenType(),
                Eigenschaften = this.SelectedVersion.Eigenschaften
            };

            // Selecting the new tab makes the next Add copy from it.
            Versions.Add(newValue);
            this.SelectedVersion = newValue;
        }

        void DeleteProductVersionCommandExecuted(TabControlTabHidingEventArgs Args)
        {
            // The default answer is No, so simply confirming the dialog keeps the version.
            MsgResult rslt = Msg.Show
               (
                   "Produktmanager",
                   "Produktversion löschen",
                   "Soll diese Produktversion tatsächlich gelöscht werden?",
                   MsgButtons.kJa | MsgButtons.kNein,
                   MsgIcons.kFrage,
                   MsgResult.kNein,
                   null
               );

            if (rslt == MsgResult.kJa)
            {
                // The deletion mark, timestamp and user acronym go into TechDaten. They are
                // persisted later with the rest of the version.
                this.SelectedVersion.TechDaten.Geloescht = true;
                this.SelectedVersion.TechDaten.GeloeschtDatum = DateTime.Now;
                this.SelectedVersion.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;

                Versions.Remove(this.SelectedVersion);
                VersionsToDelete.Add(this.SelectedVersion); // Nur markieren, da er schon eine ID hat; das Datenbankobjekt wird erst beim Speichern aktualisiert

                // Falls back to the last remaining tab. Versions must not be empty at this point.
                this.SelectedVersion = Versions.Last();

            }
            else
            {
                // Cancelling keeps the tab visible when the user declines.
                Args.Cancel = true;
            }
        }

        #endregion
    }
}
