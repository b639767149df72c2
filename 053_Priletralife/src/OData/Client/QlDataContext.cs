/*
 * Gives the program an OData V4 client and the entity classes it reads. QlDataContext exposes each
 * entity set as an IQueryable property built by Set, which roots a ServiceQuery on the context's
 * own CreateQuery, so LINQ operators composed on a property go through ServiceQueryProvider. Every
 * request passes BuildingRequest, which adds the signed-in user's bearer token, and results are
 * read without tracking. Settings rows are found by the names of two enums and parsed with AsInt,
 * and QlSqlFunctions and CleExpressions give date arithmetic and the participant status rule that
 * queries use. The entity classes declare ID as their key and link to each other through
 * navigation properties.
 */
using Microsoft.OData.Client;
using Priletra.life.Identity;
using Priletra.life.OData.Client.Data.Aufträge;
using Priletra.life.OData.Client.Data.Teilnehmer;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Expression = System.Linq.Expressions.Expression;
using System.Threading.Tasks;
using Raldero.connect.core;
using Raldero.Types.Enums;

// Client of the program's OData service (the Priletra.life data service), written from the
// participant page's queries: the entity sets and members those queries read.
namespace Priletra.life.OData.Client.Data.Common
{
    public partial class QlDataContext : DataServiceContext, IDisposable, IAsyncDisposable
    {
        /// <summary>The data service's root is the one the program's data client takes (setting RALDERO_URL_DATA).</summary>
        public QlDataContext() : this(new Uri(ServiceUrlManager.ODataUrl + "/")) { }

        /// <summary>
        /// Both constructors end here: the parameterless one only supplies the root, so the
        /// tracking mode and the token header below apply to every instance.
        /// </summary>
        public QlDataContext(Uri serviceRoot) : base(serviceRoot, ODataProtocolVersion.V4)
        {
            // Under NoTracking the context keeps no identity map, so each read builds fresh
            // objects, and edits to them are not picked up by SaveChanges.
            MergeOption = MergeOption.NoTracking;
            // as the program's data client, every request carries the signed-in user's token
            BuildingRequest += (_, e) => e.Headers["Authorization"] = "Bearer " + IdentityManager.GetAccessToken();
        }

        /// <summary>
        /// The string passed to Set is the entity set name used in the request, which may differ
        /// from the property name (EinstellungenS against Einstellungens); changing it changes
        /// which set the service is asked for.
        /// </summary>
        public IQueryable<Einstellungen> Einstellungens => Set<Einstellungen>("Einstellungens");
        public IQueryable<PersonenAbschnitte> PersonenAbschnittsSet => Set<PersonenAbschnitte>("PersonenAbschnittsSet");
        /// <summary>
        /// This property and the next both yield PersonenAbschnitteTeilnehmerverlauf, each under
        /// its own set name.
        /// </summary>
        public IQueryable<PersonenAbschnitteTeilnehmerverlauf> PersonenAbschnitteTeilnehmerverlaufsets => Set<PersonenAbschnitteTeilnehmerverlauf>("PersonenAbschnitteTeilnehmerverlaufsets");
        public IQueryable<PersonenAbschnitteTeilnehmerverlauf> PersonenAbschnittsTeilnehmerverlaufsets => Set<PersonenAbschnitteTeilnehmerverlauf>("PersonenAbschnittsTeilnehmerverlaufsets");
        public IQueryable<PersonenAbschnitteMitglied> PersonenAbschnittsMitgliedsets => Set<PersonenAbschnitteMitglied>("PersonenAbschnittsMitgliedsets");
        public IQueryable<PersonenStammsDebitorAnschriften> PersonenStammsDebitorAnschriftens => Set<PersonenStammsDebitorAnschriften>("PersonenStammsDebitorAnschriftens");
        public IQueryable<PersonenAbschnitteAnschriften> PersonenAbschnitteAnschriftenSet => Set<PersonenAbschnitteAnschriften>("PersonenAbschnitteAnschriftenSet");
        public IQueryable<AuftraegeDaten> AuftraegesSet => Set<AuftraegeDaten>("AuftraegesSet");
        public IQueryable<MitarbeiterDaten> MitarbeitersSet => Set<MitarbeiterDaten>("MitarbeitersSet");

