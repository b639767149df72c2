/*
 * Wraps a person's name value for templates. Each property returns one part of the stored NameType
 * or a preformatted form of it, and GetValue lets a template name the format as a parameter. The
 * token is built from a name already at hand and never loads data itself.
 */
using Raldero.Types.Attributes;
using Priletra.life.data.ValueTypeClasses;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Personenname", "Personennamen")]
    public class NameToken : NameTokenBase, IStringParameter1<TextToken>, IStringParameter0
    {
        public NameToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        /// <summary>
        /// MitgliedToken.Name uses this constructor. The one-argument constructor leaves Name null,
        /// so every property then wraps null.
        /// </summary>
        public NameToken(Tokenizer Tokenizer, NameType Name) : this(Tokenizer)
        {
            this.Name = Name;
        }


        [DontShowInReport]
        public override bool SupportsLoadData
        {
            get { return false; }
        }

        [DontShowInReport]
        public override string PrimaryTokenname
        {
            get { return "Name"; }
        }

        [Description("Der Vorname einer Person.")]
        public TextToken Vorname
        {
            get { return new TextToken(Name?.Vorname); }
        }

        [Description("Der Nachname einer Person.")]
        public TextToken Nachname
        {
            get { return new TextToken(Name?.Nachname); }
        }

        [Description("Der akademische oder berufliche Titel bzw. Adelstitel einer Person, z.B. Dr.")]
        public TextToken Titel
        {
            get { return new TextToken(Name?.Titel); }
        }

        [Description("Die Anrede einer Person, z.B. Herr oder Frau.")]
        public TextToken Anrede
        {
            get { return new TextToken(Name?.Anrede); }
        }

        [Description("Der Name in der Form: Vorname Nachname, z.B. Max Mustermann.")]
        public TextToken VornameNachname
        {
            get { return new TextToken(Name?.ToString(NameType.NameFormat.VornameNachname)); }
        }

        [Description("Der Name in der Form: Nachname, Vorname, z.B. Mustermann, Max.")]
        public TextToken NachnameVorname
        {
            get { return new TextToken(Name?.ToString(NameType.NameFormat.NachnameVorname)); }
        }

        [Description("Der vollständige Name in der Form: Titel Vorname Nachname, z.B. Dr. Max Mustermann.")]
        public TextToken Voll
        {
            get { return new TextToken(Name?.ToString(NameType.NameFormat.TitelVornameNachname)); }
        }

        [Description("Der Name in der Form: Anrede Titel Nachname, z.B. Herr Dr. Mustermann.")]
        public TextToken Anrede2
        {
            get { return new TextToken(Name?.ToString(NameType.NameFormat.AnredeTitelNachname)); }
        }

        [Description("Der Name in der Form: Anrede Titel Vorname Nachname, z.B. Herr Dr. Max Mustermann.")]
        public TextToken Anrede3
        {
            get { return new TextToken(Name?.ToString(NameType.NameFormat.AnredeTitelVornameNachname)); }
        }

        internal NameType Name { get; }

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        /// <summary>
        /// Always throws, in line with SupportsLoadData returning false.
        /// </summary>
        public override Task LoadData(object ID)
        {
            throw new NotSupportedException();
        }

        public override string ToString()
        {
            // Joins the two parts through TextToken's own string form, with one space between
            // them.
            return $"{Vorname} {Nachname}";
        }

        object IStringParameter0.GetValue()
        {
            // Passes null, so the parameterless form always yields TextToken.Empty.
            return GetValue(null);
        }

        public TextToken GetValue(string Param1)
        {
            // Without a name or a parameter the result is an empty token.
            if (Name == null)
                return TextToken.Empty;

            if (Param1 == null)
                return TextToken.Empty;

            var format = NameType.NameFormat.VornameNachname;
            // Enum.TryParse overwrites format. A parameter such as "NachnameVorname" selects that
            // format, and a numeric string is also accepted. Any other text falls back to the
            // name's default ToString rather than raising an error.
            if (Enum.TryParse(Param1, out format))
            {
                return new TextToken(Name.ToString(format));
            }
            else
            {
                return new TextToken(Name.ToString());
            }
        }

    }
}
