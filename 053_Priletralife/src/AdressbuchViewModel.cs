/*
 * Models one address-book category row, read from Kontaktefilter joined with FilterCategoriesBase,
 * and holds three lazily loaded, paged collections of addresses, contacts and contact persons tied
 * to it. Static Load and LoadSafe build instances for a set of IDs and link each one to its owning
 * page view model through Parent. The Get methods return a collection only once it is loaded,
 * unless the caller asks for loading, and every add, remove and save method goes through them, so
 * a collection that is not loaded is left untouched. AddNewKontakt and the AddAnsprechpartner
 * overloads flatten entity objects into row models and call KeepChanges on each before inserting
 * it. SaveChanges writes the loaded rows through a context the caller supplies, and Dispose clears
 * and drops the collections.
 */
using DataModel.Priletra;
using Microsoft.EntityFrameworkCore;
using Priletra.Components.ExcelRequest.ExcelRequestModel;
using Priletra.life;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using Priletra.life.Enumerations;
using Priletra.life.Interfaces;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Managers.SearchManagement;
using Priletra.life.Types;
using Priletra.Navigator;
using Priletra.Setup.Helper;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;

namespace Priletra.life
{
	[FROM(FILTER.Kontaktefilter)]
	[JOIN(FILTER.Kontaktefilter, FILTER.FilterCategoriesBase, "FilterCategoriesBase.ID = Kontaktefilter.ID")]
	[WHERE(FILTER.FilterCategoriesBase, "TechDatenGeloescht", " = 0 ", " AND ", FILTER.Kontaktefilter, "ID IN", " (SELECT ID FROM @IDList1) ")]
	public class AdressbuchViewModel : LoadClassBase, IDisposable
	{
		/// <summary>
		/// Set by Load for every loaded instance and reset to null in Dispose, so code reading it
		/// after disposal gets null.
		/// </summary>
		public KontaktePageViewModel Parent;

		/// <summary>
		/// Each of the three lazy collections is created in the constructor and set to null only in
		/// Dispose. The Get methods below treat a null field the same as an unloaded collection.
		/// </summary>
		private AdressbuchDataModelLazyLoadObservableCollection<AdresseDataModel, AdresseDataModel.AdresseDataModelPaging, FilterFelderAdressenDataModel> _Adressen;
		private AdressbuchDataModelLazyLoadObservableCollection<KontaktDataModel, KontaktDataModel.KontaktDataModelPaging, FilterFelderKontakteDataModel> _Kontakte;
		private AdressbuchDataModelLazyLoadObservableCollection<AnsprechpartnerDataModel, AnsprechpartnerDataModel.AnsprechpartnerDataModelPaging, FilterFelderTnDataModel> _Ansprechpartner;

		/// <summary>
		/// Category key, used both for the IDList filter and for the read-only check in IsReadOnly.
		/// </summary>
		[COLUMN(FILTER.Kontaktefilter, "ID")]
		public int ID { get; set; }


		[COLUMN(FILTER.FilterCategoriesBase, "KategorieArt")]
		public int KategorieArt { get; set; }

		/// <summary>
		/// ORDER numbers 1 to 3 rank Reihenfolge, IstStandard and Bezeichnung among the ordering
		/// columns; the remaining mapped columns carry no ORDER attribute.
		/// </summary>
		[ORDER(1)]
		[COLUMN(FILTER.FilterCategoriesBase, "Reihenfolge")]
		public int? Reihenfolge { get; set; }

		[ORDER(2)]
		[COLUMN(FILTER.FilterCategoriesBase, "IstStandard")]
		public bool IstStandard { get; set; }

		[ORDER(3)]
		[COLUMN(FILTER.FilterCategoriesBase, "Bezeichnung")]
		public string Bezeichnung { get; set; }

		[COLUMN(FILTER.FilterCategoriesBase, "Farbe")]
		public string Farbe { get; set; }

		[COLUMN(FILTER.FilterCategoriesBase, "Schriftfarbe")]
		public string Schriftfarbe { get; set; }

		/// <summary>
		/// Asks the rights manager about this category's ID. The cast to RightsGuard throws
		/// InvalidCastException if PageFrame.Manager.RightManager holds some other type.
		/// </summary>
		public bool IsReadOnly()
		{
			return ((RightsGuard)PageFrame.Manager.RightManager).IsKategorieReadonly(this.ID);
		}

		/// <summary>
		/// Returns an empty collection without touching the database when IDs is null or has no
		/// elements. Otherwise it runs the attribute-driven query once and sets Parent on each
		/// result.
		/// </summary>
		public static IEnumerable<AdressbuchViewModel> Load(QlDataContext db, KontaktePageViewModel Parent, IEnumerable<int> IDs)
		{
			if (IDs == null || !IDs.Any()) return [];

			var list = Load<AdressbuchViewModel>(db, [IDs]);
			foreach (var item in list)
				item.Parent = Parent;

			return list;
		}

		/// <summary>
		/// Same result as Load, but the call runs through the context's ExecuteFunction, and Load
		/// receives the context that ExecuteFunction passes in as x rather than db itself.
		/// </summary>
		public static IEnumerable<AdressbuchViewModel> LoadSafe(QlDataContext db, KontaktePageViewModel Parent, IEnumerable<int> IDs)
		{
			return db.ExecuteFunction(x => Load(x, Parent, IDs));
		}

