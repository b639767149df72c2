/*
 * Represents one person row for the dynamic-group list filter. The constructor takes a loaded
 * database row plus two sets of filter-field values. The base constructor first copies the ID, the
 * change timestamps and both value sets. This constructor then copies name, birth data, ID-card
 * number, gender code and current-training values into properties the filter shows. Nested loader
 * classes describe their queries through FROM, WHERE and COLUMN attributes. The two filter-field
 * loaders bind an ID list to @IDList1 and skip the query entirely when that list is empty, while
 * Alter and Geschlecht are computed on every read rather than stored.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using Priletra.life.Types;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using Raldero.Types;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class DynGruppenPerson : DynGruppenPersonBase
    {
        /// <summary>
        /// Raw gender code as loaded; null when the column is null, which the Geschlecht getter
        /// turns into Keine.
        /// </summary>
        public int? GeschlechtInt;
        /// <summary>
        /// Initialised so Titel works on an instance built with the parameterless constructor; the
        /// loading constructor replaces it with a new NameType from Loaded.Name().
        /// </summary>
        public NameType NameType = new NameType();

        public DynGruppenPerson() { }

        /// <summary>
        /// The base constructor runs first and sets Id, the timestamps and both filter-field sets,
        /// so only the person-specific columns are copied here.
        /// </summary>
        public DynGruppenPerson(LoadDynGruppenPerson Loaded, IEnumerable<DynGruppenFF> Merkmale, IEnumerable<DynGruppenFF> PS_Merkmale) : base(Loaded, Merkmale, PS_Merkmale)
        {
            NameType = Loaded.Name();
            Geburtsname = Loaded.Geburtsname;
            Geburtsort = Loaded.Geburtsort;
            Geburtsdatum = Loaded.Geburtsdatum;
            Ausweisnummer = Loaded.Ausweisnummer;
            // Kept as an int; the conversion to the enum happens only when Geschlecht is read.
            GeschlechtInt = Loaded.Geschlecht;
            Akt_Ausbildung_DKZ = Loaded.DKZ;
            Akt_Ausbildung_Abschluss = Loaded.Abschluss;
            Akt_Ausbildung_Ausbildungsberuf = Loaded.Ausbildungsberuf;
        }

        #region UI-Steuerung ListFilter

        /// <summary>
        /// Read-only and taken from NameType, so it always reflects whatever NameType currently
        /// holds.
        /// </summary>
        [FilterColumnInfo(50)]
        public string Titel
        {
            get
            {
                return NameType.Titel;
            }
        }

        [FilterColumnInfo(100)]
        public string Geburtsname { get; set; }

        [FilterColumnInfo(100)]
        public string Geburtsort { get; set; }

        /// <summary>
        /// Date filter bounds are given as day.month.year strings.
        /// </summary>
        [FilterColumnInfo("1.1.1753", "31.12.9999")]
        public DateTime? Geburtsdatum { get; set; }

        [FilterColumnInfo(50)]
        public string Ausweisnummer { get; set; }

        // hier aus DOB berechnen
        [FilterColumnInfo(0d, 150d)]
        public int? Alter
        {
            get
            {
                // A missing birth date yields null instead of calling the age helper; otherwise
                // age is measured against today's local date, so the value can change from one day
                // to the next.
                if (Geburtsdatum == null)
                    return null;
                else
                    return PersonenBase.Alter(DateTime.Now.Date, Geburtsdatum);
            }
        }

        [FilterColumnInfo(20)]
        public string Akt_Ausbildung_DKZ { get; set; }

        [FilterColumnInfo(200)]
        public string Akt_Ausbildung_Ausbildungsberuf { get; set; }

        [FilterColumnInfo(200)]
        public string Akt_Ausbildung_Abschluss { get; set; }

        public Geschlecht Geschlecht
        {
            get
            {
                // The stored int is cast straight to the enum without a range check, so an unknown
                // code gives an unnamed enum value rather than Keine.
                if (GeschlechtInt != null)
                    return (Raldero.Types.Enums.Geschlecht)GeschlechtInt.Value;
                else
                    return Raldero.Types.Enums.Geschlecht.Keine;
            }
        }

        #endregion UI-Steuerung ListFilter

        #region DataAccess

        #region LoadFilterFelder

        [FROM(FILTER.FilterfelderTn)]
        [WHERE("TeilnahmeverlaufID IN", " (SELECT ID FROM @IDList1) ")]
        public class LoadDynGruppenFFTv : LoadClassBase
        {
            [COLUMN("TeilnahmeverlaufID")]
            public int TvID { get; set; }
            [COLUMN("FilterfeldID")]
            public int MerkmalID { get; set; }
            [COLUMN("Eintrag")]
            public string Wert { get; set; }

            public static IEnumerable<LoadDynGruppenFFTv> Load(IEnumerable<int> TvIDs, QlDataContext db)
            {
                // An empty ID list returns an empty array without touching the database; note that
                // Any() enumerates the sequence once before Load enumerates it again.
                if (!TvIDs.Any())
                    return Array.Empty<LoadDynGruppenFFTv>();
                return LoadClassBase.Load<LoadDynGruppenFFTv>(db, new[] { TvIDs }, null);
            }
        }

        /// <summary>
        /// Same query shape as the participation loader, but keyed by PersonID.
        /// </summary>
        [FROM(FILTER.FilterfelderTn)]
        [WHERE("PersonID IN", " (SELECT ID FROM @IDList1) ")]
        public class LoadDynGruppenFFTn : LoadClassBase
        {
            [COLUMN("PersonID")]
            public int TnID { get; set; }
            [COLUMN("FilterfeldID")]
            public int MerkmalID { get; set; }
            [COLUMN("Eintrag")]
            public string Wert { get; set; }

            public static IEnumerable<LoadDynGruppenFFTn> Load(IEnumerable<int> TnIDs, QlDataContext db)
            {
                if (!TnIDs.Any())
                    return Array.Empty<LoadDynGruppenFFTn>();
                return LoadClassBase.Load<LoadDynGruppenFFTn>(db, new[] { TnIDs }, null);
            }
        }
        #endregion LoadFilterFelder

        /// <summary>
        /// Extends the base query with name, birth, gender, ID-card and training columns; the
        /// training columns come from the base's left join on current training, so they are null
        /// when a person has none.
        /// </summary>
        public class LoadDynGruppenPerson : LoadDynGruppenPersonBase
        {
            [COLUMN(QBASE.PersonenBase, "NameTitel")]
            public string NameTitel { get; set; }
            [COLUMN(QBASE.PersonenBase, "NameAnrede")]
            public string NameAnrede { get; set; }
            [COLUMN(QBASE.PersonenBase, "NameVorname")]
            public string NameVorname { get; set; }
            [COLUMN(QBASE.PersonenBase, "NameNachname")]
            public string NameNachname { get; set; }

            /// <summary>
            /// Builds a new NameType on each call from the four name columns.
            /// </summary>
            public NameType Name()
            {
                return new NameType
                {
                    Titel = NameTitel,
                    Anrede = NameAnrede,
                    Vorname = NameVorname,
                    Nachname = NameNachname
                };
            }

            [COLUMN(QBASE.PersonenBase, "Geburtsname")]
            public string? Geburtsname { get; set; }

            [COLUMN(QBASE.PersonenBase, "Geburtsdatum")]
            public DateTime? Geburtsdatum { get; set; }
            [COLUMN(QBASE.PersonenBase, "Geburtsort")]
            public string? Geburtsort { get; set; }
            [COLUMN(QBASE.PersonenBase, "Geschlecht")]
            public int? Geschlecht { get; set; }
            [COLUMN(QBASE.PersonenBase, "Ausweisnummer")]
            public string? Ausweisnummer { get; set; }
            [COLUMN(ZALLELIO.BerufsdatenAusbildungen, "DKZ")]
            public string? DKZ { get; set;}
            [COLUMN(ZALLELIO.BerufsdatenAusbildungen, "Ausbildungsberuf")]
            public string? Ausbildungsberuf { get; set; }
            [COLUMN(ZALLELIO.BerufsdatenAusbildungen, "Abschluss")]
            public string? Abschluss { get; set; }
        }
        #endregion DataAccess
    }
}
