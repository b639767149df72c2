using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;

namespace Priletra.life.data;

public partial class SuperQueries
{
	/// <summary>
	/// Compiles each query once per instance. The queries track what they load, so one context
	/// that runs them in turn (as AutoLoadPerson does) links the person with its participations,
	/// addresses, photo, reference numbers and contracts. QueryVkLinkedGesprächsnotizen and
	/// QuerySozPädLinkedGesprächsnotizen stay null: nothing calls them, and nothing tells how a
	/// conversation note is linked to the other documentation.
	/// </summary>
	public SuperQueries()
	{
		QueryPerson = EF.CompileAsyncQuery((QlDataContext db, int ID) => db.PersonenBase.Where(p => p.ID == ID));
		QueryTeilnahmeverlauf = EF.CompileAsyncQuery((QlDataContext db, int PersonID) =>
			db.Teilnahmeverlauf.Where(tv => tv.TeilnehmerID == PersonID && !tv.TechDaten.Geloescht));

		// The participations the user is responsible for on that day: through the participation,
		// through its contract or (group variant) through a participant group it belongs to. -1
		// stands for the client-wide right to read all participations.
		QueryTnvZuständigkeit = EF.CompileAsyncQuery((QlDataContext db, int PersonID, DateTime Heute, DateTime Morgen, int[] ZustIDs) =>
			db.Teilnahmeverlauf.Where(tv => tv.TeilnehmerID == PersonID && !tv.TechDaten.Geloescht
				&& (ZustIDs.Contains(-1)
					|| db.TeilnehmerZustaendigkeiten.Any(z => z.TeilnahmeverlaufID == tv.ID && ZustIDs.Contains(z.ID) && !z.TechDaten.Geloescht
						&& (z.Zeitraum.Von == null || z.Zeitraum.Von < Morgen) && (z.Zeitraum.Bis == null || z.Zeitraum.Bis >= Heute))
					|| db.AuftraegeZustaendigkeiten.Any(z => z.AuftragID == tv.AuftragID && ZustIDs.Contains(z.ID) && !z.TechDaten.Geloescht
						&& (z.Zeitraum.Von == null || z.Zeitraum.Von < Morgen) && (z.Zeitraum.Bis == null || z.Zeitraum.Bis >= Heute)))));
		QueryTnvZuständigkeitGroup = EF.CompileAsyncQuery((QlDataContext db, int PersonID, DateTime Heute, DateTime Morgen, int[] ZustIDs) =>
			db.Teilnahmeverlauf.Where(tv => tv.TeilnehmerID == PersonID && !tv.TechDaten.Geloescht
				&& (ZustIDs.Contains(-1)
					|| db.TeilnehmerZustaendigkeiten.Any(z => z.TeilnahmeverlaufID == tv.ID && ZustIDs.Contains(z.ID) && !z.TechDaten.Geloescht
						&& (z.Zeitraum.Von == null || z.Zeitraum.Von < Morgen) && (z.Zeitraum.Bis == null || z.Zeitraum.Bis >= Heute))
					|| db.AuftraegeZustaendigkeiten.Any(z => z.AuftragID == tv.AuftragID && ZustIDs.Contains(z.ID) && !z.TechDaten.Geloescht
						&& (z.Zeitraum.Von == null || z.Zeitraum.Von < Morgen) && (z.Zeitraum.Bis == null || z.Zeitraum.Bis >= Heute))
					|| db.TeilnehmerfilterZuständigkeiten.Any(z => ZustIDs.Contains(z.ID) && !z.TechDaten.Geloescht
						&& (z.Zeitraum.Von == null || z.Zeitraum.Von < Morgen) && (z.Zeitraum.Bis == null || z.Zeitraum.Bis >= Heute)
						&& db.TeilnehmerfilterReg.Any(g => g.KategorieID == z.TeilnehmerfilterID && g.TeilnahmeverlaufID == tv.ID)))));

		QueryTeilnahmeverlaufAbschnitte = EF.CompileAsyncQuery((QlDataContext db, int[] TnvIDs) =>
			db.TeilnahmeverlaufsStufen.Where(s => TnvIDs.Contains(s.TeilnahmeverlaufID) && !s.TechDaten.Geloescht));
		QueryTeilnehmerEmawDaten = EF.CompileAsyncQuery((QlDataContext db, int[] TnvIDs) =>
			db.TeilnehmerEmawDaten.Where(e => TnvIDs.Contains(e.RegistrierungID)));
		QueryReferenznummern = EF.CompileAsyncQuery((QlDataContext db, int PersonID) =>
			db.Referenznummern.Where(r => r.PersonID == PersonID && !r.TechDaten.Geloescht));
		// The contracts of the person's participations, with what the pages read of them.
		QueryAufträge = EF.CompileAsyncQuery((QlDataContext db, int PersonID) =>
			db.Auftraege.Include(a => a.Typ).Include(a => a.Konfig).Include(a => a.EmawDaten)
				.Where(a => db.Teilnahmeverlauf.Any(tv => tv.AuftragID == a.ID && tv.TeilnehmerID == PersonID && !tv.TechDaten.Geloescht)));
		QueryAdressen = EF.CompileAsyncQuery((QlDataContext db, int PersonID) =>
			db.PersonenAdressen.Where(a => a.PersonID == PersonID && !a.TechDaten.Geloescht));
		QueryFoto = EF.CompileAsyncQuery((QlDataContext db, int PersonID) =>
			db.TeilnehmerFotos.Where(f => f.TeilnehmerID == PersonID && !f.TechDaten.Geloescht));

		// Valid on that day, including the last day of validity (callers pass DateTime.Now).
		QueryKrankenkassen = EF.CompileQuery<QlDataContext, DateTime, Krankenkassen>((db, Datum) =>
			db.Krankenkassen.Where(k => (k.GültigkeitVon == null || k.GültigkeitVon <= Datum) && (k.GültigkeitBis == null || k.GültigkeitBis >= Datum.Date)).OrderBy(k => k.ID));
		// The client's responsibility kinds as small rows; callers read ID and Bezeichnung.
		QueryZuständigkeitenSmall = EF.CompileQuery((QlDataContext db, int MandantID) =>
			db.Zustaendigkeiten.Where(z => z.MandantID == MandantID && !z.TechDaten.Geloescht).OrderBy(z => z.Bezeichnung).Select(z => new { z.ID, z.Bezeichnung }));

		QueryVerlaufskontrolle = Einträge<EintraegeVerlaufsErfolgskontrolle>();
		QueryAusbildungsdokumentation = Einträge<EintraegeAusbildungsdoku>();
		QueryGesprächsnotizen = EF.CompileQuery<QlDataContext, int[], bool, string, EintraegeGespraechsnotizen>((db, TnvIDs, Alle, User) =>
			db.EintraegeBase.OfType<EintraegeGespraechsnotizen>().Include(e => e.Categories).Include(e => e.Gesprächspartner)
				.Where(e => TnvIDs.Contains(e.TeilnahmeverlaufID) && !e.TechDaten.Geloescht && (Alle || e.TechDaten.ErstelltUser == User))
				.OrderByDescending(e => e.Datum));
		QueryNotizen = Einträge<EintraegeNotizen>();
		QuerySozpädbetreuung = Einträge<EintraegeSozpaedBetreuung>();
		QueryPsychologischeBetreuung = Einträge<MedDatPBetreuung>();
		QueryTherapeutischeBetreuung = Einträge<MedDatTBetreuung>();
		QueryAllDokuEntries = EF.CompileQuery<QlDataContext, int[], bool, string, EintraegeBase>((db, TnvIDs, Alle, User) =>
			db.EintraegeBase.Include(e => e.Categories).Include(e => ((EintraegeGespraechsnotizen)e).Gesprächspartner)
				.Where(e => TnvIDs.Contains(e.TeilnahmeverlaufID) && !e.TechDaten.Geloescht && (Alle || e.TechDaten.ErstelltUser == User))
				.OrderByDescending(e => e.Datum));

		QueryKategorienForQualifizierung = EF.CompileQuery(Kategorien);
		GetMarkierungenForQualifizierung = EF.CompileAsyncQuery(Kategorien);
		GetMarkierungenForDoku = EF.CompileAsyncQuery(Markierungen(CategoryNutzung.EintraegePage));
		QueryMarkierungenForEintraegePage = EF.CompileQuery(Markierungen(CategoryNutzung.EintraegePage));
		GetMarkierungenForMedizinischeDaten = EF.CompileAsyncQuery(Markierungen(CategoryNutzung.MedizinischeDatenPage));
		GetMarkierungenForErgebnisse = EF.CompileAsyncQuery(Markierungen(CategoryNutzung.ErgebnissePage));
		GetMarkierungenForTnAblaufplanung = EF.CompileAsyncQuery(Markierungen(CategoryNutzung.MassnahmeplanungPage));
		QueryMarkierungenForTnUnterrichtePage = EF.CompileQuery(Markierungen(CategoryNutzung.TnUnterrichtePage));
		GetMarkierungenForTnUnterrichtePage = EF.CompileAsyncQuery(Markierungen(CategoryNutzung.TnUnterrichtePage));
		QueryMarkierungenForMedikationPage = EF.CompileQuery(Markierungen(CategoryNutzung.MedikationPage));
		GetMarkierungenForMedikationPage = EF.CompileAsyncQuery(Markierungen(CategoryNutzung.MedikationPage));
		QueryMarkierungenForTestergebnissePage = EF.CompileQuery(Markierungen(CategoryNutzung.TestergebnissePage));
		GetMarkierungenForTestergebnissePage = EF.CompileAsyncQuery(Markierungen(CategoryNutzung.TestergebnissePage));
		GetMarkierungenForZeugnisse = EF.CompileAsyncQuery(Markierungen(CategoryNutzung.ZeugnisPage));
		QueryMarkierungenForAUBescheinigungenPage = EF.CompileQuery(Markierungen(CategoryNutzung.TeilnehmerAUBescheinigungenPage));
		GetMarkierungenForAUBescheinigungenPage = EF.CompileAsyncQuery(Markierungen(CategoryNutzung.TeilnehmerAUBescheinigungenPage));
		GetMarkierungenForSsa = EF.CompileAsyncQuery(Markierungen(CategoryNutzung.StärkenSchwächenanalysePage));
		QueryMarkierungenForSozialanalysePage = EF.CompileQuery(Markierungen(CategoryNutzung.SozialanalysePage));
		GetMarkierungenForTätigkeiten = EF.CompileAsyncQuery(Markierungen(CategoryNutzung.PraktikaPage));
		QueryMarkierungenForPraktikaPage = EF.CompileQuery(Markierungen(CategoryNutzung.PraktikaPage));
		GetMarkierungenForFeinziele = EF.CompileAsyncQuery(Markierungen(CategoryNutzung.FeinzielePage));
		GetMarkierungenForKontakte = EF.CompileAsyncQuery(Markierungen(CategoryNutzung.KontaktBearbeitenPage));
		QueryMarkierungenForKontaktBearbeitenPage = EF.CompileQuery(Markierungen(CategoryNutzung.KontaktBearbeitenPage));
	}

