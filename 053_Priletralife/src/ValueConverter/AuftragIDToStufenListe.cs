using Priletra.life.Pages.Teilnehmer.TnVerlauf;

namespace Priletra.life.ValueConverter
{
    /// <summary>
    /// The sections (stages) of an order, for the participation wizard's choice of the entry
    /// section once an order is picked; anything that is not an order ID gives no list.
    /// </summary>
    public class AuftragIDToStufenListe : System.Windows.Data.IValueConverter
    {
        public object? Convert(object value, System.Type targetType, object? parameter, System.Globalization.CultureInfo? culture)
            => value is int AuftragID ? WizardOperations.GetAuftragModel(AuftragID)?.Stufen : null;

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) => System.Windows.Data.Binding.DoNothing;
    }
}
