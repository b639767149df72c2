/*
 * Copies a contract condition view model into a flat print snapshot. Scalar fields are copied one
 * to one, the validity period is rebuilt as a new ZeitraumType, and each of the three products is
 * converted to its own print model or left null when the view model has none. The contract print
 * model builds these to filter conditions by validity and to turn them into module entries.
 */
using Priletra.life.Content.Seltania.Verträge.ViewModels;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Printing.PrintModels;

namespace Priletra.life.Content.Seltania.Verträge.Models
{
    public class PriletraBedingungPrintModel
    {
        public PriletraBedingungPrintModel(PriletraVertragsBedingungViewModel vm)
        {
            Id = vm.Id;
            VertragVersion = vm.VertragVersion;
            VertragsNr = vm.VertragsNr;
            Speicherplatz = vm.Speicherplatz;
            BasisProduktId = vm.BasisProduktId;
            ModulProduktId = vm.ModulProduktId;
            SpeicherProduktId = vm.SpeicherProduktId;
            Modul = vm.Modul;
            MandantId = vm.MandantId;
            IstTnBedingung = vm.IstTnBedingung;
            IstTextBedingung = vm.IstTextBedingung;
            IstStoBedingung = vm.IstStoBedingung;
            IstNichtTnvBedingung = vm.IstNichtTnvBedingung;
            IstMitarbeiterBedingung = vm.IstMitarbeiterBedingung;
            IstBenutzerBedingung = vm.IstBenutzerBedingung;
            IstAktivBedingung = vm.IstAktivBedingung;
            Gültigkeitszeitraum = new ZeitraumType(vm.Gültigkeitszeitraum);
            AnzahlLizenzen = vm.AnzahlLizenzen;
            AnzahlInklLizenzen = vm.AnzahlInklLizenzen;
            Beschreibung = vm.Beschreibung;
            Eigenschaften = vm.Eigenschaften;
            DatenbankId = vm.DatenbankId;
            IsObsolete = vm.IsObsolete;

            // Each product is converted only when present, so a print template must expect null
            // here; the matching id fields are copied separately above and are not checked against
            // these objects.
            BasisProdukt = vm.BasisProdukt is not null ? new ProduktPrintModel(vm.BasisProdukt) : null;
            ModulProdukt = vm.ModulProdukt is not null ? new ProduktPrintModel(vm.ModulProdukt) : null;
            SpeicherProdukt = vm.SpeicherProdukt is not null ? new ProduktPrintModel(vm.SpeicherProdukt) : null;
            Title = vm.Title;
        }

        public int Id { get; set; }
        public int VertragVersion { get; set; }
        public int VertragsNr { get; set; }
        public int Speicherplatz { get; set; }
        public int? BasisProduktId { get; set; }
        public int? ModulProduktId { get; set; }
        public int? SpeicherProduktId { get; set; }
        public string Modul { get; set; }
        public bool IstTnBedingung { get; set; }
        public bool IstTextBedingung { get; set; }
        public bool IstStoBedingung { get; set; }
        public bool IstNichtTnvBedingung { get; set; }
        public bool IstMitarbeiterBedingung { get; set; }
        public bool IstBenutzerBedingung { get; set; }
        /// <summary>
        /// Together with a null BasisProduktId, this flag keeps the condition out of the printed
        /// module list.
        /// </summary>
        public bool IstAktivBedingung { get; set; }
        /// <summary>
        /// A non-null value makes the module entry look up and print the client's display name
        /// inside its database.
        /// </summary>
        public int? MandantId { get; set; }
        /// <summary>
        /// A non-null value marks the condition as database specific, and the module list then
        /// requires exactly one matching database for it.
        /// </summary>
        public int? DatenbankId { get; set; }
        public string Beschreibung { get; set; }
        public int? AnzahlLizenzen { get; set; }
        public int? AnzahlInklLizenzen { get; set; }
        public string Eigenschaften { get; set; }
        public bool IsObsolete { get; set; }
        public string? Title { get; set; }
        /// <summary>
        /// A null end date means the condition is open-ended; the contract print model keeps only
        /// conditions whose end is null or lies after its check date.
        /// </summary>
        public ZeitraumType Gültigkeitszeitraum { get; set; }
        public ProduktPrintModel BasisProdukt { get; set; }
        public ProduktPrintModel ModulProdukt { get; set; }
        public ProduktPrintModel SpeicherProdukt { get; set; }
    }
}
