/*
 * Declares, as part of the person list record TnListDaten, nullable properties for
 * health-insurance status, care-fund and co-payment exemption periods, pension fund, disability
 * office marks and certificate, aids, and the health insurer's main address. Each property carries
 * a CustomDataAttribute with a display name, a category, an SQL column expression, the LEFT OUTER
 * JOIN clauses that expression needs and a sort position. Every JOIN array starts with the
 * person-info join aliased psi on psi.PersonID = ps.ID. The company joins rak and vak and the
 * address subquery kkb are reached through psi, so they follow it in their arrays. Three members
 * compute their value: Pflegestufe shifts what is assigned, and two read-only properties build
 * text from a pair of other properties whose SQL aliases are listed in Combine. The rest are plain
 * auto-properties with no shared state.
 */
using System;
using System.ServiceModel;
using System.Windows;
using System.Xml.Serialization;
using Priletra.life.data.ValueTypeClasses;
using DevExpress.Utils;

using Raldero.Infrastructure;
using Ql.Globals;
using Raldero.Types;

namespace Priletra.life
{
    /// <summary>
    /// Stellt eine Person mit allen Stammdaten einschliesslich Kontakt-Info, 
    /// Krankenkasse, Rentenversicherung (usw.) zur Verfügung.
    /// </summary>  
    public partial class TnListDaten : ITnListDaten, IDisposable
    {
        #region Stammdaten - Weitere Infos
        /// <summary>
        /// The value is held as a nullable Int32, while ColumnValueType names the
        /// KrankenkasseStatus enum for this column; the property itself does no conversion of
        /// psi.KkStatus. SortOrder values in this file start here at 5240 and rise by 10 in
        /// declaration order up to 5790. That leaves room to slot a new column between two existing
        /// ones.
        /// </summary>
        [CustomDataAttribute(Name = "Kk: Status", Kategorie = "Stammdaten - Weitere Infos", ColumnValueType = typeof(Raldero.Types.Enums.KrankenkasseStatus), SQLField = "psi.KkStatus", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5240)]
        public Int32? KrankenkasseStatus { get; set; }

        /// <summary>
        /// A null here means either the psi row is missing or its column is NULL. Because the join
        /// is LEFT OUTER, a person without a PersonenInfos row still yields a result row, with
        /// every psi-based property null.
        /// </summary>
        [CustomDataAttribute(Name = "Kk: Pflegekasse Anspruch/Leistung", Titel = "P.Kasse", Kategorie = "Stammdaten - Weitere Infos", SQLField = "psi.KkAnspruchLeistungPflegekasse", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5250)]
        public Boolean? Pflegekasse { get; set; }

        /// <summary>
        /// StringFormat {0:d} is the .NET short-date pattern, so the date is shown without a time
        /// part in the current culture. The matching end of the period is PflegekasseBis below,
        /// read from a separate column with no ordering check between the two.
        /// </summary>
        [CustomDataAttribute(Name = "Kk: Pflegekasse Anspruch/Leistung von", Kategorie = "Stammdaten - Weitere Infos", SQLField = "psi.KkAnspruchLeistungPflegekasseZeitraumVon", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, StringFormat = "{0:d}", SortOrder = 5260)]
        public DateTime? PflegekasseVon { get; set; }

        [CustomDataAttribute(Name = "Kk: Pflegekasse Anspruch/Leistung bis", Kategorie = "Stammdaten - Weitere Infos", SQLField = "psi.KkAnspruchLeistungPflegekasseZeitraumBis", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, StringFormat = "{0:d}", SortOrder = 5270)]
        public DateTime? PflegekasseBis { get; set; }

