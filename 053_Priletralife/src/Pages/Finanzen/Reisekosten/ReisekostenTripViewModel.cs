/*
 * Describes one trip for travel-cost calculation: route length, means of transport with its
 * calculation attribute, km price and caps, meal-cost settings and flags. The setters of Strecke,
 * IstEinfacheStrecke, Beförderungsmittel and IstDienstreise raise change notifications, including
 * for the derived GesamtStrecke and NeedsStrecke. The remaining properties are plain
 * auto-properties.
 */
using Raldero.Enums;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;

using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Pages.Finanzen.Reisekosten
{
  public class ReisekostenTripViewModel : Raldero.Components.UI.ViewModelBase
  {
    public ZeitraumType Zeitraum { get; set; }

    private double _Strecke;

    public double Strecke
    {
      get => _Strecke;
      set { _Strecke = value; Changed(); Changed(nameof(GesamtStrecke)); }
    }

    /// <summary>
    /// A round trip counts the distance twice: Strecke 12.5 with IstEinfacheStrecke false gives 25,
    /// and with true it gives 12.5.
    /// </summary>
    public double GesamtStrecke => !IstEinfacheStrecke ? Strecke * 2 : Strecke;

    private FahrtkostenBerechnungAttribute Berechnung;
    private Fahrtkostenarten _Beförderungsmittel;

    public Fahrtkostenarten Beförderungsmittel
    {
      get => _Beförderungsmittel;
      set
      {
        _Beförderungsmittel = value;

        // Reads the FahrtkostenBerechnung attribute from the enum member that matches the new
        // value. If that member has no such attribute, Berechnung becomes null and NeedsStrecke
        // turns false.
        var _FieldInfo = typeof(Fahrtkostenarten).GetField(value.ToString());

        Berechnung = (FahrtkostenBerechnungAttribute)Attribute.GetCustomAttribute(_FieldInfo, typeof(FahrtkostenBerechnungAttribute));

        Changed();
        Changed(nameof(NeedsStrecke));
      }
    }

    public decimal KmPreis { get; set; }

    public decimal? KmKostenTag { get; set; }
    public decimal? KmKostenMax { get; set; }

    /// <summary>
    /// Until a means of transport has been assigned, Berechnung is null, so no distance is needed.
    /// </summary>
    public bool NeedsStrecke => Berechnung is not null && Berechnung.IsKMkosten;

    public decimal Preis { get; set; }

    public AbrechnungsartenVerpflegung VerpflAbrechnungsart { get; set; }

    public double VerpflPreis1 { get; set; }
    public double VerpflPreis2 { get; set; }
    public double VerpflPreis3 { get; set; }
    public double VerpflPreis4 { get; set; }

    private bool _IstDienstreise = false;

    public bool IstDienstreise
    {
      get => _IstDienstreise;
      set { _IstDienstreise = value; Changed(); }
    }

    public double Anzahl { get; set; } = 1;

    public bool MitVerpflegungskosten { get; set; }

    public bool HeimfahrtFürFreieTage { get; set; }

    public bool HeimfahrtFürFehltage { get; set; }

    private bool _IstEinfacheStrecke = true;

    public bool IstEinfacheStrecke
    {
      get => _IstEinfacheStrecke;
      set { _IstEinfacheStrecke = value; Changed(); Changed(nameof(GesamtStrecke)); }
    }

    public string BezeichnungVerpflegung { get; set; } = "Verpflegungskosten, Pauschal";

    protected override bool ChangeTrackingEnabled => false;
  }
}
