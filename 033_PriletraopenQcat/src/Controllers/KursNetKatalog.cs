using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Priletra.life.data.EntityClasses;
using Priletra.openQcat.Adapters.KursNet;
using Priletra.openQcat.Models;
using Priletra.openQcat.Models.V1_1;

namespace Priletra.openQcat.Controllers {
    /// <summary>
    /// The KURSNET catalogue of a supplier's courses: a full catalogue (NEW_CATALOG, it replaces every
    /// course of the account) or an update (UPDATE_CATALOG: the live courses as new or changed, the
    /// archived ones as deletions), with the header, the supplier and the consents it accepted.
    /// A session without a venue takes place at the supplier's main address.
    /// </summary>
    public class KursNetKatalog {
        private readonly SupplierModel Supplier;
        private readonly AuftraegeKursNet[] Kurse;
        private readonly AdressenBase Hauptanschrift;
        private readonly bool IsFullCatalog;
        private readonly int? CatalogVersion;

        public KursNetKatalog(SupplierModel Supplier, AuftraegeKursNet[] Kurse, AdressenBase Hauptanschrift, bool IsFullCatalog, int? CatalogVersion = null) {
            this.Supplier = Supplier;
            this.Kurse = Kurse;
            this.Hauptanschrift = Hauptanschrift;
            this.IsFullCatalog = IsFullCatalog;
            this.CatalogVersion = CatalogVersion;
        }

        /// <summary>Builds the catalogue and writes its XML into OutputXmlStream, read from its start.</summary>
        public OPENQCAT GetOPENQCAT(ref MemoryStream OutputXmlStream) {
            var Header = Generators.Header();
            Header.SUPPLIER = SupplierTypeAdapter.Adapt(Supplier);
            if (CatalogVersion != null) Header.CATALOG.CATALOG_VERSION = CatalogVersion.ToString();
            var Agreement = Supplier.Agreement;
            if (Agreement != null)
                Header.AGREEMENT = new[] { ("NB", Agreement.AcceptNB), ("DSE", Agreement.AcceptDSE), ("EAS", Agreement.AcceptEAS) }
                    .Where(x => !string.IsNullOrEmpty(x.Item2))
                    .Select(x => new typeAGREEMENT { AGREEMENT_ID = x.Item1 + " " + x.Item2 }).ToArray();

            var Services = Kurse.Where(x => !x.TechDaten.Archiviert && !x.TechDaten.Geloescht).SelectMany(ServiceTypeAdapter.AdaptNew).ToArray();
            foreach (var Modul in Services.SelectMany(x => x.SERVICE_DETAILS?.SERVICE_MODULE?.Item?.Items ?? []).OfType<typeMODULE_COURSE>())
                Modul.LOCATION ??= AddressTypeAdapter.Adapt(Hauptanschrift);

            var Catalog = new OPENQCAT {
                HEADER = Header,
                version = "1.1",
                Item = IsFullCatalog
                    ? new typeNEW_CATALOG { SERVICE = Services, FULLCATALOG = true }
                    : Generators.UpdateCatalog(CatalogVersion?.ToString() ?? "0", Services, Kurse.SelectMany(ServiceTypeAdapter.AdaptDeleted).ToArray())
            };

            OutputXmlStream ??= new MemoryStream();
            new XmlSerializer(typeof(OPENQCAT)).Serialize(OutputXmlStream, Catalog);
            OutputXmlStream.Position = 0;
            return Catalog;
        }
    }
}
