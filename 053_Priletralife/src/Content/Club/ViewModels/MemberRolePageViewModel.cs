/*
 * Wraps a MemberRolesViewModel in Data and passes loading and the action menu through to it, while
 * it supplies the member role list for printing itself. GetPrintDataAsync opens its own data
 * context and reads MitgliederFunktionen entries without tracking. It projects each entry into a
 * MemberRolePrintModel whose property names match those listed in GetPrintNavigationParameter.
 * Data's ShowObsoleteEntries flag decides whether expired entries are printed.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Printing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Club.ViewModels {
  internal class MemberRolePageViewModel : Raldero.Components.UI.ViewModelBase, ISupportsActionMenu, ISupportPrinting {

    public PrintDocument PrintDocument { get; set; } = PrintDocument.VereinFunktionen; 

    public MemberRolePageViewModel() {
      Data = new MemberRolesViewModel();
    }

    public MemberRolesViewModel Data
    {
      get => GetValue<MemberRolesViewModel>();
      set => SetValue<MemberRolesViewModel>(value);
    }

    public void LoadData() {
      Data.LoadData(new LoadEventMessage(this, LoadReasons.FormOpen));
    }

    /// <summary>
    /// Change tracking is off for this wrapper; the page saves through Data instead.
    /// </summary>
    protected override bool ChangeTrackingEnabled { get { return false; } }

    #region ISupportsActionMenu
    public ActionItemBase[] ActionMenuItems => Data.ActionMenuItems;

    public ActionItemBase[] ContextMenuItems => [];

    public System.Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }
    #endregion
    #region ISupportPrinting

    public PrintDataTypes PrintDataType { get; set; }
    public int? PrintSubId { get; set; }
    public bool OneTimeDefinitionRequest { get; set; }
    public bool IsExport { get; set; }
    /// <summary>
    /// The root "Funktionen" and the members DbEntry (shown as "Funktionsträger"), Mitglied and
    /// Funktion must match the property names of the print models built in GetPrintDataAsync.
    /// </summary>
    public EntityDataProvider.NavigationProperties GetPrintNavigationParameter() {
      return new EntityDataProvider.NavigationProperties("Funktionen", "", null) {
        {"DbEntry", "Funktionsträger", null, false},
        "Mitglied",
        "Funktion",
      };
    }
    public Dictionary<string,object> GetPrintVariables() {
      return [];
    }
    public async Task<object> GetPrintDataAsync() {
      // The context is disposed when the method returns, so the query has to be run to an array
      // before that.
      await using var qdbc = ConnectionManager.NewDataContext();

      var query = qdbc.MitgliederFunktionen.AsNoTracking();

      // A deleted entry never passes. Otherwise, with ShowObsoleteEntries off, an entry is kept
      // only if Zeitraum.Bis is empty or later than now. For example, an entry that ended
      // yesterday is dropped, and one ending next month stays.
      query = query.
        Where(m => !m.TechDaten.Geloescht &&
                   (Data.ShowObsoleteEntries || !m.Zeitraum.Bis.HasValue || m.Zeitraum.Bis > DateTime.Now));

      // Sorted by Rang, then by the function's LsbNr, and within those, entries with a later Bis
      // come first.
      var listItems = await query
        .Select(m => new Models.MemberRolePrintModel() {
          DbEntry = m,
          Mitglied = m.Mitglied.Name,
          Funktion = m.Funktion,
        })
        .OrderBy(m => m.DbEntry.Rang)
        .ThenBy(m => m.Funktion.LsbNr)
        .ThenByDescending(m => m.DbEntry.Zeitraum.Bis)
        .ToArrayAsync();

      return listItems;
    }

    public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e) {
    }
    public Task BeforePrintExecute(object sender, BeforePrintEventArgs e) {
      return Task.CompletedTask;
    }
    public void AfterPrintExecute(object sender, AfterPrintEventArgs e) {
    }
    public void PrintFinished(object sender, System.EventArgs e) {
    }
    #endregion
  }
}