		/// <summary>
		/// With LoadIfEmpty false, the method returns the collection only if it is already loaded;
		/// for example IsLoaded false or a null field gives null. With LoadIfEmpty true it calls
		/// GetCollection, and after Dispose it still returns null because the field is null.
		/// </summary>
		public ObservableCollection<AdresseDataModel> GetAdressen(bool LoadIfEmpty)
		{
			if (!LoadIfEmpty && (_Adressen?.IsLoaded != true))
				return null;

			return _Adressen?.GetCollection();
		}

		/// <summary>
		/// Same rule as GetAdressen, applied to the contact collection.
		/// </summary>
		public ObservableCollection<KontaktDataModel> GetKontakte(bool LoadIfEmpty)
		{
			if (!LoadIfEmpty && (_Kontakte?.IsLoaded != true))
				return null;

			return _Kontakte?.GetCollection();
		}

		/// <summary>
		/// Same rule as GetAdressen, applied to the contact-person collection.
		/// </summary>
		public ObservableCollection<AnsprechpartnerDataModel> GetAnsprechpartner(bool LoadIfEmpty)
		{
			if (!LoadIfEmpty && (_Ansprechpartner?.IsLoaded != true))
				return null;
			return _Ansprechpartner?.GetCollection();
		}

		/// <summary>
		/// Looks in the already loaded contacts first and never forces a load. On a miss, whether
		/// the ID is absent or the collection is not loaded, it reads the contact through a
		/// short-lived context that is disposed before returning. The object read that way is not
		/// added to the collection.
		/// </summary>
		public KontaktDataModel? GetKontaktByID(int KontaktID)
		{
			KontaktDataModel? Kontakt = GetKontakte(false)?.FirstOrDefault(x => x.ID == KontaktID);

			if (Kontakt == null)
			{
				using (var db = ConnectionManager.NewDataContext($"Lade Kontakt mit ID: {KontaktID}", null))
				{
					Kontakt = KontaktDataModel.LoadByID(db, this, KontaktID);
				}
			}
			return Kontakt;
		}

		/// <summary>
		/// Does nothing while addresses are not loaded; otherwise it removes this exact instance
		/// from the collection.
		/// </summary>
		public void RemoveAdresse(AdresseDataModel Adresse)
		{
			GetAdressen(false)?.Remove(Adresse);
		}

		public void RemoveAnsprechpartner(AnsprechpartnerDataModel Ansprechpartner)
		{
			GetAnsprechpartner(false)?.Remove(Ansprechpartner);
		}

		/// <summary>
		/// Removes the contact and all of its addresses and contact persons from whichever of the
		/// three collections are loaded. Each Where is copied with ToArray first, because removing
		/// from an ObservableCollection while enumerating it throws InvalidOperationException.
		/// </summary>
		public void RemoveKontakt(int kontaktID)
		{
			var KontaktCollection = GetKontakte(false);
			var AdressenCollection = GetAdressen(false);
			var ApCollection = GetAnsprechpartner(false);

			if (KontaktCollection != null)
			{
				foreach (var k in KontaktCollection.Where(x => x.ID == kontaktID).ToArray())
					KontaktCollection.Remove(k);
			}
			if (AdressenCollection != null)
			{
				foreach (var a in GetAdressen(false).Where(x => x.KontaktID == kontaktID).ToArray())
					AdressenCollection.Remove(a);
			}
			if (ApCollection != null)
			{
				foreach (var ap in ApCollection.Where(x => x.KontaktID == kontaktID).ToArray())
					ApCollection.Remove(ap);
			}
		}

