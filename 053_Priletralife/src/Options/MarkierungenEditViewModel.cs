using DevExpress.Xpf.Core;
using DevExpress.Mvvm;
using Raldero.Types.Enums;
using System.Windows.Media;

namespace Priletra.life.Options;

/// <summary>
/// Dialog zur Bearbeitung einer Markierung aus Vordefinierten Daten
/// </summary>
public class MarkierungenEditViewModel : Raldero.Components.UI.ViewModelBase
{
    public MarkierungenEditViewModel(MarkierungViewModel data)
    {
	Data = data;

	// Holds the colour picker's value; its setter writes the hex string back to Data.Farbe.
	Color = Raldero.Components.Media.ColorHelper.ConvertFromString(data.Farbe);

	var current = data.Nutzung;
	// Alle CategoryNutzung-Werte durchgehenne. Sobald eines der Werte mit dem
	// Wert der aktuallen Markieung korrespondiert wird dieser zu der Collection
	// hinzugefügt., welche im UI an die Controls der Wohulisten-Items gebunden wird.
	// Dadurch können die korrekten Items in diesen Controls markiert werden.
	var nutzungen = new List<object>();
	// Collects each flag that is fully contained in Nutzung, e.g. a value of 5 yields the flags 1
	// and 4. A flag with value 0 would always match.
	foreach (var category in Enum.GetValues<CategoryNutzung>())
	    if ((current & category) == category)
		nutzungen.Add(category);
	Nutzungen = nutzungen;
    }

    public MarkierungViewModel Data
    {
	get => GetValue<MarkierungViewModel>();
	set => SetValue(value);
    }

    public Color Color
    {
	get => GetValue<Color>();
	set => SetValue(value, OnColorChanged);
    }

    /// <summary>
    /// Collection von <see cref="CategoryNutzung"/>-Werten, welche korrespondieren
    /// mit den verschiedenen Nutzungen der Markierung.
    /// </summary>
    public List<object> Nutzungen
    {
	get => GetValue<List<object>>();
	set => SetValue(value, OnNutzungenChanged);
    }

    /// <summary>
    /// Called when the UI replaces the list. An empty list yields 0, which the list page's
    /// validation rejects on OK.
    /// </summary>
    private void OnNutzungenChanged()
    {
	// Addiert alle CategoryNutzung-Werte, aus der Nutzungen-Collection auf.
	// Das Ergebnis ist ein CategoryNutzung-Bitwert, welcher als Nutzung in den
	// ViewModel zu speichern ist, sobald die Änderung übernommen wird.
	var nutzung = (from object item in Nutzungen select (CategoryNutzung)item).Aggregate(CategoryNutzung.None, (Current, item) => Current | item);

	Data.Nutzung = nutzung;
    }

    /// <summary>
    /// Updates the color of the MarkierungViewModel when the color is changed by the user
    /// </summary>
    private void OnColorChanged()
    {
	// Für Farbnamen wird ' #<Hex>' geliefert.
	var colorActual = $"#{Color.R:X2}{Color.G:X2}{Color.B:X2}";

	// Wurde die Farbe nicht doch über den Dialog festgelegt?
	if (Data.Farbe.Equals(colorActual))
	    return;

	Data.Farbe = colorActual;
    }

    /// <summary>
    /// The dialog edits Data directly, so Data's own tracker decides whether anything is saved.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
}
