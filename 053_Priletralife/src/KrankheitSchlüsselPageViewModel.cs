/*
 * Wraps every catalogue entry in a KrankheitViewModel fitted to a birth date and sex, and keeps
 * SelectedItem and SelectedKrankheit in step. The first ChangeTn copies the list on a worker
 * thread, builds the wrappers on the dispatcher, and then restores the previous selection and
 * clears the busy state. Later calls with a new key only update the existing wrappers. Calls with
 * an unchanged key just realign SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

using Raldero.Components.UI;
using Raldero.Types.Enums;

using static Priletra.life.Resources.ClaML.ICD_10_GM.Krankheiten;

namespace Priletra.life {
  public class KrankheitSchlüsselPageViewModel : ViewModelBase, IDisposable {
    private long               _lastLoadData= -1;

    public KrankheitSchlüsselPageViewModel() => SetBusy("Katalog wird aufbereitet...");

    public void ChangeTn(DateTime? Geburtstag, Geschlecht? Geschlecht) {
      // The key is the birth ticks shifted by one more than the sex value, or by zero when sex is
      // null. For example, sex 0 doubles the ticks, and a null birth date always gives 0.
      var loadData= (Geburtstag?.Ticks ?? 0) << (1 + ((int?)Geschlecht ?? -1));
      // A value of -1 means no catalogue has been built yet.
      if(_lastLoadData == -1) {
        var old= Mouse.OverrideCursor;
        Mouse.OverrideCursor= Cursors.Wait;
        var MainDispatcher= Dispatcher.CurrentDispatcher;
        Task.Run(() => {
          var oldItem= SelectedKrankheit;
          var items  = global::Priletra.life.Resources.ClaML.ICD_10_GM.Krankheiten.Liste.ToArray();
          MainDispatcher.Invoke(() => {
            // The key is recorded only once the wrappers exist on the dispatcher thread.
            _lastLoadData= loadData;
            Krankheiten  = items.Select(K => new KrankheitViewModel(this, K, Geburtstag, Geschlecht)).ToArray();
            Changed("Krankheiten");
            // This is queued at ContextIdle, below DataBind, so it runs after pending binding work
            // for the new list.
            MainDispatcher.Invoke(() => {
              SelectedItem= oldItem == null ? null : Krankheiten.FirstOrDefault(K => K.Code == oldItem.Code);
              ClearBusy();
              // The cursor is restored only if it is still Wait, which keeps any cursor set
              // meanwhile.
              if(Mouse.OverrideCursor == Cursors.Wait)
                Mouse.OverrideCursor= old;
            }, DispatcherPriority.ContextIdle);
          }, DispatcherPriority.DataBind);
        });
      }
      else if(loadData != _lastLoadData) {
        var oldItem= SelectedKrankheit;
        _lastLoadData= loadData;
        foreach(var K in Krankheiten)
          K.ChangeTn(Geburtstag, Geschlecht);
        // The earlier selection is found again by Code, and it becomes null if no wrapper matches.
        SelectedItem= oldItem == null ? null : Krankheiten.FirstOrDefault(K => K.Code == oldItem.Code);
      }
      else if(SelectedKrankheit != null) {//set std-behaviour to selectedItem
        // SelectedItem is reassigned only on a mismatch, which avoids needless change
        // notifications.
        if(SelectedItem?.Krankheit != SelectedKrankheit)
          SelectedItem= Krankheiten.FirstOrDefault(K => K.Code == SelectedKrankheit.Code);
      }
    }

    public void NavigateToCodeEventHandler(Object sender, EventArgs e) {
      // The hyperlink's Tag must hold the code string, and unknown codes leave the selection
      // unchanged.
      var code  = (string)((Hyperlink)sender).Tag;
      var katal = Krankheiten.FirstOrDefault(K => K.Code == code);
      if(katal != null)
        SelectedItem= katal;
    }

    public IEnumerable<KrankheitViewModel> Krankheiten { get; private set; }

    public KrankheitViewModel SelectedItem {
      get => GetValue<KrankheitViewModel>();
      set {
        // Besides storing the value, the setter mirrors its entry into SelectedKrankheit and
        // remeasures its Text, and null clears both.
        SetValue(value);
        SelectedKrankheit= value?.Krankheit;
        value?.Text?.InvalidateMeasure();
      }
    }

    public IKrankheit SelectedKrankheit { get; set; }

    protected override bool ChangeTrackingEnabled => true;

    public void Dispose() {
      // A null list, whether before loading or on a repeated call, is treated as empty.
      foreach(var K in Krankheiten ?? Enumerable.Empty<KrankheitViewModel>())
        K.Dispose();
      Krankheiten= null;
    }
  }
}