        /// <summary>
        /// The attribute labels this column Pflegegrad, while the property and the SQL column use
        /// Pflegestufe. Because of the setter below, the number read from the property is not the
        /// raw psi.KkPflegestufe value.
        /// </summary>
        [CustomDataAttribute(Name = "Kk: Pflegegrad", Kategorie = "Stammdaten - Weitere Infos", SQLField = "psi.KkPflegestufe", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5280)]
        public Int32? Pflegestufe
        {
            // Returns the already shifted value kept by the setter, not the value that was last
            // assigned.
            get { return _Pflegegrad; }
            set
            {
                // Null is stored unchanged and reads back as null.
                _Pflegegrad = value;
                // Any non-null value is stored one higher: assigning 0 reads back 1, and assigning
                // 3 reads back 4. Reading the property and assigning the result back therefore
                // raises it by one again. Copying Pflegestufe between instances through this
                // property shifts it once per copy.
                if (_Pflegegrad.HasValue)
                    _Pflegegrad = _Pflegegrad + 1;
            }
        }

        /// <summary>
        /// The label says Kostenbefreiung, while the property is Zusatzbefreiung and the column is
        /// KkZuzahlungsbefreiung. Titel holds a shorter text than Name.
        /// </summary>
        [CustomDataAttribute(Name = "Kk: Kostenbefreiung", Titel = "zBefr.", Kategorie = "Stammdaten - Weitere Infos", SQLField = "psi.KkZuzahlungsbefreiung", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5290)]
        public Boolean? Zusatzbefreiung { get; set; }

        /// <summary>
        /// Start and end of the exemption period are separate nullable dates. Either may be null
        /// independently, and nothing here checks that von comes before bis.
        /// </summary>
        [CustomDataAttribute(Name = "Kk: Kostenbefreiung von", Kategorie = "Stammdaten - Weitere Infos", SQLField = "psi.KkZuzahlungsbefreiungZeitraumVon", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, StringFormat = "{0:d}", SortOrder = 5300)]
        public DateTime? ZusatzbefreiungVon { get; set; }

        [CustomDataAttribute(Name = "Kk: Kostenbefreiung bis", Kategorie = "Stammdaten - Weitere Infos", SQLField = "psi.KkZuzahlungsbefreiungZeitraumBis", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, StringFormat = "{0:d}", SortOrder = 5310)]
        public DateTime? ZusatzbefreiungBis { get; set; }

        /// <summary>
        /// The medication and transport exemptions read their own psi columns. Each can be null,
        /// true or false independently of the general Zusatzbefreiung flag.
        /// </summary>
        [CustomDataAttribute(Name = "Kk: Kostenbefreiung Medikamente", Titel = "zBefr.M.", Kategorie = "Stammdaten - Weitere Infos", SQLField = "psi.KkZuzahlungsbefreiungMedikamente", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5320)]
        public Boolean? ZusatzbefreiungMed { get; set; }

        [CustomDataAttribute(Name = "Kk: Kostenbefreiung Transport", Titel = "zBefr.T.", Kategorie = "Stammdaten - Weitere Infos", SQLField = "psi.KkZuzahlungsbefreiungTransport", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5330)]
        public Boolean? ZusatzbefreiungTrans { get; set; }

        #region Rentenversicherung

