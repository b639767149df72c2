/*
 * Copies country codes and names into a read-only print model, from either the database entity or
 * the cached Listings.Land entry; both constructors map the same fields.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;

namespace Priletra.life.Printing.PrintModels
{
    public class LandPrintModel : PrintModelBase
    {
        public LandPrintModel(Laender item)
        {
            // A null item returns early, leaving Id 0, InGeCode null and all strings null.
            if(item==null)
                return;
            Id = item.ID;
            Adjektiv = item.Adjektiv;
            Code2 = item.Code2;
            Code3 = item.Code3;
            InGeCode = item.InGeCode;
            Kurzname = item.Kurzname;
            Name = item.Name;
        }

        public LandPrintModel(Listings.Land item)
        {
            if(item==null)
                return;
            Id = item.ID;
            Adjektiv = item.Adjektiv;
            Code2 = item.Code2;
            Code3 = item.Code3;
            InGeCode = item.InGeCode;
            Kurzname = item.Kurzname;
            Name = item.Name;
        }

        /// <summary>
        /// The setters are private, so values only come from the constructors.
        /// </summary>
        public int Id { get; private set; }
        public string Adjektiv { get; private set; }
        public string Code2 { get; private set; }
        public string Code3 { get; private set; }
        public int? InGeCode { get; private set; }
        public string Kurzname { get; private set; }
        public string Name { get; private set; }

    }
}
