using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Bewerberprofil.Models.Printing
{
    /// <summary>
    /// Modell der Kenntnisse/technische/EDV Kenntnisse nur für Druckausgaben
    /// </summary>
    public class KenntnisPrintModel
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="dbItem">db-entity <see cref="TeilnehmerprofilKenntnisse"/></param>
        public KenntnisPrintModel(TeilnehmerprofilKenntnisse dbItem)
        {
            // Copied once at construction; the print model does not follow later entity changes.
            Bezeichnung = dbItem.Bezeichnung;
            Auspraegung = dbItem.Auspraegung;
        }

        /// <summary>
        /// Kenntnisname
        /// </summary>
        public string Bezeichnung { get; }
        
        /// <summary>
        /// Spiegelstriche
        /// </summary>
        public string Auspraegung { get; }
    }
}
