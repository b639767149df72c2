/*
 * Presents one attendance day record to reports: its date, primary and secondary keys, minute
 * values, origin, last-change details and notes. The record is supplied to the constructor and the
 * token never loads it itself. Each property wraps the matching record value in a new token on
 * every read, and a missing record produces null values. Only the last-change employee is loaded
 * from elsewhere, lazily and with a cache, and the notes are wrapped as AwTagTextToken items in a
 * list.
 */
using Priletra.life;
using Priletra.life.Aw;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Tokens;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using System.Linq;

namespace Raldero.Tokens.TokenModel
{
    [DescriptionAttribute("Hiermit können Sie aggregierte Angaben zu Anwesenheiten ausgeben.")]
    [DataType("Anwesenheitssumme", "Anwesenheitssummen")]
    public class AwTagToken : TokenBase, ISupportsListToken
    {
        private AnwesenheitTnLetzteÄnderung Data;
        /// <summary>
        /// Cache for LetzteÄnderungMA, kept while its key matches the record's last-change user.
        /// </summary>
        private MitarbeiterToken letzteÄnderungMA;


        [DescriptionAttribute("Gibt das Datum des Tages aus.")]
        public DatumToken Datum => new DatumToken(Data?.Datum, "d");


        [DescriptionAttribute("Gibt die primäre Ausprägung.")]
        public AwSchlüsselToken Symbol => new AwSchlüsselToken(Tokenizer, Data?.Anwesenheitsschluessel);


        [DescriptionAttribute("Gibt die sekundäre Ausprägung.")]
        public AwSchlüsselToken SymbolSek => new AwSchlüsselToken(Tokenizer, Data?.AnwesenheitsschluesselSekundär);


        [DescriptionAttribute("Gibt die primäre Anwesenheitszeit in Minuten an.")]
        public ZahlToken<int> AwMinuten => new ZahlToken<int>(Data?.AwMinuten);


        [DescriptionAttribute("Gibt die primäre Fehlzeit in Minuten an.")]
        public ZahlToken<int> FehlMinuten => new ZahlToken<int>(Data?.FehlMinuten);


        [DescriptionAttribute("Gibt die sekundäre Fehlzeit in Minuten an. (wird nicht verwendet)")]
        [DirectoryVisibilityAttribute(false)]
        public ZahlToken<int> AwMinutenSek => new ZahlToken<int>(Data?.AwMinutenSekundär);


        [DescriptionAttribute("Gibt die sekundäre Fehlzeit in Minuten an. (wird nicht verwendet)")]
        [DirectoryVisibilityAttribute(false)]
        public ZahlToken<int> FehlMinutenSek => new ZahlToken<int>(Data?.FehlMinutenSekundär);


        [DescriptionAttribute("Gibt die primäre Anwesenheitszeit in Minuten für die Planung an.")]
        public ZahlToken<int> AwMinutenPlan => new ZahlToken<int>(Data?.PlanAwMinuten);


        [DescriptionAttribute("Gibt die sekundäre Fehlzeit in Minuten für die Planung an. (wird nicht verwendet)")]
        [DirectoryVisibilityAttribute(false)]
        public ZahlToken<int> AwMinutenPlanSek => new ZahlToken<int>(Data?.PlanAwMinutenSekundär);


        [DescriptionAttribute("Gibt die Art der Herkunft an, d.h. wie dieser Eintrag erzeugt wurde.")]
        [DirectoryVisibilityAttribute(false)]
        public EnumToken<AwHerkunft> Herkunft => new EnumToken<AwHerkunft>(Data?.Herkunft);


        [DescriptionAttribute("Gibt die interne Id der Herkunft an.")]
        [DirectoryVisibilityAttribute(false)]
        public ZahlToken<long> HerkunftId => new ZahlToken<long>(Data?.HerkunftID);


        [DescriptionAttribute("Gibt das Datum der letzten Änderung an.")]
        [DirectoryVisibilityAttribute(false)]
        public DatumToken LetzteÄnderungTag => new DatumToken(Data?.LetzteAenderung, "d");


        [DescriptionAttribute("Gibt den MItarbeiter an, der die letzten Änderung durchgeführt hat.")]
        [DirectoryVisibilityAttribute(false)]
        [LazyLoading]
        public MitarbeiterToken LetzteÄnderungMA
        {
            get
            {
                if (Data == null)
                    return null;


                // A null cache yields null, which never equals the user id, so the first read
                // always falls through to loading. Data is only assigned in the constructor, so
                // later reads return the cached token.
                if (letzteÄnderungMA?.PrimaryKeyInt == Data.LetzteAenderungUser)
                    return letzteÄnderungMA;

                letzteÄnderungMA = new MitarbeiterToken(Tokenizer, Data.LetzteAenderungUser);

                // LoadData is asynchronous, and a getter cannot await, so RunSync blocks here
                // until the employee data is loaded.
                AsyncHelper.RunSync(() => letzteÄnderungMA.LoadData(Data.LetzteAenderungUser));


                return letzteÄnderungMA;
            }
        }


        /// <summary>
        /// When Data is null the whole Select chain short-circuits and the list gets null rather
        /// than an empty array; otherwise each note becomes its own AwTagTextToken.
        /// </summary>
        [DescriptionAttribute("Gibt die Notizen zur Anwesenheit aus.")]
        public ListToken<AwTagTextToken> Notizen => new ListToken<AwTagTextToken>(Tokenizer, Data?.Texte.Select(x => new AwTagTextToken(Tokenizer, x)).ToArray());



        [DontShowInReport]
        public override string PrimaryTokenname => "AwTag";


        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }


        /// <summary>
        /// False because LoadData only throws; the record arrives solely through the constructor.
        /// </summary>
        [DontShowInReport]
        public override bool SupportsLoadData => false;
        public override System.Threading.Tasks.Task LoadData(object PrimaryKey) => throw new NotSupportedException();


        [DontShowInReport]
        public override bool IsRootToken => false;




        public AwTagToken(Tokenizer Tokenizer) : base(Tokenizer) { }


        public AwTagToken(Tokenizer Tokenizer, AnwesenheitTnLetzteÄnderung awSummen) : this(Tokenizer)
        {
            Data = awSummen;
        }



        #region methods

        public override string ToString()
        {
            return GetListItemDisplayText();
        }

        #endregion methods




        /// <summary>
        /// Joins the primary and secondary symbols with a slash, using "-" for each missing key. A
        /// day with key A and no secondary key shows "A/-", and no record shows "-/-".
        /// </summary>
        public string GetListItemDisplayText() => (Data?.Anwesenheitsschluessel?.Symbol ?? "-") + "/" + (Data?.AnwesenheitsschluesselSekundär?.Symbol ?? "-");
    }

}