        /// <summary>
        /// CreateQuery builds the query for the named set, and Expression.Constant makes it the
        /// root expression of the ServiceQuery, so Where, Take and the rest are stacked on top of
        /// it. A new query is built on each property read, so nothing is shared between two
        /// queries.
        /// </summary>
        private ServiceQuery<T> Set<T>(string Name) => new(new ServiceQueryProvider(), Expression.Constant(CreateQuery<T>(Name)));

        /// <summary>Forgets every entity the context tracks.</summary>
        public void Dispose()
        {
            // ToList copies the entries first because Detach removes them from Entities; looping
            // over Entities directly would change it during enumeration. With NoTracking, reads
            // add no entries, so only entities attached by other calls are detached.
            foreach (var entity in Entities.ToList())
                Detach(entity.Entity);
        }

        /// <summary>
        /// Dispose does no I/O, so the already completed task is returned, which lets callers use
        /// await using.
        /// </summary>
        public ValueTask DisposeAsync()
        {
            Dispose();
            return ValueTask.CompletedTask;
        }
    }

    /// <summary>
    /// The Key attribute marks ID as the entity key the client uses to identify and address each
    /// row; the other classes below follow the same pattern.
    /// </summary>
    [Key("ID")]
    public class Einstellungen
    {
        public int ID { get; set; }
        /// <summary>
        /// Sektion and Eintrag hold the names of EinstellungsSektion and EinstellungsEintrag
        /// members as text; Key matches them exactly.
        /// </summary>
        public string Sektion { get; set; }
        public string Eintrag { get; set; }
        public string Wert { get; set; }
    }

    /// <summary>
    /// Member names are the stored section texts via ToString, so renaming a member changes which
    /// setting rows Key finds.
    /// </summary>
    public enum EinstellungsSektion { PersonenAnzeigeProzess }

    public enum EinstellungsEintrag { DatenschutzNachbearbeitungAbTeilnahmeEndeTage }

    public static class EinstellungenExtensions
    {
        /// <summary>The setting stored under the section and entry, or null when there is none.</summary>
        public static Einstellungen Key(this IQueryable<Einstellungen> Einstellungen, EinstellungsSektion Sektion, EinstellungsEintrag Eintrag)
        {
            // The names are taken into locals first, so the query expression carries plain strings
            // instead of enum ToString calls that would have to be translated.
            string SektionName = Sektion.ToString(), EintragName = Eintrag.ToString();
            // Take(1) asks the service for at most one row; AsEnumerable moves FirstOrDefault to
            // the client after the request, which returns null when nothing matched. Example:
            // (PersonenAnzeigeProzess, DatenschutzNachbearbeitungAbTeilnahmeEndeTage) matches the
            // row whose Sektion is "PersonenAnzeigeProzess" and whose Eintrag is
            // "DatenschutzNachbearbeitungAbTeilnahmeEndeTage".
            return Einstellungen.Where(e => e.Sektion == SektionName && e.Eintrag == EintragName).Take(1).AsEnumerable().FirstOrDefault();
        }
    }

    /// <summary>
    /// int.Parse also throws FormatException on text that is not a whole number and
    /// OverflowException outside the int range, and it reads with the current culture; "30" gives
    /// 30.
    /// </summary>
    public static class EinstellungenWertExtensions
    {
        /// <summary>A setting's value as a whole number; a value that is none throws.</summary>
        public static int AsInt(this string Wert) => int.Parse(Wert);
    }

    /// <summary>
    /// Day is the only interval, so DateTimeAdd only ever shifts by days.
    /// </summary>
    public enum DateInterval { Day }

    /// <summary>Date functions the service evaluates inside a query.</summary>
    public static class QlSqlFunctions
    {
        /// <summary>
        /// A null date stays null through the ?. call; a negative Number moves back, and the time
        /// of day is kept. Example: 10 January 08:00 with Number 5 gives 15 January 08:00.
        /// </summary>
        public static DateTime? DateTimeAdd(DateInterval Interval, int Number, DateTime? Date)
        {
            // The default arm returns the date unchanged for any interval value cast from an
            // integer that names no member.
            return Interval switch
            {
                DateInterval.Day => Date?.AddDays(Number),
                _ => Date
            };
        }
    }

