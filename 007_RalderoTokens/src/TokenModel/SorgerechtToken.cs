/*
 * Exposes a participant's custody and guardianship details as child tokens, all read from a
 * TeilnehmerInfos record handed to the constructor rather than loaded by this token. Text and date
 * properties wrap the record's values directly. Contact properties return null when the record or
 * its ID is missing; otherwise they create a KontaktToken and block until its LoadData has run
 * with that ID. The token cannot be rendered on its own, so it must be used through one of its
 * properties.
 */
using System;
using System.Threading.Tasks;
using Raldero.Types;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Sorgerecht")]
    [Description("Beinhaltet Angaben zum zuständigen Amtsgericht.")]
    public class SorgerechtToken : TokenBase
    {
        public SorgerechtToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        /// <summary>
        /// Zusatzinfos is set only here; with the single-argument constructor it stays null, and
        /// every property yields null or a token built from null.
        /// </summary>
        public SorgerechtToken(Tokenizer Tokenizer, Priletra.life.data.EntityClasses.TeilnehmerInfos Infos) : this(Tokenizer)
        {
            Zusatzinfos = Infos;
        }

        [Raldero.Types.Attributes.DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Kontakt;

        /// <summary>
        /// Source record for all properties; may be null, which the null-conditional reads below
        /// tolerate.
        /// </summary>
        TeilnehmerInfos Zusatzinfos;

        [Raldero.Types.Attributes.DontShowInReport]
        public override string PrimaryTokenname
        {
            get
            {
                return "Sorgerecht";
            }
        }

        [Raldero.Types.Attributes.DontShowInReport]
        public override bool SupportsLoadData
        {
            get
            {
                // Matches LoadData below, which does nothing.
                return false;
            }
        }

        [Raldero.Types.Attributes.DontShowInReport]
        public override bool IsRootToken
        {
            get
            {
                return false;
            }
        }

        [Description("Beinhaltet das sorgerechtlich zuständige Amtsgericht.")]
        [LazyLoading]
        [IgnoreProperties(true)]
        public KontaktToken Amtsgericht
        {
            get
            {
                // The null-conditional covers both a missing record and a missing ID. For example,
                // a record with AmtsgerichtID 42 yields a KontaktToken loaded with key 42.
                if (Zusatzinfos?.AmtsgerichtID == null)
                {
                    return null;
                }

                KontaktToken prop = new KontaktToken(Tokenizer);
                // Task.Run plus Wait makes the getter block until the async load finishes. Nothing
                // is cached, so every read creates and loads a fresh contact token.
                Task.Run(async () => { await prop.LoadData(Zusatzinfos.AmtsgerichtID.Value); }).Wait();
                return prop;
            }
        }

        [Description("Beinhaltet das Aktenzeichen des angegebenen Amtsgerichts.")]
        public TextToken Az
        {
            get
            {
                // The text token is built even when the record is null; the value passed is then
                // null.
                return new TextToken(Zusatzinfos?.AmtsgerichtAz);
            }
        }

        [Description("Gibt das Beschlussdatum des angegebenen Amtsgerichts an.")]
        public DatumToken Beschlussdatum
        {
            get
            {
                // A null record or date is passed through as null, together with the "d" format.
                return new DatumToken(Tokenizer, Zusatzinfos?.AmtsgerichtBeschlussdatum, "d");
            }
        }

        [Description("Beinhaltet Angaben zum Sorgerechtsinhaber.", ["Sorgerecht"])]
        [LazyLoading]
        [IgnoreProperties(true)]
        public KontaktToken Inhaber
        {
            get
            {
                if (Zusatzinfos?.SorgerechtID == null)
                {
                    return null;
                }

                KontaktToken prop = new KontaktToken(Tokenizer);
                // Same load pattern as Amtsgericht, keyed by SorgerechtID.
                Task.Run(async () => { await prop.LoadData(Zusatzinfos.SorgerechtID.Value); }).Wait();
                return prop;
            }
        }

        [Description("Beinhaltet Angaben zum zivilrechtlichen Betreuer.")]
        [LazyLoading]
        [IgnoreProperties(true)]
        public KontaktToken ZivilrechtlicherBetreuer
        {
            get
            {
                if (Zusatzinfos?.ZivilrechtlicherBetreuerID == null)
                {
                    return null;
                }

                KontaktToken prop = new KontaktToken(Tokenizer);
                // Same load pattern, keyed by ZivilrechtlicherBetreuerID.
                Task.Run(async () => { await prop.LoadData(Zusatzinfos.ZivilrechtlicherBetreuerID.Value); }).Wait();
                return prop;
            }
        }

        [Description("Beinhaltet den Umfang der Betreuung durch den zivilrechtlichen Betreuer.")]
        public TextToken UmfangBetreuung
        {
            get
            {
                return new TextToken(Zusatzinfos?.UmfangBetreuung);
            }
        }

        [Description("Beinhaltet Angaben zur Bezugsperson.")]
        [LazyLoading]
        [IgnoreProperties(true)]
        public KontaktToken Bezugsperson
        {
            get
            {
                if (Zusatzinfos?.BezugspersonID == null)
                {
                    return null;
                }

                KontaktToken prop = new KontaktToken(Tokenizer);
                // Same load pattern, keyed by BezugspersonID.
                Task.Run(async () => { await prop.LoadData(Zusatzinfos.BezugspersonID.Value); }).Wait();
                return prop;
            }
        }

        /// <summary>
        /// PrimaryKey is ignored, and the record supplied through the constructor stays as it is.
        /// </summary>
        public override Task LoadData(object PrimaryKey)
        {
            //Hier gibt es nichts zu tun. Dennoch rufen verschiedene Token aus, dass sie auf ein SorgerechtToken zugreifen möchten und rufen somit die LoadData-Methode auf - ohne, dass kollidierende Änderungen entstehen
            return Task.CompletedTask;
        }

        public override string ToString()
        {
            // A null Tokenizer counts as not suppressing, so the exception is thrown; with
            // suppression on, the placeholder renders as null instead.
            if (this.Tokenizer?.SuppressExceptions ?? false)
            {
                return null;
            }
            throw new ArgumentException("Der Sorgerecht-Platzhalter muss erweitert werden, z.B. mit .Amtsgericht");
        }
    }
}
