using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Bewerberprofil.Models.Printing
{
    /// <summary>
    /// Modell der gewünschten Berufsortmodell nur für Druckausgaben
    /// </summary>
    public class BerufsortPrintModel
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="dbItem">db-entity <see cref="TeilnehmerprofilBerufsorte"/></param>
        public BerufsortPrintModel(TeilnehmerprofilBerufsorte dbItem)
        {
            // Values are copied at construction, so the print model does not change if the entity
            // is edited later.
            PLZ = dbItem.PLZ;
            Ort = dbItem.Ort;
        }

        /// <summary>
        /// Postleitzahl
        /// </summary>
        public string PLZ { get; }
        
        /// <summary>
        /// Ort
        /// </summary>
        public string Ort { get; }
    }
}
