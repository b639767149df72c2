/*
 * Describes, through attributes, a query that reads at most one row for a participation record
 * given by its id. The row holds dates and order id from Teilnahmeverlauf, names from
 * PersonenBase, person fields from PersonenInfos and one field from Massnahmeergebnisse. Load runs
 * the query through the base class with the id as parameter @p0 and returns the first row or null.
 * LoadSafe wraps that call in ExecuteFunction on the given context.
 */
using Priletra.life.data;
using Priletra.life.data;

namespace Priletra.life.Content.Doku.Leistungserfassung.LBR
{
    /// <summary>
    /// Both outer joins keep the row when no result or no PersonenInfos row exists. Only results
    /// without a section id are joined, and the WHERE keeps rows whose PersonenInfos is either not
    /// deleted or missing entirely.
    /// </summary>
    [TOP(1)]
    [FROM(QBASE.Teilnahmeverlauf)]
    [JOIN(QBASE.Teilnahmeverlauf, ZALLELIO.Massnahmeergebnisse, "Teilnahmeverlauf.ID = Massnahmeergebnisse.TeilnahmeverlaufID AND TeilnahmeverlaufAbschnittID IS NULL ", JOIN.Jointype.LeftOuter)]
    [JOIN(QBASE.Teilnahmeverlauf, QBASE.PersonenBase, 11)]
    [JOIN(QBASE.PersonenBase, QBASE.PersonenInfos, 1, JOIN.Jointype.LeftOuter)]
    [WHERE(QBASE.Teilnahmeverlauf, "ID =", " @p0 ", " AND ", "(", QBASE.PersonenInfos, "TechDatenGeloescht", " = 0 ", " OR ", QBASE.PersonenInfos, "PersonID", " IS NULL ", ")")]
    internal class LoadLbrDatenClass : LoadClassBase
    {
        [COLUMN(QBASE.Teilnahmeverlauf, "AuftragID")]
        public int? AuftragID { get; set; }

        [COLUMN(QBASE.Teilnahmeverlauf, "ZeitraumVon")]
        public DateTime? Eintritt { get; set; }

        [COLUMN(QBASE.Teilnahmeverlauf, "ZeitraumBis")]
        public DateTime? Austritt { get; set; }

        [COLUMN(QBASE.PersonenBase, "NameNachname")]
        public string Nachname { get; set; }

        [COLUMN(QBASE.PersonenBase, "NameVorname")]
        public string Vorname { get; set; }

        [COLUMN(QBASE.PersonenInfos, "RvATAD")]
        public string RvATAD { get; set; }

        [COLUMN(QBASE.PersonenInfos, "RvMSATNR")]
        public string RvMSATNR { get; set; }

        [COLUMN(QBASE.PersonenInfos, "RvDF")]
        public string RvDF { get; set; }

        [COLUMN(QBASE.PersonenInfos, "RvBereichsnummer")]
        public string RvBereichsnummer { get; set; }

        [COLUMN(QBASE.PersonenInfos, "Rentenversicherungsnummer")]
        public string Rentenversicherungsnummer { get; set; }

        [COLUMN(ZALLELIO.Massnahmeergebnisse, "RvEW")]
        public string RvEW { get; set; }

        public static LoadLbrDatenClass? Load(QlDataContext db, int TvID)
        {
            return Load<LoadLbrDatenClass>(db, new object[] { TvID }).FirstOrDefault();
        }

        public static LoadLbrDatenClass? LoadSafe(QlDataContext db, int TvID)
        {
            return db.ExecuteFunction(x => Load(x, TvID));
        }
    }
}
