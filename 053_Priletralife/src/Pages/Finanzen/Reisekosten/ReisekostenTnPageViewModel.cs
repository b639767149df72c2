/*
 * View model for a participant travel-cost list. The loaded database entry supplies name, period,
 * per-km price, caps and meal-cost settings, and the entry collection supplies the totals. Every
 * entry-backed property reads through DbEntry, so with nothing loaded the texts are null and the
 * amounts are 0. The totals are summed again on each read from Einträge, and reading them raises
 * no change notification.
 */
using System.Collections.ObjectModel;

using DevExpress.Mvvm.Native;

using Raldero.Components.UI;
using Raldero.Enums;
using Raldero.Infrastructure.Converters;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;


namespace Priletra.life.Pages.Finanzen.Reisekosten
{
  public class ReisekostenTnPageViewModel : ViewModelBase
  {
    public int KostenListeID;

    public ObservableCollection<ReisekostenTnPageItemViewModel> Einträge { get; set; } = [];

    public IEnumerable<ReisekostenTnPageItemViewModel> GefilterteEinträge { get; set; }

    public Fahrkostenlisten? DbEntry;

    public string? Bezeichnung => DbEntry?.Bezeichnung;

    public ZeitraumType? Zeitraum => DbEntry?.Zeitraum;

    public decimal PreisProKm => DbEntry?.KmPreis ?? 0;
    public decimal MaximumKmKostenProTag => DbEntry?.KmPreisMaxTag ?? 0;
    public decimal MaximumKmKostenProAbrechnung => DbEntry?.KmPreisMaxAbrechnung ?? 0;

    /// <summary>
    /// A missing database entry maps to the enum value 0.
    /// </summary>
    public AbrechnungsartenVerpflegung VerpflegungAbrechnungsart => (AbrechnungsartenVerpflegung)(DbEntry?.VerpflAbrechnungsart ?? 0);

    public decimal Verpflegungskosten1 => DbEntry?.VerpflPreis1 ?? 0;
    public decimal Verpflegungskosten2 => DbEntry?.VerpflPreis2 ?? 0;
    public decimal Verpflegungskosten3 => DbEntry?.VerpflPreis3 ?? 0;
    public decimal Verpflegungskosten4 => DbEntry?.VerpflPreis4 ?? 0;

    [DontShowInReport]
    public decimal MaximumVerpflegungskostenProAbrechnung => DbEntry?.VerpflPreisMaxAbrechnung ?? 0;

    public string? Bemerkungen => DbEntry?.Bemerkungen;


    public decimal GesamtFahrkosten => Einträge.Sum(x => x.GesamtFahrkosten);
    public decimal GesamtVerpflegungsKosten => Einträge.Sum(x => x.GesamtVerpflegungsKosten);
    /// <summary>
    /// Sums each entry's own total rather than adding the two sums above.
    /// </summary>
    public decimal GesamtKosten => Einträge.Sum(x => x.GesamtKosten);

    private ReisekostenTnPageItemViewModel? _SelectedEntry;

    [DontShowInReport]
    public ReisekostenTnPageItemViewModel? SelectedEntry
    {
      get => _SelectedEntry;
      set { _SelectedEntry = value; Changed(); }
    }

    private ObservableCollection<object> _SelectedItems = [];

    [DontShowInReport]
    public ObservableCollection<object>? SelectedItems
    {
      get => _SelectedItems;
      set { _SelectedItems = value; Changed(); }
    }

    /// <summary>
    /// Passes both flags unchanged to every entry, in collection order. The totals show the effect
    /// only when they are next read.
    /// </summary>
    public void CalcFehlzeiten(bool Add, bool Remove)
    {
      foreach (var x in Einträge)
      {
        x.CalcFehlzeiten(Add, Remove);
      }
    }

    protected override bool ChangeTrackingEnabled => false;
  }
}
