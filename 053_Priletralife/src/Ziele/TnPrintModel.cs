/*
 * Print data for a participant and their modules. TnPrintModel is a flat holder for personal,
 * contact and case-number fields plus an array of TnBausteinPrintModel. Each module is built from
 * a BausteineTn by copying its name, formatting its period once and classifying its curriculum by
 * type.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Ziele
{
    public class TnBausteinPrintModel
    {
        public TnBausteinPrintModel(BausteineTn item)
        {
            Bezeichnung = item.Bezeichnung;
            // The period is turned into text here, so the model keeps a string, not the period
            // object.
            Zeitraum = item.Zeitraum.ToString();
            // Classified by the runtime type of Lehrplan; IstAllg is true when it is neither type,
            // including when Lehrplan is null, since is yields false for null.
            IstQB = item.Lehrplan is LehrpläneQualifizierungsbausteine;
            IstAB = item.Lehrplan is LehrpläneAusbildungsbausteine;
            IstAllg = !IstQB && !IstAB;
        }

        public bool IstQB { get; set; }
        public bool IstAB { get; set; }
        public bool IstAllg { get; set; }

        public string Bezeichnung { get; set; }
        public string Zeitraum { get; set; }

        /// <summary>
        /// Zeitraum is already a string, so this returns the same text; it throws if Zeitraum was
        /// set to null.
        /// </summary>
        public string ZeitraumDisplayText
        {
            get { return Zeitraum.ToString(); }
        }
    }

    public class TnPrintModel
    {
        public string Name { get; set; }
        public string Vorname { get; set; }
        public string Anrede { get; set; }
        public string Straße { get; set; }
        public string Wohnort { get; set; }
        public string AnsprechpartnerTräger { get; set; }
        public string AnsprechpartnerTrägerTelefon { get; set; }
        public string AnsprechpartnerTrägerEmail { get; set; }
        public string Ausbildungsberuf { get; set; }
        public string Ausbildungsbetrieb { get; set; }
        public string BaKundenNr { get; set; }
        public string BamfAz { get; set; }
        public string Aktenzeichen { get; set; }
        public string AbhAz { get; set; }
        public string BvaAz { get; set; }
        public string KundenNr { get; set; }
        public string TgsAz { get; set; }
        public string ZivilrechtlicherBetreuer { get; set; }
        public string ZivilrechtlicherBetreuerAdresse { get; set; }
        public string UmfangBetreuung { get; set; }
        public string StützFörderUnterichtszeiten { get; set; }
        public string StützFörderUnterichtsWochenstunden { get; set; }
        public string SVNr { get; set; }
        public string LernortWohnen { get; set; }
        /// <summary>
        /// Nullable, so an unset WohnformId is null rather than 0.
        /// </summary>
        public int? WohnformId { get; set; }

        public TnBausteinPrintModel[] Bausteine { get; set; }

    }
}
