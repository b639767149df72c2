/*
 * Presents one account from the Konten table to reports, identified by an account number given at
 * construction. The private Konto getter loads the record on first use by blocking on LoadData,
 * which opens a fresh data context from the Tokenizer and looks the row up by ID. Every public
 * property then wraps one field in a token, yielding a null-valued token when no account is found.
 * ToString prints the number with the D4 format.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Persistence;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Buchungskonto", "Buchungskonten"), Description("Ein Konto in der Finanzbuchhaltung.")]
    public class BuchungskontoToken : TokenBase
    {
        /// <summary>
        /// Key for the lazy load; when it is null, Konto never queries and every property sees no
        /// account.
        /// </summary>
        int? KontoNr;

        Konten? konto;

        Konten? Konto
        {
            get
            {
                // A missing row leaves konto null, so each later read queries again for the same
                // key.
                if(konto == null && KontoNr!=null)
                {
                    // Wait blocks the calling thread until the query finishes and rethrows any
                    // failure wrapped in an AggregateException.
                    Task.Run(async () => await LoadData(KontoNr.Value)).Wait();
                }

                return konto;
            }
        }

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Buchungskonto;

        public BuchungskontoToken(Tokenizer? Tokenizer) : base(Tokenizer)
        {
        }

        public BuchungskontoToken(Tokenizer? Tokenizer, int? KontoNr) : this(Tokenizer)
        {
            this.KontoNr = KontoNr;
        }

        [DontShowInReport]
        public override string PrimaryTokenname => "Buchungskonto";

        [DontShowInReport]
        public override bool SupportsLoadData => true;

        [DontShowInReport]
        public override bool IsRootToken => false;

        [Description("Die Kontobeschriftung.")]
        public TextToken Beschriftung => new TextToken(Konto?.Beschriftung);

        [Description("Gibt an, ob es sich um eine angepasste Beschriftung handelt.")]
        public BoolToken IstIndividuelleBeschriftung => new BoolToken(Konto?.IndividuelleBeschriftung);

        [Description("Der Buchungsschlüssel.")]
        public TextToken BuSchlüssel => new TextToken(Konto?.BUSchluessel);

        [Description("Eine Funktionsergänzung.")]
        public ZahlToken<int> FE => new ZahlToken<int>(Konto?.FE);

        [Description("Die Kontofunktion.")]
        public EnumToken<Hauptfunktionen> Funktion => new EnumToken<Hauptfunktionen>(Konto?.Funktion);

        [Description("Der Hauptfunktionstyp")]
        public EnumToken<Hauptfunktionstypen> HFTyp => new EnumToken<Hauptfunktionstypen>(Konto?.HFTyp);

        /// <summary>
        /// Zusatzfunktion is stored as text and parsed on every read. A stored value that is not an
        /// integer makes int.Parse throw; with no account or an empty stored value the value is 0.
        /// </summary>
        [Description("Eine Zusatzfunktion.")]
        public EnumToken<Zusatzfunktionen> Zusatzfunktion => new EnumToken<Zusatzfunktionen>(Konto==null || string.IsNullOrEmpty(Konto.Zusatzfunktion)?0:int.Parse(Konto.Zusatzfunktion));

        [Description("Der Kontenzweck.")]
        public TextToken Kontenzweck => new TextToken(Konto?.Kontenzweck);

        [Description("Die Kontonummer. Diese sollte mit dem Parameter D4 oder D5, je nach Sachkontenlänge, ausgegeben werden.")]
        public ZahlToken<int> Nr => new ZahlToken<int>(Konto?.Konto);

        [Description("Die Art des Kontos (Sachkonto, Personenkonto)")]
        public EnumToken<Kontoarten> Kontoart => new EnumToken<Kontoarten>(Konto?.Kontoart);

        [Description("Die interne Identifikationsnummer für dieses Kontos.")]
        public ZahlToken<int> Id => new ZahlToken<int>(Konto?.ID);


        public override async Task LoadData(object PrimaryKey)
        {
            // Stored before the query, which filters on PrimaryKeyInt rather than on the argument.
            this.PrimaryKey = PrimaryKey;
            await using var db = Tokenizer.NewDataContext();

            // SingleOrDefaultAsync yields null when no ID matches and throws when several do; the
            // entity is read untracked because the context is disposed when the method returns.
            konto = await db.Konten
                .AsNoTracking()
                .SingleOrDefaultAsync(x => x.ID == PrimaryKeyInt);
        }

        public override string? ToString()
        {
            // D4 pads to four digits, so account 420 prints as 0420 if GetValue applies the
            // standard numeric format.
            return Nr.GetValue("D4", null);
        }
    }
}
