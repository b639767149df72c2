/*
 * Defines part of a page that shows performed and planned lessons in two grids. It fills the
 * page's action menu with add, edit, duplicate, copy and delete commands for each kind of lesson.
 * It reports the page's responsibility kind. Before an asynchronous load, it shows the busy
 * indicator, drops both grid selections and resets the view model.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Hierarchy;
using DevExpress.Xpf.Editors.Filtering;
using DevExpress.Xpf.Scheduling;
using Microsoft.VisualBasic;
using Raldero.Components.GridControl;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.Communication;
using Priletra.Navigator;
using Priletra.Resources;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;
using DevExpress.XtraRichEdit;
using DevExpress.Xpf.RichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Commands;
using Priletra.life;
using Priletra.life.Forms;
using Microsoft.Win32.SafeHandles;
using seltania.controlsWPF;
using System.Windows.Controls.Primitives;
using Priletra.Communication.TransferObjects;
using Priletra.bamf;
using System.Timers;
using Raldero.Components.ExcelExportControl.ViewModel;
using Raldero.Components.NativeActiveDocument;
using Raldero.Types.VisualTokens;
using Priletra.life.Logic;
using Priletra.life.PageWeb.Models;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for TnUnterrichtePage.xaml
    /// </summary>
    public partial class TnUnterrichtePage : BasePage
    {
        #region AKTIONSLEISTE

        /// <summary>
        /// Each command group gets its own add, edit, duplicate, copy-to-other-documentation and
        /// delete entries, with red icons only on the delete entries.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.Close, false, IconColors.None, IconColors.WhiteSmoke);
            AddMenuItem(DUnterrichtAddCommand, "Durchgeführten Unterricht hinzufügen", Icons.New, true, IconColors.None, IconColors.WhiteSmoke);
            AddMenuItem(DUnterrichtEditCommand, "Durchgeführten Unterricht bearbeiten", Icons.Edit, false, IconColors.Blue, IconColors.WhiteSmoke);
            AddMenuItem(DUnterrichtDuplicateCommand, "Durchgeführten Unterricht duplizieren", Icons.SaveSaveasDup, false, IconColors.LightBlue, IconColors.WhiteSmoke);
            AddMenuItem(CopyEntryCommand, "Auswahl durchgeführter Unterrichte in andere Dokumentation übernehmen", Icons.SaveSaveasDup, true, IconColors.LightBlue, IconColors.WhiteSmoke);
            AddMenuItem(DUnterrichtDelCommand, "Durchgeführten Unterricht löschen", Icons.Del, true, IconColors.Red, IconColors.WhiteSmoke);
            AddMenuItem(GUnterrichtAddCommand, "Geplanten Unterricht hinzufügen", Icons.New, true, IconColors.None, IconColors.WhiteSmoke);
            AddMenuItem(GUnterrichtEditCommand, "Geplanten Unterricht bearbeiten", Icons.Edit, false, IconColors.Blue, IconColors.WhiteSmoke);
            AddMenuItem(GUnterrichtDuplicateCommand, "Geplanten Unterricht duplizieren", Icons.SaveSaveasDup, false, IconColors.LightBlue, IconColors.WhiteSmoke);
            // The same add command as the first performed-lesson entry is registered a second time
            // with the extra "PERFORMPLANUNG" argument, so both menu items run
            // DUnterrichtAddCommand.
            AddMenuItem(DUnterrichtAddCommand, "PERFORMPLANUNG", "Geplanten Unterricht übernehmen", Icons.New, false, IconColors.LightBlue, IconColors.WhiteSmoke);
            AddMenuItem(CopyGeplantEntryCommand, "Auswahl geplanter Unterrichte in andere Dokumentation übernehmen", Icons.SaveSaveasDup, true, IconColors.LightBlue, IconColors.WhiteSmoke);
            AddMenuItem(GUnterrichtDelCommand, "Geplanten Unterricht löschen", Icons.Del, true, IconColors.Red, IconColors.WhiteSmoke);
        }

        #endregion 
        #region PAGERIGHTS

        ///<summary>
        /// Setzt Page-Zuständigkeit beim Start. Default
        ///</summary>
        public new static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            // The static version returns PageUndTeilnehmer whatever Pagename and RightsGuard hold,
            // so the page start never varies by caller.
            return PageRightZuständigkeitart.PageUndTeilnehmer;
        }

        ///<summary>
        /// Setzt Page-Zuständigkeit.
        ///</summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            // The instance override ignores ChangeRights and returns the same value as the static
            // version, so both paths report the same responsibility.
            return PageRightZuständigkeitart.PageUndTeilnehmer;
        }
        #endregion

        
        #region LOADING
        /// <summary>
        /// Always returns true after resetting the page, so the load is never refused at this step.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            BusyIndicator.BusyContent = "Unterrichte werden abgerufen...";
            BusyIndicator.IsBusy = true;
            // Both selections are nulled before ViewModel.Clear, so neither selected-item property
            // keeps a lesson from the previous load.
            ViewModel.SelectedDurchgeführterUnterricht = null;
            ViewModel.SelectedGeplanterUnterricht = null;
            // Live data shaping is switched off on both grids, so they do not re-sort or re-filter
            // on each change while the collections are refilled.
            DurchgeführteUnterrichtGrid.AllowLiveDataShaping = false;
            GeplanteUnterrichtGrid.AllowLiveDataShaping = false;
            // Marks the goal assignments of both grids as not loaded, so they count as stale until
            // the new data arrives.
            ViewModel.DurchgeführtZielZuordnungenLoaded = false;
            ViewModel.GeplantZielZuordnungenLoaded = false;
            
            ViewModel.Clear();
            return true;
        }
        #endregion
    }
}
