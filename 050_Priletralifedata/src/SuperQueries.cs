/*
 * Holds precompiled data queries as public delegate fields, grouped by the shape of their
 * arguments. Every delegate takes a QlDataContext as its first argument, so a SuperQueries
 * instance stores no context of its own and works with whatever context the caller passes on each
 * call. Results come back either as IEnumerable for plain foreach or as IAsyncEnumerable for await
 * foreach. The fields are public and writable, so callers should check a field for null before
 * invoking it, since calling a null delegate throws NullReferenceException.
 */
using Priletra.life.data.EntityClasses;


namespace Priletra.life.data;

/// <summary>
/// Vorkompiliert "schwierige" Großabfragen, mit sehr vielen Elementen und Relationen
/// </summary>
public partial class SuperQueries
{
	/// <summary>
	/// The constructor (SuperQueries.Compiled.cs) compiles each query; the few it leaves null say so there.
	/// </summary>
	public Func<QlDataContext, int, IEnumerable<object>> QueryZuständigkeitenSmall;

	/// <summary>
	/// Funktion zum Abfragen aller valid;'vom':'bis' Datensätze für ein spezifisches Datum
	/// </summary>
	public Func<QlDataContext, DateTime, IEnumerable<Krankenkassen>> QueryKrankenkassen;
	/// <summary>
	/// The entry queries from here down share one signature: an int array, a bool and a string,
	/// each yielding EintraegeBase items. Any of them can therefore be held in one variable of this
	/// delegate type and swapped without changing the call site.
	/// </summary>
	public Func<QlDataContext, int[], bool, string, IEnumerable<EintraegeBase>> QueryVerlaufskontrolle;
	public Func<QlDataContext, int[], bool, string, IEnumerable<EintraegeBase>> QueryVkLinkedGesprächsnotizen;
	public Func<QlDataContext, int[], bool, string, IEnumerable<EintraegeBase>> QueryAusbildungsdokumentation;
	public Func<QlDataContext, int[], bool, string, IEnumerable<EintraegeBase>> QueryGesprächsnotizen;
	public Func<QlDataContext, int[], bool, string, IEnumerable<EintraegeBase>> QueryNotizen;
	public Func<QlDataContext, int[], bool, string, IEnumerable<EintraegeBase>> QuerySozpädbetreuung;
	public Func<QlDataContext, int[], bool, string, IEnumerable<EintraegeBase>> QuerySozPädLinkedGesprächsnotizen;
	public Func<QlDataContext, int[], bool, string, IEnumerable<EintraegeBase>> QueryPsychologischeBetreuung;
	public Func<QlDataContext, int[], bool, string, IEnumerable<EintraegeBase>> QueryTherapeutischeBetreuung;
	/// <summary>
	/// Has the same signature as the per-kind entry queries above, so it is called with the same
	/// three arguments.
	/// </summary>
	public Func<QlDataContext, int[], bool, string, IEnumerable<EintraegeBase>> QueryAllDokuEntries;

