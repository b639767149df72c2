/*
 * Loads a person's school history once per key and exposes it both as a sorted list and as several
 * preselected entries. LoadData reads the person's undeleted Schuldaten record together with its
 * undeleted academic, general and vocational entries. It merges them newest first and wraps each
 * in the matching token type through CreateSchuldatenToken. Letzte, Aktuell, Hoch, Allg and Beruf
 * are set only by LoadData, so they stay null until it runs; the bare token must be extended by
 * one of them.
 */
using Raldero.Types;
using Raldero.Types.Attributes;
using System.ComponentModel;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Schulbesuche", "Schulbesuche", "Schulbesuch")]
    [Description("Enthält Angaben zum akademischen Werdegang aus \"Schule & Beruf\".")]
    public class SchuleToken : TokenBase
    {
        /// <summary>
        /// Sorted entry tokens filled by LoadData and read by Anzahl and Filter. Once it is
        /// non-null, data counts as loaded for the current key.
        /// </summary>
        internal SchuldatenTokenBase[] Schuldaten = null!;

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;

        public SchuleToken(Tokenizer Tokenizer) : base(Tokenizer) { }

        [DontShowInReport]
        public override string PrimaryTokenname => "Schule";

        [DontShowInReport]
        public override bool SupportsLoadData => true;

        [DontShowInReport]
        public override bool IsRootToken => false;

        #region Properties

        [Description("Gibt die zuletzt besuchte Schule an.")]
        public SchuldatenTokenBase Letzte { get; private set; } = null!;

        [Description("Gibt die aktuell besuchte Schule an.")]
        public SchuldatenTokenBase Aktuell { get; private set; } = null!;

        [Description("Gibt die aktuell oder zuletzt besuchte (Fach-)Hochschule an.")]
        public SchuldatenAkademischToken Hoch { get; private set; } = null!;

        [Description("Gibt die aktuell oder zuletzt besuchte allgemeinbildende Schule an.")]
        public SchuldatenAllgemeinToken Allg { get; private set; } = null!;

        [Description("Gibt die aktuell oder zuletzt besuchte berufsbildende Schule an.")]
        public SchuldatenBeruflichToken Beruf { get; private set; } = null!;

        [Description("Die Anzahl an akademischen Einträgen in dieser Liste.")]
        public ZahlToken<int> Anzahl
        {
            // Before loading the ZahlToken is built from null; afterwards it holds the merged
            // count across all three kinds.
            get { return new(Schuldaten?.Length); }
        }

        [Description("Hiermit können Sie die akademischen Einträge filtern. Dafür muss ein Filterausdruck als Parameter übergeben werden; z.B. .Filter(\"Status='BeendetBestanden'\").")]
        public FilterToken<ListToken<SchuldatenTokenBase>, SchuldatenTokenBase> Filter
        {
            get { return new FilterToken<ListToken<SchuldatenTokenBase>, SchuldatenTokenBase>(Tokenizer, new ListToken<SchuldatenTokenBase>(Tokenizer, Schuldaten)); }
        }
        #endregion

        public override async Task LoadData(object PrimaryKey)
        {
            // Skips the query when data was already loaded for the same key; any other key reloads
            // everything.
            if (Schuldaten != null && object.Equals(this.PrimaryKey, PrimaryKey)) return;
            this.PrimaryKey = PrimaryKey;

            // A new data context is opened for each load and disposed asynchronously when the
            // method ends.
            await using var db = Tokenizer.NewDataContext();

            Schuldaten? dcz = await db.Schuldaten
                .OfType<Schuldaten>()
                .AsNoTracking()
                .Include(x => x.Akademisch.Where(a => a.TechDaten.Geloescht == false))
                    .ThenInclude(x => x.Schulabschluss)
                .Include(x => x.Allgemein.Where(a => a.TechDaten.Geloescht == false))
                    .ThenInclude(x => x.Schulabschluss)
                .Include(x => x.Beruflich.Where(a => a.TechDaten.Geloescht == false))
                    .ThenInclude(x => x.Schulabschluss)
                .FirstOrDefaultAsync(x => x.TeilnehmerID == PrimaryKeyInt && x.TechDaten.Geloescht == false);
            // If the person has no undeleted Schuldaten record, dcz is null and the list stays empty.
            IEnumerable<SchuldatenBase> c = dcz == null ? Enumerable.Empty<SchuldatenBase>() : dcz.Akademisch.Concat<SchuldatenBase>(dcz.Allgemein).Concat(dcz.Beruflich);
            // Sorts by end date, falling back to start date and then DateTime.MinValue, so undated
            // entries come last; ties go to the higher ID. ToArray fixes this order once, so the
            // lookups below read the sorted array instead of sorting again.
            c = c.OrderByDescending(x => x.Zeitraum.Bis ?? x.Zeitraum.Von ?? DateTime.MinValue).ThenByDescending(x => x.ID).ToArray();
            Schuldaten = c.Select(x => CreateSchuldatenToken(x))
                .ToArray();
            var i = c.FirstOrDefault();
            Letzte = CreateSchuldatenToken(i);
            var ii = c.FirstOrDefault(x => x.IstAktuell);
            // Falls back to the newest entry when none is marked current; it stays null only when
            // there are no entries.
            Aktuell = CreateSchuldatenToken(ii ?? i);
            // Each kind takes its newest entry. The cast only narrows the token built for that
            // kind, and a missing kind gives null.
            Hoch = (SchuldatenAkademischToken)CreateSchuldatenToken(c.OfType<SchuldatenAkademisch>().FirstOrDefault());
            Allg = (SchuldatenAllgemeinToken)CreateSchuldatenToken(c.OfType<SchuldatenAllgemein>().FirstOrDefault());
            Beruf = (SchuldatenBeruflichToken)CreateSchuldatenToken(c.OfType<SchuldatenBeruflich>().FirstOrDefault());
        }

        private SchuldatenTokenBase CreateSchuldatenToken(SchuldatenBase Entity)
        {
            // Null input yields null, so an empty history leaves the properties null; any other
            // SchuldatenBase subtype throws NotSupportedException.
            return Entity switch
            {
                SchuldatenAkademisch x => new SchuldatenAkademischToken(Tokenizer, x),
                SchuldatenAllgemein y => new SchuldatenAllgemeinToken(Tokenizer, y),
                SchuldatenBeruflich z => new SchuldatenBeruflichToken(Tokenizer, z),
                null => null,
                _ => throw new NotSupportedException("This type is not supported."),
            };
        }

        public override string ToString()
        {
            // With SuppressExceptions set, the bare placeholder prints as null; otherwise it
            // throws and names .Aktuell or .Letzte as the needed extension.
            if (Tokenizer?.SuppressExceptions ?? false) return null;
            else throw new ArgumentException("Der Platzhalter 'Schule' muss erweitert werden, z.B. mit .Aktuell oder .Letzte");
        }
    }
}
