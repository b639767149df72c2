using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.Collections.Generic;

namespace Priletra.life.Content.Bewerberprofil.Models.Printing
{
    /// <summary>
    /// Modell des Bewerberprofils nur für Druckausgaben
    /// </summary>
    public class BewerberprofilPrintModel
    {
        /// <summary>
        /// ctor
        /// </summary>
        public BewerberprofilPrintModel(Teilnehmerprofil dbProfil, IEnumerable<TeilnehmerprofilBerufsorte> dbOrte, IEnumerable<TeilnehmerprofilBerufswuensche> dbWuensche,
            IEnumerable<TeilnehmerprofilEigenschaften> dbEigenschaften, IEnumerable<TeilnehmerprofilKenntnisse> dbKenntnisse, NameType betreuerName, AutoLoadPerson teilnehmer,
            FirmenAdressen anschrift, string firmenname, Teilnahmeverlauf teilnahmeverlauf)
        {
            // The profile print model is built from all of the profile's child collections passed
            // in here.
            Teilnehmerprofil = new TeilnehmerprofilPrintModel(dbProfil, dbOrte, dbWuensche, dbEigenschaften, dbKenntnisse, teilnahmeverlauf);
            Tn_Maßnahme_Betreuer_Name = betreuerName;
            Teilnehmer = teilnehmer;
            // Wraps the provider's address and name into one object for printing.
            Bildungstraeger = new BildungstraegerViewModel(anschrift, firmenname);
        }

        /// <summary>
        /// Teilnehmerprofil
        /// </summary>
        public TeilnehmerprofilPrintModel Teilnehmerprofil { get; }

        /// <summary>
        /// Name des Betreuers aus dem Teilnehmerverlauf
        /// </summary>
        public NameType Tn_Maßnahme_Betreuer_Name { get; }

        /// <summary>
        /// Teilnehmer
        /// </summary>
        public AutoLoadPerson Teilnehmer { get; }

        /// <summary>
        /// Daten des Bildungsträgers
        /// </summary>
        public BildungstraegerViewModel Bildungstraeger { get; }
    }

    /// <summary>
    /// Daten des Bildungsträgers
    /// </summary>
    public class BildungstraegerViewModel
    {
        /// <summary>
        /// ctor
        /// </summary>
        public BildungstraegerViewModel(FirmenAdressen anschrift, string firmenname)
        {
            // The address object is stored by reference, not copied.
            Anschrift = anschrift;
            Firmenname = firmenname;
        }

        /// <summary>
        /// Anschrift
        /// </summary>
        public FirmenAdressen Anschrift { get; }

        /// <summary>
        /// Name der Firma
        /// </summary>
        public string Firmenname { get; }
    }
}
