/*
 * Builds tokens for values from tables and option lists on own pages; each gets its values at
 * construction and cannot load data itself. DataTableToken is a list of DataTableRowToken rows
 * that share one set of column descriptions (PropContainers), while each row holds its own
 * DynamicPropertyToken values. OptionsToolToken holds a question, the possible key/value options
 * and the selected keys. On every read it builds a fresh list of OptionValueToken items, each
 * flagged by whether its key is among the selected ones, and its answer properties filter that
 * list.
 */
using System.ComponentModel;
using Raldero.Types.Attributes;
using Raldero.Tokens.Interfaces;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Tabelleneintrag", "Tabelleneinträge")]
    [Description("Wird für Platzhalter verwendet, die aus Tabellenzeilen in Eigenen Seiten entstanden sind.")]
    public class DataTableRowToken : TokenBase, ISupportsListToken, IDynamicTokenProperties
    {
        /// <summary>
        /// The row's own values; GetTokenProperty searches these by ToolFieldName.
        /// </summary>
        readonly DynamicPropertyToken[] Data;
        /// <summary>
        /// Column descriptions shared with the owning table. HasTokenProperty and
        /// GetTokenProperties answer from these, while GetTokenProperty looks in Data.
        /// </summary>
        readonly IEnumerable<DynamicPropertyToken> PropContainers;

        public DataTableRowToken(Tokenizer tokenizer, IEnumerable<DynamicPropertyToken> propContainers, DynamicPropertyToken[] data) : base(tokenizer)
        {
            Data = data;
            PropContainers = propContainers;
        }

        public override string PrimaryTokenname => "TableRow";

        public override ReferenceType PrimaryKeyType { get; set; }

        public override bool SupportsLoadData => false;

        public override bool IsRootToken => false;


        /// <summary>
        /// Throws, in line with SupportsLoadData being false; a row gets all its values through the
        /// constructor.
        /// </summary>
        public override Task LoadData(object PrimaryKey)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Shows only the number of values. For example, a row with three entries gives "3 Werte";
        /// GetListItemDisplayText returns the same text.
        /// </summary>
        public override string ToString()
        {
            return $"{Data.Length} Werte";
        }

        public string GetListItemDisplayText()
        {
            return $"{Data.Length} Werte";
        }

        public bool HasTokenProperty(string name)
        {
            return PropContainers.Any(x => x.ToolFieldName == name);
        }

        /// <summary>
        /// Single throws InvalidOperationException when no entry in Data, or more than one, has
        /// this ToolFieldName. HasTokenProperty can be checked first, but it tests the column list
        /// rather than Data.
        /// </summary>
        public DynamicPropertyToken GetTokenProperty(string name)
        {
            return Data.Single(x => x.ToolFieldName == name);
        }

        /// <summary>
        /// Pairs each column's ToolFieldName with the shared column token, not with this row's
        /// value. The result is null when PropContainers is null.
        /// </summary>
        public (string, DynamicPropertyToken)[]? GetTokenProperties()
        {
            return PropContainers?.Select(x => (x.ToolFieldName, x)).ToArray();
        }
    }

    [DataType("Tabelle", "Tabelle")]
    [Description("Wird für Platzhalter verwendet, die aus Tabellen in Eigenen Seiten entstanden sind.")]
    public class DataTableToken : ListToken<DataTableRowToken>
    {
        /// <summary>
        /// Column descriptions common to every row, kept beside the row array passed to the base
        /// list.
        /// </summary>
        public readonly IEnumerable<DynamicPropertyToken> PropContainers;

        public DataTableToken(Tokenizer Tokenizer, IEnumerable<DynamicPropertyToken> propContainers, DataTableRowToken[] DataList) : base(Tokenizer, DataList)
        {
            PropContainers = propContainers;
        }
    }


    [DataType("Optionsliste (Seitenelement)")]
    [Description("Enthält Werte aus dem Seitenelement Optionsliste von eigenen Seiten.")]
    public class OptionsToolToken : TokenBase, ISupportsListToken
    {
        /// <summary>
        /// Possible answers as key/value pairs; Key becomes the option Id and Value its shown text.
        /// </summary>
        private IEnumerable<KeyValuePair<string, string>> values;
        /// <summary>
        /// Keys of the selected options; an option counts as selected when its key is contained
        /// here.
        /// </summary>
        private string[] SelectedValues;
        private string Question;
        private bool IsSingleMode;
        private bool IsMultiMode;

        public OptionsToolToken(Tokenizer Tokenizer) : base(Tokenizer) { }

        /// <summary>
        /// Multi-select form: any number of keys may be selected, IsMultiMode is set and
        /// IsSingleMode is cleared.
        /// </summary>
        public OptionsToolToken(Tokenizer Tokenizer, string Question, IEnumerable<KeyValuePair<string, string>> Values, string[]? SelectedValues) : base(Tokenizer) 
        {
            this.Question = Question;
            values = Values;
            // SelectedValues may be null here; it is then stored as an empty array, so nothing shows as selected.
            this.SelectedValues = SelectedValues ?? [];
            IsSingleMode = false;
            IsMultiMode = true;
        }

        /// <summary>
        /// Single-select form: the one key is wrapped in a one-element array, so the same Contains
        /// check as in multi mode marks it.
        /// </summary>
        public OptionsToolToken(Tokenizer Tokenizer, string Question, IEnumerable<KeyValuePair<string, string>> Values, string SelectedValue) : base(Tokenizer)
        {
            this.Question = Question;
            values = Values;
            this.SelectedValues = [SelectedValue];
            IsSingleMode = true;
            IsMultiMode = false;
        }

        #region properties

        [Description("Die mit der Optionsliste gestellte Frage (Feld: Bezeichnung).")]
        public TextToken Frage
        {
            get { return new TextToken(Question); }
        }

        [Description("Die in der Optionsliste möglichen Antworten (Feld: Optionen).")]
        public KeyListToken<OptionValueToken> Antwort
        {
            get
            {
                // Builds a new OptionValueToken per option on each read, in the order of values.
                // Example: options A and B with SelectedValues [B] yield A unchecked and B
                // checked.
                return new(this.Tokenizer, values.Select(x => new OptionValueToken(this.Tokenizer, x.Key, x.Value, SelectedValues.Contains(x.Key))).ToArray());
            }
        }

        [Description("Die Antworten, bei den die Option ausgewählt ist (Ja).")]
        public ListToken<OptionValueToken> AwAn
        {
            get
            {
                // Rebuilds Antwort and keeps only the checked options. AwAus keeps the rest, so
                // the two together cover every option.
                return new(this.Tokenizer, Antwort.Data.Where(x => x.IsCheckedValue).ToArray());
            }
        }

        [Description("Die Antworten, bei den die Option nicht ausgewählt ist (Nein).")]
        public ListToken<OptionValueToken> AwAus
        {
            get
            {
                return new(this.Tokenizer, Antwort.Data.Where(x => !x.IsCheckedValue).ToArray());
            }
        }

        [Description("Die ausgewählte Antwort - nur im \"Auswahl einer Option\"-Modus, in dem nur ein einzelner Wert ausgewählt werden kann.")]
        public TextToken AwWert
        {
            get
            {
                // Outside single mode the result is null. In single mode it is also null when no
                // option key equals the selected value.
                if (IsSingleMode == false)
                    return null!;
                return Antwort.Data.FirstOrDefault(x => x.IsCheckedValue)?.Wert;
            }
        }

        [Description("Die interne Id der ausgewählten Antwort - nur im \"Auswahl einer Option\"-Modus, in dem nur ein einzelner Wert ausgewählt werden kann.")]
        public TextToken AwId
        {
            get
            {
                // Same rule as AwWert, but yields the option's key token instead of its text.
                if (IsSingleMode == false)
                    return null!;
                return Antwort.Data.FirstOrDefault(x => x.IsCheckedValue)?.Id;
            }
        }

        [Description("Gibt an, ob alle Antworten ausgewählt wurden.")]
        public BoolToken AwAlle
        {
            // All over an empty option list is true, so with no options both AwAlle and AwKeine
            // report true.
            get { return new(Antwort?.Data?.All(x => x.IsCheckedValue));}
        }

        [Description("Gibt an, ob keine der Antworten ausgewählt wurde.")]
        public BoolToken AwKeine
        {
            get { return new(Antwort?.Data?.All(x => !x.IsCheckedValue)); }
        }

        [Description("Gibt an, ob nur eine Antwort möglich ist.")]
        public BoolToken IstEinfach
        {
            get { return new(IsSingleMode); }
        }

        [Description("Gibt an, ob mehrere Antworten möglich sind.")]
        public BoolToken IstMehrfach
        {
            get { return new(IsMultiMode); }
        }
        #endregion

        [DontShowInReport]
        public override string PrimaryTokenname => "OptionenWert";

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override bool IsRootToken => false;

        public override Task LoadData(object PrimaryKey)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The text comes from the KeyListToken that Antwort builds freshly.
        /// </summary>
        public override string ToString()
        {
            return Antwort?.ToString();
        }

        public string GetListItemDisplayText()
        {
            return ToString();
        }
    }

    [DataType("Option (Optionsliste-Seitenelement)")]
    [Description("Ein Wert aus der Liste der Werte im Seitenelement Optionsliste.")]
    public class OptionValueToken : TokenBase, ISupportsListToken
    {
        readonly string IdValue;
        readonly string TextValue;
        /// <summary>
        /// Internal, so OptionsToolToken can filter on it directly without creating An tokens.
        /// </summary>
        internal readonly bool IsCheckedValue;

        public OptionValueToken(Tokenizer Tokenizer) : base(Tokenizer) { }

        public OptionValueToken(Tokenizer Tokenizer, string? ID, string? Text, bool IsChecked) : this(Tokenizer)
        {
            this.IdValue = ID;
            this.TextValue = Text;
            this.IsCheckedValue = IsChecked;
            // The option key also serves as this token's base PrimaryKey.
            PrimaryKey = ID;
        }

        #region properties

        [Description("Der Identifikationswert der Option (Id).")]
        public TextToken Id
        {
            get { return new TextToken(IdValue?.ToString()); }
        }

        [Description("Der Textinhalt der Option.")]
        public TextToken Wert
        {
            get { return new TextToken(TextValue?.ToString()); }
        }

        [Description("Wenn die Option ausgewählt wurde, gibt diese Eigenschaft den WAHR-Wert zurück.")]
        public BoolToken An
        {
            get { return new(IsCheckedValue); }
        }

        [Description("Wenn die Option ausgewählt wurde, gibt diese Eigenschaft den FALSCH-Wert zurück.")]
        public BoolToken Aus
        {
            get { return new(!IsCheckedValue); }
        }
        #endregion

        [DontShowInReport]
        public override string PrimaryTokenname => "KeyValuePair";

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override bool IsRootToken => false;

        public override Task LoadData(object PrimaryKey)
        {
            throw new NotSupportedException();
        }

        public override string ToString()
        {
            // Joins the string forms of the Id, An and Wert tokens as "Id-An: Wert".
            return $"{Id}-{An}: {Wert}";
        }

        public string GetListItemDisplayText()
        {
            return ToString();
        }
    }
}
