/*
 * Print model of a filter category with its ID, name and attribute list, built the same way as the
 * order attributes in AuftragPrintModel.
 */
using System.Linq;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;

namespace Priletra.life.Printing.PrintModels
{
    public class GruppePrintModel : PrintModelBase
    {
        internal FilterCategoriesBase OriginItem;

        public GruppePrintModel(FilterCategoriesBase dbItem)
        {
            // A null category still gets a Merkmale list, built from the definitions alone in the
            // else branch.
            if (dbItem != null)
            {
                OriginItem = dbItem;
                Id = dbItem.ID;
                Bezeichnung = dbItem.Bezeichnung;
            }
            ApplyMerkmale();
        }

        void ApplyMerkmale()
        {
            if (OriginItem?.FilterfelderGruppen != null)
            {
                // Rows with an existing, non-deleted definition come first. They are followed by
                // definition-only entries for non-deleted order filters the category has no row
                // for.
                Merkmale = OriginItem.FilterfelderGruppen
                    .Where(x => Listings.Filterfelder.Any(m => m.ID == x.FilterfeldID && !m.TechDaten.Geloescht))
                    .Select(x => new AttributePrintModel(x)).ToArray()
                    .Concat(
                        Listings.Filterfelder.Where(m => m.IstAuftragsfilter && !m.TechDaten.Geloescht && !OriginItem.FilterfelderGruppen.Any(f => f.FilterfeldID == m.ID))
                            .Select(x => new AttributePrintModel(x))).ToArray();
            }
            else
            {
                Merkmale = Listings.Filterfelder.Where(x => x.IstAuftragsfilter).Select(x => new AttributePrintModel(x))
                    .ToArray();
            }
        }

        public AttributePrintModel[] Merkmale { get; private set; }

        public int Id { get; set; }

        public string Bezeichnung { get; set; }
    }
}
