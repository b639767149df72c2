/*
 * Exposes a value of an enum type T as a report token whose sub-tokens give its display name,
 * description, numeric value, short name and raw member name, all read through EnumHelper<T>. The
 * abstract non-generic class declares those sub-tokens so callers can reach them without knowing
 * T. The generic class holds the value plus a null flag that the nullable constructors set. A
 * string parameter picks one sub-token by keyword, and a missing value yields null from both the
 * parameter lookup and GetPropertyValue. Loading by key is not supported.
 */
using Raldero.Infrastructure;

using System.Runtime.Versioning;

using Raldero.Tokens.Attributes;
using Priletra.life.data.EntityClasses;

using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel
{

    [DataType("Vorgabewert", "Vorgabewerte")]
    [SupportedOSPlatform("windows")]
    public abstract class EnumToken : PrimitiveTokenBase
    {
        public abstract TextToken Name { get; }
        public abstract TextToken Beschreibung { get; }
        public abstract ZahlToken<int> Nr { get; }
        public abstract TextToken Kürzel { get; }
        public abstract TextToken Intern { get; }

        protected EnumToken() { }
        protected EnumToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }

    }

    [DataType("Vorgabewert", "Vorgabewerte")]
    [SupportedOSPlatform("windows")]
    public class EnumToken<T> : EnumToken, IStringParameter1<TokenBase>
        where T : struct, Enum
    {
        public EnumToken()
        {
        }

        [DontShowInReport]
        public override string PrimaryTokenname => "Aufzählung";

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override bool IsRootToken => false;

        [DontShowInReport]
        public override Type PropertyType => typeof(T);

        internal T Value { get; set; }
        /// <summary>
        /// Only the nullable constructors set this flag. When it is true, Value keeps default(T),
        /// and GetValue and GetPropertyValue return null instead of reading it.
        /// </summary>
        private bool IsValueNull { get; set; }

        public override Task LoadData(object ID)
            => throw new NotSupportedException();

        [Description("Die Bezeichnung für die Ausprägung.")]
        public override TextToken Name => new(EnumHelper<T>.GetDisplayName(Value));

        [Description("Eine Beschreibung dieser Ausprägung.")]
        public override TextToken Beschreibung => new(EnumHelper<T>.GetDescription(Value));

        [Description("Die Ausprägung als Zahl.")]
        public override ZahlToken<int> Nr => new(EnumHelper<T>.GetIntValue(Value));

        [Description("Ein Kürzel für diese Ausprägung.")]
        public override TextToken Kürzel => new(EnumHelper<T>.GetShortName(Value));

        [Description("Der intern verwendete Wert für die Ausprägung.")]
        [DirectoryVisibility(false, false)]
        public override TextToken Intern => new(Value.ToString());

        public override object GetPropertyValue() => IsValueNull ? null : Value;

        object IStringParameter0.GetValue()
            => GetValue(null);

        public TokenBase GetValue(string Param1)
        {
            if (IsValueNull)
                return null;

            // With no parameter, the raw enum member name comes back as text, not the display
            // name. The IStringParameter0 path reaches this case by passing null.
            if (Param1 == null)
                return new TextToken(Value.ToString());
            // Keywords are compared in lower case, so "NR" and "Nr" both select the number, and an
            // empty string selects the display name.
            switch (Param1.ToLower())
            {
                case "name":
                case "":
                    return Name;
                case "hilfe":
                case "beschreibung":
                    return Beschreibung;
                case "zahl":
                case "nr":
                    return Nr;
                case "kurz":
                case "kürzel":
                    return Kürzel;
                case "intern":
                    return Intern;
                // An unknown keyword falls back to the display name from ToString instead of
                // failing.
                default:
                    return new TextToken(ToString());
            }
        }

        public EnumToken(Tokenizer Tokenizer) { this.Tokenizer = Tokenizer; }
        public EnumToken(Tokenizer Tokenizer, T value) : base(Tokenizer) { Value = value; }
        public EnumToken(T value) { Value = value; }
        public EnumToken(T? value) { IsValueNull = !value.HasValue; if (value.HasValue) Value = value.Value; }
        /// <summary>
        /// The number is turned into text and parsed by EnumHelper, so 3 becomes "3" before it is
        /// mapped to a member. Null sets the null flag and leaves Value at default; the long
        /// overload works the same way.
        /// </summary>
        public EnumToken(int? value)
        {
            IsValueNull = !value.HasValue;
            if (value.HasValue)
                Value = EnumHelper<T>.Parse(value.ToString());
        }
        public EnumToken(long? value)
        {
            IsValueNull = !value.HasValue;
            if (value.HasValue)
                Value = EnumHelper<T>.Parse(value.ToString());
        }


        public override string ToString() => EnumHelper<T>.GetDisplayName(Value);

    }
}