		/// <summary>
		/// Builds a contact row from a Kontakte entity and, for each loaded collection, also adds
		/// rows for the contact's non-deleted addresses and for all of its contact persons. The
		/// initializer below reads the first non-deleted main address without a null check, so the
		/// entity needs such an address.
		/// </summary>
		public KontaktDataModel AddNewKontakt(Kontakte kontakt)
		{
			// Both reference-number type IDs are looked up once here and then reused for every row
			// built in this method.
			var DebitorArtID = Listings.ReferenzNrArten.FirstOrDefault(x => x.EnumID == (int)Raldero.Types.Enums.RefNrArten.DebitorNr).ID;
			var GvkArtID = Listings.ReferenzNrArten.FirstOrDefault(x => x.EnumID == (int)Raldero.Types.Enums.RefNrArten.GkvBetriebsnummer).ID;
			// This NameType is only constructed here and never filled in, so MitarbeiterName and
			// MitarbeiterNameParts are derived from its default state.
			NameType nameType = new();

			var Adresse = kontakt.Adressen.FirstOrDefault(x => x.IstHauptanschrift && !x.TechDaten.Geloescht);
			var Korrespondenz = kontakt.Adressen.FirstOrDefault(x => x.IstKorrespondenzanschrift && !x.TechDaten.Geloescht);

			// TechDatenFlat joins ten audit values with SEPARATOR in this order: created date and
			// user, changed date and user, deleted flag, deleted date and user, archived flag,
			// archived date and user. For a deleted, unarchived record the fifth field is "1" and
			// the eighth "0". Filterfelder uses ToDictionary, which throws on a duplicate
			// FilterfeldID.
			var NewKontakt = new KontaktDataModel()
			{
				Adressbuch = this,
				AnschriftOrt = Adresse.Anschrift.Ort,
				AnschriftPlz = Adresse.Anschrift.Plz,
				AnschriftPostfach = Adresse.Anschrift.Postfach,
				AnschriftZustellzusatz = Adresse.Anschrift.Postfach,
				Anzeigename = kontakt.Anzeigename,
				Ausbildungsberufe = kontakt.Betrieb?.Ausbildungsberufe != null ? String.Join(", ", kontakt.Betrieb.Ausbildungsberufe.Select(x => x.Berufsbezeichnung)) : "",
				Berufsfeld1 = kontakt.Betrieb?.BerufsfeldPrimaer,
				Berufsfeld2 = kontakt.Betrieb?.BerufsfeldSekundaer,
				BrancheID = kontakt.Betrieb?.BrancheID,
				BundeslandID = Adresse.BundeslandID,
				DebitorNr = kontakt.Referenznummern.Where(x => x.ArtID == DebitorArtID).Select(x => x.Wert).FirstOrDefault(),
				EMail1 = Adresse.Kommunikation.EMail1,
				EMail2 = Adresse.Kommunikation.EMail2,
				Filterfelder = kontakt.Filterfelder.ToDictionary(x => x.FilterfeldID, x => new FilterFelderKontakteDataModel() { FilterfeldID = x.FilterfeldID, KontaktID = x.KontaktID, Eintrag = x.Eintrag }),
				FirmennameName1 = kontakt.Firmenname.Name1,
				FirmennameName2 = kontakt.Firmenname.Name2,
				GkvBetriebsnummer = kontakt.Referenznummern.Where(x => x.ArtID == GvkArtID).Select(x => x.Wert).FirstOrDefault(),
				Homepage = Adresse.Kommunikation.Homepage,
				ID = kontakt.ID,
				IstAusbildungsbetrieb = kontakt.Betrieb?.IstAusbildungsbetrieb,
				IstBetrieb = kontakt.Betrieb != null,
				IstPraktikumsbetrieb = kontakt.Betrieb?.IstPraktikumsbetrieb,
				LandID = Adresse.LandID,
				MitarbeiterID = kontakt.Betrieb?.ZustaendigerMitarbeiter,
				MitarbeiterName = nameType.ToString(NameType.NameFormat.VornameNachname),
				MitarbeiterNameParts = $"{nameType.Anrede}{AdresseDataModel.SEPARATOR}{nameType.Titel}{AdresseDataModel.SEPARATOR}{nameType.Vorname}{AdresseDataModel.SEPARATOR}{nameType.Nachname}{AdresseDataModel.SEPARATOR}",
				Mobil1 = Adresse.Kommunikation.Mobil1,
				Mobil2 = Adresse.Kommunikation.Mobil2,
				NameString = kontakt.Name.ToString(),
				Rating = kontakt.Betrieb?.RankingWert,
				Sperre = kontakt.Betrieb?.KontaktNurZustaendigerMitarbeiter,
				Strasse_HausNr = Adresse.Anschrift.Strasse,
				TechDatenFlat = $"{kontakt.TechDaten.ErstelltDatum}{AdresseDataModel.SEPARATOR}{kontakt.TechDaten.ErstelltUser}{AdresseDataModel.SEPARATOR}{kontakt.TechDaten.GeaendertDatum}{AdresseDataModel.SEPARATOR}{kontakt.TechDaten.GeaendertUser}{AdresseDataModel.SEPARATOR}" +
								(kontakt.TechDaten.Geloescht ? "1" : "0") + $"{AdresseDataModel.SEPARATOR}{kontakt.TechDaten.GeloeschtDatum}{AdresseDataModel.SEPARATOR}{kontakt.TechDaten.GeloeschtUser}{AdresseDataModel.SEPARATOR}" +
								(kontakt.TechDaten.Archiviert ? "1" : "0") + $"{AdresseDataModel.SEPARATOR}{kontakt.TechDaten.ArchiviertDatum}{AdresseDataModel.SEPARATOR}{kontakt.TechDaten.ArchiviertUser}",
				Telefax = Adresse.Kommunikation.Telefax,
				Telefon1 = Adresse.Kommunikation.Telefon1,
				Telefon2 = Adresse.Kommunikation.Telefon2,
				Tätigkeiten = kontakt.Betrieb?.Tätigkeiten != null ? String.Join(", ", kontakt.Betrieb.Tätigkeiten.Select(x => x.Tätigkeit)) : "",
				Wkz2008Code = kontakt.Betrieb?.Wz2008Code,
			};
			// KeepChanges is called only after every property is set and before the row enters a
			// collection; the address and contact-person rows below follow the same order.
			NewKontakt.KeepChanges();

			// Any collection that is not loaded returns null here and is skipped, so the new rows
			// reach only the collections already in memory.
			var NewKontaktCollection = GetKontakte(false);
			var NewAdressCollection = GetAdressen(false);
			var NewApCollection = GetAnsprechpartner(false);


			if (NewKontaktCollection != null)
			{
				NewKontaktCollection.Add(NewKontakt);
			}
			if (NewAdressCollection != null)
			{
				// Deleted addresses are left out. Every address row repeats the contact-level
				// data, such as company, reference numbers and business flags, next to its own
				// address, name, validity and audit fields.
				foreach (var adr in kontakt.Adressen.Where(x => !x.TechDaten.Geloescht).ToArray())
				{
					var NewAdresse = new AdresseDataModel()
					{
						Adressbuch = this,
						AdresseName = adr.Anzeigename,
						AdresseFirmenname1 = adr.Firmenname.Name1,
						AdresseFirmenname2 = adr.Firmenname.Name2,
						AdressePersonnameAnrede = adr.Name.Anrede,
						AdressePersonnameTitel = adr.Name.Titel,
						AdressePersonnameVorname = adr.Name.Vorname,
						AdressePersonnameNachname = adr.Name.Nachname,
						GueltigkeitVon = adr.Gueltigkeit.Von,
						GueltigkeitBis = adr.Gueltigkeit.Bis,
						TechDatenErstelltDatum = adr.TechDaten.ErstelltDatum,
						TechDatenErstelltUser = adr.TechDaten.ErstelltUser,
						TechDatenGeaendertDatum = adr.TechDaten.GeaendertDatum,
						TechDatenGeaendertUser = adr.TechDaten.GeaendertUser,
						TechDatenGeloescht = adr.TechDaten.Geloescht,
						TechDatenGeloeschtUser = adr.TechDaten.GeloeschtUser,
						TechDatenGeloeschtDatum = adr.TechDaten.GeloeschtDatum,

						//FirmenAdresse
						IstHauptanschrift = adr.IstHauptanschrift,
						IstKorrespondenzanschrift = adr.IstKorrespondenzanschrift,

						AnschriftOrt = adr.Anschrift.Ort,
						AnschriftPlz = adr.Anschrift.Plz,
						AnschriftPostfach = adr.Anschrift.Postfach,
						AnschriftZustellzusatz = adr.Anschrift.Postfach,
						Anzeigename = kontakt.Anzeigename,
						Ausbildungsberufe = kontakt.Betrieb?.Ausbildungsberufe != null ? String.Join(", ", kontakt.Betrieb.Ausbildungsberufe.Select(x => x.Berufsbezeichnung)) : "",
						Berufsfeld1 = kontakt.Betrieb?.BerufsfeldPrimaer,
						Berufsfeld2 = kontakt.Betrieb?.BerufsfeldSekundaer,
						BrancheID = kontakt.Betrieb?.BrancheID,
						BundeslandID = adr.BundeslandID,
						DebitorNr = kontakt.Referenznummern.Where(x => x.ArtID == DebitorArtID).Select(x => x.Wert).FirstOrDefault(),
						EMail1 = adr.Kommunikation.EMail1,
						EMail2 = adr.Kommunikation.EMail2,
						Filterfelder = adr.FilterfelderAdressen.ToDictionary(x => x.FilterfeldID, x => new FilterFelderAdressenDataModel() { ID = x.ID, FilterfeldID = x.FilterfeldID, AdresseID = x.AdresseID, Eintrag = x.Eintrag }),
						FirmennameName1 = kontakt.Firmenname.Name1,
						FirmennameName2 = kontakt.Firmenname.Name2,
						GkvBetriebsnummer = kontakt.Referenznummern.Where(x => x.ArtID == GvkArtID).Select(x => x.Wert).FirstOrDefault(),
						Homepage = adr.Kommunikation.Homepage,
						ID = adr.ID,
						IstAusbildungsbetrieb = kontakt.Betrieb?.IstAusbildungsbetrieb,
						IstBetrieb = kontakt.Betrieb != null,
						IstPraktikumsbetrieb = kontakt.Betrieb?.IstPraktikumsbetrieb,
						KontaktID = kontakt.ID,
						LandID = adr.LandID,
						MitarbeiterID = kontakt.Betrieb?.ZustaendigerMitarbeiter,
						MitarbeiterName = nameType.ToString(NameType.NameFormat.VornameNachname),
						MitarbeiterNameParts = $"{nameType.Anrede}{AdresseDataModel.SEPARATOR}{nameType.Titel}{AdresseDataModel.SEPARATOR}{nameType.Vorname}{AdresseDataModel.SEPARATOR}{nameType.Nachname}{AdresseDataModel.SEPARATOR}",
						Mobil1 = adr.Kommunikation.Mobil1,
						Mobil2 = adr.Kommunikation.Mobil2,
						NameString = kontakt.Name.ToString(),
						Rating = kontakt.Betrieb?.RankingWert,
						Sperre = kontakt.Betrieb?.KontaktNurZustaendigerMitarbeiter,
						Strasse_HausNr = adr.Anschrift.Strasse,

						TechDatenFlat = $"{adr.TechDaten.ErstelltDatum}{AdresseDataModel.SEPARATOR}{adr.TechDaten.ErstelltUser}{AdresseDataModel.SEPARATOR}{adr.TechDaten.GeaendertDatum}{AdresseDataModel.SEPARATOR}{adr.TechDaten.GeaendertUser}{AdresseDataModel.SEPARATOR}" +
							   (adr.TechDaten.Geloescht ? "1" : "0") + $"{AdresseDataModel.SEPARATOR}{adr.TechDaten.GeloeschtDatum}{AdresseDataModel.SEPARATOR}{adr.TechDaten.GeloeschtUser}{AdresseDataModel.SEPARATOR}" +
							   (adr.TechDaten.Archiviert ? "1" : "0") + $"{AdresseDataModel.SEPARATOR}{adr.TechDaten.ArchiviertDatum}{AdresseDataModel.SEPARATOR}{adr.TechDaten.ArchiviertUser}",

						Telefax = adr.Kommunikation.Telefax,
						Telefon1 = adr.Kommunikation.Telefon1,
						Telefon2 = adr.Kommunikation.Telefon2,
						Tätigkeiten = kontakt.Betrieb?.Tätigkeiten != null ? String.Join(", ", kontakt.Betrieb.Tätigkeiten.Select(x => x.Tätigkeit)) : "",


						Wkz2008Code = kontakt.Betrieb?.Wz2008Code,
					};

					NewAdresse.KeepChanges();

					NewAdressCollection.Add(NewAdresse);
				}
			}
			if (NewApCollection != null)
			{
				// Contact persons are not filtered by their deleted flag. Postal fields come from
				// the person's main address and phone, mail and homepage from the correspondence
				// address, and both are dereferenced directly, so each person needs a non-deleted
				// address of each kind.
				foreach (var Ap in kontakt.Ansprechpartner)
				{

					// Each lookup takes the first matching non-deleted address; when several
					// addresses match, list order decides which one is used.
					var AAdresse = Ap.Adressen.FirstOrDefault(x => x.IstHauptanschrift && !x.TechDaten.Geloescht);
					var AKorrespondenz = Ap.Adressen.FirstOrDefault(x => x.IstKorrespondenzanschrift && !x.TechDaten.Geloescht);

					// In the filter dictionary a null FilterfeldID becomes key 0, so two entries
					// with null IDs collide and ToDictionary throws. A missing PersonID falls back
					// to the contact person's own ID.
					var NewAP = new AnsprechpartnerDataModel()
					{
						Adressbuch = this,
						AnschriftOrt = AAdresse.Anschrift.Ort,
						AnschriftPlz = AAdresse.Anschrift.Plz,
						AnschriftPostfach = AAdresse.Anschrift.Postfach,
						AnschriftZustellzusatz = AAdresse.Anschrift.Postfach,
						Anzeigename = kontakt.Anzeigename,
						Ausbildungsberufe = kontakt.Betrieb?.Ausbildungsberufe != null ? String.Join(", ", kontakt.Betrieb.Ausbildungsberufe.Select(x => x.Berufsbezeichnung)) : "",
						Berufsfeld1 = kontakt.Betrieb?.BerufsfeldPrimaer,
						Berufsfeld2 = kontakt.Betrieb?.BerufsfeldSekundaer,
						BrancheID = kontakt.Betrieb?.BrancheID,
						BundeslandID = AAdresse.BundeslandID,
						DebitorNr = kontakt.Referenznummern.Where(x => x.ArtID == DebitorArtID).Select(x => x.Wert).FirstOrDefault(),
						EMail1 = AKorrespondenz.Kommunikation.EMail1,
						EMail2 = AKorrespondenz.Kommunikation.EMail2,
						Filterfelder = Ap.FilterfelderTn.ToDictionary(x => x.FilterfeldID.GetValueOrDefault(), x => new FilterFelderTnDataModel() { ID = x.ID, FilterfeldID = x.FilterfeldID.GetValueOrDefault(), PersonID = x.PersonID ?? Ap.ID, Eintrag = x.Eintrag }),
						FirmennameName1 = kontakt.Firmenname.Name1,
						FirmennameName2 = kontakt.Firmenname.Name2,
						GkvBetriebsnummer = kontakt.Referenznummern.Where(x => x.ArtID == GvkArtID).Select(x => x.Wert).FirstOrDefault(),
						Homepage = AKorrespondenz.Kommunikation.Homepage,
						ID = Ap.ID,
						IstAusbildungsbetrieb = kontakt.Betrieb?.IstAusbildungsbetrieb,
						IstBetrieb = kontakt.Betrieb != null,
						IstPraktikumsbetrieb = kontakt.Betrieb?.IstPraktikumsbetrieb,
						KontaktID = kontakt.ID,
						LandID = AAdresse.LandID,
						MitarbeiterID = kontakt.Betrieb?.ZustaendigerMitarbeiter,
						MitarbeiterName = nameType.ToString(NameType.NameFormat.VornameNachname),
						MitarbeiterNameParts = $"{nameType.Anrede}{AdresseDataModel.SEPARATOR}{nameType.Titel}{AdresseDataModel.SEPARATOR}{nameType.Vorname}{AdresseDataModel.SEPARATOR}{nameType.Nachname}{AdresseDataModel.SEPARATOR}",
						Mobil1 = AKorrespondenz.Kommunikation.Mobil1,
						Mobil2 = AKorrespondenz.Kommunikation.Mobil2,
						Nachname = Ap.Name.Nachname,
						NameString = kontakt.Name.ToString(),
						Rating = kontakt.Betrieb?.RankingWert,
						Sperre = kontakt.Betrieb?.KontaktNurZustaendigerMitarbeiter,
						Strasse_HausNr = AAdresse.Anschrift.Strasse,
						TechDatenFlat = $"{Ap.TechDaten.ErstelltDatum}{AdresseDataModel.SEPARATOR}{Ap.TechDaten.ErstelltUser}{AdresseDataModel.SEPARATOR}{Ap.TechDaten.GeaendertDatum}{AdresseDataModel.SEPARATOR}{Ap.TechDaten.GeaendertUser}{AdresseDataModel.SEPARATOR}" +
						   (Ap.TechDaten.Geloescht ? "1" : "0") + $"{AdresseDataModel.SEPARATOR}{Ap.TechDaten.GeloeschtDatum}{AdresseDataModel.SEPARATOR}{Ap.TechDaten.GeloeschtUser}{AdresseDataModel.SEPARATOR}" +
						   (Ap.TechDaten.Archiviert ? "1" : "0") + $"{AdresseDataModel.SEPARATOR}{Ap.TechDaten.ArchiviertDatum}{AdresseDataModel.SEPARATOR}{Ap.TechDaten.ArchiviertUser}",

						Telefax = AKorrespondenz.Kommunikation.Telefax,
						Telefon1 = AKorrespondenz.Kommunikation.Telefon1,
						Telefon2 = AKorrespondenz.Kommunikation.Telefon2,
						Tätigkeiten = kontakt.Betrieb?.Tätigkeiten != null ? String.Join(", ", kontakt.Betrieb.Tätigkeiten.Select(x => x.Tätigkeit)) : "",
						Vorname = Ap.Name.Vorname,
						Wkz2008Code = kontakt.Betrieb?.Wz2008Code,
					};

					NewAP.KeepChanges();

					NewApCollection.Add(NewAP);
				}
			}


			return NewKontakt;
		}

