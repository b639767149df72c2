/*
 * Converts settlement vouchers into print models. The abstract base copies the fields that both
 * voucher kinds share from a SettlementItemViewModel. The AVGS subclass adds a goal, the current
 * status and the status history, and the BGS subclass adds only status and history.
 * TnBgsItemsPrintModel works the same way as TnAvgsItemsPrintModel: the participation data comes
 * from its base class, and the BGS vouchers are attached afterwards through AppleSettlementItems,
 * which leaves Gutscheine null until it is called.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Printing.Models;

namespace Priletra.life.Printing.PrintModels
{
    public abstract class SettlementItemPrintModel
    {
        /// <summary>
        /// The conditions, documents and services are copied into new arrays, so later additions to
        /// or removals from the view model's collections do not change this model. The elements
        /// themselves are shared, not cloned. A null collection makes the constructor throw.
        /// </summary>
        protected SettlementItemPrintModel(Content.Personen.Teilnahme.ViewModels.SettlementItemViewModel item)
        {
            AusgestelltKontaktApId = item.AusgestelltKontaktApId;
            AusgestelltKontaktId = item.AusgestelltKontaktId;
            Ausstellungsdatum = item.Ausstellungsdatum;
            Bedingungen = item.Bedingungen.ToArray();
            Bezeichnung = item.Bezeichnung;
            DfDauer = item.DfDauer;
            DfZeitraum = item.DfZeitraum;
            Dokumente = item.Dokumente.ToArray();
            Genehmigungspflichtig = item.Genehmigungspflichtig;
            GesetzlicheGrundlage = item.GesetzlicheGrundlage;
            // The text form of the validity is taken from the view model's Gültigkeit and kept
            // next to the structured Gültigkeitszeitraum and Gültigkeitsdauer values.
            GültigkeitText = item.Gültigkeit;
            Gültigkeitsdauer = item.Gültigkeitsdauer;
            Gültigkeitszeitraum = item.Gültigkeitszeitraum;
            Leistungen = item.Leistungen.ToArray();
            Seriennummer = item.Seriennummer;
            // TypeName is filled from SettlementTypeName, so print templates can tell AVGS and BGS
            // items apart without checking the runtime type.
            TypeName = item.SettlementTypeName;
        }

        public string TypeName { get; set; }
        public string Seriennummer { get; set; }
        public data.EnhancedProperties.TnEnhancedProperties.AbrechnungItemBase.LeistungBase[] Leistungen { get; set; }
        public data.ValueTypeClasses.ZeitraumType Gültigkeitszeitraum { get; set; }
        public data.ValueTypeClasses.RelativerZeitraumType Gültigkeitsdauer { get; set; }
        public string GültigkeitText { get; set; }
        public string GesetzlicheGrundlage { get; set; }
        public bool Genehmigungspflichtig { get; set; }
        public data.EnhancedProperties.TnEnhancedProperties.AbrechnungItemBase.Dokument[] Dokumente { get; set; }
        public data.ValueTypeClasses.ZeitraumType DfZeitraum { get; set; }
        public data.ValueTypeClasses.RelativerZeitraumType DfDauer { get; set; }
        public string Bezeichnung { get; set; }
        public data.EnhancedProperties.TnEnhancedProperties.AbrechnungItemBase.BedingungenBase[] Bedingungen { get; set; }
        public DateTime Ausstellungsdatum { get; set; }
        public int? AusgestelltKontaktId { get; set; }
        public int? AusgestelltKontaktApId { get; set; }
    }

    public class AvgsItemPrintModel : SettlementItemPrintModel
    {
        public AvgsItemPrintModel(Content.Personen.Teilnahme.ViewModels.AvgsItemViewModel item) : base(item)
        {
            Ziel = item.Ziel;
            Status = item.Status;
            // Status is a single entry of the same type as the history elements, and the history
            // array is a snapshot taken at construction.
            StatusHistorie = item.Statusänderungen.ToArray();
        }

        public data.EnhancedProperties.TnEnhancedProperties.AvgsItem.ItemStateChange[] StatusHistorie { get; set; }

        public data.EnhancedProperties.TnEnhancedProperties.AvgsItem.ItemStateChange Status { get; set; }

        public string Ziel { get; set; }
    }

    public class BgsItemPrintModel : SettlementItemPrintModel
    {
        public BgsItemPrintModel(Content.Personen.Teilnahme.ViewModels.BgsItemViewModel item) : base(item)
        {
            Status = item.Status;
            // The status types here are the BGS variants, which differ from the AVGS item types
            // even though the property names are the same.
            StatusHistorie = item.Statusänderungen.ToArray();
        }

        public data.EnhancedProperties.TnEnhancedProperties.BgsItem.ItemStateChange[] StatusHistorie { get; set; }

        public data.EnhancedProperties.TnEnhancedProperties.BgsItem.ItemStateChange Status { get; set; }
    }

    public class TnBgsItemsPrintModel : TnPrintModel
    {
        public TnBgsItemsPrintModel(Teilnahmeverlauf dbEntry) : base(dbEntry)
        {
        }

        public TnBgsItemsPrintModel(PersonPrintModel person, Teilnahmeverlauf dbEntry) : base(person, dbEntry)
        {
        }

        public void AppleSettlementItems(Content.Personen.Teilnahme.ViewModels.BgsItemViewModel[] items)
        {
            // Replaces any earlier voucher array, and each BgsItemViewModel is wrapped separately.
            Gutscheine = items.Select(x => new BgsItemPrintModel(x)).ToArray();
        }

        public BgsItemPrintModel[] Gutscheine { get; set; }
    }
}
