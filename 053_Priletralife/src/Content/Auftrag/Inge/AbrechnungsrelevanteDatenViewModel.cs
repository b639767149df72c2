/*
 * Builds the billing-data list for an order, with one row per section. Each row pairs a
 * team-teaching entry with the special expenses whose section ID matches that section. Editing
 * runs through a modal dialog whose edit view model applies its changes only on OK, after which
 * the row recomputes its count and total. Data arrives through the constructor, so loading does
 * nothing. Saving copies each expense row's values onto its entity and adds new entities to the
 * data context passed with the save message, without calling SaveChanges here.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Xpf;
using DevExpress.Utils;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure.Messages;
using Priletra.life.Resources;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Priletra.life.Content.Auftrag.Inge
{
    public class AbrechnungsrelevanteDatenViewModel : ListDataItemsViewModel<AbrAbschnittItemViewModel>
    {
        private const String DialogServiceName = "EditDialog";
        private readonly AuftraegeBearbeitenBamfPageViewModel Parent;
        /// <summary>
        /// Shared by all instances; OK is marked as default and Cancel as the cancel action, and
        /// the chosen command's Id is compared with MessageResult.OK after the dialog closes.
        /// </summary>
        protected readonly static UICommand OkDialogCommand = new UICommand() { Id = MessageResult.OK, Caption = Priletra.life.Resources.Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
        protected readonly static UICommand CancelDialogCommand = new UICommand() { Id = MessageResult.Cancel, Caption = Priletra.life.Resources.Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false };

        public RelayCommand<string> ActionCommand { get; }

        public AbrechnungsrelevanteDatenViewModel( IEnumerable<AuftraegeStufen> abschnitte, IEnumerable<AufträgeKosten> sonderausgaben, Int32 auftragId, Int32 defaultDebitorId, AuftraegeBearbeitenBamfPageViewModel parent )
        {
            Parent = parent;

            // Expenses whose section ID matches no section end up in no row, so they are neither
            // shown nor written by SaveData. The expense source is filtered once per section and
            // is therefore enumerated again for each one.
            this.Items = new ObservableCollection<AbrAbschnittItemViewModel>( abschnitte.Select( x => new AbrAbschnittItemViewModel(
                new TeamTeachingItemViewModel( x ),
                new SonderausgabenViewModel( sonderausgaben.Where( y => y.AbschnittID == x.ID ), [x], auftragId, defaultDebitorId )
            ) ) );

            this.ActionCommand = new RelayCommand<string>( this.ActionCommandExecuted, this.ActionCommandCanExecute );
        }

        private bool ActionCommandCanExecute( string parameter )
        {
            // EDIT is the only action, and it needs a selected row.
            return parameter == "EDIT" && this.SelectedItem != null;
        }

        private void ActionCommandExecuted( string parameter )
        {
            if (parameter == "EDIT")
                this.StartEditByDialog( this.SelectedItem );
        }

        private void StartEditByDialog( AbrAbschnittItemViewModel item )
        {
            if (item == null)
                return;

            var ivm = new AbrAbschnittEditViewModel( item, this );
            var result = this.GetDialogService( DialogServiceName ).ShowDialog( new[] { OkDialogCommand, CancelDialogCommand }, $"{item.AbschnittDisplayText} bearbeiten", ivm );

            // On Cancel, ApplyChanges is skipped and the row keeps its values.
            if ((MessageResult)result.Id == MessageResult.OK)
            {
                ivm.ApplyChanges();
                item.UpdateDisplayValues(); // Display-Werte nach Änderung aktualisieren
            }
        }

        public override void LoadData( LoadEventMessage data )
        {
        }

        public override Boolean LoadDataRequested( LoadEventMessage data )
        {
            return true;
        }

        public override Boolean SaveDataRequested( SaveEventMessage data )
        {
            return true;
        }

        public override bool SaveData( SaveEventMessage data )
        {
            // Parameters must hold a QlDataContext, or the cast throws; nothing here calls
            // SaveChanges on it.
            var dbContext = (QlDataContext)data.Parameters;

            // 1. Änderungen aus der ViewModel-Liste in die dbContext-Liste übertragen
            foreach (var abschnittItem in this.Items)
            {
                foreach (var sonderausgabenItem in abschnittItem.SonderausgabenData.Items)
                {
                    // Rows without an entity behind them are skipped.
                    if (sonderausgabenItem.OriginalItem != null)
                    {
                        // Werte vom ViewModel in das Datenbankobjekt schreiben
                        sonderausgabenItem.WriteValues( sonderausgabenItem.OriginalItem );

                        // Wenn es ein neuer Datensatz ist (ID == 0), zur dbContext-Liste hinzufügen
                        if (sonderausgabenItem.OriginalItem.ID == 0)
                        {
                            dbContext.AufträgeLeistungen.Add( sonderausgabenItem.OriginalItem );
                        }
                    }
                }
            }

            return true;
        }
    }
}
