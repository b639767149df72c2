/*
 * Maps rows of EMAW.Ereignisse onto LoadEmawEreignis through COLUMN attributes. The WHERE filter
 * is fed by positional parameters: @p0 (Mandant ID, -1 for all), @p1 (include recently deleted
 * rows) and @p2 (include archived rows). Save stamps the changing user and time and then calls
 * Update, but only when HasChanges reports changes. Derived classes add further WHERE conditions,
 * and LoadEmawEreignisByMaxArchiviertforXMonth supplies the parameters in that order plus @p3 for
 * its month window.
 */
using System;
using System.Collections.Generic;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;

namespace Priletra.life
{
    [FROM(EMAW.Ereignisse)]
    [WHERE("(", " @p0 ", "= -1", " OR ", EMAW.Ereignisse, "MandantID = ", " @p0 ", ")",
    " AND ", "((", " @p1 ", " = 1 ", " AND ", "DateADD(d, 90, ", EMAW.Ereignisse, "[TechDatenGeloeschtDatum]) >= CURRENT_TIMESTAMP)", " OR ", EMAW.Ereignisse, "TechDatenGeloescht", " = 0 ", ")",
    " AND ", "(", " @p2 ", " = 1 ", " OR ", EMAW.Ereignisse, "TechDatenArchiviert", " = 0 ", ")")]
    public class LoadEmawEreignis : LoadClassBase
    {
        [COLUMN(EMAW.Ereignisse, "EreignisID", ID=true)]
        public Guid EreignisID { get; set; }

        [COLUMN(EMAW.Ereignisse, "EmawVersion")]
        public string EmawVersion { get; set; }

        [COLUMN(EMAW.Ereignisse, "EreignisDatum")]
        public DateTime EreignisDatum { get; set; }

        [COLUMN(EMAW.Ereignisse, "EreignisArt")]
        public string? EreignisArt { get; set; }

        [COLUMN(EMAW.Ereignisse, "Uebertragungszeit")]
        public DateTime Uebertragungszeit { get; set; }

