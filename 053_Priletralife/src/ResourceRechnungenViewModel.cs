/*
 * Wraps one invoice together with its position view models. The checked flags of the invoice and
 * of each position decide which prices count toward the net and gross totals. RechnungError
 * returns the first rule the invoice breaks. Setters write into the wrapped entity and notify the
 * billing view model so its CanSaveRechnungen flag is re-read. Positionen starts empty.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Priletra.life
{
    public class ResourceRechnungenViewModel : Raldero.Components.UI.ViewModelBase
    {
        public ResourceRechnungenViewModel(ResourceBillingViewModel Billing, Rechnungen Rechnung)
        {
            this.Billing = Billing;
            DbEntry = Rechnung;
        }

        /// <summary>
        /// Supplies CalcMode for the totals and receives CanSaveRechnungen notifications; positions
        /// take this reference in their constructor.
        /// </summary>
        internal ResourceBillingViewModel Billing;
        public Rechnungen DbEntry;

        private bool _IsChecked = true;
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                _IsChecked = value;
                Changed();
                Changed("GesamtbetragNetto");
                Changed("GesamtbetragBrutto");
                Billing.Changed("CanSaveRechnungen");
            }
        }

        public DateTime? DatumRe
        {
            get { return DbEntry.DatumRe; }
            set { DbEntry.DatumRe = value; Changed(); }
        }

        public data.ValueTypeClasses.ZeitraumType Leistungszeitraum
        {
            get { return DbEntry.Leistungszeitraum; }
        }

        public int? DebitorNr
        {
            get { return DbEntry.DebitorNr; }
            set { DbEntry.DebitorNr = value; Changed(); Changed("RechnungError"); Billing.Changed("CanSaveRechnungen"); }
        }

        public string Debitorname
        {
            // The company name is used only when there is no PersonID and the company name is not
            // blank; otherwise the person name is formatted surname first.
            get 
            {
                if (!DbEntry.PersonID.HasValue &&
                    !string.IsNullOrWhiteSpace(DbEntry.Firmenname.ToString(" ")))
                {
                    return DbEntry.Firmenname.ToString(" ");
                }
                return DbEntry.Personname.ToString(data.ValueTypeClasses.NameType.NameFormat.NachnameVorname);
            }
        }

        public decimal GesamtbetragNetto
        {
            get
            {
                // An unchecked invoice contributes 0 to both totals, whatever its positions say.
                if (!IsChecked)
                    return 0;

                // Null prices and null VAT count as 0. In Brutto mode, Preis is summed as it is
                // for the net total and multiplied by 1 + MwSt for the gross total. In the other
                // mode, Preis is the gross amount and is divided for the net total. For example,
                // Preis 119 with MwSt 0.19 gives net 100 and gross 119.
                if (Billing.CalcMode == Raldero.Types.Enums.Kalkulationsmodi.Brutto)
                { return Positionen.Where(x => x.IsChecked).Sum(x => x.Preis ?? 0 ); }
                else
                { return Positionen.Where(x => x.IsChecked).Sum(x => (x.Preis ?? 0) / (decimal)(1 + (x.MwSt ?? 0))); }
            }
        }

        public decimal GesamtbetragBrutto
        {
            get
            {
                if (!IsChecked)
                    return 0;

                if (Billing.CalcMode == Raldero.Types.Enums.Kalkulationsmodi.Brutto)
                { return Positionen.Where(x => x.IsChecked).Sum(x => (x.Preis ?? 0 ) * (decimal)(1 + (x.MwSt ?? 0))); }
                else
                { return Positionen.Where(x => x.IsChecked).Sum(x => x.Preis ?? 0); }
            }
        }

        public ObservableCollection<ResourceRechnungPositionViewModel> Positionen { get; private set; } = new ObservableCollection<ResourceRechnungPositionViewModel>();

        protected override bool ChangeTrackingEnabled { get { return false; }}

        public string RechnungError
        {
            get
            {
                // The checks run in order and the first failure is returned; a DebitorNr of 0 is
                // treated like a missing one.
                if (!Positionen.Any(x => x.IsChecked))
                    return "Hat keine Positionen!";

                if (App.ClientDbSettings.CashRechnungDebZwang && (!DebitorNr.HasValue || DebitorNr == 0))
                    return "Keine Debitor-Nr. gefunden!";

                if (App.ClientDbSettings.CashRechnungKontoZwang)
                {
                    if (Positionen.Any(x => x.IsChecked && ! x.Konto.HasValue))
                        return "Hat Positionen ohne Konto!";
                }

                if (App.ClientDbSettings.CashRechnungKostZwang)
                {
                    if (Positionen.Any(x => x.IsChecked && x.Kostenstelle == null))
                        return "Hat Positionen ohne Kostenstelle!";
                }

                return null;
            }
        }
    }
}
