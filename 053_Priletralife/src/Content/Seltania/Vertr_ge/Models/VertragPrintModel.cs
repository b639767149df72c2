/*
 * Builds a printable snapshot of a contract from its view model, the responsibilities and the
 * customer's databases. Conditions are kept only if still valid at a check date, which is today or
 * the contract start if that is later. A framework contract is built as a nested model of the same
 * kind but without responsibilities or databases, so it has no module list of its own. The module
 * list is filled only when databases are passed; it merges the contract's own conditions with the
 * framework contract's and resolves database and client names for each.
 */
using System.Linq;
using Priletra.life.Content.Faktura;
using Priletra.life.Content.Finanzen.Faktura.Models;
using Priletra.life.Content.SdKontakt.Models.Printing;
using Priletra.life.Content.Seltania.Verträge.ViewModels;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Seltania.Verträge.Models
{
    class VertragPrintModel
    {
        public VertragPrintModel(ViewModels.VertragViewModel vm, VertragResponsibilityViewModel[]? zuständigkeiten, CustomerDbModel[]? dbs)
        {
            // Takes the later of today and the contract start, so a contract that already began is
            // checked against today and one starting next month is checked against its start.
            var checkDate = vm.Vertragszeitraum.Von < DateTime.Today ? DateTime.Today : vm.Vertragszeitraum.Von;

            VertragsNummer = vm.VertragsNummer;
            Version = vm.Version;
            VersionAnzeige = vm.VersionAnzeige;
            HatRahmenvertrag = vm.HatRahmenvertrag;
            KundeId = vm.KundeId;
            ProduktId = vm.ProduktId;
            ZahlungsbedingungId = vm.ZahlungsbedingungId;
            ZahlPeriode = (int?)vm.ZahlPeriode;
            Rechnungsform = (int?)vm.Rechnungsform;
            LaufzeitMonate = vm.LaufzeitMonate;
            RahmenvertragsNr = vm.RahmenvertragsNr;
            RahmenvertragVersion = vm.RahmenvertragVersion;
            VertragsartID = vm.VertragsartID;
            Tarifbezeichnung = vm.Tarifbezeichnung;
            Auftragsdatum = vm.Auftragsdatum;
            IstRahmenvertrag = vm.IstRahmenvertrag;
            IsLocked = vm.IsLocked;
            Präamble = vm.Präamble;
            BedingungenText = vm.BedingungenText;
            Bemerkungen = vm.Bemerkungen;
            Änderungsgrund = vm.Änderungsgrund;
            GeplanterZeitraum = new ZeitraumType(vm.GeplanterZeitraum);
            Vertragszeitraum = new ZeitraumType(vm.Vertragszeitraum);
            Kunde = new KontaktPrintModel(vm.Kunde);

            // The end must lie strictly after the check date, so a condition ending exactly on
            // that day is left out; with no conditions the property stays null.
            if (vm.PriletraBedingungen != null)
                PriletraBedingungen = vm.PriletraBedingungen
                    .Where(x => x.Gültigkeitszeitraum.Bis == null || x.Gültigkeitszeitraum.Bis > checkDate)
                    .Select(x => new PriletraBedingungPrintModel(x))
                    .ToArray();

            // Nesting is recursive, and each nested level gets null for responsibilities and
            // databases, so only the outer model has them.
            if (vm.RvVertrag != null)
                RvVertrag = new VertragPrintModel(vm.RvVertrag, null, null);

            // Must run after PriletraBedingungen and RvVertrag are set, because GetModules reads
            // both.
            if (dbs != null)
                Module = GetModules(dbs, checkDate).ToArray();

            if (vm.Bedingungen != null)
                Bedingungen = vm.Bedingungen.ToArray();

            if (vm.Unterverträge != null)
                Unterverträge = vm.Unterverträge.ToArray();

            Zuständigkeiten = zuständigkeiten;
            // Taken from local time when the model is built, not from the view model.
            DruckDatum = DateTime.Now;
        }

        public ModulPrintModel[]? Module { get; set; }
        public int VertragsNummer { get; set; }
        public int Version { get; set; }
        public int VersionAnzeige { get; set; }
        public bool HatRahmenvertrag { get; set; }
        public VertragPrintModel RvVertrag { get; set; }
        public int KundeId { get; set; }
        public int ProduktId { get; set; }
        public int? ZahlungsbedingungId { get; set; }
        public int? ZahlPeriode { get; set; }
        public int? Rechnungsform { get; set; }
        public int? LaufzeitMonate { get; set; }
        public int? RahmenvertragsNr { get; set; }
        public int? RahmenvertragVersion { get; set; }
        public int VertragsartID { get; set; }
        public string? Tarifbezeichnung { get; set; }
        public DateTime Auftragsdatum { get; set; }
        public DateTime DruckDatum { get; set; }
        public bool IstRahmenvertrag { get; set; }
        public bool IsLocked { get; set; }
        public string? Präamble { get; set; }
        public string? BedingungenText { get; set; }
        public string? Bemerkungen { get; set; }
        public string? Änderungsgrund { get; set; }
        public ZeitraumType GeplanterZeitraum { get; set; }
        public ZeitraumType Vertragszeitraum { get; set; }
        public KontaktPrintModel Kunde { get; set; }
        public PriletraBedingungPrintModel[]? PriletraBedingungen { get; set; }
        public VertragsBedingungViewModel[]? Bedingungen { get; set; }
        public VertragResponsibilityViewModel[]? Zuständigkeiten { get; set; }
        public VertragListEntryViewModel[]? Unterverträge { get; set; }


        /// <summary>
        /// Yields module entries lazily; the constructor's ToArray forces the whole sequence at
        /// once, so any lookup failure below is thrown during construction.
        /// </summary>
        private IEnumerable<ModulPrintModel> GetModules(CustomerDbModel[] dbs, DateTime? referenceDate)
        {
            // Missing conditions count as an empty array so the merge and the filter below need no
            // null checks.
            var bedingungenToUse = PriletraBedingungen ?? [];

            // The framework contract's conditions were filtered against its own check date when it
            // was built and are filtered again here against this contract's date.
            if (RvVertrag != null)
                bedingungenToUse = [.. bedingungenToUse, .. (RvVertrag.PriletraBedingungen ?? [])];

            // Drops active conditions without a base product and keeps the rest whose end is null
            // or after the reference date; an active condition with base product id 5 stays, one
            // with no base product id goes.
            var activeLicenses = bedingungenToUse.Where(x => !(x.IstAktivBedingung && x.BasisProduktId == null) &&
                                                             (x.Gültigkeitszeitraum.Bis == null || x.Gültigkeitszeitraum.Bis > referenceDate)).ToArray();

            foreach (var item in activeLicenses)
            {
                var result = new ModulPrintModel(item);

                if (result.IsDbSpecific)
                {
                    // Single throws if no database or more than one database in the passed array
                    // carries this id, so the array must hold each referenced database exactly
                    // once.
                    var db = dbs.Single(x => x.Db.ID == item.DatenbankId!.Value);

                    result.Datenbestand = db.NormalizedDbName;

                    // The client is looked up only inside the database branch, so a condition with
                    // a client id but no database id prints no client name.
                    if (result.IsMandantSpecific)
                        result.Mandant = db.Mandanten.Single(x => x.MandantID == item.MandantId!.Value).Mandant.Anzeigename;
                }

                yield return result;
            }
        }
    }
}
