/*
 * Turns an order ID into that order's non-deleted debtor assignments. Each assignment is wrapped
 * in an AufträgeDebitorenViewModel together with the debtor's non-deleted contact persons. Every
 * Convert call opens its own data context, runs one query and disposes the context before
 * returning. ConvertBack returns Binding.DoNothing.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using DevExpress.Mvvm.Native;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Pages.Teilnehmer.TnVerlauf;

namespace Priletra.life.ValueConverter
{
    public class AuftragIDToDebitorenListe : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Backing field for Instance, filled on the first read and reused afterwards.
        /// </summary>
        public static AuftragIDToDebitorenListe? _Instance;

        public static AuftragIDToDebitorenListe Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new AuftragIDToDebitorenListe();
                }
                return _Instance;
            }
        }

        private AuftragIDToDebitorenListe()
        {
        }

        public object? Convert(object value, System.Type targetType, object? parameter, System.Globalization.CultureInfo? culture)
        {
            // A null or non-int value yields an empty array rather than null, so the target always
            // receives a sequence.
            if (value == null || !(value is int))
            {
                return new AufträgeDebitorenViewModel[]{};
            }

            int AuftragID = (int)value;
            using (QlDataContext db = ConnectionManager.NewDataContext("Convert"))
            {
                // ToArray executes the query, including the contact lists, while the context is
                // still open; the Select that follows only works on the loaded objects.
                var q = db.AuftraegeDebitoren.Where(m => m.AuftragID == AuftragID && m.TechDaten.Geloescht == false)
                    .Select(m => new
                    {
                        Debitor = m,
                        Ansprechpartner = m.Debitor.Ansprechpartner.Where(x => x.TechDaten.Geloescht == false).ToList()
                    }).ToArray();
                // Each debtor's contacts are copied into a new ObservableCollection, so every view
                // model holds its own collection.
                return q.Select(Item => new AufträgeDebitorenViewModel()
                    {
                        Debitor = Item.Debitor,
                        Ansprechpartner = new ObservableCollection<KontakteAnsprechpartner>(Item.Ansprechpartner)
                    })
                    .ToArray();
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) => System.Windows.Data.Binding.DoNothing;
    }
}
