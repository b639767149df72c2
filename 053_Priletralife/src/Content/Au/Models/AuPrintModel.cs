/*
 * Wraps a single AuBescheinigungPrintModel as Au, built from either the entity or the view model,
 * and adds the derived label Art for the printout.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Au.Models
{
    public class AuPrintModel
    {
        public AuPrintModel(Priletra.life.Content.Au.ViewModels.AuBescheinigungViewModel data) 
        {
            Au = new(data);
        }

        public AuPrintModel(AnwesenheitAUB data) 
        {
            Au = new(data);
        }

        public AuBescheinigungPrintModel Au { get; set; }

        /// <summary>
        /// Only KindKrank == true yields "Kind krank". A KindKrank of false or null falls through
        /// to the Erstbescheinigung flag; for example, KindKrank=false with Erstbescheinigung=true
        /// gives "Erstbescheinigung".
        /// </summary>
        public string Art
        {
            get
            {
                if (Au.KindKrank != null)
                {
                    if (Au.KindKrank == true)
                        return "Kind krank";
                }

                if (Au.Erstbescheinigung)
                    return "Erstbescheinigung";
                else
                    return "Folgebescheinigung";
            }
        }
    }
}