		/// <summary>
		/// Builds a row for an updated contact person. Contact-level fields are copied from the
		/// existing row oldAnsprechpartner, while name, addresses, filter fields, ID and audit data
		/// come from the entity. The old row is not removed here, and nothing happens while contact
		/// persons are not loaded.
		/// </summary>
		public void AddAnsprechpartner(AnsprechpartnerDataModel oldAnsprechpartner, KontakteAnsprechpartner Ansprechpartner)
		{
			var NewApCollection = GetAnsprechpartner(false);
			if (NewApCollection != null)
			{
				// As in AddNewKontakt, postal data comes from the main address and communication
				// data from the correspondence address; both must exist.
				var AAdresse = Ansprechpartner.Adressen.FirstOrDefault(x => x.IstHauptanschrift && !x.TechDaten.Geloescht);
				var AKorrespondenz = Ansprechpartner.Adressen.FirstOrDefault(x => x.IstKorrespondenzanschrift && !x.TechDaten.Geloescht);

				var NewAP = new AnsprechpartnerDataModel()
				{
					Adressbuch = this,
					AnschriftOrt = AAdresse.Anschrift.Ort,
					AnschriftPlz = AAdresse.Anschrift.Plz,
					AnschriftPostfach = AAdresse.Anschrift.Postfach,
					AnschriftZustellzusatz = AAdresse.Anschrift.Postfach,
					Anzeigename = oldAnsprechpartner.Anzeigename,
					Ausbildungsberufe = oldAnsprechpartner.Ausbildungsberufe,
					Berufsfeld1 = oldAnsprechpartner.Berufsfeld1,
					Berufsfeld2 = oldAnsprechpartner.Berufsfeld2,
					BrancheID = oldAnsprechpartner.BrancheID,
					BundeslandID = AAdresse.BundeslandID,
					DebitorNr = oldAnsprechpartner.DebitorNr,
					EMail1 = AKorrespondenz.Kommunikation.EMail1,
					EMail2 = AKorrespondenz.Kommunikation.EMail2,
					Filterfelder = Ansprechpartner.FilterfelderTn.ToDictionary(x => x.FilterfeldID.GetValueOrDefault(), x => new FilterFelderTnDataModel() { ID = x.ID, FilterfeldID = x.FilterfeldID.GetValueOrDefault(), PersonID = x.PersonID ?? Ansprechpartner.ID, Eintrag = x.Eintrag }),
					FirmennameName1 = oldAnsprechpartner.FirmennameName1,
					FirmennameName2 = oldAnsprechpartner.FirmennameName2,
					GkvBetriebsnummer = oldAnsprechpartner.GkvBetriebsnummer,
					Homepage = AKorrespondenz.Kommunikation.Homepage,
					ID = Ansprechpartner.ID,
					IstAusbildungsbetrieb = oldAnsprechpartner.IstAusbildungsbetrieb,
					IstBetrieb = oldAnsprechpartner.IstBetrieb,
					IstPraktikumsbetrieb = oldAnsprechpartner.IstPraktikumsbetrieb,
					KontaktID = oldAnsprechpartner.KontaktID,
					LandID = AAdresse.LandID,
					MitarbeiterID = oldAnsprechpartner.MitarbeiterID,
					MitarbeiterName = oldAnsprechpartner.MitarbeiterName,
					MitarbeiterNameParts = oldAnsprechpartner.MitarbeiterNameParts,
					Mobil1 = AKorrespondenz.Kommunikation.Mobil1,
					Mobil2 = AKorrespondenz.Kommunikation.Mobil2,
					Nachname = Ansprechpartner.Name.Nachname,
					NameString = oldAnsprechpartner.NameString,
					Rating = oldAnsprechpartner.Rating,
					Sperre = oldAnsprechpartner.Sperre,
					Strasse_HausNr = AAdresse.Anschrift.Strasse,
					TechDatenFlat = $"{Ansprechpartner.TechDaten.ErstelltDatum}{AdresseDataModel.SEPARATOR}{Ansprechpartner.TechDaten.ErstelltUser}{AdresseDataModel.SEPARATOR}{Ansprechpartner.TechDaten.GeaendertDatum}{AdresseDataModel.SEPARATOR}{Ansprechpartner.TechDaten.GeaendertUser}{AdresseDataModel.SEPARATOR}" +
						   (Ansprechpartner.TechDaten.Geloescht ? "1" : "0") + $"{AdresseDataModel.SEPARATOR}{Ansprechpartner.TechDaten.GeloeschtDatum}{AdresseDataModel.SEPARATOR}{Ansprechpartner.TechDaten.GeloeschtUser}{AdresseDataModel.SEPARATOR}" +
						   (Ansprechpartner.TechDaten.Archiviert ? "1" : "0") + $"{AdresseDataModel.SEPARATOR}{Ansprechpartner.TechDaten.ArchiviertDatum}{AdresseDataModel.SEPARATOR}{Ansprechpartner.TechDaten.ArchiviertUser}",

					Telefax = AKorrespondenz.Kommunikation.Telefax,
					Telefon1 = AKorrespondenz.Kommunikation.Telefon1,
					Telefon2 = AKorrespondenz.Kommunikation.Telefon2,
					Tätigkeiten = oldAnsprechpartner.Tätigkeiten,
					Vorname = Ansprechpartner.Name.Vorname,
					Wkz2008Code = oldAnsprechpartner.Wkz2008Code,
				};

				NewAP.KeepChanges();

				NewApCollection.Add(NewAP);

				return;
			}
		}
		/// <summary>
		/// Same construction as the other overload, but the contact-level fields and KontaktID come
		/// from the given contact row. This suits adding a new contact person to a contact that is
		/// already listed.
		/// </summary>
		public void AddAnsprechpartner(KontaktDataModel Kontakt, KontakteAnsprechpartner Ansprechpartner)
		{
			var NewApCollection = GetAnsprechpartner(false);
			if (NewApCollection != null)
			{
				var AAdresse = Ansprechpartner.Adressen.FirstOrDefault(x => x.IstHauptanschrift && !x.TechDaten.Geloescht);
				var AKorrespondenz = Ansprechpartner.Adressen.FirstOrDefault(x => x.IstKorrespondenzanschrift && !x.TechDaten.Geloescht);

				var NewAP = new AnsprechpartnerDataModel()
				{
					Adressbuch = this,
					AnschriftOrt = AAdresse.Anschrift.Ort,
					AnschriftPlz = AAdresse.Anschrift.Plz,
					AnschriftPostfach = AAdresse.Anschrift.Postfach,
					AnschriftZustellzusatz = AAdresse.Anschrift.Postfach,
					Anzeigename = Kontakt.Anzeigename,
					Ausbildungsberufe = Kontakt.Ausbildungsberufe,
					Berufsfeld1 = Kontakt.Berufsfeld1,
					Berufsfeld2 = Kontakt.Berufsfeld2,
					BrancheID = Kontakt.BrancheID,
					BundeslandID = AAdresse.BundeslandID,
					DebitorNr = Kontakt.DebitorNr,
					EMail1 = AKorrespondenz.Kommunikation.EMail1,
					EMail2 = AKorrespondenz.Kommunikation.EMail2,
					Filterfelder = Ansprechpartner.FilterfelderTn.ToDictionary(x => x.FilterfeldID.GetValueOrDefault(), x => new FilterFelderTnDataModel() { ID = x.ID, FilterfeldID = x.FilterfeldID.GetValueOrDefault(), PersonID = x.PersonID ?? Ansprechpartner.ID, Eintrag = x.Eintrag }),
					FirmennameName1 = Kontakt.FirmennameName1,
					FirmennameName2 = Kontakt.FirmennameName2,
					GkvBetriebsnummer = Kontakt.GkvBetriebsnummer,
					Homepage = AKorrespondenz.Kommunikation.Homepage,
					ID = Ansprechpartner.ID,
					IstAusbildungsbetrieb = Kontakt.IstAusbildungsbetrieb,
					IstBetrieb = Kontakt.IstBetrieb,
					IstPraktikumsbetrieb = Kontakt.IstPraktikumsbetrieb,
					KontaktID = Kontakt.ID,
					LandID = AAdresse.LandID,
					MitarbeiterID = Kontakt.MitarbeiterID,
					MitarbeiterName = Kontakt.MitarbeiterName,
					MitarbeiterNameParts = Kontakt.MitarbeiterNameParts,
					Mobil1 = AKorrespondenz.Kommunikation.Mobil1,
					Mobil2 = AKorrespondenz.Kommunikation.Mobil2,
					Nachname = Ansprechpartner.Name.Nachname,
					NameString = Kontakt.NameString,
					Rating = Kontakt.Rating,
					Sperre = Kontakt.Sperre,
					Strasse_HausNr = AAdresse.Anschrift.Strasse,
					TechDatenFlat = $"{Ansprechpartner.TechDaten.ErstelltDatum}{AdresseDataModel.SEPARATOR}{Ansprechpartner.TechDaten.ErstelltUser}{AdresseDataModel.SEPARATOR}{Ansprechpartner.TechDaten.GeaendertDatum}{AdresseDataModel.SEPARATOR}{Ansprechpartner.TechDaten.GeaendertUser}{AdresseDataModel.SEPARATOR}" +
						   (Ansprechpartner.TechDaten.Geloescht ? "1" : "0") + $"{AdresseDataModel.SEPARATOR}{Ansprechpartner.TechDaten.GeloeschtDatum}{AdresseDataModel.SEPARATOR}{Ansprechpartner.TechDaten.GeloeschtUser}{AdresseDataModel.SEPARATOR}" +
						   (Ansprechpartner.TechDaten.Archiviert ? "1" : "0") + $"{AdresseDataModel.SEPARATOR}{Ansprechpartner.TechDaten.ArchiviertDatum}{AdresseDataModel.SEPARATOR}{Ansprechpartner.TechDaten.ArchiviertUser}",

					Telefax = AKorrespondenz.Kommunikation.Telefax,
					Telefon1 = AKorrespondenz.Kommunikation.Telefon1,
					Telefon2 = AKorrespondenz.Kommunikation.Telefon2,
					Tätigkeiten = Kontakt.Tätigkeiten,
					Vorname = Ansprechpartner.Name.Vorname,
					Wkz2008Code = Kontakt.Wkz2008Code,
				};

				NewAP.KeepChanges();

				NewApCollection.Add(NewAP);

				return;
			}
		}