	/// <summary>
	/// The entries of one kind of the given participations, newest first, with their markings;
	/// without Alle only those the given user created.
	/// </summary>
	private static Func<QlDataContext, int[], bool, string, IEnumerable<EintraegeBase>> Einträge<T>() where T : EintraegeBase =>
		EF.CompileQuery<QlDataContext, int[], bool, string, T>((db, TnvIDs, Alle, User) =>
			db.EintraegeBase.OfType<T>().Include(e => e.Categories)
				.Where(e => TnvIDs.Contains(e.TeilnahmeverlaufID) && !e.TechDaten.Geloescht && (Alle || e.TechDaten.ErstelltUser == User))
				.OrderByDescending(e => e.Datum));

	/// <summary>
	/// The client's markings of the qualification program, by name.
	/// </summary>
	private static readonly Expression<Func<QlDataContext, int, IQueryable<EntryCategories>>> Kategorien = (db, MandantID) =>
		db.EntryCategories.Where(c => c.MandantID == MandantID && !c.TechDaten.Geloescht && c.ProgrammQualifizierung).OrderBy(c => c.Bezeichnung);

	/// <summary>
	/// The client's markings for one area, by name. Nutzung holds the areas as CategoryNutzung
	/// bits; a marking without any (null) serves all areas, as the markings editor reads it.
	/// </summary>
	private static Expression<Func<QlDataContext, int, IQueryable<EntryCategories>>> Markierungen(CategoryNutzung Nutzung)
	{
		var Bit = (long)Nutzung;
		return (db, MandantID) => db.EntryCategories
			.Where(c => c.MandantID == MandantID && !c.TechDaten.Geloescht && (c.Nutzung == null || (c.Nutzung & Bit) != 0))
			.OrderBy(c => c.Bezeichnung);
	}
}
