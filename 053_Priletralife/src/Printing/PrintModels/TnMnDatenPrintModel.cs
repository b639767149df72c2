/*
 * Flattens a participant's measure data entity into properties that a print template can read.
 * When the entity is null, every scalar and enum property keeps its default of null. The three
 * nested print models for the code period, the work-site address and the work-permit validity are
 * still created, so those properties are never null. Numeric codes stored on the entity are
 * exposed as nullable enums from Raldero.Types.Enums.
 */
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Raldero.Types.Enums;

namespace Priletra.life.Printing.PrintModels
{
    public class TnMnDatenPrintModel : PrintModelBase
    {
        public TnMnDatenPrintModel(data.EntityClasses.TeilnehmerMaßnahmedaten dbEntry)
        {
            // The scalar copies are skipped entirely for a null entity, which leaves those
            // properties unset rather than filled with placeholders.
            if (dbEntry != null)
            {
                AbhBemerkungen = dbEntry.AbhBemerkungen;
                AbhBerufspraktischeInhalte = dbEntry.AbhBerufspraktischeInhalte;
                AbhSollstunden = dbEntry.AbhSollstunden;
                AbhSozPädBetreuung = dbEntry.AbhSozPädBetreuung;
                AbhStundenFörderbereich = dbEntry.AbhStundenFörderbereich;
                AbhStundenGesamt = dbEntry.AbhStundenGesamt;
                AbhStundenLageVerteilung = dbEntry.AbhStundenLageVerteilung;

                AghBerufsbezeichnung = dbEntry.AghBerufsbezeichnung;
                AghBetragMAE = dbEntry.AghBetragMAE;
                AghDkz = dbEntry.AghDkz;
                // The casts to nullable enums here and for AghZeitverteilung and DtzStatus do not
                // validate the value, so a stored number with no matching enum member passes
                // through unchanged as that number.
                AghEinsatzstelle = (Raldero.Types.Enums.DurchfuehrendeStelle?)dbEntry.AghEinsatzstelle;
                AghEsBezeichnung = dbEntry.AghEsBezeichnung;
                AghFahrkosten = dbEntry.AghFahrkosten;
                AghMkp = dbEntry.AghMkp;
                AghWochenstunden = dbEntry.AghWochenstunden;
                AghZeitverteilung = (Raldero.Types.Enums.ArbeitszeitVerteilung?)dbEntry.AghZeitverteilung;

                Arbeitserlaubnis = dbEntry.Arbeitserlaubnis;
                BaeBvBabsolviert = dbEntry.BaeBvBabsolviert;
                BaeBvBDauer = dbEntry.BaeBvBDauer;
                DtzAnmeldedatum = dbEntry.DtzAnmeldedatum;
                DtzBogennummer = dbEntry.DtzBogennummer;
                DtzStatus = (Raldero.Types.Enums.BamfDtzAnmeldungStatus?)dbEntry.DtzStatus;
                DtzTestdatum = dbEntry.DtzTestdatum;
            }
            // These are built outside the null check. With a null entity, the ?. operator passes
            // null into each print-model constructor instead of skipping it.
            AghDkzZeitraum = new ZeitraumTypePrintModel(dbEntry?.AghDkzZeitraum);
            AghEsAdresse = new AdressenTypePrintModel(dbEntry?.AghEsAdresse);
            ArbeitserlaubnisGültigkeit = new ZeitraumTypePrintModel(dbEntry?.ArbeitserlaubnisGültigkeit);
        }
        
        public string AbhBemerkungen { get; set; }
        public bool? AbhBerufspraktischeInhalte { get; set; }
        public double? AbhSollstunden { get; set; }
        public bool? AbhSozPädBetreuung { get; set; }
        public string AbhStundenFörderbereich { get; set; }
        public string AbhStundenGesamt { get; set; }
        public string AbhStundenLageVerteilung { get; set; }
        public string AghBerufsbezeichnung { get; set; }
        public decimal? AghBetragMAE { get; set; }
        public string AghDkz { get; set; }
        public ZeitraumTypePrintModel AghDkzZeitraum { get; set;  }
        public DurchfuehrendeStelle? AghEinsatzstelle { get; set; }
        public AdressenTypePrintModel AghEsAdresse { get; set; }
        public string AghEsBezeichnung { get; set; }
        public decimal? AghFahrkosten { get; set; }
        public decimal? AghMkp { get; set; }
        public double? AghWochenstunden { get; set; }
        public ArbeitszeitVerteilung? AghZeitverteilung { get; set; }
        public bool? Arbeitserlaubnis { get; set; }
        public ZeitraumTypePrintModel ArbeitserlaubnisGültigkeit { get; set; }
        public bool? BaeBvBabsolviert { get; set; }
        public int? BaeBvBDauer { get; set; }
        public DateTime? DtzAnmeldedatum { get; set; }
        public string DtzBogennummer { get; set; }
        public BamfDtzAnmeldungStatus? DtzStatus { get; set; }
        public DateTime? DtzTestdatum { get; set; }
    }
}
