/*
 * Wraps a ProfilingVorlagenFormulare template form as a placeholder token exposing its name and
 * its indicators as an ordered list of ProfilingProfilIndicatorToken. The record comes in through
 * the constructor, and LoadData does nothing. As with the entry token, the bare token has no text
 * of its own, so a template has to name a member.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    [DataType("SSA-Profil-Formular", "SSA-Profil-Formulare")]
    [Description("Hiermit können Daten zu Stärken-Schwächenanalyse-Profil abgerufen werden.")]
    public class ProfilingProfilFormToken : EntityTokenBase<Priletra.life.data.EntityClasses.ProfilingVorlagenFormulare>
    {
        public ProfilingProfilFormToken() : base() { }

        /// <summary>
        /// Passes a null form, so Bezeichnung and Indikatoren then yield null.
        /// </summary>
        public ProfilingProfilFormToken(Tokenizer Tokenizer) : base(Tokenizer, null) { }
        public ProfilingProfilFormToken(Tokenizer tokenizer, Priletra.life.data.EntityClasses.ProfilingVorlagenFormulare Data) : base(tokenizer, Data) { }

        [Types.Attributes.DontShowInReport]
        public override string PrimaryTokenname => "ProfilingProfilForm";

        [Types.Attributes.DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        [Types.Attributes.DontShowInReport]
        public override bool SupportsLoadData => false;

        [Types.Attributes.DontShowInReport]
        public override bool IsRootToken => false;

        public override ZahlToken<int> Id => new(Entry.ID);

        public override TechDatenToken DsInfo => new(Entry.TechDaten);

        [Description("Beinhaltet den Namen des Formulars.")]
        public TextToken Bezeichnung => new(Entry?.Bezeichnung);

        /// <summary>
        /// Goes from each link row to its Indikator, sorts by Reihenfolge and wraps each one.
        /// Reihenfolge values 3, 1, 2 come out in the order 1, 2, 3. With no form, the ListToken
        /// receives null.
        /// </summary>
        [Description("Eine Liste der Indikatoren.")]
        public ListToken<ProfilingProfilIndicatorToken> Indikatoren => new(Tokenizer, Entry?.Indikatoren.Select(x => x.Indikator).OrderBy(x => x.Reihenfolge)
            .Select(x => new ProfilingProfilIndicatorToken(Tokenizer, x)).ToArray());

        public override Task LoadData(object PrimaryKey)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// With SuppressExceptions set on the tokenizer it yields null; otherwise it throws, asking
        /// the template to add a member such as .Bezeichnung.
        /// </summary>
        public override string ToString()
        {
            if (Tokenizer?.SuppressExceptions == true) { return null; }

            throw new ArgumentException("Der Profiling-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
        }
    }
}