	/// <summary>
	/// The category queries take a single int and yield EntryCategories. Those typed IEnumerable
	/// are enumerated synchronously, and those typed IAsyncEnumerable with await foreach.
	/// </summary>
	public Func<QlDataContext, int, IEnumerable<EntryCategories>> QueryKategorienForQualifizierung;
	public Func<QlDataContext, int, IAsyncEnumerable<EntryCategories>> GetMarkierungenForQualifizierung;
	public Func<QlDataContext, int, IAsyncEnumerable<EntryCategories>> GetMarkierungenForDoku;
	public Func<QlDataContext, int, IEnumerable<EntryCategories>> QueryMarkierungenForEintraegePage;
	public Func<QlDataContext, int, IAsyncEnumerable<EntryCategories>> GetMarkierungenForMedizinischeDaten;
	public Func<QlDataContext, int, IAsyncEnumerable<EntryCategories>> GetMarkierungenForErgebnisse;
	public Func<QlDataContext, int, IAsyncEnumerable<EntryCategories>> GetMarkierungenForTnAblaufplanung;
	/// <summary>
	/// This field and the next share a name suffix and an int argument, and differ only in whether
	/// the result is enumerated synchronously or asynchronously.
	/// </summary>
	public Func<QlDataContext, int, IEnumerable<EntryCategories>> QueryMarkierungenForTnUnterrichtePage;
	public Func<QlDataContext, int, IAsyncEnumerable<EntryCategories>> GetMarkierungenForTnUnterrichtePage;
	public Func<QlDataContext, int, IEnumerable<EntryCategories>> QueryMarkierungenForMedikationPage;
	public Func<QlDataContext, int, IAsyncEnumerable<EntryCategories>> GetMarkierungenForMedikationPage;
	public Func<QlDataContext, int, IEnumerable<EntryCategories>> QueryMarkierungenForTestergebnissePage;
	public Func<QlDataContext, int, IAsyncEnumerable<EntryCategories>> GetMarkierungenForTestergebnissePage;
	public Func<QlDataContext, int, IAsyncEnumerable<EntryCategories>> GetMarkierungenForZeugnisse;
	public Func<QlDataContext, int, IEnumerable<EntryCategories>> QueryMarkierungenForAUBescheinigungenPage;
	public Func<QlDataContext, int, IAsyncEnumerable<EntryCategories>> GetMarkierungenForAUBescheinigungenPage;
	public Func<QlDataContext, int, IAsyncEnumerable<EntryCategories>> GetMarkierungenForSsa;
	public Func<QlDataContext, int, IEnumerable<EntryCategories>> QueryMarkierungenForSozialanalysePage;
	public Func<QlDataContext, int, IAsyncEnumerable<EntryCategories>> GetMarkierungenForTätigkeiten;
	public Func<QlDataContext, int, IEnumerable<EntryCategories>> QueryMarkierungenForPraktikaPage;
	public Func<QlDataContext, int, IAsyncEnumerable<EntryCategories>> GetMarkierungenForFeinziele;
	public Func<QlDataContext, int, IAsyncEnumerable<EntryCategories>> GetMarkierungenForKontakte;
	public Func<QlDataContext, int, IEnumerable<EntryCategories>> QueryMarkierungenForKontaktBearbeitenPage;
	/// <summary>
	/// From here on, each query yields its own entity type, and every one returns IAsyncEnumerable,
	/// including those whose names begin with Query.
	/// </summary>
	public Func<QlDataContext, int, IAsyncEnumerable<PersonenBase>> QueryPerson;
	public Func<QlDataContext, int, IAsyncEnumerable<Teilnahmeverlauf>> QueryTeilnahmeverlauf;
	/// <summary>
	/// Takes an int, two DateTime values and an int array, in that order. This field and the next
	/// have identical signatures, so exchanging the two dates or the two fields still compiles
	/// without warning.
	/// </summary>
	public Func<QlDataContext, int, DateTime, DateTime, int[], IAsyncEnumerable<Teilnahmeverlauf>> QueryTnvZuständigkeitGroup;
	public Func<QlDataContext, int, DateTime, DateTime, int[], IAsyncEnumerable<Teilnahmeverlauf>> QueryTnvZuständigkeit;
	/// <summary>
	/// Takes an int array instead of the single int used by its neighbours.
	/// </summary>
	public Func<QlDataContext, int[], IAsyncEnumerable<TeilnahmeverlaufsStufen>> QueryTeilnahmeverlaufAbschnitte;
	public Func<QlDataContext, int, IAsyncEnumerable<Referenznummern>> QueryReferenznummern;
	/// <summary>
	/// Like the field two lines up, takes an int array rather than a single int.
	/// </summary>
	public Func<QlDataContext, int[], IAsyncEnumerable<TeilnehmerEmawDaten>> QueryTeilnehmerEmawDaten;
	public Func<QlDataContext, int, IAsyncEnumerable<Auftraege>> QueryAufträge;
	public Func<QlDataContext, int, IAsyncEnumerable<PersonenAdressen>> QueryAdressen;
	public Func<QlDataContext, int, IAsyncEnumerable<TeilnehmerFotos>> QueryFoto;
}
