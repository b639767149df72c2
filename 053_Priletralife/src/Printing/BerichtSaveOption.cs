/*
 * Lets the user file a printed PDF as a report entry for one participation record, identified by
 * TnvId. Selecting the option lazily builds a BerichtEntryViewModel, and validation fails until
 * its Bezeichnung is filled in. ProcessAsync then adds the view model's underlying report entity
 * in a fresh data context, stores the PDF through the view model, writes the edited values back
 * and saves. After any exception the user is offered a retry.
 */
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku.Berichte;
using Priletra.life.data;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers;
using Priletra.life.Managers.Logger;
using Priletra.life.Managers.Permissions;
using Priletra.life.Managers.Reports;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Priletra.life.Printing
{
    public class BerichtSaveOption : SaveOptionBase, ITeilnahmeSaveOption
    {
        public BerichtSaveOption(string predefinedFileName, int tnvId) : base(predefinedFileName) { TnvId = tnvId; }

        /// <summary>
        /// Creates the view model only while none exists, so deselecting and reselecting keeps what
        /// the user already entered.
        /// </summary>
        protected override void OnIsSelectedChanged()
        {
            base.OnIsSelectedChanged();

            if (BerichtViewModel is null)
                BerichtViewModel = BerichtEntryViewModel.Create(
                    Berichtsarten.HilfeBerichtNameInKurswesenAlsDocs,
                    TnvId,
                    PredefinedFileName,
                    false);
        }

        /// <summary>
        /// Rather than returning false, a missing page or command permission throws
        /// PermissionException, which surfaces through the IsSelected setter in SaveOptionBase.
        /// </summary>
        protected override bool HasAddPermission()
        {
            if (PermissionManager.AllowSavePage<BerichtePage>()
                && PermissionManager.AllowCommand<BerichtePage>(BerichtePage.AddEntryCommand))
                return true;

            throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Hinzufügen eines Berichts.");
        }

        /// <summary>
        /// Deselected yields one valid result and selected with an empty Bezeichnung yields one
        /// error. Selected with a Bezeichnung yields nothing, which callers filtering on IsValid
        /// treat the same as valid.
        /// </summary>
        internal override IEnumerable<System.Windows.Controls.ValidationResult> Validate()
        {
            if (!IsSelected)
                yield return System.Windows.Controls.ValidationResult.ValidResult;
            else if (string.IsNullOrEmpty(BerichtViewModel.Bezeichnung))
                yield return new System.Windows.Controls.ValidationResult(false, "Die Bezeichnung des Berichts darf nicht leer sein.");
        }

        public override async Task<bool> ProcessAsync(System.IO.MemoryStream pdfStream)
        {
            return await AddReportAsync(pdfStream);
        }
        private async Task<bool> AddReportAsync(MemoryStream pdfStream)
        {
            var Retry = false;

            do
            {
                try
                {
                    // Each pass opens its own data context, so a retry starts over with a new
                    // context instead of reusing the one from the failed attempt.
                    await using var db = ConnectionManager.NewDataContext($"AddReportAsync");

                    var b = BerichtViewModel.OriginalItem;

                    db.Berichte.Add(b);

                    // If storing the PDF fails, the method returns false before SaveChangesAsync,
                    // so the entity added above is never saved.
                    if (!BerichtViewModel.SavePdfStream(BerichtViewModel.Bezeichnung, pdfStream))
                        return false;

                    BerichtViewModel.WriteValues(b);
                    b.TechDaten.ChangedNow();

                    await db.SaveChangesAsync();

                    BasePage.MustReload<BerichtePage>();

                    Log.Info($"BerichtSaveOption::UpdateItemAsync - Bericht hinzugefügt Id {BerichtViewModel.Id}");

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Info($"BerichtSaveOption::UpdateItemAsync - Exception: {ex.Message}");
                    // Retry becomes true only when the user picks the retry button; any other
                    // answer ends the loop and returns false.
                    Retry = Msg.Show("Auswertungssystem", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.OK_NEW | MsgButtons.RETRY, MsgIcons.Error, MsgResult.RETRY, ex) == MsgResult.RETRY;
                }
            } while (Retry);

            return false;
        }

        public BerichtEntryViewModel BerichtViewModel { get => GetValue<BerichtEntryViewModel>(); set => SetValue(value); }
        public int TnvId { get => GetValue<int>(); set => SetValue(value); }
    }
}