        /// <summary>
        /// The value is the display name of the company row linked through psi.RentenanstaltID. The
        /// second join refers to psi, so it has to follow the psi join in the array. The
        /// TechDatenGeloescht = 0 test sits in the ON clause, so a person whose linked company is
        /// marked deleted keeps the row and gets null here rather than being dropped.
        /// </summary>
        [CustomDataAttribute(Name = "Rentenanstalt", SQLField = "rak.Anzeigename", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ", "LEFT OUTER JOIN QBASE.FirmenBase as rak on rak.ID = psi.RentenanstaltID AND rak.TechDatenGeloescht = 0 " }, SortOrder = 5340)]
        public String Rentenanstalt { get; set; }

        /// <summary>
        /// The period dates come straight from psi, not from the rak join, so they can hold values
        /// even when Rentenanstalt is null.
        /// </summary>
        [CustomDataAttribute(Name = "Rentenanstalt von", SQLField = "psi.RentenanstaltZeitraumVon", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, StringFormat = "{0:d}", SortOrder = 5350)]
        public DateTime? RentenanstaltVon { get; set; }

        [CustomDataAttribute(Name = "Rentenanstalt bis", SQLField = "psi.RentenanstaltZeitraumBis", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, StringFormat = "{0:d}", SortOrder = 5360)]
        public DateTime? RentenanstaltBis { get; set; }

        /// <summary>
        /// Rentenbezug and RentenbezugAb are separate columns. A start date may be present while
        /// the flag is false or null.
        /// </summary>
        [CustomDataAttribute(Name = "Rentenbezug", Titel = "Rente", SQLField = "psi.RentenanstaltRentenbezug", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5370)]
        public Boolean? Rentenbezug { get; set; }

        [CustomDataAttribute(Name = "Rentenbezug ab", SQLField = "psi.RentenanstaltRentenbezugAb", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, StringFormat = "{0:d}", SortOrder = 5380)]
        public DateTime? RentenbezugAb { get; set; }

        /// <summary>
        /// Held as a string, so leading zeros, letters and separators in the number stay unchanged.
        /// </summary>
        [CustomDataAttribute(Name = "Rentenversicherungsnummer", SQLField = "psi.Rentenversicherungsnummer", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5390)]
        public String RentenNummer { get; set; }

        [CustomDataAttribute(Name = "Rentenart", SQLField = "psi.RentenanstaltRentenart", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5400)]
        public String RentenArt { get; set; }
        #endregion Rentenversicherung

        #region Versorgungsamt
        /// <summary>
        /// Follows the Rentenanstalt pattern, with alias vak on psi.VersorgungsamtID and the same
        /// deleted-row test in the ON clause. The two FirmenBase joins use distinct aliases, rak
        /// and vak, so both can sit in one FROM clause.
        /// </summary>
        [CustomDataAttribute(Name = "Versorgungsamt", SQLField = "vak.Anzeigename", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ", "LEFT OUTER JOIN QBASE.FirmenBase as vak on vak.ID = psi.VersorgungsamtID AND vak.TechDatenGeloescht = 0 " }, SortOrder = 5410)]
        public String Versorgungsamt { get; set; }

        /// <summary>
        /// Each Merkzeichen flag reads its own psi column as a nullable boolean. Titel shortens the
        /// label to VM plus the mark.
        /// </summary>
        [CustomDataAttribute(Name = "Versorgungsamt Merkzeichen 1KL", Titel = "VM 1KL", SQLField = "psi.VersorgungsamtMerkzeichen1KL", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5420)]
        public Boolean? VersorgungsamtMerkzeichen1KL { get; set; }

        [CustomDataAttribute(Name = "Versorgungsamt Merkzeichen AG", Titel = "VM AG", SQLField = "psi.VersorgungsamtMerkzeichenAG", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5430)]
        public Boolean? VersorgungsamtMerkzeichenAG { get; set; }

        [CustomDataAttribute(Name = "Versorgungsamt Merkzeichen B", Titel = "VM B", SQLField = "psi.VersorgungsamtMerkzeichenB", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5440)]
        public Boolean? VersorgungsamtMerkzeichenB { get; set; }

        [CustomDataAttribute(Name = "Versorgungsamt Merkzeichen BL", Titel = "VM BL", SQLField = "psi.VersorgungsamtMerkzeichenBL", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5450)]
        public Boolean? VersorgungsamtMerkzeichenBL { get; set; }

        [CustomDataAttribute(Name = "Versorgungsamt Merkzeichen G", Titel = "VM G", SQLField = "psi.VersorgungsamtMerkzeichenG", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5460)]
        public Boolean? VersorgungsamtMerkzeichenG { get; set; }

        [CustomDataAttribute(Name = "Versorgungsamt Merkzeichen GL", Titel = "VM GL", SQLField = "psi.VersorgungsamtMerkzeichenGL", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5470)]
        public Boolean? VersorgungsamtMerkzeichenGL { get; set; }

        [CustomDataAttribute(Name = "Versorgungsamt Merkzeichen H", Titel = "VM H", SQLField = "psi.VersorgungsamtMerkzeichenH", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5480)]
        public Boolean? VersorgungsamtMerkzeichenH { get; set; }

        [CustomDataAttribute(Name = "Versorgungsamt Merkzeichen RF", Titel = "VM RF", SQLField = "psi.VersorgungsamtMerkzeichenRF", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5490)]
        public Boolean? VersorgungsamtMerkzeichenRF { get; set; }

        /// <summary>
        /// Vorhanden, Beantragt and Unbefristet are three separate nullable flags. Nothing here
        /// keeps them consistent, so a row can have both Vorhanden and Beantragt set to true.
        /// </summary>
        [CustomDataAttribute(Name = "Schwerbehindertenausweis Vorhanden", Titel = "SBA Vorh.", SQLField = "psi.SchwerbehindertenAusweisVorhanden", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5500)]
        public Boolean? SchwerbehindertenAusweisVorhanden { get; set; }

        [CustomDataAttribute(Name = "Schwerbehindertenausweis Beantragt", Titel = "SBA Bea.", SQLField = "psi.SchwerbehindertenAusweisBeantragt", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5510)]
        public Boolean? SchwerbehindertenAusweisBeantragt { get; set; }

        /// <summary>
        /// This date is read independently of SchwerbehindertenAusweisUnbefristet. It may hold a
        /// value or be null whatever that flag says.
        /// </summary>
        [CustomDataAttribute(Name = "Schwerbehindertenausweis Gültig bis", Titel = "SBA bis", SQLField = "psi.SchwerbehindertenAusweisGueltigBis", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, StringFormat = "{0:d}", SortOrder = 5520)]
        public DateTime? SchwerbehindertenAusweisGueltigBis { get; set; }

        [CustomDataAttribute(Name = "Schwerbehindertenausweis Unbefristet", Titel = "SBA Unb.", SQLField = "psi.SchwerbehindertenAusweisUnbefristet", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5530)]
        public Boolean? SchwerbehindertenAusweisUnbefristet { get; set; }

        /// <summary>
        /// Held as a string, so the certificate number keeps any letters, separators or leading
        /// zeros.
        /// </summary>
        [CustomDataAttribute(Name = "Schwerbehindertenausweis Nummer", Titel = "SBA Nummer", SQLField = "psi.SchwerbehindertenAusweisNr", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5540)]
        public String SchwerbehindertenAusweisNr { get; set; }

        [CustomDataAttribute(Name = "Schwerbehinderung Vorhanden", Titel = "SB Vorh.", SQLField = "psi.SchwerbehinderungVorhanden", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5550)]
        public Boolean? SchwerbehinderungVorhanden { get; set; }

        /// <summary>
        /// Schwerbehinderung Gültigkeit
        /// </summary>
        [CustomDataAttribute(Name = "Schwerbehinderung Gültigkeit", Titel = "SB Gültigkeit", Kategorie = "Stammdaten - Weitere Infos", Combine = new String[] { "SchwerbehinderungGültigVon", "SchwerbehinderungGültigBis" }, SQLField = "psi.SchwerbehinderungGültigkeitVon as SchwerbehinderungGültigVon, psi.SchwerbehinderungGültigkeitBis as SchwerbehinderungGültigBis", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5560)]
        public String SchwerbehinderungGültigkeit { get { return new ZeitraumType(SchwerbehinderungGültigVon, SchwerbehinderungGültigBis).ToString(); } }

        /// <summary>
        /// The SQL alias SchwerbehinderungGültigVon in the SchwerbehinderungGültigkeit attribute
        /// spells this property's name, as does its Combine entry, and that property's getter reads
        /// this one. Renaming it means changing the alias, the Combine entry and the getter
        /// together. Unlike the other date columns in this file, this one sets no StringFormat.
        /// </summary>
        [CustomDataAttribute(Name = "Schwerbehinderung Gültig von", Titel = "SB Gültig von", SQLField = "psi.SchwerbehinderungGültigkeitVon", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5570)]
        public DateTime? SchwerbehinderungGültigVon { get; set; }

        /// <summary>
        /// Paired with SchwerbehinderungGültigVon to build the ZeitraumType text in
        /// SchwerbehinderungGültigkeit. Either date can be null, and that null is passed to
        /// ZeitraumType as it is.
        /// </summary>
        [CustomDataAttribute(Name = "Schwerbehinderung Gültig bis", Titel = "SB Gültig bis", SQLField = "psi.SchwerbehinderungGültigkeitBis", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5580)]
        public DateTime? SchwerbehinderungGültigBis { get; set; }

        [CustomDataAttribute(Name = "Gleichstellung der Schwerbehinderung", Titel = "SB Gleichs.", SQLField = "psi.SchwerbehinderungGleichstellung", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5590)]
        public Boolean? SchwerbehinderungGleichstellung { get; set; }

        /// <summary>
        /// The degree of disability is read from psi.SchwerbehindertenAusweisBehinderung, a column
        /// named after the certificate rather than after the property. Like GdS below, it is a
        /// nullable double, so a missing value reads as null rather than 0.
        /// </summary>
        [CustomDataAttribute(Name = "Grad der Behinderung", Titel = "SB GdB", SQLField = "psi.SchwerbehindertenAusweisBehinderung", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5600)]
        public Double? SchwerbehinderungGdB { get; set; }

        [CustomDataAttribute(Name = "Grad der Schädigungsfolgen", Titel = "SB GdS", SQLField = "psi.SchwerbehinderungGdS", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5610)]
        public Double? SchwerbehinderungGdS { get; set; }
        #endregion Versorgungsamt

        #region Hilfsmittel
        /// <summary>
        /// Each aid is a nullable flag. Prothese and Andere also have a free-text detail column
        /// below.
        /// </summary>
        [CustomDataAttribute(Name = "Hilfsmittel, Sehhilfe", Titel = "Sehh.", SQLField = "psi.HilfsmittelSehhilfe", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5620)]
        public Boolean? HilfsmittelSehhilfe { get; set; }

        /// <summary>
        /// The psi column is spelled HilfsmittelHoehrhilfe while the property is
        /// HilfsmittelHoerhilfe. The SQLField string names the database column, so it stays as
        /// written whatever the property is called.
        /// </summary>
        [CustomDataAttribute(Name = "Hilfsmittel, Hörhilfe", Titel = "Hörh.", SQLField = "psi.HilfsmittelHoehrhilfe", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5630)]
        public Boolean? HilfsmittelHoerhilfe { get; set; }

        [CustomDataAttribute(Name = "Hilfsmittel, Gehhilfe", Titel = "Gehh.", SQLField = "psi.HilfsmittelGehhilfe", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5640)]
        public Boolean? HilfsmittelGehhilfe { get; set; }

        [CustomDataAttribute(Name = "Hilfsmittel, Prothese", Titel = "Prot.", SQLField = "psi.HilfsmittelProthese", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5650)]
        public Boolean? HilfsmittelProthese { get; set; }

        /// <summary>
        /// The detail text is read independently of the HilfsmittelProthese flag and can be filled
        /// while the flag is false or null.
        /// </summary>
        [CustomDataAttribute(Name = "Hilfsmittel, Prothese (Details)", SQLField = "psi.HilfsmittelProtheseDetails", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5660)]
        public String HilfsmittelProtheseDetails { get; set; }

        [CustomDataAttribute(Name = "Hilfsmittel, andere", Titel = "Andh.", SQLField = "psi.HilfsmittelAndere", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5670)]
        public Boolean? HilfsmittelAndere { get; set; }

        [CustomDataAttribute(Name = "Hilfsmittel, andere (Details)", SQLField = "psi.HilfsmittelAndereDetails", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID " }, SortOrder = 5680)]
        public String HilfsmittelAndereDetails { get; set; }
        #endregion Hilfsmittel

        #region Krankenkasse
        /// <summary>
        /// Selects street and house number under the aliases KKStrasseOH and KKHausnummer, which
        /// match the Combine entries and the two properties below; the getter reads those
        /// properties. It joins them with one space and trims the result: Weg and 7 give Weg 7. A
        /// null street with number 7 gives 7, because C# string concatenation treats null as empty.
        /// Both null give an empty string, never null.
        /// </summary>
        [CustomDataAttribute(Name = "Kk: Straße mit Haus-Nr.", Kategorie = "Stammdaten - Weitere Infos", Combine = new String[] { "KKStrasseOH", "KKHausnummer" }, SQLField = "kkb.AnschriftStrasse as KKStrasseOH,kkb.AnschriftHausNr as KKHausnummer", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ", "LEFT OUTER JOIN (SELECT kka.FirmaID,kkb.* FROM QBASE.FirmenAdressen as kka JOIN QBASE.AdressenBase as kkb ON kka.ID = kkb.ID WHERE kkb.TechDatenGeloescht = 0 AND kkb.IstHauptanschrift = 1) as kkb ON kkb.FirmaID = psi.KrankenkasseID " }, SortOrder = 5690)]
        public String KKAdresseAnschrift { get {return (KKStrasseOH + " " + KKHausnummer).Trim();} }

        /// <summary>
        /// The kkb subquery joins FirmenAdressen to AdressenBase on equal ID and keeps rows that
        /// are not marked deleted and have IstHauptanschrift = 1. It exposes FirmaID to match
        /// psi.KrankenkasseID. An insurer with more than one such main address gives one result row
        /// per address for the same person. With none, every kkb-based property is null.
        /// </summary>
        [CustomDataAttribute(Name = "Kk: Straße ohne Haus-Nr.", SQLField = "kkb.AnschriftStrasse", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ", "LEFT OUTER JOIN (SELECT kka.FirmaID,kkb.* FROM QBASE.FirmenAdressen as kka JOIN QBASE.AdressenBase as kkb ON kka.ID = kkb.ID WHERE kkb.TechDatenGeloescht = 0 AND kkb.IstHauptanschrift = 1) as kkb ON kkb.FirmaID = psi.KrankenkasseID " }, SortOrder = 5700)]
        public String KKStrasseOH { get; set; }

        /// <summary>
        /// Held as a string, so house numbers with letter suffixes stay intact when combined with
        /// the street in KKAdresseAnschrift.
        /// </summary>
        [CustomDataAttribute(Name = "Kk: Hausnummer", SQLField = "kkb.AnschriftHausNr", Kategorie = "Stammdaten - Weitere Infos", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ", "LEFT OUTER JOIN (SELECT kka.FirmaID,kkb.* FROM QBASE.FirmenAdressen as kka JOIN QBASE.AdressenBase as kkb ON kka.ID = kkb.ID WHERE kkb.TechDatenGeloescht = 0 AND kkb.IstHauptanschrift = 1) as kkb ON kkb.FirmaID = psi.KrankenkasseID " }, SortOrder = 5710)]
        public String KKHausnummer { get; set; }

        /// <summary>
        /// A postal code stored as a string keeps its leading zeros.
        /// </summary>
        [CustomDataAttribute(Name = "Kk: Plz", Kategorie = "Stammdaten - Weitere Infos", SQLField = "kkb.AnschriftPlz", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ", "LEFT OUTER JOIN (SELECT kka.FirmaID,kkb.* FROM QBASE.FirmenAdressen as kka JOIN QBASE.AdressenBase as kkb ON kka.ID = kkb.ID WHERE kkb.TechDatenGeloescht = 0 AND kkb.IstHauptanschrift = 1) as kkb ON kkb.FirmaID = psi.KrankenkasseID " }, SortOrder = 5720)]
        public String KKAdressePlz { get; set; }

        [CustomDataAttribute(Name = "Kk: Ort", Kategorie = "Stammdaten - Weitere Infos", SQLField = "kkb.AnschriftOrt", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ", "LEFT OUTER JOIN (SELECT kka.FirmaID,kkb.* FROM QBASE.FirmenAdressen as kka JOIN QBASE.AdressenBase as kkb ON kka.ID = kkb.ID WHERE kkb.TechDatenGeloescht = 0 AND kkb.IstHauptanschrift = 1) as kkb ON kkb.FirmaID = psi.KrankenkasseID " }, SortOrder = 5730)]
        public String KKAdresseOrt { get; set; }

        /// <summary>
        /// The post-box line comes from the same main-address row as the street, so both can be
        /// filled for one insurer.
        /// </summary>
        [CustomDataAttribute(Name = "Kk: Postfach", Kategorie = "Stammdaten - Weitere Infos", SQLField = "kkb.AnschriftPostfach", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ", "LEFT OUTER JOIN (SELECT kka.FirmaID,kkb.* FROM QBASE.FirmenAdressen as kka JOIN QBASE.AdressenBase as kkb ON kka.ID = kkb.ID WHERE kkb.TechDatenGeloescht = 0 AND kkb.IstHauptanschrift = 1) as kkb ON kkb.FirmaID = psi.KrankenkasseID " }, SortOrder = 5740)]
        public String KKPostfachAnschrift { get; set; }

        /// <summary>
        /// Telephone, mobile and e-mail values come from the insurer's main-address row, not from a
        /// separate contact source. An insurer without a main address therefore yields null for all
        /// of them.
        /// </summary>
        [CustomDataAttribute(Name = "Kk: Telefon 1", Kategorie = "Stammdaten - Weitere Infos", SQLField = "kkb.KommunikationTelefon1", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ", "LEFT OUTER JOIN (SELECT kka.FirmaID,kkb.* FROM QBASE.FirmenAdressen as kka JOIN QBASE.AdressenBase as kkb ON kka.ID = kkb.ID WHERE kkb.TechDatenGeloescht = 0 AND kkb.IstHauptanschrift = 1) as kkb ON kkb.FirmaID = psi.KrankenkasseID " }, SortOrder = 5750)]
        public String KKTel1 { get; set; }

        [CustomDataAttribute(Name = "Kk: Telefon 2", Kategorie = "Stammdaten - Weitere Infos", SQLField = "kkb.KommunikationTelefon2", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ", "LEFT OUTER JOIN (SELECT kka.FirmaID,kkb.* FROM QBASE.FirmenAdressen as kka JOIN QBASE.AdressenBase as kkb ON kka.ID = kkb.ID WHERE kkb.TechDatenGeloescht = 0 AND kkb.IstHauptanschrift = 1) as kkb ON kkb.FirmaID = psi.KrankenkasseID " }, SortOrder = 5760)]
        public String KKTel2 { get; set; }

        [CustomDataAttribute(Name = "Kk: Mobil 1", Kategorie = "Stammdaten - Weitere Infos", SQLField = "kkb.KommunikationMobil1", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ", "LEFT OUTER JOIN (SELECT kka.FirmaID,kkb.* FROM QBASE.FirmenAdressen as kka JOIN QBASE.AdressenBase as kkb ON kka.ID = kkb.ID WHERE kkb.TechDatenGeloescht = 0 AND kkb.IstHauptanschrift = 1) as kkb ON kkb.FirmaID = psi.KrankenkasseID " }, SortOrder = 5770)]
        public String KKMobil1 { get; set; }

        [CustomDataAttribute(Name = "Kk: Mobil 2", Kategorie = "Stammdaten - Weitere Infos", SQLField = "kkb.KommunikationMobil2", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ", "LEFT OUTER JOIN (SELECT kka.FirmaID,kkb.* FROM QBASE.FirmenAdressen as kka JOIN QBASE.AdressenBase as kkb ON kka.ID = kkb.ID WHERE kkb.TechDatenGeloescht = 0 AND kkb.IstHauptanschrift = 1) as kkb ON kkb.FirmaID = psi.KrankenkasseID " }, SortOrder = 5780)]
        public String KKMobil2 { get; set; }

        /// <summary>
        /// Only the first e-mail column of the address row is mapped in this part of the class.
        /// </summary>
        [CustomDataAttribute(Name = "Kk: EMail 1", Kategorie = "Stammdaten - Weitere Infos", SQLField = "kkb.KommunikationEMail1", JOIN = new string[] { "LEFT OUTER JOIN QBASE.PersonenInfos as psi ON psi.PersonID = ps.ID ", "LEFT OUTER JOIN (SELECT kka.FirmaID,kkb.* FROM QBASE.FirmenAdressen as kka JOIN QBASE.AdressenBase as kkb ON kka.ID = kkb.ID WHERE kkb.TechDatenGeloescht = 0 AND kkb.IstHauptanschrift = 1) as kkb ON kkb.FirmaID = psi.KrankenkasseID " }, SortOrder = 5790)]
        public String KKEMail1 { get; set; }
        #endregion Krankenkasse
        #endregion Stammdaten - Weitere Infos
    }
}
