/*
 * Maps one address book contact row onto properties through ZottelOrm attributes, then adds
 * reference numbers and filter field values loaded separately. The class attributes build the
 * query: firms registered in category @p0 that are not marked deleted, with an optional Betriebe
 * row and an optional main address from a subquery. LoadByID runs the by-ID variant, fetches this
 * firm's reference numbers and filter fields, and hands them to SetData, which stores them and
 * fills the read-only reference number fields. GetFilterFeld reads filter values for display,
 * adding empty entries on demand. KeepChanges, Restore, Refresh and Save act on the loaded values
 * through base-class helpers, and KeepChanges and Save also walk Filterfelder, so it must be set
 * first.
 */
using DevExpress.XtraRichEdit;
using DevExpress.XtraSpellChecker;
using DevExpress.XtraSpellChecker.Dictionaries;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using Priletra.life.annotations;
using Priletra.life.annotations.tools;
using DevExpress.XtraRichEdit.Import.Html;
using DevExpress.XtraRichEdit.API.Native.Implementation;
using Priletra.life.Modelle;

namespace Priletra.life
{
    [ZottelOrm.FROM(ZottelOrm.QBASE.FirmenBase)]
    [ZottelOrm.JOIN(ZottelOrm.QBASE.FirmenBase, ZottelOrm.QBASE.Kontakte, "Kontakte.ID = FirmenBase.ID")]
    [ZottelOrm.JOIN(ZottelOrm.QBASE.Kontakte, ZottelOrm.FILTER.KontaktefilterReg, "Kontakte.ID = KontaktefilterReg.KontaktID")]
    [ZottelOrm.JOIN(ZottelOrm.QBASE.Kontakte, ZottelOrm.QBASE.Betriebe, "Kontakte.ID = Betriebe.ID", ZottelOrm.JOIN.Jointype.LeftOuter)]
    [ZottelOrm.JOIN(ZottelOrm.QBASE.FirmenBase, @"(SELECT FirmaId, Base.* FROM [QBASE].[FirmenAdressen] AS Firma JOIN [QBASE].[AdressenBase] AS Base ON Firma.ID = Base.ID AND Base.TechDatenGeloescht = 0)", "HA_Base", "FirmenBase.ID = HA_Base.FirmaId AND HA_Base.IstHauptanschrift = 1", ZottelOrm.JOIN.Jointype.LeftOuter)]
    [ZottelOrm.WHERE(ZottelOrm.QBASE.FirmenBase, "TechDatenGeloescht", " = 0 ", " AND ", ZottelOrm.FILTER.KontaktefilterReg, "KategorieID =", " @p0 ")]
    public class KontaktDataModel : ZottelOrm.LoadClassBase, IAdressbuchDataModel<FilterFelderKontakteDataModel>
    {




        [ZottelOrm.LoadClassBase.ORDER]
        [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.FirmenBase, "ID", ID = true)]
        public int ID { get; set; }

