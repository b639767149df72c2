/*
 * Describes, through attributes, a query that loads LBR data for one Teilnahmeverlauf: its period,
 * the person's name, the Rv fields from PersonenInfos and RvEW from Massnahmeergebnisse. At most
 * one row is read, filtered by ID and excluding persons marked TechDatenGeloescht, unless no
 * PersonenInfos row exists. Load passes the id as the only parameter, and LoadSafe runs Load
 * through QlDataContext.ExecuteFunction.
 */
using Priletra.life.data.EntityClasses;
using System;
using System.Linq;

using Priletra.life.data;
using Priletra.life.data;
using Priletra.life.Core.ValueObjects;

namespace Priletra.life.Content.Doku.Leistungserfassung.LBR
{
    [TOP(1)]
    [FROM(QBASE.Teilnahmeverlauf)]

    [JOIN(QBASE.Teilnahmeverlauf, ZALLELIO.Massnahmeergebnisse, "Teilnahmeverlauf.ID = Massnahmeergebnisse.TeilnahmeverlaufID AND TeilnahmeverlaufAbschnittID IS NULL ", JOIN.Jointype.LeftOuter)]
    [JOIN(QBASE.Teilnahmeverlauf, QBASE.PersonenBase, 11)]
    [JOIN(QBASE.PersonenBase, QBASE.PersonenInfos, 1, JOIN.Jointype.LeftOuter)]

    [WHERE(QBASE.Teilnahmeverlauf, "ID =", " @p0 ", " AND ", "(", QBASE.PersonenInfos, "TechDatenGeloescht", " = 0 ", " OR ", QBASE.PersonenInfos, "PersonID" , " IS NULL ", ")")]
    public class LoadLBRDatenClass : LoadClassBase
    {
        [COLUMN(QBASE.Teilnahmeverlauf, nameof(AuftragID))]
        public int? AuftragID { get; set; }


        /// <summary>
        /// The period columns ZeitraumVon and ZeitraumBis are exposed as Eintritt and Austritt.
        /// </summary>
        [COLUMN(QBASE.Teilnahmeverlauf, "ZeitraumVon")]
        public DateTime? Eintritt { get; set; }

        [COLUMN(QBASE.Teilnahmeverlauf, "ZeitraumBis")]
        public DateTime? Austritt { get; set; }


        [COLUMN(QBASE.PersonenBase, "NameNachname")]
        public string Nachname { get; set; }
        [COLUMN(QBASE.PersonenBase, "NameVorname")]
        public string Vorname { get; set; }

        [COLUMN(QBASE.PersonenInfos, nameof(PersonenInfos.RvATAD))]
        public string RvATAD { get; set; }
        [COLUMN(QBASE.PersonenInfos, nameof(PersonenInfos.RvMSATNR))]
        public string RvMSATNR { get; set; }
        [COLUMN(QBASE.PersonenInfos, nameof(PersonenInfos.RvDF))]
        public string RvDF { get; set; }
        [COLUMN(QBASE.PersonenInfos, nameof(PersonenInfos.RvBereichsnummer))]
        public string RvBereichsnummer { get; set; }
        [COLUMN(QBASE.PersonenInfos, nameof(PersonenInfos.Rentenversicherungsnummer))]
        public string Rentenversicherungsnummer { get; set; }

        [COLUMN(ZALLELIO.Massnahmeergebnisse, "RvEW")]
        public string RvEW { get; set; }

        public static LoadLBRDatenClass Load(QlDataContext db, int TvID)
        {
            // FirstOrDefault returns null when no row matches the id.
            return Load<LoadLBRDatenClass>(db, new object[] { TvID })
                .FirstOrDefault();
        }

        public static LoadLBRDatenClass LoadSafe(QlDataContext db, int TvID)
        {
            return QlDataContext.ExecuteFunction<QlDataContext, LoadLBRDatenClass>(db, x => Load(x, TvID));
        }

    }
}