		/// <summary>
		/// Reloads the contact, its addresses and its contact persons from the database and appends
		/// them to the loaded collections, using one context for all three reads. The context is
		/// opened even when no collection is loaded, and nothing is read in that case.
		/// </summary>
		public void AddKontakt(int kontaktID)
		{
			using (var db = ConnectionManager.NewDataContext($"Lade Kontakt, Adressen & Ansprechpartner mit KontaktID: {kontaktID}", null))
			{
				// GetKontakte(false) is called again for the Add, so the null check and the
				// insertion both use the collection as it stands at that moment.
				if (this.GetKontakte(false) != null)
					this.GetKontakte(false).Add(KontaktDataModel.LoadSafeByID(db, this, kontaktID));

				if (this.GetAdressen(false) != null)
				{
					foreach (var adresse in AdresseDataModel.LoadSafeByKontaktID(db, this, kontaktID))
						this.GetAdressen(false).Add(adresse);
				}

				if (this.GetAnsprechpartner(false) != null)
				{
					foreach (var apartner in AnsprechpartnerDataModel.LoadSafeByKontaktID(db, this, kontaktID))
						this.GetAnsprechpartner(false).Add(apartner);
				}
			}
		}
		/// <summary>
		/// Adds the given row as it is, without calling KeepChanges, and only when addresses are
		/// already loaded.
		/// </summary>
		public void AddAdresse(AdresseDataModel Adresse)
		{
			var AdressenCollection = GetAdressen(false);
			if (AdressenCollection != null)
				AdressenCollection.Add(Adresse);
		}

