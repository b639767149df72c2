/*
 * Represents one entry of the WZ 2008 economic sector catalogue (WkzModel) and exposes its titles,
 * keywords, inclusions, exclusions, level, code and remarks as tokens. The entry either arrives
 * directly or is looked up by code. The code constructor stores the code and runs LoadData
 * synchronously, which takes the entry from the catalogue returned by Functions.LoadWkzData. Every
 * property reads Data null-conditionally, so a token without data yields empty tokens and ToString
 * gives an empty string. Through ISupportsListToken the token can appear as a list element with
 * the same display text.
 */
using Raldero.Types;
using Raldero.Types.Attributes;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Priletra.Resources.WKZ2008;
using System.Runtime.Caching;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Repräsentiert einen Wirtschaftszweig nach WZ 2008.
    /// </summary>
    [DataType("Wirtschaftszweig (WZ 2008)", "Wirtschaftszweige", "Wirtschaftszweig")]
    public class WirtschaftszweigToken : TokenBase, ISupportsListToken
    {
        #region member variables
        /// <summary>
        /// Set either by the WkzModel constructor or by LoadData, and stays null if neither
        /// supplies it.
        /// </summary>
        private Priletra.Resources.WKZ2008.WkzModel Data = null;
        /// <summary>
        /// Set only by the string constructor and readonly afterwards, so the lookup key is fixed
        /// for the token's lifetime.
        /// </summary>
        private readonly string Wz2008Code;
        #endregion

        #region public overrides

        #region reporting
        [DontShowInReport]
        public override string PrimaryTokenname => "Wirtschaftszweig";
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }
        [DontShowInReport]
        public override bool IsRootToken => false;
        [DontShowInReport]
        public override bool SupportsLoadData => false;
        #endregion

        #endregion

        #region public constructors

        public WirtschaftszweigToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public WirtschaftszweigToken(Tokenizer Tokenizer, WkzModel Data) : this(Tokenizer)
        {
            this.Data = Data;
        }

        public WirtschaftszweigToken(Tokenizer Tokenizer, string Wz2008Code) : this(Tokenizer)
        {
            this.Wz2008Code = Wz2008Code;
            // Blocks the constructor until LoadData has finished, so Data is filled before any
            // property is read. LoadData ignores its argument.
            Task.Run(async () => await LoadData(0)).Wait();
        }
        #endregion

        #region public token properties

        [Description("Beinhaltet die Bezeichnung des Wirtschaftszweig.")]
        public TextToken Titel
            => new(Data?.Titel);

        [Description("Beinhaltet die Bezeichnung des Wirtschaftszweigs in Kurzform.")]
        public TextToken Kurztitel
            => new(Data?.Kurztitel);

        [Description("Beinhaltet die Bezeichnung des Wirtschaftszweigs in mittellanger Form.")]
        public TextToken Mitteltitel
            => new(Data?.Mitteltitel);

        [Description("Beinhaltet die Bezeichnung des Wirtschaftszweigs in Langform.")]
        public TextToken Langtitel
            => new(Data?.Langtitel);

        [Description("Beinhalte Stich- bzw. Suchworte zu diesem Wirtschaftszweig.")]
        public ListToken<TextToken> Stichworte
            => new (Tokenizer, Data?.Keywords?.Select(x => new TextToken(x))?.ToArray());

        [Description("Weitere Erläuterungen zum Titel")]
        public TextToken Erläuterungstitel
            => new(Data?.Erläuterungstitel);

        [Description("Gibt an, welche Tätigkeiten eingeschlossen sind.")]
        public TextToken Einschlüsse
            => new(Data?.Einschlüsse);

        [Description("Weiterführende Einschlüsse.")]
        public TextToken UmfasstFerner
            => new(Data?.UmfasstFerner);

        [Description("Gibt an, welche Tätigkeiten ausgeschlossen sind.")]
        public TextToken Ausschlüsse
            => new(Data?.Ausschlüsse);

        [Description("Die Ebene, in der der Wirtschaftszweig im Katalog eingegliedert ist.")]
        public ZahlToken<int> Ebene
            => new(Data?.Ebene);

        [Description("Der vollständig Code nach WZ2008.")]
        public TextToken Code
            => new(Data?.Code);

        [Description("Bemerkungen zum Wirtschaftszweig.")]
        public TextToken Bemerkungen
            => new(Data?.Bemerkungen);

        [Description("Beinhaltet die Maßeinheit.")]
        public TextToken Maßeinheit
            => new(Data?.Maßeinheit);
        #endregion

        #region public methods
        public override Task LoadData(object PrimaryKey)
        {
            // Without a code, as after the WkzModel or tokenizer-only constructor, Data is left
            // untouched.
            if (!string.IsNullOrEmpty(Wz2008Code))
            {
                // Looks the entry up again only when nothing is loaded or the loaded entry's code
                // differs from Wz2008Code. This avoids a catalogue lookup when the same code is
                // requested again.
                if (Data == null || Data.Code != Wz2008Code)
                    Data = Functions.LoadWkzData()[Wz2008Code];
            }
            // All work above is synchronous, so an already completed task is returned.
            return Task.CompletedTask;
        }

        public override string ToString()
        {
            if (Data == null)
                return "";

            // Formats short title and code, e.g. Kurztitel "Anbau" with Code "01.1" gives "Anbau
            // (01.1)".
            return $"{Data.Kurztitel} ({Data.Code})";
        }

        /// <summary>
        /// List entries use the same text as ToString.
        /// </summary>
        public string GetListItemDisplayText() => ToString();
        #endregion
    }
}
