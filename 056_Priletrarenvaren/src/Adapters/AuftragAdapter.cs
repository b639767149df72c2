using Priletra.renvaren.Data.Projekt;
using Priletra.renvaren.AdapterModels;

namespace Priletra.renvaren.Adapters
{
    /// <summary>
    /// Adapter for IAuftrag to renvarenprojekt
    /// </summary>
    public class AuftragAdapter
    {
        /// <summary>
        /// Adapte einen IAuftrag + IAdresse (muss ein IAuftragWithStandort sein) Typ auf den Renvarenprojekt Typ
        /// </summary>
        /// <typeparam name="IAuftragWithAdresse"></typeparam>
        /// <param name="AuftragWithStandort"></param>
        /// <param name="database"></param>
        /// <param name="AuftragBeraterID"></param>
        /// <param name="MaßnahmeNr"></param>
        /// <returns></returns>
        public static PISA Adapt<IAuftragWithAdresse>(IAuftragWithAdresse AuftragWithStandort, string database, int AuftragBeraterID, string MaßnahmeNr)
            where IAuftragWithAdresse : IAuftrag, IAdresse
        {
            // The numeric advisor id is turned into the portal's partner id string using the
            // database name, then the string overload does the mapping.
            return Adapt(AuftragWithStandort, database, Converter.PersonIDConvert(database, AuftragBeraterID), MaßnahmeNr);
        }

        /// <summary>
        /// Adapte IAuftrag + Berater + Standort auf den Renvarenprojekt Typ 
        /// </summary>
        /// <param name="Auftrag"></param>
        /// <param name="AuftragBerater"></param>
        /// <param name="LocationAddress">Muss aus dem AuftragBerater in die Konvertierung gelangen</param>
        /// <param name="MaßnahmeNr"></param>
        /// <returns></returns>
        public static PISA Adapt(IAuftrag Auftrag, Data.Subadmin.PISA AuftragBerater, IAdresse LocationAddress, string MaßnahmeNr)
            =>  Adapt(new AuftragWithAdresseWrapper(Auftrag, LocationAddress), Configuration.DatabaseName, AuftragBerater.renvarensubadmin.PARTNER_ID, MaßnahmeNr);
        

        /// <summary>
        /// Adapte einen IAuftrag + IAdresse (muss ein IAuftragWithStandort sein) Typ auf den Renvarenprojekt Typ (hier auch als String AuftragBeraterID)
        /// </summary>
        /// <typeparam name="IAuftragWithAdresse"></typeparam>
        /// <param name="AuftragWithStandort"></param>
        /// <param name="database"></param>
        /// <param name="AuftragBeraterID">PartnerID der Person</param>
        /// <param name="MaßnahmeNr"></param>
        /// <returns></returns>
        public static PISA Adapt<IAuftragWithAdresse>(IAuftragWithAdresse AuftragWithStandort, string database, string AuftragBeraterID, string MaßnahmeNr)
            where IAuftragWithAdresse : IAuftrag, IAdresse
        {

            // Each text field is cut to its column length before sending; the course name allows
            // 245 so that 10 characters remain for a customer-view suffix.
            PISA Event = new PISA
            {
                renvarenprojekt = new PISARenvarenprojekt
                {
                    VERANSTALTUNG_ID = Converter.AuftragIDConvert(database, AuftragWithStandort),
                    MASSNAHME_BEZ = ((IAuftrag)AuftragWithStandort).Anzeigename.TrimString(255), // BEZ => Anzeigename
                    MASSNAHME_NAME = AuftragWithStandort.Leistungstitel.TrimString(245), // 10 mehr für [kundenansicht]
                    MASSNAHME_NR = MaßnahmeNr.TrimString(255),
                    KURSORT = ((IAdresse)AuftragWithStandort).Anzeigename.TrimString(255),
                    PARTNER_ID = AuftragBeraterID,
                    BEARBEITERGRUPPE_ID = Converter.StandortIDConvert(database, AuftragWithStandort)
                }
            };

            // Start and end dates are set only when present; a missing date leaves the property at
            // its default instead of writing a value.
            if (AuftragWithStandort.ZeitraumVon.HasValue)
                Event.renvarenprojekt.MASSNAHME_VON = AuftragWithStandort.ZeitraumVon.Value;

            if (AuftragWithStandort.ZeitraumBis.HasValue)
                Event.renvarenprojekt.MASSNAHME_BIS = AuftragWithStandort.ZeitraumBis.Value;

            return Event;
        }

    }
}
