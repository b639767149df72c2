/*
 * Presents a weekday-dependent list as exactly seven entries, one for each WochentagEnum value 0
 * to 6 in that order. GetData takes the entries supplied through the base list and picks the first
 * matching entry for each day. Days without an entry get a fresh empty TDataType, so gaps fill up
 * and duplicates drop out. ParseListRange lets report authors address an entry by weekday short
 * name, which is turned into a 1-based position before the base range parsing runs.
 */
using Raldero.Infrastructure;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using System.Linq;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Implementiert ein <see cref="ListToken"/> zur Darstellung einer wochentagsbezogenen Auflistungen.
    /// </summary>
    [DataType("Wochentagsabhängige Auflistung")]
    [Description("Parameter: Trennzeichen; Wochentag (Mo, Di, Mi, Do, Fr, Sa und So)\nEintragbereich: z.B. Liste(Mo) = der Montagswert, Liste(Di) = der Dienstagswert etc.")]
    public class WochentagListToken<TDataType> : ListToken<WochentagToken>
        where TDataType : WochentagToken, new()
    {
        #region public constructors
        public WochentagListToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public WochentagListToken(Tokenizer Tokenizer, WochentagToken[] DataList) : base(Tokenizer, DataList)
        {
        }
        #endregion

        #region public overrides

        internal override WochentagToken[] GetData()
        {
            // Stores the base entries in Data so GetDayEntry can search them.
            Data = base.GetData().ToList();

            var result = new TDataType[7];
            // One slot per enum value 0 to 6; every slot is filled, because GetDayEntry never
            // returns null.
            for (int i = 0; i < 7; i++)
            {
                TDataType day = GetDayEntry((WochentagEnum)i);
                result[i] = day;
            }
            // OfType only retypes the TDataType array to WochentagToken[]; no slot is null, so
            // none are dropped.
            return result.OfType<WochentagToken>().ToArray();
        }

        #endregion

        #region private methods

        private TDataType GetDayEntry(WochentagEnum Day)
        {
            // The as-cast also yields null for an entry of another WochentagToken subtype, and
            // that entry is replaced by a new one below.
            var entry = Data?.FirstOrDefault(x => x.Tag == Day) as TDataType;
            if (entry == null)
                entry = GetNewEntry(Day);
            return entry;
        }

        private TDataType GetNewEntry(WochentagEnum day)
        {
            // The new() constraint allows creating an empty entry that carries only its weekday.
            var result = new TDataType();
            result.Tag = day;
            return result;
        }
        #endregion

        internal override (int? ListStart, int? ListEnd) ParseListRange(string Weekday)
        {
            // Any input that is not a weekday short name, such as a plain number, makes the
            // conversion fail and is passed on unchanged to the base parser.
            try
            {
                WochentagEnum day = EnumHelper<WochentagEnum>.GetFromShortName(Weekday);
                // Turns the enum value into a 1-based list position, e.g. a day with enum value 2
                // becomes "3".
                Weekday = $"{(int)day + 1}";
            }
            catch { }
            return base.ParseListRange(Weekday);
        }

        public override string ToString()
        {
            // Joins all seven entries with the default delimiter and no further parameter.
            return GetValue(DefaultDelimiter, null).ToString();
        }
    }
}