        /// <summary>
        /// Holds the raw text last assigned through KundeCosachIDString, and keeps it even when it
        /// is not a valid Guid.
        /// </summary>
        private string? _KundeCosachIDString;

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "KundeCoSachID")]
        public string? KundeCosachIDString
        {
            // The typed KundeCosachID wins when present; the stored text is returned only while it
            // is null.
            get => KundeCosachID?.ToString() ?? _KundeCosachIDString;
            set
            {
                _KundeCosachIDString = value;
                // The text fills KundeCosachID only if that is still null and the text parses. So
                // "abc" leaves it null, and a Guid that is already set is never overwritten.
                if (KundeCosachID == null && Guid.TryParse(_KundeCosachIDString, out var value2)) KundeCosachID = value2;
            }
        }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "KundeCoSachID1")]
        public Guid? KundeCosachID { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "KundeBANr")]
        public string? KundeBANr { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "KundeName")]
        public string? KundeName { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "KundeVorname")]
        public string? KundeVorname { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "KundeGeschlecht")]
        public int? KundeGeschlecht { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "MassnahmeBezeichnung")]
        public string? MassnahmeBezeichnung { get; set; }

        /// <summary>
        /// _MassnahmeNr holds the assigned text; _MassnahmeNrChecked caches the number formatted
        /// from the four parts.
        /// </summary>
        private string? _MassnahmeNr;
        private string? _MassnahmeNrChecked;

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "MassnahmeNr")]
        public string? MassnahmeNr
        {
            get
            {
                // Once cached, the formatted value is returned even if the parts or the assigned
                // text change later, and the setter below no longer affects the result.
                if (_MassnahmeNrChecked != null) return _MassnahmeNrChecked;
                if (MaßnahmeMassnahmenummerAANr != null && MaßnahmeLfdNr != null && MaßnahmeQuelle != null && MaßnahmeMassnahmenummerJahr != null)
                {
                    // Only reached with all four parts set, so GetMRF takes its parts branch and
                    // does not read MassnahmeNr back.
                    _MassnahmeNrChecked = GetMRF().ToStringExtended();
                }
                return _MassnahmeNrChecked ?? _MassnahmeNr;
            }
            set
            {
                _MassnahmeNr = value;
            }
        }

        public MRF GetMRF()
        {
            if (MaßnahmeMassnahmenummerAANr != null && MaßnahmeLfdNr != null && MaßnahmeQuelle != null && MaßnahmeMassnahmenummerJahr != null)
            {
                return new MRF() { AANr = MaßnahmeMassnahmenummerAANr, LfdNr = MaßnahmeLfdNr, Quelle = MaßnahmeQuelle, Jahr = MaßnahmeMassnahmenummerJahr };
            }
            // Falls back to parsing MassnahmeNr when any of the four parts is null.
            return new MRF(MassnahmeNr);
        }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "MaßnahmeVergabeNr")]
        public string? VergabeNr { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "MaßnahmeMassnahmenummerAANr")]
        public int? MaßnahmeMassnahmenummerAANr { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "MaßnahmeLfdNr")]
        public int? MaßnahmeLfdNr { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "MaßnahmeQuelle")]
        public int? MaßnahmeQuelle { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "MaßnahmeMassnahmenummerJahr")]
        public int? MaßnahmeMassnahmenummerJahr { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "MaßnahmeLosNr")]
        public int? MaßnahmeLosNr { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "MaßnahmeLosLfdNr")]
        public int? MaßnahmeLosLfdNr { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "MassnahmeCosachID")]
        public Guid? MassnahmeCosachID { get; set; }

        [COLUMN(EMAW.Ereignisse, "TraegerBezeichnung")]
        public string? TraegerBezeichnung { get; set; }

        [COLUMN(EMAW.Ereignisse, "TraegerNr")]
        public string? TraegerNr { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "Status")]
        public int Status { get; set; }

        [COLUMN(EMAW.Ereignisse, "FehlerBA")]
        public string? FehlerBA { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "BezugID")]
        public Guid? BezugID { get; set; }

        [COLUMN(EMAW.Ereignisse, "DokumentID")]
        public int DokumentID { get; set; }

        #region TechDaten

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "Namenszusatz")]
        public string? Namenszusatz { get; set; }

        [COLUMN(EMAW.Ereignisse, "TechDatenErstelltDatum")]
        public DateTime TechDatenErstelltDatum { get; set; }

        [COLUMN(EMAW.Ereignisse, "TechDatenErstelltUser")]
        public string? TechDatenErstelltUser { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "TechDatenGeaendertDatum")]
        public DateTime? TechDatenGeaendertDatum { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "TechDatenGeaendertUser")]
        public string? TechDatenGeaendertUser { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "TechDatenGeloescht")]
        public bool TechDatenGeloescht { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "TechDatenGeloeschtDatum")]
        public DateTime? TechDatenGeloeschtDatum { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "TechDatenGeloeschtUser")]
        public string? TechDatenGeloeschtUser { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "TechDatenArchiviert")]
        public bool TechDatenArchiviert { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "TechDatenArchiviertDatum")]
        public DateTime? TechDatenArchiviertDatum { get; set; }

        [CHANGEABLE]
        [COLUMN(EMAW.Ereignisse, "TechDatenArchiviertUser")]
        public string? TechDatenArchiviertUser { get; set; }

        #endregion

        /// <summary>
        /// True when at least one attachment of this event has Signiert NULL or 0; an event without
        /// attachments yields false.
        /// </summary>
        [COLUMN("convert(bit, CASE WHEN EXISTS (SELECT * FROM EMAW.EreignisseAnlagen WHERE EreignisEreignisID = EMAW.Ereignisse.EreignisID AND (Signiert IS NULL OR Signiert = 0)) THEN 1 ELSE 0 END)")]
        public bool Unsigned { get; set; }

        /// <summary>
        /// True when at least one attachment row references this event.
        /// </summary>
        [COLUMN("convert(bit, CASE WHEN EXISTS (SELECT * FROM EMAW.EreignisseAnlagen WHERE EreignisEreignisID = EMAW.Ereignisse.EreignisID) THEN 1 ELSE 0 END)")]
        public bool HatAnlagen { get; set; }

        public void Refresh(QlDataContext db)
        {
            Reload<LoadEmawEreignis>(db);
        }

        public void Save(QlDataContext db)
        {
            // Without changes nothing is written and the change stamps stay as they were. With
            // changes, the user acronym and local time are set before Update runs.
            if (HasChanges<LoadEmawEreignis>())
            {
                TechDatenGeaendertUser = MainModule.ActUser.Acronym;
                TechDatenGeaendertDatum = DateTime.Now;
                Update<LoadEmawEreignis>(db);
            }
        }

        [WHERE(EMAW.Ereignisse, "Status IN ", " (SELECT ID FROM @IDList1) ")]
        public class LoadEmawEreignisStatus : LoadEmawEreignis
        {
        }
    }

    [WHERE("TechDatenArchiviert = 1", " AND ", "DateADD(m, ", " @p3 ", ", ", EMAW.Ereignisse, "[TechDatenArchiviertDatum]) >= CURRENT_TIMESTAMP")]
    public class LoadEmawEreignisByMaxArchiviertforXMonth : LoadEmawEreignis
    {
        public static IEnumerable<LoadEmawEreignis> Load(QlDataContext db, int Month, bool GelöschteLaden, bool ArchiviertLaden)
        {
            // The array order fixes @p0 to @p3. With no current Mandant the ID falls back to 0,
            // which filters on MandantID = 0 rather than the -1 that selects all.
            return Load<LoadEmawEreignisByMaxArchiviertforXMonth>(db, new object[] { MainModule.ActMandant?.ID ?? 0, GelöschteLaden, ArchiviertLaden, Month });
        }

        public static IEnumerable<LoadEmawEreignis> LoadSafe(QlDataContext db, int Month, bool GelöschteLaden, bool ArchiviertLaden)
        {
            return QlDataContext.ExecuteFunction(db, (x) => Load(x, Month, GelöschteLaden, ArchiviertLaden));
        }
    }
}
