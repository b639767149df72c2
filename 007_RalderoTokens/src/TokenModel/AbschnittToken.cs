/*
 * Exposes one stage (section) of an order as a token whose members give its period, title, short
 * name and record info. LoadData reads the order's non-deleted stages by PrimaryKeyInt. It then
 * picks as current the stage whose period contains the tokenizer's reference date, or else the one
 * that starts last. GetValue works differently: EnsureAuftrag loads the order once, together with
 * its non-deleted stages, and caches it. GetValue then returns a new AbschnittToken for either the
 * current stage or the stage named by the parameter. Every member reads from Aktuell and passes
 * null on when no stage is set.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure;
using Raldero.MS365.Classes.Files;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Eis;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Abschnitt/Stufe", "Abschnitt", "Abschnitte")]
    public class AbschnittToken : TokenBase, IStringParameter1<AbschnittToken>
    {

        /// <summary>
        /// All stages of the order, as loaded by LoadData or handed to the data constructor; null
        /// until one of them runs.
        /// </summary>
        IEnumerable<AuftraegeStufen> Data                  = null;
        /// <summary>
        /// The stage whose values the token members expose; stays null when nothing is loaded or
        /// the order has no stages.
        /// </summary>
        AuftraegeStufen              Aktuell               = null;
        /// <summary>
        /// Cached order with its non-deleted stages; EnsureAuftrag fills it on the first GetValue
        /// call and reuses it on later calls.
        /// </summary>
        Auftraege                    Auftrag               = null;


        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Auftrag;


        public AbschnittToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }

        /// <summary>
        /// Takes the stage and the list as given, with no database access, so Aktuell is usable at
        /// once; Auftrag and PrimaryKey are left unset.
        /// </summary>
        public AbschnittToken(Tokenizer tokenizer, AuftraegeStufen AktufenveRixbschnitt, IEnumerable<AuftraegeStufen> Data) : base(tokenizer)
        {
            // Das ist nur ein Konstruktor, der bereits Daten hat, weil diese beim pullen von Auftrage/Stufen gleich mit geladen und ggf. in diesem Konstruktor mit mitgegeben werden.

            this.Aktuell = AktufenveRixbschnitt;
            this.Data    = Data;
        }

        [DontShowInReport]
        public override string PrimaryTokenname => "Abschnitt";

        public override bool IsRootToken        => false;

        [DontShowInReport]
        public override bool SupportsLoadData   => true;


        DateTime ReferenceDate                  => this.Tokenizer.ReferenceDate;

        
        public async override Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;

            await using QlDataContext db = Tokenizer.NewDataContext();
            {
                this.PrimaryKey = PrimaryKey;

                // ToArrayAsync materializes the rows, so Data stays readable after the context is
                // disposed at the end of this block.
                Data = await db.AuftraegeStufen.AsNoTracking().Where(x => x.AuftraegeID == this.PrimaryKeyInt && !x.TechDaten.Geloescht).ToArrayAsync();

                // If several stage periods contain the reference date, the first one in the
                // returned order wins.
                Aktuell = Data.FirstOrDefault(x => x.Zeitraum.Contains(this.ReferenceDate, null, false, false));

                // Example: two stages start on day 1 and day 30, and both have ended before the
                // reference date; no period matches, so ordering by Von picks the stage starting
                // on day 30. With no stages at all, Aktuell stays null.
                if (Aktuell is null)
                {
                    // Wenn kein Abschnitt im zeitraum gefunden wird: Nimm den zeitlich letzten.
                    Aktuell = Data.OrderBy(x => x.Zeitraum.Von).LastOrDefault();
                }
            }
        }

        /// <summary>
        /// The non-generic interface call passes null, which yields the current stage rather than a
        /// named one.
        /// </summary>
        object IStringParameter0.GetValue() => GetValue(null);

        /// <summary>
        /// Returns a fresh token instead of this one, so each call can select a different stage of
        /// the same cached order.
        /// </summary>
        public AbschnittToken GetValue(string? Param1)
        {
            
            EnsureAuftrag();

            if (Auftrag is null)
            {
                // With exceptions suppressed, an unknown order gives null instead of an error.
                if (this.Tokenizer?.SuppressExceptions ?? false)
                {
                    return null!;
                }

                throw new InvalidOperationException($"Der Auftrag '{this.PrimaryKey}' wurde nicht gefunden.");
            }

            // Applies the same rule as LoadData, but to the cached order's stages; an order
            // without stages gives a null stage and a token with empty members.
            AuftraegeStufen? CurrentStufe      = Auftrag.Stufen!.FirstOrDefault(x => x.Zeitraum.Contains(this.Tokenizer.ReferenceDate, null, false, false)) ?? Auftrag.Stufen!.OrderBy(x => x.Zeitraum.Von).LastOrDefault();


            if (string.IsNullOrEmpty(Param1))
            {
                return new AbschnittToken(this.Tokenizer, CurrentStufe, Auftrag.Stufen!);
            }

            else
            {
                // Wähle nach Kürzel/Titel:

                AuftraegeStufen? SelectedStufe = Auftrag.Stufen!.FirstOrDefault(x => string.Compare(x.Kuerzel, Param1.Trim(), true) == 0 || string.Compare(x.Bezeichnung, Param1.Trim(), true) == 0);

                // The trimmed parameter is compared case-insensitively against the short name or
                // the title, and the first stage matching either one wins; for example, " ab "
                // matches a stage whose Kuerzel is "AB".
                if (SelectedStufe is null)
                {
                    if (this.Tokenizer?.SuppressExceptions ?? false)
                    {
                        return null!;
                    }

                    throw new ArgumentException($"Der Abschnitt '{Param1}' wurde im Auftrag '{Auftrag.Anzeigename}' nicht gefunden.");
                }
                else
                {
                    return new AbschnittToken(this.Tokenizer, SelectedStufe, Auftrag.Stufen!);
                }
            }
        }


        /// <summary>
        /// Wenn noch nicht vorhanden: Lädt den zugehörigen Auftrag aus der Datenbank.
        /// </summary>
        void EnsureAuftrag()
        {
            // Only the first call reaches the database; a null result is not cached, so a missing
            // order is queried again on the next call.
            if (Auftrag is not null)
                return;

            // Wichtig: Hier niht auf den vom Ingenieur serverseitig vorgegebenen Datencontext zurückgreifen, da wir hier selbst einen Anlegen und unabhängig von den bestehenden daten arbeiten können.

            Auftrag = Task.Run(async () =>
            {
                // Runs on a pool thread with its own context, and .Result makes the calling thread
                // wait for the query to finish.
                await using QlDataContext db = Tokenizer.NewDataContext();
                {
                    // PrimaryKeyInt is the order ID here, as in LoadData.
                    int? AuftragsID = this.PrimaryKeyInt;

                    // A deleted or missing order gives null, which the caller handles.
                    Auftraege? q   = await db.Auftraege        
                                           .Include(x => x.Stufen.Where(s => s.TechDaten.Geloescht == false))
                                           .SingleOrDefaultAsync(x => x.ID == AuftragsID && x.TechDaten.Geloescht == false);
                        
                    // Null when the order does not exist or is marked deleted, because of the
                    // Geloescht filter.
                    return q;

                }

            }).Result;
        }


        #region Token-Members

        /// <summary>
        /// Each access builds a new token from Aktuell; with no current stage the wrapped value is
        /// null.
        /// </summary>
        [Description("Der Zeitraum, in dem dieser Abschnitt durchgeführt wird.")]
        public ZeitraumToken Zeitraum => new ZeitraumToken(Aktuell?.Zeitraum, "d");

        [Description("Ein Name für diesen Abschnitt.")]
        public TextToken Bezeichnung => new TextToken(Aktuell?.Bezeichnung);

        [Description("Ein Name für diesen Abschnitt.")]
        public TextToken Kürzel => new TextToken(Aktuell?.Kuerzel);


        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility(true)]
        public TechDatenToken DsInfo => new TechDatenToken(Aktuell?.TechDaten);

        #endregion


        /// <summary>
        /// Gives the current stage's title, or null when no stage is set.
        /// </summary>
        public override string ToString() => Aktuell?.Bezeichnung;
    }
}
