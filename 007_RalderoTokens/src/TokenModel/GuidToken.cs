/*
 * Holds an optional Guid and renders it through a standard Guid format, with a caller-supplied
 * fallback text when the value is missing. Formatting parameters from placeholders reach GetValue,
 * and ToString uses the same path with the default format and no fallback.
 */
using Raldero.Infrastructure;
using Raldero.Types.Attributes;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Globale Id", typeof(double))]
    [Description("""
        Es wird eine Identifikationsnummer ausgegeben. Als Parameter können eine Formatierungsoption und ein Standardwert angegeben werden.
        Einsatz: #Tn.AVGS.Id => d5f1f0d4-a0e4-4f60-9528-4a82f3e8a7e8
        """)]
    public class GuidToken
      : PrimitiveTokenBase
      , IStringParameter2<string>
    {
        #region PrimitiveTokenBase overrides and properties

        [DontShowInReport]
        public override string PrimaryTokenname => "Guid";

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        [DontShowInReport]
        public override Type PropertyType => typeof(Guid);

        public override object? GetPropertyValue() => Number;

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        #endregion

        /// <summary>
        /// Set only in the constructors; hidden from reports and directories.
        /// </summary>
        [DontShowInReport, IgnoreProperties(false), DirectoryVisibility(false, false)]
        internal Guid? Number { get; }

        public override Task LoadData(object ID) => throw new NotSupportedException();

        /// <summary>
        /// A null format takes the default, which is "D" unless another was passed in. A null Guid
        /// returns DefaultValue, even if that is null. For example, format "N" gives 32 hex digits
        /// without hyphens.
        /// </summary>
        public string? GetValue(string? Format, string? DefaultValue)
        {
            Format ??= DefaultFormatString;
            if (Number is null)
                return DefaultValue;
            if (Format is null)
                return Number.Value.ToString();
            return ((IFormattable)Number.Value).ToString(Format, System.Globalization.CultureInfo.CurrentCulture);
        }

        #region constructors

        public GuidToken()
          : base()
        { }

        public GuidToken(Guid? number) : this() => Number = number;

        /// <summary>
        /// The field initializer runs before any constructor body, so the two-argument constructor
        /// overrides it. If it is overridden with null, Guid's parameterless ToString is used.
        /// </summary>
        private string? DefaultFormatString = "D";
        public GuidToken(Guid number, string? DefaultFormatString)
            : this(number as Guid?)
            => this.DefaultFormatString = DefaultFormatString;

        #endregion

        #region standard object overrides

        public override string ToString() => GetValue(DefaultFormatString, null);

        #endregion
    }
}
