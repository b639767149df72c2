/*
 * Maps one company address as a single row of AdressenBase joined to FirmenAdressen, FirmenBase
 * and, where present, Betriebe. The query comes from the class attributes, which the LoadClassBase
 * base class reads in its Load, Insert, Update and Reload calls. Nested subclasses add WHERE and
 * TOP filters for lookup by ID, by company, by category and for paging. After loading, SetData
 * attaches the address book, the feature values and the reference numbers, which no column mapping
 * fills. Editing goes through KeepChanges, Restore and HasChanges, and Save inserts or updates the
 * address before it saves its features. Strasse_HausNr reads street and house number joined by a
 * space, and its regex splits text back into them: "Hauptstr. 12a" gives AnschriftStrasse
 * "Hauptstr." and AnschriftHausNr "12a".
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using QZ = Priletra.life.data;

namespace Priletra.life
{
    /// <summary>
    /// AdressenBase and FirmenAdressen both accept inserts, and the WHERE ties them one to one by
    /// equal ID. Betriebe is joined left outer, so companies with no Betriebe row still load, with
    /// every Betriebe column null. The WHERE also drops rows whose address or company is flagged
    /// deleted.
    /// </summary>
    [QZ.FROM(QBASE.AdressenBase, AllowInsert = true)]
    [QZ.FROM(QBASE.FirmenAdressen, AllowInsert = true)]
    [QZ.JOIN(QBASE.FirmenAdressen, QBASE.FirmenBase, "FirmenAdressen.FirmaId = FirmenBase.ID")]
    [QZ.JOIN(QBASE.FirmenBase, QBASE.Betriebe, "FirmenBase.ID = Betriebe.ID", QZ.JOIN.Jointype.LeftOuter)]
    [QZ.WHERE(QZ.WHERE.WhereMode.Both, new object[] { QBASE.AdressenBase, "ID = ", QBASE.FirmenAdressen, "ID", " AND ", QBASE.AdressenBase, "TechDatenGeloescht", " = 0 ", " AND ", QBASE.FirmenBase, "TechDatenGeloescht", " = 0 " })]
    public class AdresseDataModel : QZ.LoadClassBase, IAdressbuchDataModel<FilterFelderAdressenDataModel>
    {
        /// <summary>CHAR(30), the separator of the packed columns below; the readers split on it.</summary>
        public const char SEPARATOR = '\u001E';

        #region Kundenreferenzen
        // The reference-number fields below have no COLUMN mapping, so they are null after a plain
        // load and are only filled by ApplyReferenceNumbers during SetData.
        private string _Kundennummer; // = 2
        public string Kundennummer { get { return _Kundennummer; } }

        private string _BamfKennung; // = 4
        public string BamfKennung { get { return _BamfKennung; } }

        private string _Aktenzeichen; // = 9
        public string Aktenzeichen { get { return _Aktenzeichen; } }

        // DebitorNr and GkvBetriebsnummer have setters and internal fields, unlike the other
        // reference numbers, but the next SetData call overwrites them from the reference list.
        internal string _DebitorNr; // = 10
        public string DebitorNr { get { return _DebitorNr; } set { _DebitorNr = value; } }

        private string _KreditorNr; // = 11
        public string KreditorNr { get { return _KreditorNr; } }

        private string _Betriebsnummer; // = 17
        public string Betriebsnummer { get { return _Betriebsnummer; } }

        internal string _GkvBetriebsnummer; // = 18
        public string GkvBetriebsnummer { get { return _GkvBetriebsnummer; } set { _GkvBetriebsnummer = value; } }

        private string _Steuernummer; // = 19
        public string Steuernummer { get { return _Steuernummer; } }

        private string _UmsatzsteuerIdentifikationsnummer; // = 20
        public string UmsatzsteuerIdentifikationsnummer { get { return _UmsatzsteuerIdentifikationsnummer; } }

        private string _Arbeitsamtnummer; // = 22
        public string Arbeitsamtnummer { get { return _Arbeitsamtnummer; } }

        private string _Registerinformationen; // = 24
        public string Registerinformationen { get { return _Registerinformationen; } }

        private string _DUNSNummer; // = 25
        public string DUNSNummer { get { return _DUNSNummer; } }

        private string _GLNNummer; // = 26
        public string GLNNummer { get { return _GLNNummer; } }

        private string _SWIFT_BIC; // = 27
        public string SWIFT_BIC { get { return _SWIFT_BIC; } }

        private string _Institutionskennzeichen; // = 28
        public string Institutionskennzeichen { get { return _Institutionskennzeichen; } }
        #endregion

        // An ID of 0 marks an address that has not been inserted yet; Save uses it to choose
        // between insert and update.
        [ORDER]
        [COLUMN(QBASE.AdressenBase, "ID", ID = true)]
        public int ID { get; set; }
        #region Firmen
        // InsertIDFrom names AdressenBase, so the FirmenAdressen row is inserted with the
        // AdressenBase key, which keeps the class WHERE's ID equality true for new rows.
        [COLUMN(QBASE.FirmenAdressen, "ID", ID = true, InsertIDFrom = "QBASE.AdressenBase")]
        public int AdrID { get; set; }

        // The company ID; ApplyReferenceNumbers matches reference numbers against it, and
        // LoadByKontaktID filters by it.
        [COLUMN(QBASE.FirmenAdressen, "FirmaId")]
        public int KontaktID { get; set; }
        #endregion  
        #region Betriebe
        // Null both when the ranking is unset and when the company has no Betriebe row, because of
        // the left outer join.
        [COLUMN(QBASE.Betriebe, "RankingWert")]
        public double? Rating { get; set; }
        #endregion
        #region FirmenBase
        // Company columns are marked Insert = false: they are read through the join but never
        // written when an address is inserted.
        [COLUMN(QBASE.FirmenBase, "Anzeigename", Insert = false)]
        public string Anzeigename { get; set; }

        [COLUMN(QBASE.FirmenBase, "FirmennameName1", Insert = false)]
        public string FirmennameName1 { get; set; }

        [COLUMN(QBASE.FirmenBase, "FirmennameName2", Insert = false)]
        public string FirmennameName2 { get; set; }

        // Builds "Nachname, Vorname" and falls back to the other part when one is null or blank.
        // For example, Vorname "X" and Nachname "Y" give "Y, X", and a blank Vorname gives "Y". If
        // both are null, the first branch returns the null Nachname.
        [COLUMN("CASE WHEN FirmenBase.NameVorname IS NULL OR LTRIM(FirmenBase.NameVorname) = '' THEN FirmenBase.NameNachname WHEN FirmenBase.NameNachname IS NULL OR LTRIM(FirmenBase.NameNachname) = '' THEN FirmenBase.NameVorname ELSE FirmenBase.NameNachname+', '+FirmenBase.NameVorname END", Insert = false)]
        public string NameString { get; set; }
        #endregion
        #region AdressenBase
        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "Anzeigename")]
        public string AdresseName { get; set; }

        [CHANGEABLE][COLUMN(QBASE.FirmenAdressen, "FirmennameName1")]
        public string AdresseFirmenname1 { get; set; }

        [CHANGEABLE][COLUMN(QBASE.FirmenAdressen, "FirmennameName2")]
        public string AdresseFirmenname2 { get; set; }

        [CHANGEABLE][COLUMN(QBASE.FirmenAdressen, "NameAnrede")]
        public string AdressePersonnameAnrede { get; set; }

        [CHANGEABLE][COLUMN(QBASE.FirmenAdressen, "NameTitel")]
        public string AdressePersonnameTitel { get; set; }

        [CHANGEABLE][COLUMN(QBASE.FirmenAdressen, "NameVorname")]
        public string AdressePersonnameVorname { get; set; }

        [CHANGEABLE][COLUMN(QBASE.FirmenAdressen, "NameNachname")]
        public string AdressePersonnameNachname { get; set; }

        // Regex: diese (?<Name>) Konstruktion ist ein named group.
        [CHANGEABLE(QBASE.AdressenBase, @"^(?<AnschriftStrasse>.*?)\s*(?=.{0,16}$)(?<AnschriftHausNr>[0-9][0-9/\-⅛¼⅓⅜½⅝⅔¾⅞]*[^0-9]*)?$")]
        [COLUMN("CASE WHEN (AdressenBase.AnschriftStrasse IS NULL OR LTRIM(AdressenBase.AnschriftStrasse) = '') AND AdressenBase.AnschriftHausNr IS NULL THEN '' WHEN AdressenBase.AnschriftStrasse IS NULL OR LTRIM(AdressenBase.AnschriftStrasse) = '' THEN AdressenBase.AnschriftHausNr WHEN AdressenBase.AnschriftHausNr IS NULL OR LTRIM(AdressenBase.AnschriftHausNr) = '' THEN AdressenBase.AnschriftStrasse ELSE AdressenBase.AnschriftStrasse + ' ' + AdressenBase.AnschriftHausNr END")]
        public string Strasse_HausNr { get; set; }

        [CHANGEABLE(QBASE.AdressenBase, 15)]
        [COLUMN(QBASE.AdressenBase, "AnschriftPlz")]
        public string AnschriftPlz { get; set; }

        [CHANGEABLE(QBASE.AdressenBase, 100)]
        [COLUMN(QBASE.AdressenBase, "AnschriftOrt")]
        public string AnschriftOrt { get; set; }

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "AnschriftPostfach")]
        public string AnschriftPostfach { get; set; }

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "AnschriftZustellzusatz")]
        public string AnschriftZustellzusatz { get; set; }

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "BundeslandID")]
        public int? BundeslandID { get; set; }

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "LandID")]
        public int? LandID { get; set; }

        #region Kommunikation
        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "KommunikationTelefon1")]
        public string Telefon1 { get; set; }

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "KommunikationTelefon2")]
        public string Telefon2 { get; set; }

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "KommunikationMobil1")]
        public string Mobil1 { get; set; }

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "KommunikationMobil2")]
        public string Mobil2 { get; set; }

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "KommunikationEMail1")]
        public string EMail1 { get; set; }

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "KommunikationEMail2")]
        public string EMail2 { get; set; }

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "KommunikationHomepage")]
        public string Homepage { get; set; }

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "KommunikationTelefax")]
        public string Telefax { get; set; }
        #endregion

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "GueltigkeitVon")]
        public DateTime? GueltigkeitVon { get; set; }

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "GueltigkeitBis")]
        public DateTime? GueltigkeitBis { get; set; }

        #region TechDaten
        // Packs ten audit values into one string, in the order created, changed, deleted and
        // archived, separated by CHAR(30), which SEPARATOR matches. Dates use style 126, an ISO
        // 8601 text. Nulls in the last nine values become empty strings and flags become '1' or
        // '0', so a reader can split by position. A never-changed row has empty third and fourth
        // parts.
        [COLUMN("CONVERT(varchar, AdressenBase.TechDatenErstelltDatum, 126)+CHAR(30)+CASE WHEN AdressenBase.TechDatenErstelltUser IS NULL THEN '' ELSE AdressenBase.TechDatenErstelltUser END+CHAR(30)+CASE WHEN AdressenBase.TechDatenGeaendertDatum IS NULL THEN '' ELSE CONVERT(varchar, AdressenBase.TechDatenGeaendertDatum, 126) END+CHAR(30)+CASE WHEN AdressenBase.TechDatenGeaendertUser IS NULL THEN '' ELSE AdressenBase.TechDatenGeaendertUser END+CHAR(30)+CASE WHEN AdressenBase.TechDatenGeloescht = 1 THEN '1' ELSE '0' END+CHAR(30)+CASE WHEN AdressenBase.TechDatenGeloeschtDatum IS NULL THEN '' ELSE CONVERT(varchar, AdressenBase.TechDatenGeloeschtDatum, 126) END+CHAR(30)+CASE WHEN AdressenBase.TechDatenGeloeschtUser IS NULL THEN '' ELSE AdressenBase.TechDatenGeloeschtUser END+CHAR(30)+CASE WHEN AdressenBase.TechDatenArchiviert = 1 THEN '1' ELSE '0' END+CHAR(30)+CASE WHEN AdressenBase.TechDatenArchiviertDatum IS NULL THEN '' ELSE CONVERT(varchar, AdressenBase.TechDatenArchiviertDatum, 126) END+CHAR(30)+CASE WHEN AdressenBase.TechDatenArchiviertUser IS NULL THEN '' ELSE AdressenBase.TechDatenArchiviertUser END", Insert = false)]
        public string TechDatenFlat { get; set; }

        // Not nullable, so it holds DateTime's default until loaded or until Save stamps it on
        // insert.
        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "TechDatenErstelltDatum")]
        public DateTime TechDatenErstelltDatum { get; set; }

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "TechDatenErstelltUser")]
        public string TechDatenErstelltUser { get; set; }

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "TechDatenGeaendertDatum")]
        public DateTime? TechDatenGeaendertDatum { get; set; }

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "TechDatenGeaendertUser")]
        public string TechDatenGeaendertUser { get; set; }

        // The class WHERE excludes rows with this flag set, so loaded instances start with false
        // here.
        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "TechDatenGeloescht")]
        public bool TechDatenGeloescht { get; set; }

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "TechDatenGeloeschtDatum")]
        public DateTime? TechDatenGeloeschtDatum { get; set; }

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "TechDatenGeloeschtUser")]
        public string TechDatenGeloeschtUser { get; set; }

        [COLUMN(QBASE.AdressenBase, "TechDatenArchiviert")]
        public bool TechDatenArchiviert { get; set; }
        #endregion

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "IstHauptanschrift")]
        public bool IstHauptanschrift { get; set; }

        [CHANGEABLE][COLUMN(QBASE.AdressenBase, "IstKorrespondenzanschrift")]
        public bool IstKorrespondenzanschrift { get; set; }

        // Null when the company has no Betriebe row or no responsible staff member.
        [COLUMN(QBASE.Betriebe, "ZustaendigerMitarbeiter", Insert = false)]
        public int? MitarbeiterID { get; set; }

        // Unlike NameString, this only treats null parts as missing, not blank ones. The subquery
        // yields null when no non-deleted person matches the ID.
        [COLUMN("(SELECT CASE WHEN NameNachname IS NULL THEN NameVorname WHEN NameVorname IS NULL THEN NameNachname ELSE NameNachname+', '+NameVorname END FROM QBASE.PersonenBase WHERE ID = Betriebe.ZustaendigerMitarbeiter AND TechDatenGeloescht = 0)", Insert = false)]
        public string MitarbeiterName { get; set; }

        // Anrede, Titel, Vorname and Nachname joined by CHAR(30), with nulls turned into empty
        // strings, so a found person always gives four parts. The value is null when no
        // non-deleted person matches.
        [COLUMN("(SELECT CASE WHEN NameAnrede IS NULL THEN '' ELSE NameAnrede END+CHAR(30)+CASE WHEN NameTitel IS NULL THEN '' ELSE NameTitel END+CHAR(30)+CASE WHEN NameVorname IS NULL THEN '' ELSE NameVorname END+CHAR(30)+CASE WHEN NameNachname IS NULL THEN '' ELSE NameNachname END FROM QBASE.PersonenBase WHERE ID = Betriebe.ZustaendigerMitarbeiter AND TechDatenGeloescht = 0)", Insert = false)]
        public string MitarbeiterNameParts { get; set; }

        // Holds the Betriebe flag KontaktNurZustaendigerMitarbeiter, and is null when there is no
        // Betriebe row.
        [COLUMN(QBASE.Betriebe, "KontaktNurZustaendigerMitarbeiter", Insert = false)]
        public bool? Sperre { get; set; }

        [COLUMN(QBASE.Betriebe, "IstAusbildungsbetrieb", Insert = false)]
        public bool? IstAusbildungsbetrieb { get; set; }

        [COLUMN(QBASE.Betriebe, "IstPraktikumsbetrieb", Insert = false)]
        public bool? IstPraktikumsbetrieb { get; set; }

        [COLUMN(QBASE.Betriebe, "BerufsfeldSekundaer", Insert = false)]
        public int? Berufsfeld2 { get; set; }

        [COLUMN(QBASE.Betriebe, "BerufsfeldPrimaer", Insert = false)]
        public int? Berufsfeld1 { get; set; }

        [COLUMN(QBASE.Betriebe, "BrancheID", Insert = false)]
        public int? BrancheID { get; set; }

        // True exactly when the left outer join found a Betriebe row. Unlike the nullable Betriebe
        // flags around it, it is never null.
        [COLUMN("CASE WHEN Betriebe.ID IS NULL THEN CAST(0 as bit) ELSE CAST(1 as bit) END", Insert = false)]
        public bool IstBetrieb { get; set; }

        [COLUMN(QBASE.Betriebe, "Wz2008Code", Insert = false)]
        public string Wkz2008Code { get; set; }
        #endregion
        #region BetriebeAusbildungsberufe
        // FOR XML PATH concatenates ",Beruf" fragments and STUFF deletes the first character, so
        // rows "A" and "B" give ",A,B", which becomes "A,B". No rows give null. With no ORDER BY,
        // the order of the list is not fixed.
        [COLUMN("STUFF((SELECT ',' + Berufsbezeichnung FROM QBASE.BetriebeAusbildungsberufe WHERE BetriebID = Betriebe.ID FOR XML PATH ('')),1,1,'')", Insert = false)]
        public string Ausbildungsberufe { get; set; }
        #endregion
        #region BetriebeTätigkeiten
        // Same comma-list technique as Ausbildungsberufe, over BetriebeTätigkeiten for this
        // company.
        [COLUMN("STUFF((SELECT ',' + Tätigkeit FROM QBASE.BetriebeTätigkeiten WHERE BetriebID = Betriebe.ID FOR XML PATH ('')),1,1,'')", Insert = false)]
        public string Tätigkeiten { get; set; }
        #endregion


        #region Filterfelder
        // Feature values keyed by FilterfeldID. The field is null until SetData assigns a
        // dictionary or GetFilterFeld creates one.
        internal Dictionary<int, FilterFelderAdressenDataModel> Filterfelder;

        // Returns the display value of one feature for this address. A feature not present yet
        // gets a new empty model, which is cached, so a later Save also passes it to its Save
        // call.
        public object GetFilterFeld(FilterFeldColumn Merkmal)
        {
            // Addresses loaded without SetData, for example through LoadByIDWithoutMerkmale, reach
            // here with no dictionary.
            if (Filterfelder == null)
            {
                Filterfelder = new Dictionary<int, FilterFelderAdressenDataModel>();
            }

            FilterFelderAdressenDataModel Model;
            if (Filterfelder.ContainsKey(Merkmal.ID))
            {
                Model = Filterfelder[Merkmal.ID];
            }
            else
            {
                // For an address that is not saved yet, this.ID is 0 here; Save rewrites AdresseID
                // after the insert.
                Model = new FilterFelderAdressenDataModel
                {
                    AdresseID = this.ID,
                    FilterfeldID = Merkmal.ID
                };
                Filterfelder.Add(Merkmal.ID, Model);
            }

            // Takes the first non-null of four values: the entry's display text, the converted
            // entry, the feature's default display text, and the converted default. When an entry
            // has no display text, the converted Eintrag is used.
            return Model.EintragDisplayText ?? Merkmal.Convert(Model.Eintrag) ?? Merkmal.StandardWertDisplayText ?? Merkmal.Convert(Merkmal.StandardWert);
        }
        #endregion
        #region Adressbuch
        // Set only by SetData; plain loads leave it null.
        public AdressbuchViewModel Adressbuch;
        // Assigns the caller's dictionary itself, replacing any features cached earlier, then
        // derives all reference-number fields from the list.
        public void SetData(AdressbuchViewModel Adressbuch, Dictionary<int, FilterFelderAdressenDataModel> Filterfelder, IEnumerable<Referenznummern> ReferenceNumbers)
        {
            this.Adressbuch = Adressbuch;
            this.Filterfelder = Filterfelder;
            this.ApplyReferenceNumbers(ReferenceNumbers);
        }
        // For each of fifteen kinds, keeps the Wert of the single entry whose FirmaID equals
        // KontaktID and whose Art.EnumID is that kind. No match leaves the field null, and two
        // matches make SingleOrDefault throw InvalidOperationException. Each entry needs FirmaID
        // set and Art loaded, which LoadByKontaktID ensures with its HasValue filter and
        // Include("Art").
        private void ApplyReferenceNumbers(IEnumerable<Referenznummern> ReferenceNumbers)
        {
            _Kundennummer = (ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == this.KontaktID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.KundenNr))?.Wert;
            _BamfKennung = (ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == this.KontaktID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.BamfKennung))?.Wert;
            _Aktenzeichen = (ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == this.KontaktID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.Aktenzeichen))?.Wert;
            _DebitorNr = (ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == this.KontaktID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.DebitorNr))?.Wert;
            _KreditorNr = (ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == this.KontaktID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.KreditorNr))?.Wert;
            _Betriebsnummer = (ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == this.KontaktID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.Betriebsnummer))?.Wert;
            _GkvBetriebsnummer = (ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == this.KontaktID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.GkvBetriebsnummer))?.Wert;
            _Steuernummer = (ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == this.KontaktID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.SteuerNr))?.Wert;
            _UmsatzsteuerIdentifikationsnummer = (ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == this.KontaktID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.UStIdNr))?.Wert;
            _Arbeitsamtnummer = (ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == this.KontaktID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.BANr))?.Wert;
            _Registerinformationen = (ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == this.KontaktID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.Register))?.Wert;
            _DUNSNummer = (ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == this.KontaktID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.DUNS))?.Wert;
            _GLNNummer = (ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == this.KontaktID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.GLN))?.Wert;
            _SWIFT_BIC = (ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == this.KontaktID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.SWIFT))?.Wert;
            _Institutionskennzeichen = (ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == this.KontaktID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.Institutionskennzeichen))?.Wert;
        }
        #endregion
        #region class AdresseDataModelByID
        // Filters on FirmenAdressen.ID = @p0 with TOP 1, where @p0 is the first element of the
        // argument array.
        [QZ.WHERE(QBASE.FirmenAdressen, "ID =", " @p0 "), QZ.TOP(1)]
        public class AdresseDataModelByID : AdresseDataModel { }

        // Returns null when no live address has that ID. Without SetData, the result has no
        // address book, no features and null reference numbers.
        public static AdresseDataModel LoadByIDWithoutMerkmale(QlDataContext db, int AdresseID)
        {
            return Load<AdresseDataModelByID>(db, new object[] { AdresseID }).FirstOrDefault();
        }

        // Runs the same lookup through QlDataContext.ExecuteFunction with the given context
        // instead of calling it directly.
        public static AdresseDataModel LoadSafeByIDWithoutMerkmale(QlDataContext db, int AdresseID)
        {
            return QlDataContext.ExecuteFunction(db, x => LoadByIDWithoutMerkmale(x, AdresseID));
        }
        #endregion
        #region class AdresseDataModelByKontaktID
        // Derives from the category class, so both filters apply: @p0 is the category, filled with
        // Adressbuch.ID, and @p1 is the company ID.
        [QZ.WHERE(QBASE.FirmenAdressen, "FirmaId =", " @p1 ")]
        public class AdresseDataModelByKontaktID : AdresseDataModelByKategorieID { }

        public static IEnumerable<AdresseDataModel> LoadByKontaktID(QlDataContext db, AdressbuchViewModel Adressbuch, int KontaktID)
        {
            // ToArray materializes the rows once, so the instances that get SetData are the same
            // ones returned.
            var Model = Load<AdresseDataModelByKontaktID>(db, new object[] { Adressbuch.ID, KontaktID }).ToArray();
            var Ids = Model.Select(x => x.ID).ToArray();

            // With no addresses, the feature and reference queries are skipped and an empty array
            // is returned.
            if (Ids.Any())
            {
                // Loads the features of all found addresses in one query. They are then split per
                // address, and ToDictionary throws if one address has two rows for the same
                // FilterfeldID.
                var Merkmal = Load<FilterFelderAdressenDataModel>(db, Array.Empty<object>(), new[] { Ids });
                // All addresses here belong to one company, so its live reference numbers are read
                // once, untracked and with Art included, and shared by every address.
                var Referenznummern = db.Referenznummern.Include("Art").Where(x => x.FirmaID.HasValue && x.FirmaID.Value == KontaktID && x.TechDaten.Geloescht == false).AsNoTracking().ToArray();
                foreach (var Adr in Model)
                    Adr.SetData(Adressbuch, Merkmal.Where(x => x.AdresseID == Adr.ID).ToDictionary(x => x.FilterfeldID), Referenznummern);
            }

            return Model;
        }

        public static IEnumerable<AdresseDataModel> LoadSafeByKontaktID(QlDataContext db, AdressbuchViewModel Adressbuch, int KontaktID)
        {
            return QlDataContext.ExecuteFunction(db, x => LoadByKontaktID(x, Adressbuch, KontaktID));
        }
        #endregion
        #region class AdresseDataModelActMandant
        // Filters on company ID = @p0 alone, without the category join.
        [QZ.WHERE(QBASE.FirmenAdressen, "FirmaId =", " @p0 ")]
        public class AdresseDataModelActMandant : AdresseDataModel { }
        #endregion
        #region class AdresseDataModelByKategorieID
        // Joins Kontakte and the category register so that only companies registered under
        // category @p0 are loaded.
        [QZ.JOIN(QBASE.FirmenBase, QBASE.Kontakte, "FirmenBase.ID = Kontakte.ID")]
        [QZ.JOIN(QBASE.Kontakte, QZ.FILTER.KontaktefilterReg, "Kontakte.ID = KontaktefilterReg.KontaktID")]
        [QZ.WHERE(QZ.FILTER.KontaktefilterReg, "KategorieID =", " @p0 ")]
        public class AdresseDataModelByKategorieID : AdresseDataModel { }
        #endregion
        #region class AdresseDataModelPaging
        // Keyset paging: adds FirmenAdressen.ID > @p2 and TOP @p1 to the category filter. For
        // example, @p1 = 50 and @p2 = 0 give up to 50 rows with an ID above 0, and passing the
        // last ID of that page as @p2 continues after it.
        [QZ.WHERE(QBASE.FirmenAdressen, "ID >", " @p2 "), QZ.TOP(" @p1 ")]
        public class AdresseDataModelPaging : AdresseDataModelByKategorieID { }
        #endregion
        #region Restore
        // Invoke on the dispatcher blocks the caller until RestoreValues has run on that
        // dispatcher's thread. Only this object's own values are restored; the features are not.
        public void Restore()
        {
            App.Dispatcher.Invoke(new Action(this.RestoreValues<AdresseDataModel>));
        }
        #endregion
        #region KeepChanges
        // Takes a snapshot of this object's values, then of each feature's. A null Filterfelder
        // skips the features.
        public void KeepChanges()
        {
            this.SaveValues<AdresseDataModel>();
            foreach (var Filterfeld in this.Filterfelder?.Values ?? Enumerable.Empty<FilterFelderAdressenDataModel>())
            {
                Filterfeld.KeepChanges();
            }
        }
        #endregion
        #region Refresh
        // Reloads only the mapped columns; the features, the address book and the reference
        // numbers stay as they are.
        public void Refresh(QlDataContext db)
        {
            this.Reload<AdresseDataModel>(db);
        }
        #endregion
        #region Save
        // An unsaved address is inserted. A saved one is updated only when HasChanges reports
        // edits, so an unchanged address keeps its old change stamp.
        public void Save(QlDataContext db)
        {
            if (this.ID == 0)
            {
                // The stamps are set before Insert so that they are part of the inserted row.
                this.TechDatenErstelltUser = MainModule.ActUser.Acronym;
                this.TechDatenErstelltDatum = DateTime.Now;

                this.Insert<AdresseDataModel>(db);

                foreach (var Filterfeld in this.Filterfelder?.Values ?? Enumerable.Empty<FilterFelderAdressenDataModel>())
                {
                    // Features created before the insert carry AdresseID 0, so this loop relies on
                    // Insert having set this.ID.
                    Filterfeld.AdresseID = this.ID;
                }
            }
            else if (this.HasChanges<AdresseDataModel>() == true)
            {
                // The stamp is set after HasChanges was checked, so the stamp alone never triggers
                // an update.
                this.TechDatenGeaendertUser = MainModule.ActUser.Acronym;
                this.TechDatenGeaendertDatum = DateTime.Now;

                this.Update<AdresseDataModel>(db);
            }

            // Runs after the address insert or update so features of a new address already carry
            // its ID; a null Filterfelder means there are no features to save.
            foreach (var Filterfeld in this.Filterfelder?.Values ?? Enumerable.Empty<FilterFelderAdressenDataModel>())
            {
                Filterfeld.Save(db);
            }
        }
        #endregion
    }
}
