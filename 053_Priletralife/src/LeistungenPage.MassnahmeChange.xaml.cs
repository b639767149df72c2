/*
 * Creates a new Leistung when the change command runs and opens the edit window in add mode. The
 * handler picks the kind from the command parameter or the last selected kind, ties the new view
 * model to the active registration or order, links it to a selected group, makes it current,
 * evaluates automatic groups for non-group kinds and then shows the dialog, with a wait cursor
 * over the whole sequence.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.SpellChecker;
using seltania.controlsWPF;
using seltania.controlsWPF.Behaviors;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.Communication;
using Priletra.life.Attachments;
using Priletra.life.Classes;
using Priletra.life.Components.Controls.ImportControls;
using Priletra.life.Controls;
using Priletra.life.Controls.Documents;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.TypedViewClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Docmanagerment;
using Priletra.life.ExportProfiles.Controls;
using Priletra.life.Imports.Controls.ImportControls;
using Priletra.life.Infrastructure;
using Priletra.life.NetworkModules;
using Priletra.Navigator;
using Priletra.Resources;
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Serialization;
using Application = System.Windows.Application;
using Binding = System.Windows.Data.Binding;
using Button = System.Windows.Controls.Button;
using Clipboard = System.Windows.Clipboard;
using DataFormats = System.Windows.DataFormats;
using DragDropEffects = System.Windows.DragDropEffects;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using TextBox = System.Windows.Controls.TextBox;

namespace Priletra.life
{
    public partial class LeistungenPage : BasePage
    {
        #region Ereignishandler

        /// <summary>
        ///     Handles the Executed event of the CommandButtonMassnahmeChange control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">
        ///     The <see cref="System.Windows.Input.ExecutedRoutedEventArgs" /> instance containing the event data.
        /// </param>
        private async void CommandButtonMassnahmeChange_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            // Outside order mode TvIDs must hold at least one entry, because First throws on an
            // empty sequence.
            var isLbrAktiv = ViewModel.Modus == PageMode.Auftrag
                ? ViewModel.IsOrderLbrActive
                : ViewModel.get_IstLbrAktiv(TvIDs.First());

            // A non-null parameter must be a Leistungsart. Example: with no parameter,
            // Leistungsgruppe as the last selected kind and LBR active, the result is
            // Gruppeneinzelnachweis; without LBR it is Einzelnachweis.
            var theArt = (Leistungsart)(e.Parameter ??
                               (ViewModel.LastSelectedLeistungsart is not null &&
                                ViewModel.LastSelectedLeistungsart != Leistungsart.Leistungsgruppe
                                    ? ViewModel.LastSelectedLeistungsart
                                    : isLbrAktiv
                                        ? Leistungsart.Gruppeneinzelnachweis
                                        : Leistungsart.Einzelnachweis));

            // The entity belongs to the current user, stores the kind as its int value and starts
            // with an LBR count of one.
            var newLeistung = new LeistungViewModel(new data.EntityClasses.Leistungen()
            {
                PersonID = MainModule.ActUser.UserId,
                Art = (int)theArt,
                LbrAnzahl = "1"
            }, isLbrAktiv, false);
            newLeistung.Parent = ViewModel;

            // With no active registration the ID falls back to 0.
            if (ViewModel.Modus != PageMode.Auftrag)
                newLeistung.TeilnahmerverlaufID = TnData?.ActiveRegistration?.ID ?? 0;
            else
                newLeistung.AuftragId = AuftragContainer.AktivAuftragID;

            // When the current item is a group and the new item is not, the new item becomes a
            // member of it. This check must run before CurrentLeistung is replaced below.
            if (ViewModel.CurrentLeistung is not null && ViewModel.CurrentLeistung.Art == Leistungsart.Leistungsgruppe &&
                newLeistung.Art != Leistungsart.Leistungsgruppe)
            {
                newLeistung.GruppeId = ViewModel.CurrentLeistung.Id;
            }

            ViewModel.CurrentLeistung = newLeistung;

            // Both titles are set before Show, so the dialog uses the wording that matches the
            // kind.
            LeistungEditWindow.AddTitel = theArt == Leistungsart.Leistungsgruppe
                ? "Leistungsgruppe erstellen"
                : "Leistung anlegen";
            LeistungEditWindow.EditTitel = theArt == Leistungsart.Leistungsgruppe
                ? "Leistungsgruppe bearbeiten"
                : "Leistung bearbeiten";

            // Groups skip automatic group evaluation. Awaiting it means the dialog opens only
            // after the evaluation finishes.
            if (theArt != Raldero.Types.Enums.Leistungsart.Leistungsgruppe)
                await ViewModel.CurrentLeistung.EvaluateAutomaticGroupsAsync();
            LeistungEditWindow.Show(EditDialogWindow.EditModes.Add);

            // The cursor reset is queued at Input priority, so dispatcher work of higher priority
            // that is already queued runs first.
            await Dispatcher.BeginInvoke(new Action(() => { Mouse.OverrideCursor = null; }), DispatcherPriority.Input);
        }

        #endregion
    }
}
