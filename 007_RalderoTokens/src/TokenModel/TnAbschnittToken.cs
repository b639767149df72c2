/*
 * Exposes records of a participation's course (TeilnahmeverlaufsStufen) as report tokens, plus a
 * token for a single teaching day. LoadData reads all non-deleted records of one participation in
 * chronological order into Data and selects one of them as Aktuell; every property getter reads
 * Aktuell. GetValue with a parameter resolves a stage of the participation's Auftrag by short code
 * or name and returns a new token that shares Data but points at the matching record. The Auftrag
 * is loaded lazily, and DFS uses it only once GetValue has loaded it. UnterrichtstagToken pairs a
 * date with a teaching time and is only built through its constructor, never loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Tokens;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Tn-Abschnitt/Stufe", "TnAbschnitte", "TnAbschnitt")]
    public class TnAbschnittToken : TokenBase, IStringParameter1<TnAbschnittToken>, IStringParameter0, ISupportsListToken
    {
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Teilnahme;

        /// <summary>
        /// All loaded records of the participation; tokens created by GetValue share this same
        /// sequence.
        /// </summary>
        internal IEnumerable<TeilnahmeverlaufsStufen> Data;

        /// <summary>
        /// The selected record; null when no records exist, which every getter tolerates through
        /// null-conditional access.
        /// </summary>
        TeilnahmeverlaufsStufen Aktuell;
        /// <summary>
        /// Filled by EnsureAuftrag on the first GetValue call with a non-empty parameter; stays
        /// null otherwise.
        /// </summary>
        Auftraege Auftrag;
        /// <summary>
        /// Cache of the last address token built by DFS, reused while the resolved address ID stays
        /// the same.
        /// </summary>
        AdresseToken ts;

        public TnAbschnittToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }

        /// <summary>
        /// Used by GetValue to hand out a token for a chosen record without querying again.
        /// </summary>
        public TnAbschnittToken(Tokenizer tokenizer, TeilnahmeverlaufsStufen AktufenveRixbschnitt, IEnumerable<TeilnahmeverlaufsStufen> Data) : base(tokenizer)
        {
            Aktuell = AktufenveRixbschnitt;
            this.Data = Data;
        }

        [DontShowInReport]
        public override string PrimaryTokenname
        {
            get
            {
                return "TnAbschnitt";
            }
        }


        [DontShowInReport]
        public override string[] AliasTokennames
        {
            get
            {
                return new string[] { "Stufe" };
            }
        }

        [DontShowInReport]
        public override bool SupportsLoadData
        {
            get
            {
                return true;
            }
        }

        [DontShowInReport]
        public override bool IsRootToken => false;


        DateTime ReferenceDate => Tokenizer.ReferenceDate;

        public override async Task LoadData(object PrimaryKey)
        {
            await using var db = Tokenizer.NewDataContext();
            this.PrimaryKey = PrimaryKey;

            // The sort runs by real period, then planned period, then ID as a tiebreak, so that
            // LastOrDefault below picks a fixed record.
            var a = await db.TeilnahmeverlaufsStufen
                    .AsNoTracking()
                    .Include(x => x.Auftragsstufe)
                    .WhereNotDeleted()
                    .OrderBy(x => x.RealerZeitraum.Von)
                    .ThenBy(x => x.RealerZeitraum.Bis)
                    .ThenBy(x => x.GeplanterZeitraum.Von)
                    .ThenBy(x => x.GeplanterZeitraum.Bis)
                    .ThenBy(x => x.ID)
                    .Where(x => x.TeilnahmeverlaufID == this.PrimaryKeyInt)
                    .ToArrayAsync();

            Data = a;
            // Fallback chain: first record whose real period contains the reference date, else the
            // first flagged IstAktuell, else the last in sort order, else null for an empty
            // result.
            Aktuell = Data.FirstOrDefault(x => x.RealerZeitraum.Contains(ReferenceDate, false)) ?? Data.FirstOrDefault(x => x.IstAktuell) ?? Data.LastOrDefault();
        }

        #region IStringParameter

        /// <summary>
        /// The parameterless form gives the same result as an empty parameter: a copy pointing at
        /// Aktuell.
        /// </summary>
        object IStringParameter0.GetValue()
        {
            return GetValue(null);
        }
        public TnAbschnittToken GetValue(string Param1)
        {
            if (string.IsNullOrEmpty(Param1))
            {
                return new TnAbschnittToken(this.Tokenizer, Aktuell, Data);
            }

            EnsureAuftrag();

            // The parameter is trimmed and compared case-insensitively against both Kuerzel and
            // Bezeichnung; with no Auftrag the result is null, so the not-found path below is
            // taken.
            var ParamAbschnitt = Auftrag?.Stufen.FirstOrDefault(x => string.Compare(x.Kuerzel, Param1.Trim(), StringComparison.OrdinalIgnoreCase) == 0
                                      || string.Compare(x.Bezeichnung, Param1.Trim(), StringComparison.OrdinalIgnoreCase) == 0);

            if (ParamAbschnitt == null)
            {
                // With SuppressExceptions set, a missing stage yields null instead of an
                // exception.
                if (Tokenizer?.SuppressExceptions ?? false)
                    return null;
                else
                    throw new ArgumentException($"Der Abschnitt '{Param1}' wurde im Auftrag '{Auftrag?.Anzeigename}' nicht gefunden.");
            }

            // The stage must also appear in the loaded records; the first record with that stage
            // ID wins.
            var tn = Data.FirstOrDefault(x => x.AuftraegeStufenID == ParamAbschnitt.ID);

            if (tn == null)
            {
                if (Tokenizer?.SuppressExceptions ?? false)
                    return null;
                else
                    throw new ArgumentException($"Der Abschnitt '{Param1}' wurde in den Tn nicht gefunden.");
            }
            return new TnAbschnittToken(this.Tokenizer, tn, Data);
        }

        private void EnsureAuftrag()
        {
            if (Auftrag != null) return;
            // Blocks synchronously on the async query; once a non-null result is stored, later
            // calls return at once. A null result is not cached, so the query runs again on the
            // next call.
            Auftrag = Task.Run(async () =>
            {
                await using var db = Tokenizer.NewDataContext();
                var AuftragsID = await db.Teilnahmeverlauf.OfType<Teilnahmeverlauf>().Where(x => x.ID == this.PrimaryKeyInt).Select(y => y.AuftragID).SingleAsync();
                return await db.Auftraege.OfType<Auftraege>().Include(x => x.Stufen.Where(s=>s.TechDaten.Geloescht == false)).SingleOrDefaultAsync(x => x.ID == AuftragsID && x.TechDaten.Geloescht == false);
            }).Result;
        }


        #endregion

        [Description("Gibt den Status der Teilnahme an.")]
        public EnumToken<Teilnahmestatus> Status
        {
            get
            {
                return new EnumToken<Teilnahmestatus>(Aktuell?.Status);
            }
        }

        [Description("Beinhaltet den Namen der Teilnahme.")]
        public TextToken Name
        {
            get
            {
                return new(this.Aktuell?.Auftragsstufe?.Bezeichnung ?? Aktuell?.GrundKeineStufe);
            }
        }

        [Description("Der Teilnahmezeitraum entweder als tatsächler Teilnahmezeittraum oder geplant, je nach Datenlage.")]
        public ZeitraumToken Zeitraum
        {
            get
            {
                // Each bound falls back on its own, e.g. real Von set and real Bis null gives the
                // real start with the planned end.
                return new(Aktuell?.RealerZeitraum.Von ?? Aktuell?.GeplanterZeitraum.Von,
                            Aktuell?.RealerZeitraum.Bis ?? Aktuell?.GeplanterZeitraum.Bis);
            }
        }

        [Description("Der tatsächliche Teilnahmezeitraum.", "Zeitraum.Real")]
        public ZeitraumToken TnZeitraum
        {
            get
            {
                return new(Aktuell?.RealerZeitraum);
            }
        }

        [Description("Der geplante Teilnahmezeitraum.", "Zeitraum.Geplant")]
        public ZeitraumToken PlanZeitraum
        {
            get
            {
                return new(Aktuell?.GeplanterZeitraum);
            }
        }

        [Description("Gibt an, ob die Teilnahme extern durchgeführt wird.")]
        public BoolToken Extern
        {
            get
            {
                return new(Aktuell?.IstExtern);
            }
        }


        [Description("Der Durchführungsstandort (DFS) des Abschnitts. Wenn der Tn kein spezieller Standort zugeordnet wurde, wird dieser aus dem Auftrag und nach aktuellem Datum ermittelt.", "Standort")]
        [LazyLoading]
        public AdresseToken DFS
        {
            get
            {
                int? adrId;
                // Only a record without its own StandortID and an already loaded Auftrag use the
                // Durchführungsort valid on the reference date, else the Auftrag's StandortID; if
                // Auftrag was never loaded, adrId stays null and the getter returns null.
                if(Aktuell?.StandortID == null && Auftrag != null)
                {
                    var ort = Auftrag.Durchführungsorte.FirstOrDefault(x => x.Gültigkeitszeitraum.Contains(Tokenizer.ReferenceDate));
                    adrId = ort?.StandortID ?? Auftrag.StandortID;
                } else
                {
                    adrId = Aktuell?.StandortID;
                }
                if(adrId == null) return null;

                //Standort bereits synchron geladen?
                if(ts != null && ts.PrimaryKeyInt == adrId.Value) return ts;

                //token für diese ID noch nicht vorhanden, neu erstellen...
                ts = new AdresseToken(Tokenizer);

                // The Wait keeps the getter from returning ts before its data has loaded.
                Task.Run(async () =>
                {
                    await ts.LoadData(adrId.Value);
                }).Wait(); //<=== wichtig!
                return ts;
            }
        }

        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility(false)]
        public TechDatenToken DsInfo
        {
            get
            {
                return new TechDatenToken(Aktuell?.TechDaten);
            }
        }

        public override string ToString()
        {
            // Same text as Name: stage Bezeichnung, else GrundKeineStufe.
            return Aktuell?.Auftragsstufe?.Bezeichnung ?? Aktuell?.GrundKeineStufe;
        }
        #region implements ISupportsListToken

        public string GetListItemDisplayText()
        {
            return Aktuell?.Auftragsstufe?.Bezeichnung ?? Aktuell?.GrundKeineStufe;
        }
        #endregion
    }



    /// <summary>
    /// A date combined with one teaching time; it has no data loading of its own.
    /// </summary>
    [DataType("Unterrichtstag", "Unterrichtstage")]
    public class UnterrichtstagToken : UnterrichtszeitToken
    {
        private DateTime datum;

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Auftrag;

        /// <summary>
        /// Leaves datum at DateTime.MinValue.
        /// </summary>
        public UnterrichtstagToken() : base() { }

        public UnterrichtstagToken(DateTime Tag, AuftraegeInGeDatenUnterrichtszeiten UZeit) : base(UZeit)
        {
            this.datum = Tag;
        }

        [DontShowInReport]
        public override string PrimaryTokenname
        {
            get
            {
                return "UTag";
            }
        }

        [DontShowInReport]
        public override bool SupportsLoadData
        {
            get
            {
                return false;
            }
        }

        [Description("Der betroffene Tag.")]
        public DatumToken Datum { get => new DatumToken(this.Tokenizer, this.datum, "d"); }

        /// <summary>
        /// Matches SupportsLoadData being false; instances come from the constructor with a date.
        /// </summary>
        public override Task LoadData(Object PrimaryKey)
        {
            throw new NotSupportedException();
        }

        public override string ToString()
        {
            // Formats the date with the current culture's short pattern, followed by the base
            // text.
            return this.datum.ToShortDateString() + " " + base.ToString();

        }





    }

}
