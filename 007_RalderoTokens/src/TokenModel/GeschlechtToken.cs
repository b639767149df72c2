/*
 * Loads a person's gender code from the database by primary key. It turns that code into either a
 * fixed German label or one of up to three caller-supplied expressions. LoadData must run before
 * output, because until it does the code stays null and GetValue yields an empty token. Results
 * are returned as tokens built by the tokenizer, so the chosen text can itself be processed
 * further.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Tokens.TokenModel.StringProcessing;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Geschlecht-Funktion")]
    [Description("""
        Hiermit können Genus-abhängige Ausdrücke erstellt werden.
        Einsatz: #Geschlecht("männlicher Ausdruck"; "weiblicher Ausdruck"; "anderer Ausdruck").
        Auf letzteren Ausdruck kann auch verzichtet werden. In diesem Fall wird der männliche Ausdruck verwendet.
        """)]
    public class GeschlechtToken
      : EnumToken<Geschlecht>
      , IStringParameter3<TokenBase>
    {
		#region properties

		[DontShowInReport]
		public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;

		#endregion

		public GeschlechtToken()
		  : base()
        { }

        public GeschlechtToken(Tokenizer tokenizer)
            : base(tokenizer)
        { }

        [DontShowInReport]
        public override string PrimaryTokenname => "Geschlecht";

        [DontShowInReport]
        public override bool SupportsLoadData => true;

        [DontShowInReport]
        public override bool IsRootToken => true;

        /// <summary>
        /// Null until LoadData assigns the value read from the person record.
        /// </summary>
        private int? GeschlechtNumber { get; set; }

        /// <summary>
        /// Without parameters, the label from ToString, for example "weiblich", becomes a token.
        /// </summary>
        object IStringParameter0.GetValue() => Tokenizer.CreateToken(ToString());

        /// <summary>
        /// A missing male expression falls back to the label. Otherwise code 0 picks ParamMale, 1
        /// picks ParamFemale, and every other code, including -1 and 2, picks ParamDiverse, or
        /// ParamMale when that is null. For example, code 2 with only two expressions returns the
        /// male one.
        /// </summary>
        public TokenBase GetValue(string ParamMale, string ParamFemale, string ParamDiverse)
        {
            if (GeschlechtNumber is null)
                return Tokenizer.CreateToken(string.Empty);
            if (ParamMale is null)
                return (TokenBase)((IStringParameter0)this).GetValue();

            return GeschlechtNumber switch
            {
                0 => Tokenizer.CreateToken(ParamMale),
                1 => Tokenizer.CreateToken(ParamFemale),
                _ => Tokenizer.CreateToken(ParamDiverse ?? ParamMale)
            };
        }

        public override string ToString()
            => GeschlechtNumber switch
            {
                -1 => "keine Angabe",
                0 => "männlich",
                1 => "weiblich",
                2 => "divers",
                _ => "unbekannt"
            };

        /// <summary>
        /// Expects the key to be an int, since it is cast for the ID comparison.
        /// SingleOrDefaultAsync throws if several persons share the ID. The query runs without
        /// tracking, and the context is disposed even when the query fails.
        /// </summary>
        public override async Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;
            var db = Tokenizer.NewDataContext();
            try
            {
                GeschlechtNumber = await db.PersonenBase.OfType<PersonenBase>()
                  .AsNoTracking()
                  .Where(x => x.ID == (int)PrimaryKey)
                  .Select(x => x.Geschlecht)
                  .SingleOrDefaultAsync();
            }
            finally
            {
                if (db is not null)
                    await db.DisposeAsync();
            }
        }
    }
}
