using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Bewerberprofil.Models.Printing
{
    /// <summary>
    /// Modell des gewünschten Berufs nur für Druckausgaben
    /// </summary>
    public class BerufswunschPrintModel
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="dbItem">db-entity <see cref="TeilnehmerprofilBerufswuensche"/></param>
        public BerufswunschPrintModel(TeilnehmerprofilBerufswuensche dbItem)
        {
            // Copied once; later changes to the entity do not reach the print output.
            Bezeichnung = dbItem.Bezeichnung;
        }

        /// <summary>
        /// Berufsbezeichnung
        /// </summary>
        public string Bezeichnung { get; }
    }
}
