/*
 * Holds one set of attendance sums for a single key as six whole-number values (days, attendance
 * minutes and absence minutes, each for primary and secondary use), and exposes them to reports as
 * number tokens. AwSumToken.GetValue builds it through the six-value constructor after querying
 * the totals, so the token never loads data itself. Hour values are derived from the minute fields
 * on each read, and ToString renders the primary day count.
 */
using seltania.controlsWPF;
using Priletra.life;
using Priletra.life.Aw;
using Priletra.life.data.EntityClasses;
using Raldero.Tokens;
using Raldero.Types.Attributes;


namespace Raldero.Tokens.TokenModel
{

    [DescriptionAttribute("Hiermit können Sie Angaben zu einer bestimmten Anwesenheitssumme ausgeben.")]
    [DataType("Aw-Summe", "Aw-Summen")]
    public class AwSumEntryToken : TokenBase
    {
        private AwSummen Data;
        /// <summary>
        /// The six fields are fixed once the six-value constructor has run: primary values first,
        /// then their Sek counterparts, in the same order as that constructor's parameters.
        /// </summary>
        private readonly int dataTage;
        private readonly int dataAwMin;
        private readonly int datafehlMin;
        private readonly int datatageSek;
        private readonly int dataawMinSek;
        private readonly int datafehlMinSek;


        [DescriptionAttribute("Gibt die Anzahl an Tagen aus.")]
        public ZahlToken<double> Tage => new ZahlToken<double>(dataTage);


        [DescriptionAttribute("Gibt die Summe der Anwesenheitsminuten aus.")]
        public ZahlToken<double> AwMinuten => new ZahlToken<double>(dataAwMin);


        /// <summary>
        /// The integer division happens before the conversion to double, so hours come out whole:
        /// 150 minutes gives 150 / 60 = 2, not 2.5. The same applies to FehlStunden and both Sek
        /// hour values.
        /// </summary>
        [DescriptionAttribute("Gibt die Summe der Anwesenheitsstunden aus.")]
        public ZahlToken<double> AwStunden => new ZahlToken<double>(dataAwMin / 60);


        [DescriptionAttribute("Gibt die Summe der Fehlzeiten in Minuten aus.")]
        public ZahlToken<double> FehlMinuten => new ZahlToken<double>(datafehlMin);


        /// <summary>
        /// Truncates like AwStunden, so 59 absence minutes give 0 hours.
        /// </summary>
        [DescriptionAttribute("Gibt die Summe der Fehlzeiten in Stunden aus.")]
        public ZahlToken<double> FehlStunden => new ZahlToken<double>(datafehlMin / 60);




        [DescriptionAttribute("Gibt die Anzahl an Tagen aus, bei denen der Schlüssel als sekundäre Ausprägung genutzt wurde.")]
        public ZahlToken<double> TageSek => new ZahlToken<double>(datatageSek);


        /// <summary>
        /// The Sek minute and hour values below are hidden from the directory by
        /// DirectoryVisibilityAttribute(false), unlike TageSek.
        /// </summary>
        [DescriptionAttribute("Gibt die Summe der Anwesenheitsminuten aus, bei denen der Schlüssel als sekundäre Ausprägung genutzt wurde. (wird nicht verwendet)")]
        [DirectoryVisibilityAttribute(false)]
        public ZahlToken<double> AwMinutenSek => new ZahlToken<double>(dataawMinSek);


        [DescriptionAttribute("Gibt die Summe der Anwesenheitsstunden aus, bei denen der Schlüssel als sekundäre Ausprägung genutzt wurde. (wird nicht verwendet)")]
        [DirectoryVisibilityAttribute(false)]
        public ZahlToken<double> AwStundenSek => new ZahlToken<double>(dataawMinSek / 60);


        [DescriptionAttribute("Gibt die Summe der Fehlzeiten in Minuten aus, bei denen der Schlüssel als sekundäre Ausprägung genutzt wurde. (wird nicht verwendet)")]
        [DirectoryVisibilityAttribute(false)]
        public ZahlToken<double> FehlMinutenSek => new ZahlToken<double>(datafehlMinSek);


        [DescriptionAttribute("Gibt die Summe der Fehlzeiten in Stunden aus, bei denen der Schlüssel als sekundäre Ausprägung genutzt wurde. (wird nicht verwendet)")]
        [DirectoryVisibilityAttribute(false)]
        public ZahlToken<double> FehlStundenSek => new ZahlToken<double>(datafehlMinSek / 60);




        [DontShowInReport]
        public override string PrimaryTokenname => "AwSummeEintrag";


        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }


        /// <summary>
        /// Reports false to match LoadData, which only throws NotSupportedException; values arrive
        /// through the constructors instead.
        /// </summary>
        [DontShowInReport]
        public override bool SupportsLoadData => false;
        public override System.Threading.Tasks.Task LoadData(object PrimaryKey) => throw new NotSupportedException();


        [DontShowInReport]
        public override bool IsRootToken => false;



        public AwSumEntryToken(Tokenizer Tokenizer) : base(Tokenizer) { }


        public AwSumEntryToken(Tokenizer Tokenizer, AwSummen awSummen) : this(Tokenizer)
        {
            Data = awSummen;
        }


        /// <summary>
        /// AwSumToken.GetValue calls this with the primary and secondary query results, in the
        /// order days, attendance minutes, absence minutes, first primary then secondary.
        /// </summary>
        public AwSumEntryToken(Tokenizer tokenizer, int tage, int awMin, int fehlMin, int tageSek, int awMinSek, int fehlMinSek) : this(tokenizer)
        {
            dataTage = tage;
            dataAwMin = awMin;
            datafehlMin = fehlMin;
            datatageSek = tageSek;
            dataawMinSek = awMinSek;
            datafehlMinSek = fehlMinSek;
        }




        /// <summary>
        /// Renders only the primary day count, e.g. 3 for a key used on three days.
        /// </summary>
        public override string ToString()
        {
            return dataTage.ToString();
        }

    }

}