		/// <summary>
		/// Calls Save on every row of each loaded collection in the order contact persons,
		/// addresses, contacts. Collections that are not loaded are skipped, so their rows are not
		/// saved by this method.
		/// </summary>
		public void SaveChanges(QlDataContext db)
		{
			var Kontakte = GetKontakte(false);
			var Adressen = GetAdressen(false);
			var Ansprechpartner = GetAnsprechpartner(false);

			if (Ansprechpartner != null)
			{
				foreach (var ap in Ansprechpartner)
					ap.Save(db);
			}

			if (Adressen != null)
			{
				foreach (var adr in Adressen)
					adr.Save(db);
			}

			if (Kontakte != null)
			{
				foreach (var kontakt in Kontakte)
					kontakt.Save(db);
			}
		}

		/// <summary>
		/// Clears only the contact collection and leaves addresses and contact persons as they are.
		/// </summary>
		public void ReLoadKontakte()
		{
			_Kontakte?.Clear();
		}
		/// <summary>
		/// Clears all three collections. The fields stay set, unlike in Dispose.
		/// </summary>
		public void ReLoad()
		{
			_Kontakte?.Clear();
			_Adressen?.Clear();
			_Ansprechpartner?.Clear();
		}

		/// <summary>
		/// All three collections are created with their own name, this instance as owner and the
		/// same 5000 argument; no data is read until a collection is asked for.
		/// </summary>
		public AdressbuchViewModel()
		{
			_Adressen = new AdressbuchDataModelLazyLoadObservableCollection<AdresseDataModel, AdresseDataModel.AdresseDataModelPaging, FilterFelderAdressenDataModel>("Adressen", this, 5000);
			_Kontakte = new AdressbuchDataModelLazyLoadObservableCollection<KontaktDataModel, KontaktDataModel.KontaktDataModelPaging, FilterFelderKontakteDataModel>("Kontakte", this, 5000);
			_Ansprechpartner = new AdressbuchDataModelLazyLoadObservableCollection<AnsprechpartnerDataModel, AnsprechpartnerDataModel.AnsprechpartnerDataModelPaging, FilterFelderTnDataModel>("Ansprechpartner", this, 5000);
		}

		#region IDisposable Support
		private bool disposedValue = false; // So aber zu erkennen, dass Dispose mehrfach aufgerufen wird.

		/// <summary>
		/// The disposedValue flag makes later calls do nothing. With disposing true the collections
		/// are cleared and then dropped, so the Get, Add, Remove and Save methods see null and do
		/// nothing afterwards; GetKontaktByID still falls back to the database.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					_Kontakte?.Clear();
					_Adressen?.Clear();
					_Ansprechpartner?.Clear();
					_Adressen = null;
					_Kontakte = null;
					_Ansprechpartner = null;

					// Dropping Parent ends this instance's reference to the page view model.
					Parent = null;
				}

				// The flag is set even when disposing is false, which skips the cleanup.
				disposedValue = true;
			}
		}

		// Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
		public void Dispose()
		{
			// Ändern Sie diesen Code nicht. Fügen Sie Bereinigungscode in Dispose(bool disposing) weiter oben ein.
			Dispose(true);
		}
		#endregion
	}
}