        /// <summary>
        /// Null whenever the Betriebe left join finds no row, as for every Betriebe-backed column
        /// below.
        /// </summary>
        [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.Betriebe, "RankingWert")]
        public double? Rating { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.FirmenBase, "Anzeigename")]
        public string Anzeigename { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.FirmenBase, "FirmennameName1")]
        public string FirmennameName1 { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.FirmenBase, "FirmennameName2")]
        public string FirmennameName2 { get; set; }
        /// <summary>
        /// A name counts as blank when it is NULL or becomes empty after LTRIM. For example,
        /// Vorname X and Nachname Y give "Y, X"; a blank Vorname gives "Y"; a blank Nachname gives
        /// "X".
        /// </summary>
        [ZottelOrm.LoadClassBase.COLUMN("CASE WHEN FirmenBase.NameVorname IS NULL OR LTRIM(FirmenBase.NameVorname) = '' THEN FirmenBase.NameNachname WHEN FirmenBase.NameNachname IS NULL OR LTRIM(FirmenBase.NameNachname) = '' THEN FirmenBase.NameVorname ELSE FirmenBase.NameNachname+', '+FirmenBase.NameVorname END")]
        public string NameString { get; set; }

        /// <summary>
        /// For example, street "Hauptstr" and number "5" give "Hauptstr 5". A blank street gives
        /// just the number, a blank number gives just the street, and a blank street with a NULL
        /// number gives ''.
        /// </summary>
        [ZottelOrm.LoadClassBase.COLUMN(@"CASE WHEN (HA_Base.AnschriftStrasse IS NULL OR LTRIM(HA_Base.AnschriftStrasse) = '') AND HA_Base.AnschriftHausNr IS NULL THEN '' WHEN HA_Base.AnschriftStrasse IS NULL OR LTRIM(HA_Base.AnschriftStrasse) = '' THEN HA_Base.AnschriftHausNr WHEN HA_Base.AnschriftHausNr IS NULL OR LTRIM(HA_Base.AnschriftHausNr) = '' THEN HA_Base.AnschriftStrasse ELSE HA_Base.AnschriftStrasse + ' ' + HA_Base.AnschriftHausNr END")]
        public string Strasse_HausNr { get; set; }

        /// <summary>
        /// Every HA_Base column is null when the firm has no non-deleted main address.
        /// </summary>
        [ZottelOrm.LoadClassBase.COLUMN("HA_Base.AnschriftPlz")]
        public string AnschriftPlz { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN("HA_Base.AnschriftOrt")]
        public string AnschriftOrt { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN("HA_Base.AnschriftPostfach")]
        public string AnschriftPostfach { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN("HA_Base.AnschriftZustellzusatz")]
        public string AnschriftZustellzusatz { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN("HA_Base.BundeslandID")]
        public int? BundeslandID { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN("HA_Base.LandID")]
        public int? LandID { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN("HA_Base.Anzeigename")]
        public string AdresseName { get; set; }

        // Kommunikation nach hause
        [ZottelOrm.LoadClassBase.COLUMN("HA_Base.KommunikationTelefon1")]
        public string Telefon1 { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN("HA_Base.KommunikationTelefon2")]
        public string Telefon2 { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN("HA_Base.KommunikationMobil1")]
        public string Mobil1 { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN("HA_Base.KommunikationMobil2")]
        public string Mobil2 { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN("HA_Base.KommunikationEMail1")]
        public string EMail1 { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN("HA_Base.KommunikationEMail2")]
        public string EMail2 { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN("HA_Base.KommunikationHomepage")]
        public string Homepage { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN("HA_Base.KommunikationTelefax")]
        public string Telefax { get; set; }







        /// <summary>
        /// Packs ten audit values into one string separated by CHAR(30), in this order: created
        /// date and user, changed date and user, deleted flag, date and user, archived flag, date
        /// and user. Dates use CONVERT style 126 (ISO 8601), NULLs become '', and flags become '1'
        /// or '0', so a reader can split on CHAR(30) and expect ten parts.
        /// </summary>
        [ZottelOrm.LoadClassBase.COLUMN("CONVERT(varchar, FirmenBase.TechDatenErstelltDatum, 126)+CHAR(30)+CASE WHEN FirmenBase.TechDatenErstelltUser IS NULL THEN '' ELSE FirmenBase.TechDatenErstelltUser END+CHAR(30)+CASE WHEN FirmenBase.TechDatenGeaendertDatum IS NULL THEN '' ELSE CONVERT(varchar, FirmenBase.TechDatenGeaendertDatum, 126) END+CHAR(30)+CASE WHEN FirmenBase.TechDatenGeaendertUser IS NULL THEN '' ELSE FirmenBase.TechDatenGeaendertUser END+CHAR(30)+CASE WHEN FirmenBase.TechDatenGeloescht = 1 THEN '1' ELSE '0' END+CHAR(30)+CASE WHEN FirmenBase.TechDatenGeloeschtDatum IS NULL THEN '' ELSE CONVERT(varchar, FirmenBase.TechDatenGeloeschtDatum, 126) END+CHAR(30)+CASE WHEN FirmenBase.TechDatenGeloeschtUser IS NULL THEN '' ELSE FirmenBase.TechDatenGeloeschtUser END+CHAR(30)+CASE WHEN FirmenBase.TechDatenArchiviert = 1 THEN '1' ELSE '0' END+CHAR(30)+CASE WHEN FirmenBase.TechDatenArchiviertDatum IS NULL THEN '' ELSE CONVERT(varchar, FirmenBase.TechDatenArchiviertDatum, 126) END+CHAR(30)+CASE WHEN FirmenBase.TechDatenArchiviertUser IS NULL THEN '' ELSE FirmenBase.TechDatenArchiviertUser END")]
        public string TechDatenFlat { get; set; }



        /// <summary>
        /// The five columns marked CHANGEABLE are the audit fields. Save sets the changed user and
        /// date here before it calls Update.
        /// </summary>
        [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.FirmenBase, "TechDatenGeaendertDatum")]
        [ZottelOrm.LoadClassBase.CHANGEABLE]
        public DateTime? TechDatenGeaendertDatum { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.FirmenBase, "TechDatenGeaendertUser")]
        [ZottelOrm.LoadClassBase.CHANGEABLE]
        public string TechDatenGeaendertUser { get; set; }

        /// <summary>
        /// Always false on load, because the class WHERE keeps only rows with TechDatenGeloescht =
        /// 0.
        /// </summary>
        [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.FirmenBase, "TechDatenGeloescht")]
        [ZottelOrm.LoadClassBase.CHANGEABLE]
        public bool TechDatenGeloescht { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.FirmenBase, "TechDatenGeloeschtDatum")]
        [ZottelOrm.LoadClassBase.CHANGEABLE]
        public DateTime? TechDatenGeloeschtDatum { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.FirmenBase, "TechDatenGeloeschtUser")]
        [ZottelOrm.LoadClassBase.CHANGEABLE]
        public string TechDatenGeloeschtUser { get; set; }





        /// <summary>
        /// Null when the HA_Base join finds no main address.
        /// </summary>
        [ZottelOrm.LoadClassBase.COLUMN("HA_Base.ID")]
        public int? HauptanschriftID { get; set; }


        [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.Betriebe, "ZustaendigerMitarbeiter")]
        public int? MitarbeiterID { get; set; }



        /// <summary>
        /// Name of the responsible employee from PersonenBase, read only when that person is not
        /// deleted; otherwise null. Unlike NameString, only NULL parts are checked here, so
        /// Nachname Y and Vorname X give "Y, X", and a missing Nachname gives the Vorname alone.
        /// </summary>
        [ZottelOrm.LoadClassBase.COLUMN("(SELECT CASE WHEN NameNachname IS NULL THEN NameVorname WHEN NameVorname IS NULL THEN NameNachname ELSE NameNachname+', '+NameVorname END FROM QBASE.PersonenBase WHERE ID = Betriebe.ZustaendigerMitarbeiter AND TechDatenGeloescht = 0)")]
        public string MitarbeiterName { get; set; }

        /// <summary>
        /// Anrede, Titel, Vorname and Nachname of the responsible employee, joined by CHAR(30) with
        /// NULLs as '', so the string always splits into four parts when the person exists.
        /// </summary>
        [ZottelOrm.LoadClassBase.COLUMN(@"(SELECT CASE WHEN NameAnrede IS NULL THEN '' ELSE NameAnrede END+CHAR(30)+CASE WHEN NameTitel IS NULL THEN '' ELSE NameTitel END+CHAR(30)+CASE WHEN NameVorname IS NULL THEN '' ELSE NameVorname END+CHAR(30)+CASE WHEN NameNachname IS NULL THEN '' ELSE NameNachname END FROM QBASE.PersonenBase WHERE ID = Betriebe.ZustaendigerMitarbeiter AND TechDatenGeloescht = 0)")]
        public string MitarbeiterNameParts { get; set; }

        /// <summary>
        /// Sperrvermerk der Betrieb hat für diesen Kontakt den Adressservice gesperrt
        /// </summary>
        [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.Betriebe, "KontaktNurZustaendigerMitarbeiter")]
        public bool? Sperre { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.Betriebe, "IstAusbildungsbetrieb")]
        public bool? IstAusbildungsbetrieb { get; set; }
        [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.Betriebe, "IstPraktikumsbetrieb")]
        public bool? IstPraktikumsbetrieb { get; set; }


        [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.Betriebe, "BerufsfeldSekundaer")]
        public int? Berufsfeld2 { get; set; }
        [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.Betriebe, "BerufsfeldPrimaer")]
        public int? Berufsfeld1 { get; set; }

        [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.Betriebe, "BrancheID")]
        public int? BrancheID { get; set; }


        /// <summary>
        /// True exactly when the Betriebe left join matched a row.
        /// </summary>
        [ZottelOrm.LoadClassBase.COLUMN("CASE WHEN Betriebe.ID IS NULL THEN CAST(0 as bit) ELSE CAST(1 as bit) END")]
        public bool IstBetrieb { get; set; }



        [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.Betriebe, "Wz2008Code")]
        public string Wkz2008Code { get; set; }

        /// <summary>
        /// FOR XML PATH('') concatenates ", name" for each row, and STUFF(...,1,2,'') removes the
        /// first two characters. For example, rows A and B become ", A, B" and then "A, B". The
        /// result is null when the business has no entries.
        /// </summary>
        [ZottelOrm.LoadClassBase.COLUMN("STUFF((SELECT ', ' + Berufsbezeichnung FROM QBASE.BetriebeAusbildungsberufe WHERE BetriebID = Betriebe.ID FOR XML PATH ('')),1,2,'')")]
        public string Ausbildungsberufe { get; set; }

        /// <summary>
        /// Built the same way as Ausbildungsberufe, from the business's activity rows.
        /// </summary>
        [ZottelOrm.LoadClassBase.COLUMN("STUFF((SELECT ', ' + Tätigkeit FROM QBASE.BetriebeTätigkeiten WHERE BetriebID = Betriebe.ID FOR XML PATH ('')),1,2,'')")]
        public string Tätigkeiten { get; set; }

        #region Referenznummern

        /// <summary>
        /// Reference number fields stay null until SetData runs ApplyReferenceNumbers, and any kind
        /// with no matching entry stays null. Only DebitorNr and GkvBetriebsnummer have setters and
        /// internal fields; a later ApplyReferenceNumbers overwrites them.
        /// </summary>
        private string _Kundennummer = null;
        public string Kundennummer { get { return _Kundennummer; } }

        private string _BamfKennung = null;
        public string BamfKennung { get { return _BamfKennung; } }

        private string _Aktenzeichen = null;
        public string Aktenzeichen { get { return _Aktenzeichen; } }

        internal string _DebitorNr = null;
        public string DebitorNr { get { return _DebitorNr; } set { _DebitorNr = value; } }

        private string _KreditorNr = null;
        public string KreditorNr { get { return _KreditorNr; } }

        private string _Betriebsnummer = null;
        public string Betriebsnummer { get { return _Betriebsnummer; } }

        internal string _GkvBetriebsnummer = null;
        public string GkvBetriebsnummer { get { return _GkvBetriebsnummer; } set { _GkvBetriebsnummer = value; } }

        private string _Steuernummer = null;
        public string Steuernummer { get { return _Steuernummer; } }

        private string _UmsatzsteuerIdentifikationsnummer = null;
        public string UmsatzsteuerIdentifikationsnummer { get { return _UmsatzsteuerIdentifikationsnummer; } }

        private string _Arbeitsamtnummer = null;
        public string Arbeitsamtnummer { get { return _Arbeitsamtnummer; } }

        private string _Registerinformationen = null;
        public string Registerinformationen { get { return _Registerinformationen; } }

        private string _DUNSNummer = null;
        public string DUNSNummer { get { return _DUNSNummer; } }

        private string _GLNNummer = null;
        public string GLNNummer { get { return _GLNNummer; } }

        private string _SWIFT_BIC = null;
        public string SWIFT_BIC { get { return _SWIFT_BIC; } }

        private string _Institutionskennzeichen = null;
        public string Institutionskennzeichen { get { return _Institutionskennzeichen; } }

        #endregion

        /// <summary>
        /// Filterfelder welche im Flatrow eingetragen wurden
        /// wir speicher diese ab.
        /// </summary>
        internal Dictionary<int, FilterFelderKontakteDataModel> Filterfelder = null;


        public AdressbuchViewModel Adressbuch;

        /// <summary>
        /// The row must already be loaded, because ApplyReferenceNumbers matches entries against
        /// ID.
        /// </summary>
        public void SetData(AdressbuchViewModel Adressbuch, Dictionary<int, FilterFelderKontakteDataModel> Filterfelder, IEnumerable<Referenznummern> ReferenceNumbers)
        {
            this.Adressbuch = Adressbuch;
            this.Filterfelder = Filterfelder;
            ApplyReferenceNumbers(ReferenceNumbers);
        }

        /// <summary>
        /// For each kind, picks the entry whose FirmaID equals ID and whose Art.EnumID matches, and
        /// takes its Wert. No match gives null. SingleOrDefault throws InvalidOperationException if
        /// the sequence holds two entries of the same kind for this firm. FirmaID.Value and Art
        /// must be non-null, which LoadByID ensures with HasValue and Include("Art").
        /// </summary>
        private void ApplyReferenceNumbers(IEnumerable<Referenznummern> ReferenceNumbers)
        {
            _Kundennummer = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == ID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.KundenNr)?.Wert;
            _BamfKennung = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == ID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.BamfKennung)?.Wert;
            _Aktenzeichen = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == ID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.Aktenzeichen)?.Wert;
            _DebitorNr = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == ID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.DebitorNr)?.Wert;
            _KreditorNr = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == ID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.KreditorNr)?.Wert;
            _Betriebsnummer = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == ID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.Betriebsnummer)?.Wert;
            _GkvBetriebsnummer = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == ID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.GkvBetriebsnummer)?.Wert;
            _Steuernummer = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == ID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.SteuerNr)?.Wert;
            _UmsatzsteuerIdentifikationsnummer = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == ID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.UStIdNr)?.Wert;
            _Arbeitsamtnummer = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == ID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.BANr)?.Wert;
            _Registerinformationen = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == ID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.Register)?.Wert;
            _DUNSNummer = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == ID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.DUNS)?.Wert;
            _GLNNummer = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == ID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.GLN)?.Wert;
            _SWIFT_BIC = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == ID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.SWIFT)?.Wert;
            _Institutionskennzeichen = ReferenceNumbers.SingleOrDefault(x => x.FirmaID.Value == ID && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.Institutionskennzeichen)?.Wert;
        }


        [ZottelOrm.TOP(" @p1 ")]
        [ZottelOrm.WHERE(QBASE.FirmenBase, "ID >", " @p2 ")]
        public class KontaktDataModelPaging : KontaktDataModel { }

        [ZottelOrm.TOP(1)]
        [ZottelOrm.WHERE(QBASE.FirmenBase, "ID =", " @p1 ")]
        public class KontaktDataModelByID : KontaktDataModel { }






        /// <summary>
        /// Returns null when no row matches, for example when the contact is in another category or
        /// is marked deleted. Otherwise it loads the reference numbers and the filter fields,
        /// stores them through SetData, and then fills link display texts. That last step must come
        /// after SetData because it reads Loaded.Filterfelder.
        /// </summary>
        public static KontaktDataModel LoadByID(QlDataContext db, AdressbuchViewModel Adressbuch, int ID)
        {
            var Loaded = LoadClassBase.Load<KontaktDataModel.KontaktDataModelByID>(db, new object[] { Adressbuch.ID, ID }).FirstOrDefault();
            if (Loaded != null)
            {

                // Only this firm's non-deleted reference numbers are read. Include("Art") is
                // needed because ApplyReferenceNumbers reads Art.EnumID, and AsNoTracking means
                // the context does not track these entities.
                var ReferenceNumbers = db.Referenznummern
                    .Include("Art")
                    .Where(x => x.FirmaID.HasValue && x.FirmaID.Value == Loaded.ID && x.TechDaten.Geloescht == false)
                    .AsNoTracking()
                    .ToArray();

                // The nested int array carries this contact's ID. ToDictionary keys the results by
                // FilterfeldID and throws ArgumentException if the same FilterfeldID comes back
                // twice.
                Loaded.SetData(
                        Adressbuch,
                        LoadClassBase.Load<FilterFelderKontakteDataModel>(db, new object[0], new int[][] { new int[] { Loaded.ID } }, null).ToDictionary(x => x.FilterfeldID),
                        ReferenceNumbers);

                FilterFeldColumn.LoadKontaktMerkmalLinkDisplayText(
                        db,
                        Adressbuch.Parent.KontaktMerkmale.ToArray(),
                        Loaded.Filterfelder.Values.ToArray()
                    );
            }
            return Loaded;
        }


        /// <summary>
        /// Runs LoadByID through QlDataContext.ExecuteFunction and uses the context passed into the
        /// lambda, not db itself.
        /// </summary>
        public static KontaktDataModel LoadSafeByID(QlDataContext db, AdressbuchViewModel Adressbuch, int ID)
        {
            return QlDataContext.ExecuteFunction(db, (x) => { return LoadByID(x, Adressbuch, ID); });
        }

        /// <summary>
        /// Creates the dictionary on first use. A feature with no stored entry gets a new record
        /// carrying KontaktID and FilterfeldID, and that record is added, so later KeepChanges and
        /// Save calls include it.
        /// </summary>
        public object GetFilterFeld(FilterFeldColumn Merkmal)
        {
            if (Filterfelder == null)
                Filterfelder = new Dictionary<int, FilterFelderKontakteDataModel>();

            FilterFelderKontakteDataModel L;
            if (Filterfelder.ContainsKey(Merkmal.ID))
            {
                L = Filterfelder[Merkmal.ID];
            }
            else
            {
                L = new FilterFelderKontakteDataModel() { KontaktID = this.ID, FilterfeldID = Merkmal.ID };
                Filterfelder.Add(Merkmal.ID, L);
            }


            // Fallback order is stored display text, then converted entry, then the feature's
            // default display text, then its converted default. For example, a new entry with no
            // display text whose converted Eintrag is null falls through to the default.
            var R = L.EintragDisplayText ?? Merkmal.Convert(L.Eintrag);
            if (R == null)
            {
                R = Merkmal.StandardWertDisplayText ?? Merkmal.Convert(Merkmal.StandardWert);
            }

            return R;
        }



        /// <summary>
        /// Runs RestoreValues synchronously on the application dispatcher thread through Invoke. It
        /// resets only this row's mapped values, not the filter field entries.
        /// </summary>
        public void Restore()
        {
            App.Dispatcher.Invoke(() => { this.RestoreValues<KontaktDataModel>(); });
        }

        /// <summary>
        /// Reloads only the mapped columns; reference numbers and filter fields keep their current
        /// values.
        /// </summary>
        public void Refresh(QlDataContext db)
        {
            this.Reload<KontaktDataModel>(db);
        }

        /// <summary>
        /// Stores the current values as the new baseline, then does the same for each filter field.
        /// This needs Filterfelder to be set by SetData or GetFilterFeld; a null dictionary throws
        /// NullReferenceException.
        /// </summary>
        public void KeepChanges()
        {
            this.SaveValues<KontaktDataModel>();
            foreach (var Item in Filterfelder.Values)
            {
                Item.KeepChanges();
            }
        }

        /// <summary>
        /// The row is written only when HasChanges reports a change. The audit user and local time
        /// are set before Update so that the same write stores them. Filter fields are saved
        /// whether or not the row changed, and the same Filterfelder precondition as KeepChanges
        /// applies.
        /// </summary>
        public void Save(QlDataContext db)
        {
            if (this.HasChanges<KontaktDataModel>())
            {
                TechDatenGeaendertUser = MainModule.ActUser.Acronym;
                TechDatenGeaendertDatum = DateTime.Now;

                this.Update<KontaktDataModel>(db);
            }

            foreach (var Item in Filterfelder.Values)
            {
                Item.Save(db);
            }
        }
    }
}
