/*
 * Builds the master-data payload, a Stammdaten PISA whose renvarenstammdaten record describes one
 * participant of an order. The non-generic Adapt wraps person and address into one object and
 * takes the database name from Configuration. It passes the adviser's partner id along, then calls
 * the generic Adapt. That overload fills identity, order, family and birth fields, and finally the
 * address through AddressAdapter.
 */
using System.Xml.Serialization;
using Priletra.renvaren.AdapterModels;
using Priletra.renvaren.Data.Stammdaten;

namespace Priletra.renvaren.Adapters {
    /// <summary>
    /// <inheritdoc cref="JobCenterUploader.Interface.API.ITeilnehmerAPI"/>
    /// </summary>
    public class TeilnehmerAdapter
    {

        /// <summary>
        /// <inheritdoc cref="JobCenterUploader.Interface.API.ITeilnehmerAPI.InsertTeilnehmer">
        ///     <param name="Teilnehmer" />
        ///     <param name="Berater" />
        /// </inheritdoc>
        /// </summary>
        public static Data.Stammdaten.PISA Adapt(IAuftragID Auftrag, IPerson Teilnehmer, IAdresse Adresse, string Landkurzname, string BAkundennummer, int? AnzahlKinder, string Familienstand, Data.Subadmin.PISA Berater)
        {
            // Berater is dereferenced here, because its renvarensubadmin.PARTNER_ID becomes
            // SUBADMIN_ID.
            return Adapt(Auftrag, new PersonWithAdresseWrapper(Teilnehmer, Adresse), 
                Configuration.DatabaseName, Landkurzname, BAkundennummer, AnzahlKinder, Familienstand, Berater.renvarensubadmin.PARTNER_ID);
        }

        /// <summary>
        /// <inheritdoc cref="JobCenterUploader.Interface.API.ITeilnehmerAPI.InsertTeilnehmer">
        ///     <param name="Teilnehmer" />
        /// </inheritdoc>
        /// </summary>
        public static Data.Stammdaten.PISA Adapt<IPersonWithAdresse>(IAuftragID Auftrag, IPersonWithAdresse Teilnehmer, string DatabaseName, string Landkurzname, string BAkundennummer, int? AnzahlKinder, string Familienstand, string BeraterJ4U_ID)
            where IPersonWithAdresse :
            IPerson,
            IAdresse
        {
            Data.Stammdaten.PISA tn = new Data.Stammdaten.PISA();
            // PARTNER_ID uses the same PID|database|id format as the applicant record, so both
            // payloads name one person by the same id. KINDER holds the count as text, for example
            // 2 becomes "2", or null when the count is unknown.
            tn.renvarenstammdaten = new renvarenstammdaten()
            {
                VERANSTALTUNG_ID = Auftrag.VERANSTALTUNG_ID,
                BEARBEITERGRUPPE_ID = Auftrag.BEARBEITERGRUPPE_ID,
                PARTNER_ID = Converter.PersonIDConvert(DatabaseName, Teilnehmer),
                SUBADMIN_ID = BeraterJ4U_ID,
                TITEL = Teilnehmer.Titel.TrimString(255),
                VORNAME = Teilnehmer.Vorname.TrimString(255),
                NACHNAME = Teilnehmer.Nachname.TrimString(255),
                KUNDENNUMMER = BAkundennummer,
                KINDER = AnzahlKinder.HasValue ? AnzahlKinder.GetValueOrDefault().ToString() : null,
                STAATSANGEHOERIGKEIT = Landkurzname,
                GEBURTSORT = Teilnehmer.Geburtsort
            };

            // Gender is written, and its Specified flag set, only for values below 2. Null or
            // larger values leave it out instead of using the converter's Item0 fallback.
            if (Teilnehmer.Geschlecht != null)
            {
                if (Teilnehmer.Geschlecht < 2)
                {
                    tn.renvarenstammdaten.GESCHLECHT = Converter.GeschlechtTeilnehmerConvert(Teilnehmer.Geschlecht);
                    tn.renvarenstammdaten.GESCHLECHTSpecified = true;
                }
            }

            // Parsed like Converter.FamilienstandConvert, but without the ledig fallback: empty or
            // unmatched text leaves the field unspecified.
            if (!string.IsNullOrEmpty(Familienstand) && Enum.TryParse(Familienstand.ToLower().Replace(" ", ""), out renvarenstammdatenFAMILIENSTAND famState))
            {
                tn.renvarenstammdaten.FAMILIENSTAND = famState;
                tn.renvarenstammdaten.FAMILIENSTANDSpecified = true;
            }

            // The birth date is marked as specified only when it is known.
            if(Teilnehmer.Geburtsdatum.HasValue)
            {
                tn.renvarenstammdaten.GEBURTSDATUM = Teilnehmer.Geburtsdatum.Value;
                tn.renvarenstammdaten.GEBURTSDATUMSpecified = true;
            }

            AddressAdapter.Adapt(tn.renvarenstammdaten, Teilnehmer);

            return tn;
        }
    }
}
