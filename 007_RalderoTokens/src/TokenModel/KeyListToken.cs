using DevExpress.Data.Helpers;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Auflistung (Einzelwert)", "Auflistungen")]
    public abstract class KeyListToken : TokenBase
    {
        /// <summary>
        /// Default separator for joining list values into text.
        /// </summary>
        internal const string DefaultDelimiter = ", ";

        protected KeyListToken() { }

        protected KeyListToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }


        [DontShowInReport]
        public override string PrimaryTokenname => "SchlüsselListe";
        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override bool IsRootToken => false;

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }
    }

    /// <summary>
    /// Stellt eine Liste mit Werten in Textform zur Verfügung, aus der sich ein Wert aus nach Parameter auswählen lässt.
    /// </summary>
    /// <remarks>
    /// Erläuterung: mittels der Liste kann man "alles, was zu haben ist" in textueller Form abfragen. Mit dem Parameter kann
    /// man sich einen einzelnen Wert dieser Liste herausgreifen. Das Ergebnis nach dem Parameter ist aber immernoch textuell.
    /// </remarks>
    [DataType("Auflistung (Einzelwert)")]
    [Description("Parameter: der Schlüsselwert des gewünschten Eintrags abhängig vom Datentyp.")]
    public class KeyListToken<T> : KeyListToken, IStringParameter1<TokenBase> where T : TokenBase
    {
        internal IEnumerable<T> Data;

        public KeyListToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public KeyListToken(Tokenizer Tokenizer, IEnumerable<T> DataList) : this(Tokenizer)
        {
            this.Data = DataList;
        }

        object IStringParameter0.GetValue()
            => GetValue(null);

        /// <summary>
        /// Liefert den Textwert des Parameters oder wenn dies nicht möglich ist, die Standardwerte-Liste mit Textwerten.
        /// </summary>
        public TokenBase GetValue(string KeyValue)
        {
            // Goes through GetData so derived classes can supply the entries instead of the stored
            // list.
            IEnumerable<T> allData = GetData();

            if (allData == null || !allData.Any())
                return null;

            if (this.Tokenizer == null)
                throw new ArgumentNullException("Tokenizer == null.");

            // For AghAbrechnung lists the context ID overrides the parameter: when the tokenizer
            // context holds such an ID, KeyValue is ignored.
            bool isAghAbrechnung = allData.First() is AghAbrechnungToken ? true : false;
            int? Id = Tokenizer.ContextIds.GetIntValue(ReferenceType.AghAbrechnung);
            if (isAghAbrechnung && Id.HasValue)
                return allData.SingleOrDefault(x => x.PrimaryKeyInt == Id.Value);

            // Keys are compared as strings, so KeyValue must match PrimaryKey.ToString() exactly;
            // SingleOrDefault throws if two entries share the key.
            return allData.SingleOrDefault(x => x.PrimaryKey.ToString() == KeyValue);
        }

        internal virtual IEnumerable<T> GetData()
        {
            return Data;
        }

        public override Task LoadData(object PrimaryKey)
            => throw new NotSupportedException();

        /// <summary>
        /// Used without a key parameter, the token either yields null or throws, depending on
        /// SuppressExceptions.
        /// </summary>
        public override string ToString()
        {
            if (Tokenizer?.SuppressExceptions == true)
                return null;
            throw new ArgumentException("Der Platzhalter benötigt als Parameter einen Schlüsselwert und muss erweitert werden.");
        }
    }
}
