/*
 * Builds one address-book row per contact person of a company contact, with its columns, joins and
 * filters declared as attributes over QBASE tables for LoadClassBase to turn into SQL. A row
 * appears only when the person and the company are not deleted and the company is registered in
 * the address-book category passed as @p0. Betriebe, Positionen and the correspondence address
 * (KA_Base) are left-joined, so their columns may be null. LoadByKontaktID loads the persons of
 * one company, fetches their filter-field values and the reference numbers of company and persons
 * in one query each, and hands each row its share through SetData, which fills the read-only
 * number properties. GetFilterFeld reads and caches filter-field values per person; KeepChanges
 * and Save also pass on to every cached filter field, while Restore acts on the row alone.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;

namespace Priletra.life
{
    [FROM(QBASE.PersonenBase)]
    [JOIN(QBASE.PersonenBase, QBASE.KontakteAnsprechpartner, "KontakteAnsprechpartner.ID = PersonenBase.ID")]
    [JOIN(QBASE.PersonenBase, QBASE.Positionen, "PersonenBase.PositionID = Positionen.ID", JOIN.Jointype.LeftOuter)]
    [JOIN(QBASE.KontakteAnsprechpartner, QBASE.Kontakte, "KontakteAnsprechpartner.KontakteId = Kontakte.ID")]
    [JOIN(QBASE.Kontakte, QBASE.FirmenBase, "Kontakte.ID = FirmenBase.ID")]
    [JOIN(QBASE.Kontakte, FILTER.KontaktefilterReg, "Kontakte.ID = KontaktefilterReg.KontaktID")]
    [JOIN(QBASE.Kontakte, QBASE.Betriebe, "Kontakte.ID = Betriebe.ID", JOIN.Jointype.LeftOuter)]
    [JOIN(QBASE.FirmenBase, "(SELECT PersonID, Base.* FROM [QBASE].[PersonenAdressen] AS Person JOIN [QBASE].[AdressenBase] AS Base ON Person.ID = Base.ID AND Base.TechDatenGeloescht = 0)", "KA_Base", "PersonenBase.ID = KA_Base.PersonID AND KA_Base.IstKorrespondenzanschrift = 1", JOIN.Jointype.LeftOuter)]

    [WHERE(QBASE.PersonenBase, "TechDatenGeloescht", " = 0 ", " AND ",
           QBASE.FirmenBase, "TechDatenGeloescht", " = 0 ", " AND ",
           FILTER.KontaktefilterReg, "KategorieID =", " @p0 "
        )]
    public partial class AnsprechpartnerDataModel : LoadClassBase, IAdressbuchDataModel<FilterFelderTnDataModel>
    {
        /// <summary>
        /// Hilfsfeld, das die im Laufe des Ladens aus den Filterfeldern gezogenen Werte zwischenspeichert, damit
        /// die Daten nicht 30x wiederholt aufgelöst werden müssen.
        /// </summary>
        internal System.Collections.Generic.Dictionary<int, FilterFelderTnDataModel> Filterfelder;

        public AdressbuchViewModel Adressbuch;

        /// <summary>
        /// Key of the person in PersonenBase. ApplyReferenceNumbers matches person-level numbers
        /// (PersonID) against it, and GetFilterFeld stamps it as PersonID on newly created
        /// filter-field entries.
        /// </summary>
        [ORDER]
        [COLUMN(QBASE.PersonenBase, "ID", ID = true)]
        public int ID { get; set; }
        /// <summary>
        /// Id of the company contact the person belongs to. ApplyReferenceNumbers matches
        /// company-level numbers (FirmaID) against it, so all persons of one company show the same
        /// company numbers.
        /// </summary>
        [COLUMN(QBASE.KontakteAnsprechpartner, "KontakteId")]
        public int KontaktID { get; set; }

        /// <summary>
        /// Company-level reference numbers: read-only, written only by ApplyReferenceNumbers, and
        /// null when the company has no number of that kind.
        /// </summary>
        private string _Kundennummer, _BamfKennung, _Aktenzeichen;
        public string Kundennummer { get { return _Kundennummer; } }
        public string BamfKennung { get { return _BamfKennung; } }
        public string Aktenzeichen { get { return _Aktenzeichen; } }

        /// <summary>
        /// Unlike the neighbouring numbers, DebitorNr and GkvBetriebsnummer can also be written
        /// from outside, through the property setter or the internal field.
        /// </summary>
        internal string _DebitorNr;
        public string DebitorNr { get { return _DebitorNr; } set { _DebitorNr = value; } }
        private string _KreditorNr;
        public string KreditorNr { get { return _KreditorNr; } }

        private string _Betriebsnummer;
        public string Betriebsnummer { get { return _Betriebsnummer; } }
        internal string _GkvBetriebsnummer;
        public string GkvBetriebsnummer { get { return _GkvBetriebsnummer; } set { _GkvBetriebsnummer = value; } }
        private string _Steuernummer, _UmsatzsteuerIdentifikationsnummer;
        public string Steuernummer { get { return _Steuernummer; } }
        public string UmsatzsteuerIdentifikationsnummer { get { return _UmsatzsteuerIdentifikationsnummer; } }

        /// <summary>
        /// More company-level numbers, filled by ApplyReferenceNumbers the same way as the fields
        /// above.
        /// </summary>
        private string _Arbeitsamtnummer, _Registerinformationen, _DUNSNummer, _GLNNummer, _SWIFT_BIC, _Institutionskennzeichen;
        public string Arbeitsamtnummer { get { return _Arbeitsamtnummer; } }
        public string Registerinformationen { get { return _Registerinformationen; } }
        public string DUNSNummer { get { return _DUNSNummer; } }
        public string GLNNummer { get { return _GLNNummer; } }
        public string SWIFT_BIC { get { return _SWIFT_BIC; } }
        public string Institutionskennzeichen { get { return _Institutionskennzeichen; } }

        //Die restlichen Nummern
        private string _BANr, _KundenNrAp, _BAMFAz, _AktenzeichenAp, _DebitorNrAp, _KreditorNrAp, _Personalnummer, _AbhAz, _BvaAz, _TgsAz, _SteuernummerAp, _BAMFAzEv, _BAMFAzWv;
        /// <summary>
        /// Person-level numbers, filled by ApplyReferenceNumbers by matching PersonID against ID
        /// rather than FirmaID against KontaktID.
        /// </summary>
        public string BANr { get { return _BANr; } }
        public string KundenNrAp { get { return _KundenNrAp; } }
        public string BAMFAz { get { return _BAMFAz; } }
        public string AktenzeichenAp { get { return _AktenzeichenAp; } }
        public string DebitorNrAp { get { return _DebitorNrAp; } }
        public string KreditorNrAp { get { return _KreditorNrAp; } }
        public string Personalnummer { get { return _Personalnummer; } }
        public string AbhAz { get { return _AbhAz; } }
        public string BvaAz { get { return _BvaAz; } }
        public string TgsAz { get { return _TgsAz; } }
        public string SteuernummerAp { get { return _SteuernummerAp; } }
        public string BAMFAzEv { get { return _BAMFAzEv; } }
        public string BAMFAzWv { get { return _BAMFAzWv; } }

        /// <summary>
        /// Betriebe is left-joined, so this and every other Betriebe column is null when the
        /// company has no Betriebe row.
        /// </summary>
        [COLUMN(QBASE.Betriebe, "RankingWert")]
        public double? Rating { get; set; }
        [COLUMN(QBASE.FirmenBase, "Anzeigename")]
        public string Anzeigename { get; set; }
        /// <summary>
        /// Lists the person's non-deleted company addresses: FOR XML PATH('') prefixes each name
        /// with ', ' and STUFF removes the first two characters, so "Nord" and "Süd" become "Nord,
        /// Süd". With no address the subquery yields NULL, and XML-special characters such as &amp;
        /// come back escaped.
        /// </summary>
        [COLUMN("STUFF((SELECT ', ' + Anzeigename FROM QBASE.AdressenBase JOIN QBASE.PersonenFirmenadressenReg ON FirmenadresseID = AdressenBase.ID WHERE PersonID = PersonenBase.ID AND PersonenFirmenadressenReg.TechDatenGeloescht = 0 AND AdressenBase.TechDatenGeloescht = 0 FOR XML PATH ('')),1,2,'')", Insert = false)]
        public string Standorte { get; set; }
        /// <summary>
        /// Company names come from FirmenBase, which the WHERE attribute limits to non-deleted
        /// companies.
        /// </summary>
        [COLUMN(QBASE.FirmenBase, "FirmennameName1")]
        public string FirmennameName1 { get; set; }
        [COLUMN(QBASE.FirmenBase, "FirmennameName2")]
        public string FirmennameName2 { get; set; }

        /// <summary>
        /// AUTOFIELD
        /// </summary>
        [COLUMN("CASE WHEN PersonenBase.NameVorname IS NULL OR LTRIM(PersonenBase.NameVorname) = '' THEN PersonenBase.NameNachname WHEN PersonenBase.NameNachname IS NULL OR LTRIM(PersonenBase.NameNachname) = '' THEN PersonenBase.NameVorname ELSE PersonenBase.NameNachname+', '+PersonenBase.NameVorname END")]
        public string NameString { get; set; }

        /// <summary>
        /// Raw name parts, read as stored without the blank handling that NameString applies.
        /// </summary>
        [COLUMN(QBASE.PersonenBase, "NameVorname")]
        public string Vorname { get; set; }
        [COLUMN(QBASE.PersonenBase, "NameNachname")]
        public string Nachname { get; set; }

        /// <summary>
        /// Joins street and house number with one space, e.g. "Hauptstr." and "5" give "Hauptstr.
        /// 5"; a blank part yields the other alone, and with no correspondence address (KA_Base all
        /// null) the first branch returns ''.
        /// </summary>
        [COLUMN("CASE WHEN (KA_Base.AnschriftStrasse IS NULL OR LTRIM(KA_Base.AnschriftStrasse) = '') AND KA_Base.AnschriftHausNr IS NULL THEN '' WHEN KA_Base.AnschriftStrasse IS NULL OR LTRIM(KA_Base.AnschriftStrasse) = '' THEN KA_Base.AnschriftHausNr WHEN KA_Base.AnschriftHausNr IS NULL OR LTRIM(KA_Base.AnschriftHausNr) = '' THEN KA_Base.AnschriftStrasse ELSE KA_Base.AnschriftStrasse + ' ' + KA_Base.AnschriftHausNr END")]
        public string Strasse_HausNr { get; set; }
        /// <summary>
        /// KA_Base is the person's non-deleted address flagged IstKorrespondenzanschrift = 1,
        /// left-joined, so these fields are null when the person has none.
        /// </summary>
        [COLUMN("KA_Base.AnschriftPlz")]
        public string AnschriftPlz { get; set; }
        [COLUMN("KA_Base.AnschriftOrt")]
        public string AnschriftOrt { get; set; }
        [COLUMN("KA_Base.AnschriftPostfach")]
        public string AnschriftPostfach { get; set; }
        [COLUMN("KA_Base.AnschriftZustellzusatz")]
        public string AnschriftZustellzusatz { get; set; }
        [COLUMN("KA_Base.BundeslandID")]
        public int? BundeslandID { get; set; }
        [COLUMN("KA_Base.LandID")]
        public int? LandID { get; set; }

        /// <summary>
        /// Communication data also comes from the correspondence address, not from the company
        /// record.
        /// </summary>
        [COLUMN("KA_Base.KommunikationTelefon1")]
        public string Telefon1 { get; set; }
        [COLUMN("KA_Base.KommunikationTelefon2")]
        public string Telefon2 { get; set; }
        [COLUMN("KA_Base.KommunikationMobil1")]
        public string Mobil1 { get; set; }
        [COLUMN("KA_Base.KommunikationMobil2")]
        public string Mobil2 { get; set; }
        [COLUMN("KA_Base.KommunikationEMail1")]
        public string EMail1 { get; set; }
        [COLUMN("KA_Base.KommunikationEMail2")]
        public string EMail2 { get; set; }
        [COLUMN("KA_Base.KommunikationHomepage")]
        public string Homepage { get; set; }
        [COLUMN("KA_Base.KommunikationTelefax")]
        public string Telefax { get; set; }

        /// <summary>
        /// Packs ten audit values into one string separated by CHAR(30): created date, created
        /// user, changed date and user, deleted flag, date and user, archived flag, date and user.
        /// Dates use style 126 (ISO 8601), nulls become '' and flags '1' or '0'.
        /// </summary>
        [COLUMN("CONVERT(varchar, PersonenBase.TechDatenErstelltDatum, 126)+CHAR(30)+CASE WHEN PersonenBase.TechDatenErstelltUser IS NULL THEN '' ELSE PersonenBase.TechDatenErstelltUser END+CHAR(30)+CASE WHEN PersonenBase.TechDatenGeaendertDatum IS NULL THEN '' ELSE CONVERT(varchar, PersonenBase.TechDatenGeaendertDatum, 126) END+CHAR(30)+CASE WHEN PersonenBase.TechDatenGeaendertUser IS NULL THEN '' ELSE PersonenBase.TechDatenGeaendertUser END+CHAR(30)+CASE WHEN PersonenBase.TechDatenGeloescht = 1 THEN '1' ELSE '0' END+CHAR(30)+CASE WHEN PersonenBase.TechDatenGeloeschtDatum IS NULL THEN '' ELSE CONVERT(varchar, PersonenBase.TechDatenGeloeschtDatum, 126) END+CHAR(30)+CASE WHEN PersonenBase.TechDatenGeloeschtUser IS NULL THEN '' ELSE PersonenBase.TechDatenGeloeschtUser END+CHAR(30)+CASE WHEN PersonenBase.TechDatenArchiviert = 1 THEN '1' ELSE '0' END+CHAR(30)+CASE WHEN PersonenBase.TechDatenArchiviertDatum IS NULL THEN '' ELSE CONVERT(varchar, PersonenBase.TechDatenArchiviertDatum, 126) END+CHAR(30)+CASE WHEN PersonenBase.TechDatenArchiviertUser IS NULL THEN '' ELSE PersonenBase.TechDatenArchiviertUser END")]
        public string TechDatenFlat { get; set; }

        /// <summary>
        /// Save writes TechDatenGeaendertUser and TechDatenGeaendertDatum itself, right before
        /// Update; of these audit properties only those two are set in this class.
        /// </summary>
        [CHANGEABLE]
        [COLUMN(QBASE.PersonenBase, "TechDatenGeaendertDatum")]
        public DateTime? TechDatenGeaendertDatum { get; set; }
        [CHANGEABLE]
        [COLUMN(QBASE.PersonenBase, "TechDatenGeaendertUser")]
        public string TechDatenGeaendertUser { get; set; }
        /// <summary>
        /// Always false in loaded rows, because the class-level WHERE keeps only PersonenBase rows
        /// with TechDatenGeloescht = 0.
        /// </summary>
        [CHANGEABLE]
        [COLUMN(QBASE.PersonenBase, "TechDatenGeloescht")]
        public Boolean TechDatenGeloescht { get; set; }
        [CHANGEABLE]
        [COLUMN(QBASE.PersonenBase, "TechDatenGeloeschtDatum")]
        public DateTime? TechDatenGeloeschtDatum { get; set; }
        [CHANGEABLE]
        [COLUMN(QBASE.PersonenBase, "TechDatenGeloeschtUser")]
        public string TechDatenGeloeschtUser { get; set; }

        /// <summary>
        /// Id of the responsible employee from Betriebe; null when there is no Betriebe row or no
        /// employee is set.
        /// </summary>
        [COLUMN(QBASE.Betriebe, "ZustaendigerMitarbeiter")]
        public int? MitarbeiterID { get; set; }
        /// <summary>
        /// Formats the employee as "Nachname, Vorname", falling back to whichever part is not NULL;
        /// blanks are not checked, so Nachname '' and Vorname "Anna" give ", Anna". NULL when the
        /// employee is deleted.
        /// </summary>
        [COLUMN("(SELECT CASE WHEN NameNachname IS NULL THEN NameVorname WHEN NameVorname IS NULL THEN NameNachname ELSE NameNachname+', '+NameVorname END FROM QBASE.PersonenBase WHERE ID = Betriebe.ZustaendigerMitarbeiter AND TechDatenGeloescht = 0)")]
        public string MitarbeiterName { get; set; }
        /// <summary>
        /// Anrede, Titel, Vorname and Nachname of the employee, separated by CHAR(30), each NULL
        /// turned into ''; the whole value is NULL when the employee is deleted or missing.
        /// </summary>
        [COLUMN("(SELECT CASE WHEN NameAnrede IS NULL THEN '' ELSE NameAnrede END+CHAR(30)+CASE WHEN NameTitel IS NULL THEN '' ELSE NameTitel END+CHAR(30)+CASE WHEN NameVorname IS NULL THEN '' ELSE NameVorname END+CHAR(30)+CASE WHEN NameNachname IS NULL THEN '' ELSE NameNachname END FROM QBASE.PersonenBase WHERE ID = Betriebe.ZustaendigerMitarbeiter AND TechDatenGeloescht = 0)")]
        public string MitarbeiterNameParts { get; set; }

        /// <summary>
        /// Maps Betriebe.KontaktNurZustaendigerMitarbeiter; null when the company has no Betriebe
        /// row.
        /// </summary>
        [COLUMN(QBASE.Betriebe, "KontaktNurZustaendigerMitarbeiter")]
        public bool? Sperre { get; set; }

        [COLUMN(QBASE.Betriebe, "IstAusbildungsbetrieb")]
        public bool? IstAusbildungsbetrieb { get; set; }
        [COLUMN(QBASE.Betriebe, "IstPraktikumsbetrieb")]
        public bool? IstPraktikumsbetrieb { get; set; }
        [COLUMN(QBASE.Betriebe, "BerufsfeldSekundaer")]
        public int? Berufsfeld2 { get; set; }
        [COLUMN(QBASE.Betriebe, "BerufsfeldPrimaer")]
        public int? Berufsfeld1 { get; set; }
        [COLUMN(QBASE.Betriebe, "BrancheID")]
        public int? BrancheID { get; set; }
        /// <summary>
        /// True exactly when the left join found a Betriebe row; never null, as the CASE always
        /// yields a bit.
        /// </summary>
        [COLUMN("CASE WHEN Betriebe.ID IS NULL THEN CAST(0 as bit) ELSE CAST(1 as bit) END")]
        public bool IstBetrieb { get; set; }
        /// <summary>
        /// The property name differs from the column name Wz2008Code.
        /// </summary>
        [COLUMN(QBASE.Betriebe, "Wz2008Code")]
        public string Wkz2008Code { get; set; }
        /// <summary>
        /// Comma list without spaces: ',' is prepended to each entry and STUFF removes the first
        /// character, so "Koch" and "Bäcker" give "Koch,Bäcker", unlike the ", " used by Standorte.
        /// </summary>
        [COLUMN("STUFF((SELECT ',' + Berufsbezeichnung FROM QBASE.BetriebeAusbildungsberufe WHERE BetriebID = Betriebe.ID FOR XML PATH ('')),1,1,'')")]
        public string Ausbildungsberufe { get; set; }
        /// <summary>
        /// Same list building as Ausbildungsberufe, over BetriebeTätigkeiten.
        /// </summary>
        [COLUMN("STUFF((SELECT ',' + Tätigkeit FROM QBASE.BetriebeTätigkeiten WHERE BetriebID = Betriebe.ID FOR XML PATH ('')),1,1,'')")]
        public string Tätigkeiten { get; set; }

        /// <summary>
        /// Positionen is left-joined on PersonenBase.PositionID, so Position is null when the
        /// person has none.
        /// </summary>
        [COLUMN(QBASE.Positionen, "Bezeichnung")]
        public string Position { get; set; }
        [COLUMN(QBASE.PersonenBase, "Bemerkungen")]
        public string Bemerkungen { get; set; }

        /// <summary>
        /// Returns the display value of one filter field for this person, caching the entry per
        /// filter-field ID. The value comes from the entry's EintragDisplayText, else
        /// Merkmal.Convert of its Eintrag; if that is null, from StandardWertDisplayText, else the
        /// converted StandardWert. The result can still be null.
        /// </summary>
        public object GetFilterFeld(FilterFeldColumn Merkmal)
        {
            // Created lazily so this works on a row never passed through SetData; KeepChanges and
            // Save read Filterfelder.Values without this guard, so they need SetData or an earlier
            // call here.
            if (Filterfelder == null)
                Filterfelder = new System.Collections.Generic.Dictionary<int, FilterFelderTnDataModel>();

            // Looked up by Merkmal.ID, the same key LoadByKontaktID uses (FilterfeldID) when
            // building the dictionary.
            FilterFelderTnDataModel M;
            if (Filterfelder.ContainsKey(Merkmal.ID))
                M = Filterfelder[Merkmal.ID];
            else
            {
                // An unknown field gets an empty entry stored in the cache, so repeated calls
                // reuse it and KeepChanges and Save later include it as well.
                M = new FilterFelderTnDataModel() { PersonID = ID, FilterfeldID = Merkmal.ID };
                Filterfelder.Add(Merkmal.ID, M);
            }
            // A new, empty entry has no display text or Eintrag, so it falls through to the
            // standard value on the next line.
            object O = M.EintragDisplayText ?? Merkmal.Convert(M.Eintrag);
            if (O == null) O = Merkmal.StandardWertDisplayText ?? Merkmal.Convert(Merkmal.StandardWert);
            return O;
        }

        /// <summary>
        /// Completes a freshly loaded row: stores the view model and the per-person filter-field
        /// dictionary (the same dictionary object, not a copy) and derives the reference-number
        /// fields from the shared list.
        /// </summary>
        public void SetData(AdressbuchViewModel Adressbuch, System.Collections.Generic.Dictionary<int, FilterFelderTnDataModel> Filterfelder, System.Collections.Generic.IEnumerable<Referenznummern> ReferenceNumbers)
        {
            this.Adressbuch = Adressbuch;
            this.Filterfelder = Filterfelder;
            ApplyReferenceNumbers(ReferenceNumbers);
        }

        /// <summary>
        /// Each field takes the Wert of the single matching record, or null when none matches;
        /// SingleOrDefault throws InvalidOperationException when one owner has two records of the
        /// same kind. Every record needs Art loaded, as x.Art.EnumID is read without a null check.
        /// </summary>
        private void ApplyReferenceNumbers(System.Collections.Generic.IEnumerable<Referenznummern> ReferenceNumbers)
        {
            // Company numbers match on FirmaID = KontaktID. Several RefArten share values with the
            // person kinds, e.g. FirmenKundennummer and MenschenKundenNrAp, so only FirmaID versus
            // PersonID tells them apart.
            _Kundennummer = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.HasValue && x.FirmaID.Value == KontaktID && x.Art.EnumID == (int)RefArten.FirmenKundennummer)?.Wert;
            _BamfKennung = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.HasValue && x.FirmaID.Value == KontaktID && x.Art.EnumID == (int)RefArten.FirmenBamfKennung)?.Wert;
            _Aktenzeichen = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.HasValue && x.FirmaID.Value == KontaktID && x.Art.EnumID == (int)RefArten.FirmenAktenzeichen)?.Wert;
            _DebitorNr = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.HasValue && x.FirmaID.Value == KontaktID && x.Art.EnumID == (int)RefArten.FirmenDebitorNr)?.Wert;
            _KreditorNr = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.HasValue && x.FirmaID.Value == KontaktID && x.Art.EnumID == (int)RefArten.FirmenKreditorNr)?.Wert;
            _Betriebsnummer = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.HasValue && x.FirmaID.Value == KontaktID && x.Art.EnumID == (int)RefArten.FirmenBetriebsnummer)?.Wert;
            _GkvBetriebsnummer = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.HasValue && x.FirmaID.Value == KontaktID && x.Art.EnumID == (int)RefArten.FirmenGkvBetriebsnummer)?.Wert;
            _Steuernummer = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.HasValue && x.FirmaID.Value == KontaktID && x.Art.EnumID == (int)RefArten.FirmenSteuernummer)?.Wert;
            _UmsatzsteuerIdentifikationsnummer = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.HasValue && x.FirmaID.Value == KontaktID && x.Art.EnumID == (int)RefArten.FirmenUmsatzsteuerIdentifikationsnummer)?.Wert;
            _Arbeitsamtnummer = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.HasValue && x.FirmaID.Value == KontaktID && x.Art.EnumID == (int)RefArten.FirmenArbeitsamtnummer)?.Wert;
            _Registerinformationen = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.HasValue && x.FirmaID.Value == KontaktID && x.Art.EnumID == (int)RefArten.FirmenRegisterinformationen)?.Wert;
            _DUNSNummer = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.HasValue && x.FirmaID.Value == KontaktID && x.Art.EnumID == (int)RefArten.FirmenDUNSNummer)?.Wert;
            _GLNNummer = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.HasValue && x.FirmaID.Value == KontaktID && x.Art.EnumID == (int)RefArten.FirmenGLNNummer)?.Wert;
            _SWIFT_BIC = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.HasValue && x.FirmaID.Value == KontaktID && x.Art.EnumID == (int)RefArten.FirmenSWIFT_BIC)?.Wert;
            _Institutionskennzeichen = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.HasValue && x.FirmaID.Value == KontaktID && x.Art.EnumID == (int)RefArten.FirmenInstitutionskennzeichen)?.Wert;

            // Person numbers match on PersonID = ID, so each row picks its own entries from a list
            // shared by all persons of the company.
            _BANr = ReferenceNumbers.SingleOrDefault(x => x.PersonID.HasValue && x.PersonID.Value == ID && x.Art.EnumID == (int)RefArten.MenschenBANr)?.Wert;
            _KundenNrAp = ReferenceNumbers.SingleOrDefault(x => x.PersonID.HasValue && x.PersonID.Value == ID && x.Art.EnumID == (int)RefArten.MenschenKundenNrAp)?.Wert;
            _BAMFAz = ReferenceNumbers.SingleOrDefault(x => x.PersonID.HasValue && x.PersonID.Value == ID && x.Art.EnumID == (int)RefArten.MenschenBAMFAz)?.Wert;
            _AktenzeichenAp = ReferenceNumbers.SingleOrDefault(x => x.PersonID.HasValue && x.PersonID.Value == ID && x.Art.EnumID == (int)RefArten.MenschenAktenzeichenAp)?.Wert;
            _DebitorNrAp = ReferenceNumbers.SingleOrDefault(x => x.PersonID.HasValue && x.PersonID.Value == ID && x.Art.EnumID == (int)RefArten.MenschenDebitorNrAp)?.Wert;
            _KreditorNrAp = ReferenceNumbers.SingleOrDefault(x => x.PersonID.HasValue && x.PersonID.Value == ID && x.Art.EnumID == (int)RefArten.MenschenKreditorNrAp)?.Wert;
            _Personalnummer = ReferenceNumbers.SingleOrDefault(x => x.PersonID.HasValue && x.PersonID.Value == ID && x.Art.EnumID == (int)RefArten.MenschenPersonalnummer)?.Wert;
            _AbhAz = ReferenceNumbers.SingleOrDefault(x => x.PersonID.HasValue && x.PersonID.Value == ID && x.Art.EnumID == (int)RefArten.MenschenAbhAz)?.Wert;
            _BvaAz = ReferenceNumbers.SingleOrDefault(x => x.PersonID.HasValue && x.PersonID.Value == ID && x.Art.EnumID == (int)RefArten.MenschenBvaAz)?.Wert;
            _TgsAz = ReferenceNumbers.SingleOrDefault(x => x.PersonID.HasValue && x.PersonID.Value == ID && x.Art.EnumID == (int)RefArten.MenschenTgsAz)?.Wert;
            _SteuernummerAp = ReferenceNumbers.SingleOrDefault(x => x.PersonID.HasValue && x.PersonID.Value == ID && x.Art.EnumID == (int)RefArten.MenschenSteuernummerAp)?.Wert;
            _BAMFAzEv = ReferenceNumbers.SingleOrDefault(x => x.PersonID.HasValue && x.PersonID.Value == ID && x.Art.EnumID == (int)RefArten.MenschenBAMFAzEv)?.Wert;
            _BAMFAzWv = ReferenceNumbers.SingleOrDefault(x => x.PersonID.HasValue && x.PersonID.Value == ID && x.Art.EnumID == (int)RefArten.MenschenBAMFAzWv)?.Wert;
        }

        [TOP(" @p1 ")]
        [WHERE(QBASE.PersonenBase, "ID >", " @p2 " )]
        public class AnsprechpartnerDataModelPaging : AnsprechpartnerDataModel
        { }

        /// <summary>
        /// AUTOFUNCTION
        /// </summary>
        [WHERE(QBASE.KontakteAnsprechpartner, "KontakteId =", " @p1 ")]
        public class AnsprechpartnerDataModelByKontaktID : AnsprechpartnerDataModel
        { }
        /// <summary>
        /// Loads all contact persons of one company in the given address book and completes each
        /// row via SetData. Materialized with ToArray so SetData works on the same objects that are
        /// returned.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<AnsprechpartnerDataModel> LoadByKontaktID(QlDataContext db, AdressbuchViewModel Adressbuch, int KontaktID)
        {
            // As AdresseDataModel.LoadByKontaktID: @p0 is the address book category, @p1 the company.
            var Model = Load<AnsprechpartnerDataModelByKontaktID>(db, new object[] { Adressbuch.ID, KontaktID }).ToArray();
            var Ids = Model.Select(x => x.ID).ToArray();
            // With no persons the two follow-up queries are skipped and the empty array is
            // returned; rows are never returned without SetData having run.
            if (Ids.Any())
            {
                // One load for the filter-field values of all persons, with the ID array as extra
                // argument; they are split per person below by PersonID.
                var Merkmal = Load<FilterFelderTnDataModel>(db, Array.Empty<object>(), new[] { Ids });
                // One query for both the company's numbers and the numbers of every loaded person,
                // skipping deleted ones. Include("Art") is needed because ApplyReferenceNumbers
                // reads Art.EnumID; AsNoTracking keeps the records out of the context's change
                // tracking.
                var Referenznummern = db.Referenznummern.Include("Art").Where(x => (x.FirmaID.HasValue && x.FirmaID.Value == KontaktID || x.PersonID.HasValue && Ids.Contains(x.PersonID.Value)) && x.TechDaten.Geloescht == false).AsNoTracking().ToArray();
                // ToDictionary throws ArgumentException if one person has two entries with the
                // same FilterfeldID.
                foreach (var Ap in Model)
                    Ap.SetData(Adressbuch, Merkmal.Where(x => x.PersonID == Ap.ID).ToDictionary(x => x.FilterfeldID), Referenznummern);
            }
            return Model;
        }
        /// <summary>
        /// Same load, run through QlDataContext.ExecuteFunction, which passes the context the
        /// lambda uses.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<AnsprechpartnerDataModel> LoadSafeByKontaktID(QlDataContext db, AdressbuchViewModel Adressbuch, int KontaktID)
            => QlDataContext.ExecuteFunction(db, x => LoadByKontaktID(x, Adressbuch, KontaktID));

        /// <summary>
        /// Snapshots the row's column values and then each cached filter field; throws
        /// NullReferenceException if Filterfelder was never set.
        /// </summary>
        public void KeepChanges()
        {
            SaveValues<AnsprechpartnerDataModel>();
            foreach (FilterFelderTnDataModel FF in Filterfelder.Values)
                FF.KeepChanges();
        }
        /// <summary>
        /// Rolls back the row's own values on App.Dispatcher's thread via a synchronous Invoke;
        /// cached filter fields are not restored here.
        /// </summary>
        public void Restore() => App.Dispatcher.Invoke(new Action(RestoreValues<AnsprechpartnerDataModel>));
        /// <summary>
        /// Reloads the row's values from the database through the base class.
        /// </summary>
        public void Refresh(QlDataContext db) => Reload<AnsprechpartnerDataModel>(db);
        /// <summary>
        /// Writes the row only when HasChanges reports changes, then saves every cached filter
        /// field regardless.
        /// </summary>
        public void Save(QlDataContext db)
        {
            if (HasChanges<AnsprechpartnerDataModel>())
            {
                // Stamped after the change check so the stamp alone never triggers an update, and
                // before Update so it is written with the row; DateTime.Now is local time.
                TechDatenGeaendertUser = MainModule.ActUser.Acronym;
                TechDatenGeaendertDatum = DateTime.Now;
                Update<AnsprechpartnerDataModel>(db);
            }
            foreach (FilterFelderTnDataModel FF in Filterfelder.Values)
                FF.Save(db);
        }
    }
}

namespace Priletra.life
{
    /// <summary>
    /// The reference number kinds a contact (Firmen*) or a contact person (Menschen*) carries,
    /// as Referenznummerarten.EnumID stores them (the values of RefNrArten).
    /// </summary>
    public enum RefArten
    {
        /// <summary>
        /// Firmen* kinds are looked up against FirmaID (the company contact).
        /// </summary>
        FirmenKundennummer = (int)Raldero.Types.Enums.RefNrArten.KundenNr,
        FirmenBamfKennung = (int)Raldero.Types.Enums.RefNrArten.BamfKennung,
        FirmenAktenzeichen = (int)Raldero.Types.Enums.RefNrArten.Aktenzeichen,
        FirmenDebitorNr = (int)Raldero.Types.Enums.RefNrArten.DebitorNr,
        FirmenKreditorNr = (int)Raldero.Types.Enums.RefNrArten.KreditorNr,
        FirmenBetriebsnummer = (int)Raldero.Types.Enums.RefNrArten.Betriebsnummer,
        FirmenGkvBetriebsnummer = (int)Raldero.Types.Enums.RefNrArten.GkvBetriebsnummer,
        FirmenSteuernummer = (int)Raldero.Types.Enums.RefNrArten.SteuerNr,
        FirmenUmsatzsteuerIdentifikationsnummer = (int)Raldero.Types.Enums.RefNrArten.UStIdNr,
        /// <summary>
        /// FirmenArbeitsamtnummer maps to RefNrArten.BANr, while MenschenBANr below maps to
        /// RefNrArten.BAKundenNr.
        /// </summary>
        FirmenArbeitsamtnummer = (int)Raldero.Types.Enums.RefNrArten.BANr,
        FirmenRegisterinformationen = (int)Raldero.Types.Enums.RefNrArten.Register,
        FirmenDUNSNummer = (int)Raldero.Types.Enums.RefNrArten.DUNS,
        FirmenGLNNummer = (int)Raldero.Types.Enums.RefNrArten.GLN,
        FirmenSWIFT_BIC = (int)Raldero.Types.Enums.RefNrArten.SWIFT,
        FirmenInstitutionskennzeichen = (int)Raldero.Types.Enums.RefNrArten.Institutionskennzeichen,
        /// <summary>
        /// Menschen* kinds are looked up against PersonID (the contact person).
        /// </summary>
        MenschenBANr = (int)Raldero.Types.Enums.RefNrArten.BAKundenNr,
        /// <summary>
        /// Shares its value with FirmenKundennummer; likewise the Aktenzeichen, DebitorNr,
        /// KreditorNr and SteuerNr pairs. Converting such a value back to RefArten, e.g. with
        /// ToString, may yield either name of the pair.
        /// </summary>
        MenschenKundenNrAp = (int)Raldero.Types.Enums.RefNrArten.KundenNr,
        MenschenBAMFAz = (int)Raldero.Types.Enums.RefNrArten.BamfAz,
        MenschenBAMFAzEv = (int)Raldero.Types.Enums.RefNrArten.BamfAzEV,
        MenschenBAMFAzWv = (int)Raldero.Types.Enums.RefNrArten.BamfAzWV,
        MenschenAktenzeichenAp = (int)Raldero.Types.Enums.RefNrArten.Aktenzeichen,
        MenschenDebitorNrAp = (int)Raldero.Types.Enums.RefNrArten.DebitorNr,
        MenschenKreditorNrAp = (int)Raldero.Types.Enums.RefNrArten.KreditorNr,
        MenschenPersonalnummer = (int)Raldero.Types.Enums.RefNrArten.Personalnummer,
        MenschenAbhAz = (int)Raldero.Types.Enums.RefNrArten.AbhAz,
        MenschenBvaAz = (int)Raldero.Types.Enums.RefNrArten.BvaAz,
        MenschenTgsAz = (int)Raldero.Types.Enums.RefNrArten.TgsAz,
        /// <summary>
        /// Same value as FirmenSteuernummer (RefNrArten.SteuerNr); it differs only in being matched
        /// against PersonID.
        /// </summary>
        MenschenSteuernummerAp = (int)Raldero.Types.Enums.RefNrArten.SteuerNr,
    }
}
