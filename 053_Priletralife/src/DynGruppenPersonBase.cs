/*
 * Holds the part of a dynamic-group person shared with derived types: its ID, the created/changed
 * timestamps of the person, its person-info row and its current training row, and two sets of
 * filter-field values. LastChangeDatum folds the six timestamps into one latest date. FilterFelder
 * and PsFilterFelder look up a value by field ID, falling back to the field's default from
 * Enumerations.Listings.Filterfelder. Nested attribute-described query classes load the base
 * person rows, persons and participations deleted or archived after a given date, and the names of
 * responsible persons per participation for one internal type.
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
    public class DynGruppenPersonBase
    {
        public int Id;
        public int MandantenId;
        public DateTime ErstelltDatum;
        public DateTime? GeändertDatum;
        public DateTime? pinfoErstelltDatum;
        public DateTime? pinfoGeändertDatum;
        public DateTime? ausbErstelltDatum;
        public DateTime? ausbGeändertDatum;
        /// <summary>
        /// Person-level values as passed to the constructor; the sequence is kept as given, so a
        /// lazy sequence is re-enumerated on each lookup, and a null one makes FilterFelder throw.
        /// </summary>
        public IEnumerable<DynGruppenFF> _FilterFelder;
        public IEnumerable<DynGruppenFF> _PSFilterFelder;

        #region DataAccess
        public DynGruppenPersonBase() { }
        /// <summary>
        /// The info and training dates may be null, because those tables are left-joined in
        /// LoadDynGruppenPersonBase.
        /// </summary>
        public DynGruppenPersonBase(LoadDynGruppenPersonBase Loaded, IEnumerable<DynGruppenFF> Merkmale, IEnumerable<DynGruppenFF> PS_Merkmale) : this()
        {
            Id = Loaded.ID;
            ErstelltDatum = Loaded.PersonErstelltDatum;
            GeändertDatum = Loaded.PersonGeaendertDatum;

            pinfoErstelltDatum = Loaded.PersoneninfoErstelltDatum;
            pinfoGeändertDatum = Loaded.PersoneninfoGeaendertDatum;

            ausbErstelltDatum = Loaded.AusbildungErstelltDatum;
            ausbGeändertDatum = Loaded.AusbildungGeaendertDatum;

            _FilterFelder = Merkmale;
            _PSFilterFelder = PS_Merkmale;
        }

        /// <summary>
        /// Maps a missing date to DateTime.MinValue so it can never win the maximum in
        /// LastChangeDatum.
        /// </summary>
        protected DateTime SaveDatum(DateTime? Datum)
        {
            if (!Datum.HasValue)
                return DateTime.MinValue;
            else
                return Datum.Value;
        }

        /// <summary>
        /// ErstelltDatum is never null, so the result is at least the creation date; for example,
        /// if only ErstelltDatum and a later ausbGeändertDatum are set, the other four become
        /// MinValue and ausbGeändertDatum is returned.
        /// </summary>
        public virtual DateTime LastChangeDatum()
        {
            return new DateTime[]
            {
                ErstelltDatum,
                SaveDatum(GeändertDatum),
                SaveDatum(pinfoErstelltDatum),
                SaveDatum(pinfoGeändertDatum),
                SaveDatum(ausbErstelltDatum),
                SaveDatum(ausbGeändertDatum)
            }.Max();
        }
        public string FilterFelder(int ID)
        {
            // With duplicate IDs the first entry wins; a null Wert counts the same as no entry.
            string f = _FilterFelder.Where(x => x.ID == ID).Select(x => x.Wert).FirstOrDefault();
            if (f == null)
                f = Enumerations.Listings.Filterfelder.Where(x => x.ID == ID).Select(x => x.Standardwert).FirstOrDefault();
            return f;
        }
        public string PsFilterFelder(int ID)
        {
            // Same lookup and fallback as FilterFelder, but over the PS value set.
            string f = _PSFilterFelder.Where(x => x.ID == ID).Select(x => x.Wert).FirstOrDefault();
            if (f == null)
                f = Enumerations.Listings.Filterfelder.Where(x => x.ID == ID).Select(x => x.Standardwert).FirstOrDefault();
            return f;
        }

        [FROM(QBASE.PersonenBase)]
        [JOIN(QBASE.PersonenBase, QBASE.Teilnahmeverlauf,
            "PersonenBase.ID = Teilnahmeverlauf.TeilnehmerID AND "
            + "((Teilnahmeverlauf.TechDatenGeloescht = 1 AND Teilnahmeverlauf.TechDatenGeloeschtDatum > @p1) OR "
            + "(Teilnahmeverlauf.TechDatenArchiviert = 1 AND Teilnahmeverlauf.TechDatenArchiviertDatum > @p1))",
            JOIN.Jointype.LeftOuter)]
        [WHERE("(", QBASE.PersonenBase, "TechDatenGeloescht = 1", " AND ",
            QBASE.PersonenBase, "TechDatenGeloeschtDatum >", " @p1 ", ")",
            " OR ",
            "(", QBASE.PersonenBase, "TechDatenArchiviert = 1", " AND ",
            QBASE.PersonenBase, "TechDatenArchiviertDatum >", " @p1 ", ")")]
        public class LoadDeletedDynGruppenTv : LoadClassBase
        {
            [COLUMN(QBASE.PersonenBase, "ID")]
            public int TnID { get; set; }
            [COLUMN(QBASE.Teilnahmeverlauf, "ID")]
            public int? TvId { get; set; }
        }

        [FROM(QBASE.TeilnehmerZustaendigkeiten)]
        [JOIN(QBASE.TeilnehmerZustaendigkeiten, QBASE.ZustaendigkeitenBase, 7)]
        [JOIN(QBASE.ZustaendigkeitenBase, QBASE.PersonenBase, 6)]
        [JOIN(QBASE.ZustaendigkeitenBase, QBASE.Zustaendigkeiten, 8)]
        [WHERE(QBASE.Zustaendigkeiten, "InternArt =", " @p1 ")]
        [WHERE(QBASE.ZustaendigkeitenBase, "TechDatenGeloescht = 0")]
        [WHERE(QBASE.PersonenBase, "TechDatenGeloescht = 0", " AND ", QBASE.PersonenBase, "TechDatenArchiviert = 0")]
        public class LoadDynGruppenTn_PrimärerBetreuerSubQuery : LoadClassBase
        {
            [COLUMN(QBASE.TeilnehmerZustaendigkeiten, "TeilnahmeverlaufID")]
            public int TeilnahmeverlaufID { get; set; }

            [COLUMN(QBASE.PersonenBase, "NameTitel")]
            public string NameTitel { get; set; }
            [COLUMN(QBASE.PersonenBase, "NameAnrede")]
            public string NameAnrede { get; set; }
            [COLUMN(QBASE.PersonenBase, "NameVorname")]
            public string NameVorname { get; set; }
            [COLUMN(QBASE.PersonenBase, "NameNachname")]
            public string NameNachname { get; set; }
        }

        /// <summary>
        /// Base query over persons that are neither deleted nor archived; person info and the
        /// current, non-deleted training are left-joined, so a person without them still appears
        /// with null columns.
        /// </summary>
        [FROM(QBASE.PersonenBase)]
        [JOIN(QBASE.PersonenBase, QBASE.PersonenInfos, 1, JOIN.Jointype.LeftOuter)]
        [JOIN(QBASE.PersonenBase, ZALLELIO.BerufsdatenAusbildungen, 
            "BerufsdatenAusbildungen.BerufsdatenTeilnehmerID = PersonenBase.ID AND " 
            + "BerufsdatenAusbildungen.TechDatenGeloescht = 0 AND "
            + "BerufsdatenAusbildungen.IstAktuell = 1",
            JOIN.Jointype.LeftOuter)]
        [WHERE(QBASE.PersonenBase, "TechDatenGeloescht = 0", " AND ",
            QBASE.PersonenBase, "TechDatenArchiviert = 0")]
        public class LoadDynGruppenPersonBase : LoadClassBase
        {
            [COLUMN(QBASE.PersonenBase, "ID")]
            public int ID { get; set; }
            [COLUMN(QBASE.PersonenBase, "TechDatenErstelltDatum")]
            public DateTime PersonErstelltDatum { get; set; }
            [COLUMN(QBASE.PersonenBase, "TechDatenGeaendertDatum")]
            public DateTime? PersonGeaendertDatum { get; set; }

            [COLUMN(QBASE.PersonenInfos, "TechDatenErstelltDatum")]
            public DateTime? PersoneninfoErstelltDatum { get; set; }
            [COLUMN(QBASE.PersonenInfos, "TechDatenGeaendertDatum")]
            public DateTime? PersoneninfoGeaendertDatum { get; set; }

            [COLUMN(ZALLELIO.BerufsdatenAusbildungen, "TechDatenErstelltDatum")]
            public DateTime? AusbildungErstelltDatum { get; set; }
            [COLUMN(ZALLELIO.BerufsdatenAusbildungen, "TechDatenGeaendertDatum")]
            public DateTime? AusbildungGeaendertDatum { get; set; }
        }

        /// <summary>
        /// One filter-field value paired with its field ID, as searched by FilterFelder and
        /// PsFilterFelder.
        /// </summary>
        public class DynGruppenFF
        {
            public int ID { get; set; }
            public string Wert { get; set; }
        }
        #endregion DataAccess
    }
}