    /// <summary>Participant expressions of the data service.</summary>
    public static class CleExpressions
    {
        /// <summary>
        /// Status of the section's participant as the section's dates give it today: a running participation (active
        /// or waiting) waits before its start, has ended after its end and is active in between; any other status
        /// stays as stored.
        /// </summary>
        public static int PersonenAbschnitteQE_fnTeilnehmerStatus(PersonenAbschnitte Abschnitt)
        {
            // Abschnitt.Teilnehmer has to be loaded with the section; when it is null, reading
            // Status throws.
            int Status = Abschnitt.Teilnehmer.Status;
            if (Status != (int)Teilnahmestatus.Aktiv && Status != (int)Teilnahmestatus.Wartet)
                return Status;
            // DateTime.Today is local midnight, while Beginn is compared with its time, so a start
            // at 14:00 today is later than Heute and yields Wartet.
            DateTime Heute = DateTime.Today;
            // A null Beginn makes this lifted comparison false, so a section with no start never
            // waits for that reason.
            if (Abschnitt.Beginn > Heute)
                return (int)Teilnahmestatus.Wartet;
            // TAEnde wins over Teilnehmerende; when both are null the comparison is false and the
            // result is Aktiv. Example: today 10 January, TAEnde 9 January gives Beendet, and
            // TAEnde 10 January gives Aktiv because it is not earlier than midnight.
            return (Abschnitt.TAEnde ?? Abschnitt.Teilnehmer.Teilnehmerende) < Heute ? (int)Teilnahmestatus.Beendet : (int)Teilnahmestatus.Aktiv;
        }
    }

    /// <summary>Kinds of service the service rows name.</summary>
    public enum Leistungsarten { Leistungstage }

    /// <summary>
    /// With no members, any value this enum holds is an integer cast to it and has no name.
    /// </summary>
    public enum AktenzeichenStatus { }

    public enum EinstiegStatus { Neuer_TN }
}

namespace Priletra.life.OData.Client.Data.Teilnehmer
{
    using Priletra.life.OData.Client.Data.Aufträge;
    using Priletra.life.OData.Client.Data.Common;

    /// <summary>
    /// A participant's section row; navigation properties such as Teilnehmer or Auftrag stay null
    /// unless the query loads them.
    /// </summary>
    [Key("ID")]
    public class PersonenAbschnitte
    {
        public int ID { get; set; }
        public int AbschnittID { get; set; }
        public int TeilnehmerId { get; set; }
        public int TeilnehmerID { get; set; }
        public int? PersonenStammID { get; set; }
        public int? AuftragsID { get; set; }
        public int? FirmenadressenID { get; set; }
        public int? KontaktpersonenID { get; set; }
        public int? LeistungID { get; set; }
        public int? EntlassungsgründeID { get; set; }
        public int? Anrede { get; set; }
        public int? AbschnittsDauer { get; set; }
        public int? FaArt { get; set; }
        public int emaw_aktiv { get; set; }
        public AktenzeichenStatus? AktenzeichenStatus { get; set; }
        public string Bezeichnung { get; set; }
        public string Nachname { get; set; }
        public string Vorname { get; set; }
        public string EntlassungsGrund { get; set; }
        public decimal? TeilnehmerGesamtHonorar { get; set; }
        public int? TeilnehmerZahlungsart { get; set; }
        public DateTime? Beginn { get; set; }
        /// <summary>
        /// TAEnde is the end that the participant status check reads first, before
        /// Teilnehmer.Teilnehmerende.
        /// </summary>
        public DateTime? TAEnde { get; set; }
        public DateTime? TASeitTag { get; set; }
        public DateTime? TAAufgehobenTag { get; set; }
        public DateTime? TAInkAbschnittBis { get; set; }
        /// <summary>
        /// PersonenAbschnitteQE_fnTeilnehmerStatus reads Status and Teilnehmerende from here, so
        /// queries that compute the status must load it.
        /// </summary>
        public TeilnehmerDaten Teilnehmer { get; set; }
        public Teilnehmerverlauf Teilnehmerverlauf { get; set; }
        public Abschnitt Abschnitt { get; set; }
        public AuftraegeDaten Auftrag { get; set; }
        public AnredeType AnredeType { get; set; }
        public Entlassungsgruende Entlassungsgründe { get; set; }
        public LeistungenDaten Leistungen { get; set; }
        public MitarbeiterDaten Mitarbeiter { get; set; }
        public FirmenadressenDaten Firmenadressen { get; set; }
    }

