#region using

using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using System;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Auftrag;

#endregion

namespace Priletra.life;

public class AuftragTypSelectViewModel : ListDataItemsViewModel<AuftragstypViewModel> {
   #region private members

   /// <summary>
   /// Only the constructor that takes an action sets this; after the parameterless constructor it
   /// stays null and SelectCommand does nothing.
   /// </summary>
   readonly Action ConfirmDialogAction;

   /// <summary>
   /// Overwritten only when the load message carries an AuftragTypSelectViewParameter, so a later
   /// load without one keeps the filter from the earlier load.
   /// </summary>
   private string? PreselectedVerfahrenszweig;

   #endregion

   public AuftragTypSelectViewModel() {
      // The command can run only while SelectedItem is set.
      SelectCommand = new RelayCommand(SelectCommandExecuted, SelectCommandCanExecute);
   }

   public AuftragTypSelectViewModel(Action confirmDialogAction) : this() {
      ConfirmDialogAction = confirmDialogAction;
   }

   #region public properties

   public AuftragstypViewModel SelectedItem {
      get => GetValue<AuftragstypViewModel>();
      set => SetValue(value, OnSelectedTypChanged);
   }

   public bool HasSelectedItem => SelectedItem is not null;

   /// <summary>
   /// HasSelectedItem is computed from SelectedItem, so it has to be re-announced whenever the
   /// selection changes.
   /// </summary>
   private void OnSelectedTypChanged() {
      RaisePropertiesChanged(nameof(HasSelectedItem));
   }

   public int VerfahrenszweigGroupIndex {
      get => GetValue<int>();
      set => SetValue(value);
   }
   public bool VerfahrenszweigIsVisible {
      get => GetValue<bool>();
      set => SetValue(value);
   }

   public RelayCommand SelectCommand { get; private set; }

   #endregion

   #region ICommand Implementations

   private bool SelectCommandCanExecute(object Parameter) {
      return SelectedItem is not null;
   }

   private void SelectCommandExecuted(object Parameter) {
      if (ConfirmDialogAction is not null) {
         ConfirmDialogAction();
      }
   }

   #endregion


   #region Overrides of ViewModelBase

   public override void LoadData(LoadEventMessage Data) {
      // LoadDataAsync is started without being awaited, so this returns before the items are
      // filled.
      LoadDataAsync(Data);
   }

   public async Task LoadDataAsync(LoadEventMessage Data) {
      SetBusy("Auftragstypen werden geladen...");
      // The list is emptied before the query, so it stays empty while the data loads.
      Items.Clear();

      if (Data?.Parameters is AuftragTypSelectViewParameter parameter) {
         PreselectedVerfahrenszweig = parameter.PreSelectedVerfahrenszweig;
      }

      AuftraegeTypen[]? auftragsTypen;

      // The context is disposed when this block ends, so Standardstufen is included in both
      // queries to load it while the context is still open.
      await using (var db = ConnectionManager.NewDataContext(nameof(LoadDataAsync))) {
         // With no preselected branch, all types load and the branch choice is shown at group 0.
         // With a branch such as "X", only types whose Verfahrenszweig equals "X" load, and the
         // choice is hidden with index -1.
         if (this.PreselectedVerfahrenszweig is null) {
            VerfahrenszweigGroupIndex = 0;
            VerfahrenszweigIsVisible = true;

            auftragsTypen = await db.AuftraegeTypen
                                    .Include(nameof(AuftraegeTypen.Standardstufen))
                                    .OrderBy(t => t.Bezeichnung)
                                    .ToArrayAsync();
         } else {
            VerfahrenszweigGroupIndex = -1;
            VerfahrenszweigIsVisible = false;

            auftragsTypen = await db.AuftraegeTypen
                                    .Include(nameof(AuftraegeTypen.Standardstufen))
                                    .OrderBy(t => t.Bezeichnung)
                                    .Where(t => t.Verfahrenszweig == PreselectedVerfahrenszweig)
                                    .ToArrayAsync();
         }
      }

      // Each loaded entity gets its own item view model, in the order the query sorted them by
      // Bezeichnung.
      foreach (var item in auftragsTypen.Select(x => new AuftragstypViewModel(x))) {
         Items.Add(item);
      }

      ClearBusy();
   }

   /// <summary>
   /// Load requests are always accepted. Saving is never requested or done, because this view only
   /// offers a choice.
   /// </summary>
   public override bool LoadDataRequested(LoadEventMessage data) {
      return true;
   }

   public override bool SaveDataRequested(SaveEventMessage data) {
      return false;
   }

   public override bool SaveData(SaveEventMessage data) {
      return false;
   }

   #endregion
}

/// <summary>
/// Passed as the load message parameter. Null means the list is not filtered by branch.
/// </summary>
public class AuftragTypSelectViewParameter {
   public AuftragTypSelectViewParameter(string? preSelectedVerfahrenszweig) {
      PreSelectedVerfahrenszweig = preSelectedVerfahrenszweig;
   }

   public string? PreSelectedVerfahrenszweig { get; set; }
}
