/*
 * Loads a person's relationships, addresses and reference numbers through a caller-supplied EF
 * Core context for the Stammdaten views. LoadFallBeziehungen finds each distinct person or firm on
 * either side of the relationships whose FallID equals the person's ID, loads that participant's
 * relationships, and turns them into display rows through GetBeziehungenForFall. LoadBeziehungen
 * gathers relationships with the person on either side and decides which counterpart to show and
 * which input mode to use. Every relationship query drops rows whose Beziehungsart is marked
 * deleted, and the address and reference-number queries drop rows whose own TechDaten marks them
 * deleted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Content.Stammdaten.ViewModels.Items;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Interfaces;
using Priletra.life.Components.authentification;

namespace Priletra.life.Content.Stammdaten
{
	public class StammdatenManager
	{
		private static StammdatenManager _instance;

		/// <summary>
		/// The instance is created on first access, and later accesses return the same object.
		/// </summary>
		public static StammdatenManager Instance => _instance ?? (_instance = new StammdatenManager());

		public async Task<FallBeziehung[]> LoadFallBeziehungen(QlDataContext db, PersonenBase person)
		{
			int PersonId = person.ID;
			// This is only a query definition: it is reused for both sides of the Concat below and
			// again inside each participant's lookup.
			var fallBeziehungen = db.Beziehungen.AsNoTracking()
				.Where(x => !x.Beziehungsart.TechDaten.Geloescht && x.FallID == PersonId);
			// The Concat and GroupBy run in the database and keep one row per (PID, FID) pair.
			// Example: relationships 5–7 and 7–firm 3 give the pairs (5,null), (7,null), (7,null)
			// and (null,3), so three participants remain. OrderBy then runs in memory, where a
			// null PID sorts before any number, so firms come first. For each participant a
			// separate synchronous query loads every relationship of the case naming that person
			// or firm on either side.
			var beziehungen =
				(await fallBeziehungen.Select(x => new
					{
						PID = x.Person1ID,
						FID = x.Firma1ID,
						Person = x.Person1.Name,
						Geschlecht = x.Person1.Geschlecht,
						Firma = x.Firma1.Anzeigename
					})
					.Concat(fallBeziehungen.Select(x => new
					{
						PID = x.Person2ID,
						FID = x.Firma2ID,
						Person = x.Person2.Name,
						Geschlecht = x.Person2.Geschlecht,
						Firma = x.Firma2.Anzeigename
					}))
					.GroupBy(x => new { x.PID, x.FID }).Select(nr => nr.FirstOrDefault()).ToArrayAsync())
					.OrderBy(x => x.PID)
					.Select(x => new FallBeziehungDbData
					{
						PID = x.PID,
						FID = x.FID,
						Person = x.Person,
						Firma = x.Firma,
						Geschlecht = x.Geschlecht,
						Beziehungen = db.Beziehungen.AsNoTracking()
							.Where(b => !b.Beziehungsart.TechDaten.Geloescht && b.FallID == PersonId &&
							(
								(x.PID != null && ((b.Person1ID != null && b.Person1ID == x.PID) || (b.Person2ID != null && b.Person2ID == x.PID)))
								||
								(x.FID != null && ((b.Firma1ID != null && b.Firma1ID == x.FID) || (b.Firma2ID != null && b.Firma2ID == x.FID)))
							))
							.Include(x => x.Firma1).Include(x => x.Firma2).Include(x => x.Beziehungsart)
							.Include(x => x.Person1).Include(x => x.Person2).ToArray()
							.Select(c => new BeziehungsbezeichnungViewModel(c)).ToList()
					})
					.ToArray()
					.Select(x =>
					{
						var fallbeziehung = new FallBeziehung();
						// A firm row has no PID, so its display name is used; otherwise the
						// person's name is formatted as NachnameVorname.
						fallbeziehung.Name = x.PID == null ? x.Firma : x.Person.ToString(BEZIEHUNG_NAME_FORMAT);
						fallbeziehung.Beziehungen = GetBeziehungenForFall(x);
						return fallbeziehung;
					})
					.ToArray();

			return beziehungen;
		}



		/// <summary>
		/// Each relationship loaded for the participant becomes one name/label pair, built by the
		/// FallBeziehungDbData helpers and materialised at once.
		/// </summary>
		private IEnumerable<BeziehungDisplayData> GetBeziehungenForFall(FallBeziehungDbData b)
			=> b.Beziehungen.ToArray().Select(x =>
			{
				return new BeziehungDisplayData
				{
					Name = b.GetParticipantName(x),
					Beziehung = b.GetBezeichnung(x)
				};
			}).ToArray();

		/// <summary>
		/// Both constants are NachnameVorname, and only BEZIEHUNG_NAME_FORMAT is read in this
		/// class.
		/// </summary>
		public const NameType.NameFormat FALL_BEZIEHUNG_NAME_FORMAT = NameType.NameFormat.NachnameVorname,
			BEZIEHUNG_NAME_FORMAT = NameType.NameFormat.NachnameVorname;

		public List<BeziehungData> LoadBeziehungen(QlDataContext db, PersonenBase person)
		{
			var PersonId = person.ID;
			// Two materialised queries: the first takes rows where the person is Person1 and reads
			// the counterpart from side 2, the second takes rows where the person is Person2 and
			// reads side 1. The in-memory Concat puts all side-1 matches, ordered by ID, before
			// the side-2 matches. Geschlecht stays null when the counterpart is the person
			// themself.
			var beziehungen = db.Beziehungen.AsNoTracking().Include(x => x.Fall).Where(x => x.Person1ID == PersonId && !x.Beziehungsart.TechDaten.Geloescht).OrderBy(x => x.ID).Select(bez =>
			new
			{
				bez,
				Tn = bez.Person2 is Teilnehmer ? (bez.Person2 as Teilnehmer).Name : null,
				Ma = bez.Person2 is Mitarbeiter ? (bez.Person2 as Mitarbeiter).Name : null,
				Mg = bez.Person2 is Mitglieder ? (bez.Person2 as Mitglieder).Name : null,
				Ka = bez.Person2 is KontakteAnsprechpartner ? (bez.Person2 as KontakteAnsprechpartner).Name : null,
				Kn = bez.Firma2 is Kontakte ? bez.Firma2 : null,
				Fallbezeichnung = bez.Fall.Fallbezeichnung,
				Geschlecht = bez.Person2ID != PersonId ? (int?)bez.Person2.Geschlecht : null
			}).ToArray().Concat(db.Beziehungen.AsNoTracking().Include(x => x.Fall).Where(x => x.Person2ID == PersonId && !x.Beziehungsart.TechDaten.Geloescht).OrderBy(x => x.ID).Select(bez =>
			new
			{
				bez,
				Tn = bez.Person1 is Teilnehmer ? (bez.Person1 as Teilnehmer).Name : null,
				Ma = bez.Person1 is Mitarbeiter ? (bez.Person1 as Mitarbeiter).Name : null,
				Mg = bez.Person1 is Mitglieder ? (bez.Person1 as Mitglieder).Name : null,
				Ka = bez.Person1 is KontakteAnsprechpartner ? (bez.Person1 as KontakteAnsprechpartner).Name : null,
				Kn = bez.Firma1 is Kontakte ? bez.Firma1 : null,
				Fallbezeichnung = bez.Fall.Fallbezeichnung,
				Geschlecht = bez.Person1ID != PersonId ? (int?)bez.Person1.Geschlecht : null
			})).ToArray();

			var result = new List<BeziehungData>();
			foreach (var item in beziehungen)
			{
				TextboxWithChoosing.ContentModes mode;
				string value = null;
				int? geschlecht = item.Geschlecht;

				// The order of checks decides the mode: a firm contact wins, then Teilnehmer,
				// Mitarbeiter, Mitglieder and KontakteAnsprechpartner. If none of these applies,
				// the mode follows the loaded person's own type. The final case uses Teilnehmer
				// with a null value.
				if (item.Kn != null)
				{
					mode = TextboxWithChoosing.ContentModes.Kontakt;
					// For a firm the gender is taken from the contact, replacing the value from
					// the query.
					geschlecht = (int)BeziehungViewModel.GetGeschlecht(item.Kn);
					value = item.Kn.Anzeigename;
				}
				else if (item.Tn != null)
				{
					mode = TextboxWithChoosing.ContentModes.Teilnehmer;
					value = item.Tn.ToString(BEZIEHUNG_NAME_FORMAT);
				}
				else if (item.Ma != null)
				{
					mode = TextboxWithChoosing.ContentModes.Mitarbeiter;
					value = item.Ma.ToString(BEZIEHUNG_NAME_FORMAT);
				}
				else if (item.Mg != null)
				{
					mode = TextboxWithChoosing.ContentModes.Mitglieder;
					value = item.Mg.ToString(BEZIEHUNG_NAME_FORMAT);
				}
				else if (item.Ka != null)
				{
					mode = TextboxWithChoosing.ContentModes.KontakteAnsprechpartner;
					value = item.Ka.ToString(BEZIEHUNG_NAME_FORMAT);
				}
				else if (person is Teilnehmer)
				{
					mode = TextboxWithChoosing.ContentModes.Teilnehmer;
					value = person.Name.ToString(BEZIEHUNG_NAME_FORMAT);
				}
				else if (person is Mitarbeiter)
				{
					mode = TextboxWithChoosing.ContentModes.Mitarbeiter;
					value = person.Name.ToString(BEZIEHUNG_NAME_FORMAT);
				}
				else if (person is Mitglieder)
				{
					mode = TextboxWithChoosing.ContentModes.Mitglieder;
					value = person.Name.ToString(BEZIEHUNG_NAME_FORMAT);
				}
				else if (person is KontakteAnsprechpartner)
				{
					mode = TextboxWithChoosing.ContentModes.KontakteAnsprechpartner;
					value = person.Name.ToString(BEZIEHUNG_NAME_FORMAT);
				}
				else
				{
					mode = TextboxWithChoosing.ContentModes.Teilnehmer;
				}

				result.Add(new BeziehungData(item.bez, mode, value, item.Fallbezeichnung, geschlecht));
			}

			return result;
		}

		/// <summary>
		/// Rows are ordered with the main address first, then the correspondence address, then
		/// addresses without an end date before dated ones (false sorts before true), and finally
		/// by display name.
		/// </summary>
		public async Task<PersonenAdressen[]> LoadAdressen(QlDataContext db, int personId)
			=> await db.PersonenAdressen.AsNoTracking().Include(x => x.Land).Include(x => x.FilterfelderAdressen)
				.Where(x => x.PersonID == personId && !x.TechDaten.Geloescht)
				.OrderByDescending(x => x.IstHauptanschrift).ThenByDescending(x => x.IstKorrespondenzanschrift)
				.ThenBy(x => x.Gueltigkeit.Bis.HasValue).ThenBy(x => x.Anzeigename).ToArrayAsync();

		/// <summary>
		/// asNoTracking is passed to AsNoTracking and defaults to true, and only rows of this
		/// person that are not marked deleted are returned.
		/// </summary>
		public async Task<Referenznummern[]> LoadReferenznummern(QlDataContext db, int personId, int mandantId, bool asNoTracking = true)
				=> await db.Referenznummern.AsNoTracking(asNoTracking).Include(x => x.Art)
						.Where(x => x.PersonID == personId && !x.TechDaten.Geloescht)
						.ToArrayAsync();
	}
}