    [Key("ID")]
    public class TeilnehmerDaten
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public int TeilnehmersTypID { get; set; }
        public DateTime? Teilnehmerende { get; set; }
    }

    [Key("ID")]
    public class Teilnehmerverlauf
    {
        public int ID { get; set; }
        public int AbschnittID { get; set; }
        public DateTime? RealerZeitraumVon { get; set; }
        public DateTime? RealerZeitraumBis { get; set; }
        public Abschnitt Abschnitt { get; set; }
        /// <summary>
        /// Collections start empty rather than null, so enumerating one that was not loaded yields
        /// no items instead of throwing.
        /// </summary>
        public Collection<Entlassungsplanung> Entlassungsplanungen { get; set; } = new();
    }

    [Key("ID")]
    public class Entlassungsplanung
    {
        public int ID { get; set; }
        public int ZuweisungsabschnittID { get; set; }
    }

    /// <summary>One stage of a participation course.</summary>
    [Key("ID")]
    public class PersonenAbschnitteTeilnehmerverlauf
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public int? AuftragsID { get; set; }
        public int? AbschnittsDauer { get; set; }
        public int? FaArt { get; set; }
        public AktenzeichenStatus? AktenzeichenStatus { get; set; }
        public string EntlassungsGrund { get; set; }
        public DateTime? Teilnehmerende { get; set; }
        public DateTime? RealerZeitraumVon { get; set; }
        /// <summary>
        /// Despite the plural-looking names, this and the next property each hold a single linked
        /// entity.
        /// </summary>
        public Teilnehmerverlauf Teilnehmerverläufe { get; set; }
        public PersonenAbschnitte PersonenAbschnitts { get; set; }
    }

    [Key("ID")]
    public class PersonenAbschnitteMitglied
    {
        public int ID { get; set; }
        public int StammFirmenadressenID { get; set; }
        public int? FirmenadressenID { get; set; }
        public PersonenStammsDE PersonenStammsDE { get; set; }
    }

    [Key("ID")]
    public class PersonenStammsDE
    {
        public int ID { get; set; }
        public decimal? TeilnehmerGesamtHonorar { get; set; }
        public int? TeilnehmerZahlungsart { get; set; }
        public PersonenAbschnitte PersonenAbschnitts { get; set; }
        /// <summary>
        /// Starts empty, so code can enumerate the debtor addresses of a row read without them.
        /// </summary>
        public Collection<PersonenStammsDebitorAnschriften> DebitorAnschriftens { get; set; } = new();
    }

    [Key("ID")]
    public class PersonenStammsDebitorAnschriften
    {
        public int ID { get; set; }
        public int PersonenStammsID { get; set; }
        public Abschnitt Abschnitte { get; set; }
    }

    [Key("ID")]
    public class PersonenAbschnitteAnschriften
    {
        public int ID { get; set; }
        public int? TeilnehmerverläufeID { get; set; }
        public DateTime? AufgehobenTag { get; set; }
        public string OrganisationFunktionSALUT { get; set; }
        public string PLZ { get; set; }
        public string Ort { get; set; }
        public string Telefon { get; set; }
        public string Fax { get; set; }
        public string Mobil { get; set; }
        public string Mail { get; set; }
        public string AnredePersönlichKonditionell { get; set; }
        public Adressmerkmale Adressmerkmale { get; set; }
        public PersonenAbschnitte PersonenAbschnitte { get; set; }
    }

    [Key("ID")]
    public class Adressmerkmale
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Key("ID")]
    public class AnredeType
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string NameKurz { get; set; }
    }

    [Key("ID")]
    public class Entlassungsgruende
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    [Key("ID")]
    public class LeistungenDaten
    {
        public int ID { get; set; }
        public int LeistungsartenID { get; set; }
    }
}

namespace Priletra.life.OData.Client.Data.Aufträge
{
    using Priletra.life.OData.Client.Data.Teilnehmer;

    /// <summary>
    /// The Aufträge and Teilnehmer namespaces import each other, because section and order classes
    /// link in both directions.
    /// </summary>
    [Key("ID")]
    public class Abschnitt
    {
        public int ID { get; set; }
        public int AuftragsID { get; set; }
        public int? EmawGesperrt { get; set; }
        public DateTime? SeitTag { get; set; }
        public DateTime? BisTag { get; set; }
        public DateTime? TAAufgehobenTag { get; set; }
        public AuftraegeDaten Auftrag { get; set; }
        public MitarbeiterDaten Mitarbeiter { get; set; }
    }

