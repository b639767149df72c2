using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Bewerberprofil.Models.Printing
{
    /// <summary>
    /// Modell der Eigenschaft/Kompetenzen nur für Druckausgaben
    /// </summary>
    public class EigenschaftPrintModel
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="dbItem">db-entity <see cref="TeilnehmerprofilEigenschaften"/></param>
        public EigenschaftPrintModel(TeilnehmerprofilEigenschaften dbItem)
        {
            Teilkompetenz = dbItem.Teilkompetenz;
            // Stays the raw int from the database; KompetenzGruppen maps 0–3 to the four groups.
            Gruppe = dbItem.Gruppe;
        }

        /// <summary>
        /// Teilkompetenz
        /// </summary>
        public string Teilkompetenz { get; }

        /// <summary>
        /// Kompetenztgruppe/-art
        /// </summary>
        public int Gruppe { get; }
    }
}