    /// <summary>
    /// An order row; its nested Massnahmen, Mitarbeiter, Firmenadressen and contact properties are
    /// filled only when the query loads them.
    /// </summary>
    [Key("ID")]
    public class AuftraegeDaten
    {
        public int ID { get; set; }
        public int TeilnehmerNe { get; set; }
        public int? MaßnahmenID { get; set; }
        public string Maßnahmenummer { get; set; }
        public string Ueberschrift { get; set; }
        public int? AktenzeichenStatus { get; set; }
        public DateTime? BisZuDatum { get; set; }
        public DateTime? AbBeginnDatum { get; set; }
        public DateTime? EndeZuDatum { get; set; }
        public DateTime? UnverbindlichSeitDatum { get; set; }
        public int UnverbindlichKoordination { get; set; }
        public int? KoordKundenBestätigt { get; set; }
        public int KoordKundenForderungenHauptAnschriftID { get; set; }
        public int? KontaktpersonenID { get; set; }
        public int? FirmenadressenID { get; set; }
        public int MitarbeiterID { get; set; }
        public int MitarbeiterID2 { get; set; }
        public int? DatumTageAPZahlung { get; set; }
        public Massnahmen Massnahmen { get; set; }
        public MitarbeiterDaten Mitarbeiter { get; set; }
        public FirmenadressenDaten Firmenadressen { get; set; }
        public Kontaktpersonen Kontaktpersonen { get; set; }
        public Kontaktanschriften Kontaktanschriften { get; set; }
        public PersonenStammsDE PersonenStammsQDE { get; set; }
        public KlassenManagement AktiveKlassenManagement { get; set; }
    }

    [Key("ID")]
    public class Massnahmen
    {
        public int ID { get; set; }
        public Massnahmenart NameMaßnahmenart { get; set; }
    }

    [Key("ID")]
    public class Massnahmenart
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int Durchfuehrung { get; set; }
    }

    [Key("ID")]
    public class KlassenManagement
    {
        public int ID { get; set; }
        public DateTime? ChargeStart { get; set; }
    }

    [Key("ID")]
    public class Kontaktpersonen
    {
        public int ID { get; set; }
        public FirmenadressenDaten Firmenadressen { get; set; }
    }

    [Key("ID")]
    public class Kontaktanschriften
    {
        public int ID { get; set; }
        public string Person { get; set; }
        public string PersoenlAnredeKomputiert { get; set; }
        public AnredeType Anrede { get; set; }
        /// <summary>
        /// The link points to the same type, so one contact address can refer to another
        /// Kontaktanschriften row.
        /// </summary>
        public Kontaktanschriften Firmenadresse { get; set; }
    }

    [Key("ID")]
    public class FirmenadressenDaten
    {
        public int ID { get; set; }
        public int AdressenstammID { get; set; }
        public int? FaArt { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Empty until loaded, so a company read without its addresses enumerates to nothing.
        /// </summary>
        public Collection<Firmenanschrift> Firmenanschrifts { get; set; } = new();
    }

    [Key("ID")]
    public class Firmenanschrift
    {
        public int ID { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string OrganisationKurz { get; set; }
        public string PLZ { get; set; }
        public string Ort { get; set; }
    }

    [Key("ID")]
    public class MitarbeiterDaten
    {
        public int ID { get; set; }
        public int? AdressenstammID { get; set; }
        public string KürzelKomputed { get; set; }
        public string Anrede { get; set; }
        public string NamensZusatz { get; set; }
        public string Ew { get; set; }
        public string PersID { get; set; }
        public Dienstanschriften Dienstanschriften { get; set; }
    }

    [Key("ID")]
    public class Dienstanschriften
    {
        public int ID { get; set; }
        /// <summary>
        /// Empty until loaded; each entry carries its SystemTelekomTypID and number.
        /// </summary>
        public Collection<Telekommunikation> Telekommunikationencoll { get; set; } = new();
    }

    [Key("ID")]
    public class Telekommunikation
    {
        public int ID { get; set; }
        public int SystemTelekomTypID { get; set; }
        public string Telcomnummer { get; set; }
    }
}
