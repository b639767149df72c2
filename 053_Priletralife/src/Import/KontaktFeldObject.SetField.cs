/*
 * Applies one imported text value to one field of an import target entity and reports whether the
 * stored value changed. The outer switch on Zielart picks the entity kind (contact, feature entry,
 * contact person, activity, training occupation, person or company address, bank details), and the
 * inner switch on Ziel picks the field. Entity must already be of the type that Zielart implies.
 * Most fields copy the current value into a local, let SetValue overwrite it, and write it back.
 * Lookup fields turn text into IDs through Listings or the database, and the Berufsfeld and
 * Position cases keep caches in fields shared across calls, so a repeated name across import rows
 * ends up on one record.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Interface;
using System;
using Priletra.life.Workspaces.Tables;

namespace Priletra.life.Import
{
	/// <summary>
	/// Zielobjekt für Spezifische Datenfelder für den Adress Import
	/// </summary>
	public partial class KontaktFeldObject : FeldObject, ISupportsMerkmalImport
	{
		/// <summary>
		/// Test zu Parsen der Felder zur Ergänzung. 
		/// So wird die Möglichkeit optimiert den Import so anzupassen, daß bestimmte Felder in anderen Feldern 
		/// eingelesen werden sollen. z.B. der NachnameVorname des Ansprechpartners in das Feld Nachname des 
		/// Ansprechpartners.
		/// </summary>
		internal override bool SetField(QlDataContext db, CommonEntityBase Entity, string Value)
		{
			// Holds the result for every branch; a Zielart or Ziel that no case handles leaves it
			// false, so the caller sees "nothing changed".
			var ChangedValue = false;

			// Zielart picks which entity class Entity is cast to. Only the Kontakt branch checks
			// the type before using it; the other branches cast directly.
			switch (Zielart)
			{
				case FeldZielArt.Kontakt:
					// The pattern match both checks the type and binds k. A mismatched entity is
					// logged at debug level and returns false without touching anything.
					if (!(Entity is Kontakte k))
					{
						ViewModelBase.Log.Debug($"Error 100 - obj null: {Value}");
						return false;
					}

					switch ((FeldZielKontakt)Ziel)
					{
						// Properties cannot be passed as ref arguments, so each case copies the
						// property into a local, lets SetValue update it and report a change, and
						// then assigns it back. All the simple cases below follow this pattern.
						case FeldZielKontakt.Anzeigename:
							var an = k.Anzeigename;
							ChangedValue = SetValue(ref an, Value.TrimString(500));
							k.Anzeigename = an;

							// The display name seeds an empty company name, but only when the
							// display name itself changed. This secondary write gets the untrimmed
							// Value and does not affect ChangedValue.
							if (ChangedValue && string.IsNullOrEmpty(k.Firmenname.Name1))
							{
								var f1 = k.Firmenname.Name1;
								SetValue(ref f1, Value);
								k.Firmenname.Name1 = f1;
							}
							break;
						// This mirrors the Anzeigename case. A changed first company name also
						// becomes the display name when that is empty or still holds the
						// placeholder text "Kontakt". Otherwise an existing display name is kept.
						case FeldZielKontakt.Firmname1:
							var fw1 = k.Firmenname.Name1;
							ChangedValue = SetValue(ref fw1, Value);
							k.Firmenname.Name1 = fw1;

							if (ChangedValue)
							{
								if (string.IsNullOrEmpty(k.Anzeigename) || k.Anzeigename == "Kontakt")
								{
									var an1 = k.Anzeigename;
									SetValue(ref an1, Value.TrimString(500));
									k.Anzeigename = an1;
								}
							}
							break;
						case FeldZielKontakt.Firmname2:
							var fw2 = k.Firmenname.Name2;
							ChangedValue = SetValue(ref fw2, Value);
							k.Firmenname.Name2 = fw2;
							break;
						case FeldZielKontakt.Anrede:
							var an2 = k.Name.Anrede;
							ChangedValue = SetValue(ref an2, Value.TrimString(50));
							k.Name.Anrede = an2;
							break;
						case FeldZielKontakt.Titel: 
							var an3 = k.Name.Titel;
							ChangedValue = SetValue(ref an3, Value.TrimString(50));
							k.Name.Titel = an3;
							break;
						case FeldZielKontakt.Vorname:
							var an4 = k.Name.Vorname;
							ChangedValue = SetValue(ref an4, Value.TrimString(100));
							k.Name.Vorname = an4;
							break;
						case FeldZielKontakt.Nachname:
							var an5 = k.Name.Nachname;
							ChangedValue = SetValue(ref an5, Value.TrimString(100));
							k.Name.Nachname = an5;
							break;
						case FeldZielKontakt.NachnameVorname:
							{
								var an7 = k.Name.Nachname;
								var an6 = k.Name.Vorname;

								// Format "Nachname, Vorname": "Müller, Anna" gives Nachname
								// "Müller" and Vorname "Anna". A value with no comma becomes the
								// last name with an empty first name, and any text after a second
								// comma is dropped.
								var tmp = Value.Split(',');
								var vorname = tmp.Length > 1 ? tmp[1].Trim() : string.Empty;
								var nachname = tmp[0].Trim();

								// The non-short-circuit | writes both names and reports a change
								// when either of them differs.
								ChangedValue =
									SetValue(ref an7, nachname.TrimString(100)) |
									SetValue(ref an6, vorname.TrimString(100));
								k.Name.Nachname = an7;
								k.Name.Vorname = an6;
							} break;
						case FeldZielKontakt.VornameNachname:
							{
								var an7 = k.Name.Nachname;
								var an6 = k.Name.Vorname;

								// Format "Vorname Nachname": the last space-separated token is the
								// last name and all earlier tokens, rejoined with single spaces,
								// form the first name. "Anna Maria Müller" gives Vorname "Anna
								// Maria" and Nachname "Müller", and a single word becomes the last
								// name only.
								var tmp = Value.Split(' ');
								var vorname = tmp.Length > 1 ? string.Join(" ", tmp.Take(tmp.Length - 1)).Trim() : string.Empty;
								var nachname = tmp.Last().Trim();

								// As above, both names are written and either change counts.
								ChangedValue =
									SetValue(ref an7, nachname.TrimString(100)) |
									SetValue(ref an6, vorname.TrimString(100));
								k.Name.Nachname = an7;
								k.Name.Vorname = an6;
							} break;
						// The business-flag and Berufsfeld cases create the Betrieb record on
						// demand, so the first such column in a row attaches a new one to the
						// contact.
						case FeldZielKontakt.IstAusbildungsbetrieb:
							if (k.Betrieb == null)
								k.Betrieb = CreateNewBetrieb();
							var ab = k.Betrieb.IstAusbildungsbetrieb;
							ChangedValue = SetValue(ref ab, Value);
							k.Betrieb.IstAusbildungsbetrieb = ab;
							break;
						case FeldZielKontakt.IstPraktikumsbetrieb:
							if (k.Betrieb == null)
								k.Betrieb = CreateNewBetrieb();
							var pb = k.Betrieb.IstPraktikumsbetrieb;
							ChangedValue = SetValue(ref pb, Value);
							k.Betrieb.IstPraktikumsbetrieb = pb;
							break;
						// Primary occupational field. The value is trimmed and lowercased into a
						// key, then resolved in three steps: a cached existing ID, a placeholder
						// already queued for creation, or a database lookup that either fills the
						// cache or queues a new record.
						case FeldZielKontakt.BerufsfeldPrimär:
							{
								if (k.Betrieb == null)
									k.Betrieb = CreateNewBetrieb();
								var key = Value.Trim().ToLower();

								// Old_Berufsfelder maps a normalized name to the ID of a stored
								// record. A hit counts as a change only if the current primary
								// field is unset or points elsewhere.
								if (Old_Berufsfelder.ContainsKey(key))
								{
									ChangedValue = k.Betrieb.BerufsfeldPrimaer == null || k.Betrieb.BerufsfeldPrimaer.Value != Old_Berufsfelder[key];
									k.Betrieb.BerufsfeldPrimaer = Old_Berufsfelder[key];
								}
								else if (!New_Berufsfelder.ContainsKey(key))
								{
									// Matches the stored Bezeichnung after trimming and
									// lowercasing, so "  Handwerk" and "handwerk" find the same
									// record. Only records that are not deleted and belong to the
									// current client are considered. FirstOrDefault yields 0 when
									// nothing matches.
									var ids = db.Berufsfelder
										.Where(b => b.Bezeichnung.Trim().ToLower() == key && b.TechDaten.Geloescht == false && b.MandantID == IdentityManager.ClientId)
										.Select(b => b.ID).FirstOrDefault();
									// 0 is read as "not found". A found ID is cached so later rows
									// with the same name skip the query.
									if (ids != 0)
									{
										ChangedValue = k.Betrieb.BerufsfeldPrimaer == null || k.Betrieb.BerufsfeldPrimaer.Value != ids;
										Old_Berufsfelder.Add(key, ids);
										k.Betrieb.BerufsfeldPrimaer = ids;
									}
									else
									{
										ChangedValue = true;
										// No stored record matches, so a new Berufsfelder entity
										// is queued under the key. The Betrieb gets the negative
										// of the queue size before the Add as a placeholder ID,
										// and the tuple's fourth item stores the same number. With
										// an empty queue the first new name gets 0, the second -1,
										// the third -2. Item2 collects the Betriebe that use it as
										// their primary field.
										k.Betrieb.BerufsfeldPrimaer = -New_Berufsfelder.Count;
										New_Berufsfelder.Add(key, new Tuple<Berufsfelder, List<Betriebe>, List<Betriebe>, int>(
											new Berufsfelder()
											{
												Bezeichnung = Value,
												MandantID = IdentityManager.ClientId
											},
											new List<Betriebe>(new[] { k.Betrieb }),
											new List<Betriebe>(),
											-New_Berufsfelder.Count));
									}
								}
								else
								{
									// The name is already queued in this import, so this Betrieb
									// joins its primary-user list and takes its placeholder ID.
									// This always counts as a change.
									ChangedValue = true;
									New_Berufsfelder[key].Item2.Add(k.Betrieb);
									k.Betrieb.BerufsfeldPrimaer = New_Berufsfelder[key].Item4;
								}
							}
							break;
						// Secondary occupational field. The steps match the primary case, with one
						// difference: a newly queued record puts the Betrieb into the third tuple
						// item, the secondary-user list, and existing queue entries append to
						// Item3 as well. Both cases share one cache and one queue, so a name first
						// seen as primary reuses the same placeholder here.
						case FeldZielKontakt.BerufsfeldSecundär:
							{
								if (k.Betrieb == null)
									k.Betrieb = CreateNewBetrieb();
								var key = Value.Trim().ToLower();
								if (Old_Berufsfelder.ContainsKey(key))
								{
									ChangedValue = k.Betrieb.BerufsfeldSekundaer == null || k.Betrieb.BerufsfeldSekundaer.Value != Old_Berufsfelder[key];
									k.Betrieb.BerufsfeldSekundaer = Old_Berufsfelder[key];
								}
								else if (!New_Berufsfelder.ContainsKey(key))
								{
									var ids = db.Berufsfelder
										.Where(b => b.Bezeichnung.Trim().ToLower() == key && b.TechDaten.Geloescht == false && b.MandantID == IdentityManager.ClientId)
										.Select(b => b.ID).FirstOrDefault();
									if (ids != 0)
									{
										ChangedValue = k.Betrieb.BerufsfeldSekundaer == null || k.Betrieb.BerufsfeldSekundaer.Value != ids;
										k.Betrieb.BerufsfeldSekundaer = ids;
										Old_Berufsfelder.Add(key, ids);
									}
									else
									{
										ChangedValue = true;
										k.Betrieb.BerufsfeldSekundaer = -New_Berufsfelder.Count;
										New_Berufsfelder.Add(key, new Tuple<Berufsfelder, List<Betriebe>, List<Betriebe>, int>(
											new Berufsfelder()
											{
												Bezeichnung = Value,
												MandantID = IdentityManager.ClientId
											},
											new List<Betriebe>(),
											new List<Betriebe>(new[] { k.Betrieb }),
											-New_Berufsfelder.Count));
									}
								}
								else
								{
									ChangedValue = true;
									New_Berufsfelder[key].Item3.Add(k.Betrieb);
									k.Betrieb.BerufsfeldSekundaer = New_Berufsfelder[key].Item4;
								}
							}
							break;
						// A reference number is stored as a new Referenznummern row rather than by
						// overwriting a field, so each non-empty value adds another entry to the
						// contact's collection. Both branches report a change, including an empty
						// value that adds nothing.
						case FeldZielKontakt.DebitorNr:
							var vdb = Value;
							var _ = k.ID;

							if (!string.IsNullOrEmpty(vdb))
							{
								// The kind ID comes from the cached reference-number kinds whose
								// EnumID equals the DebitorNr enum value. When no kind matches,
								// FirstOrDefault gives 0.
								var dbID = Listings.ReferenzNrArten.Where(r => r.EnumID == (int)Raldero.Types.Enums.RefNrArten.DebitorNr).Select(r => r.ID).FirstOrDefault();
								ChangedValue = true;
								k.Referenznummern.Add(new Referenznummern()
								{
									Wert = Value.TrimString(50),
									ArtID = dbID
								});
							}
							else
								ChangedValue = true;

							break;
						case FeldZielKontakt.Bemerkungen:
							{
								var fw = k.Bemerkungen;
								ChangedValue = SetValue(ref fw, Value);
								k.Bemerkungen = fw;
							}
							break;
					}
					break;
				// Merkmal (feature) values are plain text written to the Eintrag of a
				// FilterfelderKontakte row. Entity is cast without a check.
				case FeldZielArt.Merkmale:						
					{
						var fw = ((FilterfelderKontakte)Entity).Eintrag;
						ChangedValue = SetValue(ref fw, Value);
						((FilterfelderKontakte)Entity).Eintrag = fw;
					}
					break;
				case FeldZielArt.Ansprechpartner:
					{
						// Contact-person fields. The name cases apply the same comma and space
						// splitting as the contact branch above.
						var a = (KontakteAnsprechpartner)Entity;
						switch ((FeldZielAnsprechpartner)Ziel)
						{
							case FeldZielAnsprechpartner.Anrede:
								var an = a.Name.Anrede;
								ChangedValue = SetValue(ref an, Value.TrimString(50));
								a.Name.Anrede = an;
								break;
							case FeldZielAnsprechpartner.Titel:
								var tn = a.Name.Titel;
								ChangedValue = SetValue(ref tn, Value.TrimString(50));
								a.Name.Titel = tn;
								break;
							case FeldZielAnsprechpartner.Vorname:
								var an2 = a.Name.Vorname;
								ChangedValue = SetValue(ref an2, Value.TrimString(100));
								a.Name.Vorname = an2;
								break;
							case FeldZielAnsprechpartner.Nachname:
								var an3 = a.Name.Nachname;
								ChangedValue = SetValue(ref an3, Value.TrimString(100));
								a.Name.Nachname = an3;
								break;
							// "Müller, Anna" sets Nachname "Müller" and Vorname "Anna". With no
							// comma the whole value goes to the last name.
							case FeldZielAnsprechpartner.NachnameVorname:
								{
									var an4 = a.Name.Nachname;
									var an5 = a.Name.Vorname;

									var tmp = Value.Split(',');
									var vorname = tmp.Length > 1 ? tmp[1].Trim() : string.Empty;
									var nachname = tmp[0].Trim();

									ChangedValue =
										SetValue(ref an4, nachname.TrimString(100)) |
										SetValue(ref an5, vorname.TrimString(100));
									a.Name.Nachname = an4;
									a.Name.Vorname = an5;
								} break;
							// The last space-separated token is the last name and everything
							// before it is the first name.
							case FeldZielAnsprechpartner.VornameNachname:
								{
									var an4 = a.Name.Nachname;
									var an5 = a.Name.Vorname;

									var tmp = Value.Split(' ');
									var vorname = tmp.Length > 1 ? string.Join(" ", tmp.Take(tmp.Length - 1)).Trim() : string.Empty;
									var nachname = tmp.Last().Trim();

									ChangedValue =
										SetValue(ref an4, nachname.TrimString(100)) |
										SetValue(ref an5, vorname.TrimString(100));
									a.Name.Nachname = an4;
									a.Name.Vorname = an5;
								} break;
							// Gender goes through SetGeschlecht instead of SetValue, which turns
							// the text into the value type of the Geschlecht property.
							case FeldZielAnsprechpartner.Geschlecht:
								var g = a.Geschlecht;
								ChangedValue = SetGeschlecht(ref g, Value);
								a.Geschlecht = g;
								break;
							case FeldZielAnsprechpartner.Geburtsdatum:
								// The birth date is passed as raw text to the SetValue overload
								// matching the property's type; no length limit is applied.
								var gd = a.Geburtsdatum;
								ChangedValue = SetValue(ref gd, Value);
								a.Geburtsdatum = gd;
								break;
							case FeldZielAnsprechpartner.Geburtsort:
								var go = a.Geburtsort;
								ChangedValue = SetValue(ref go, Value.TrimString(100));
								a.Geburtsort = go;
								break;
							case FeldZielAnsprechpartner.Geburtsname:
								var gn = a.Geburtsname;
								ChangedValue = SetValue(ref gn, Value.TrimString(100));
								a.Geburtsname = gn;
								break;
							// Position resolves free text to a position record by its trimmed,
							// lowercased name. An empty value leaves the contact person's position
							// untouched and reports no change.
							case FeldZielAnsprechpartner.Position:
								var p = Value;
								if (!string.IsNullOrEmpty(p))
								{
									var key = p.Trim().ToLower();
									// New_Positionen holds positions created earlier in this
									// import. Checking it first means a name seen on an earlier
									// row links to that same unsaved entity instead of creating a
									// duplicate.
									if (!New_Positionen.ContainsKey(key))
									{
										// Stored positions of the current client that are not
										// deleted are loaded once, on first need, as ID →
										// normalized name. The dictionary then lives in
										// Old_Positionen for later calls.
										if (Old_Positionen == null)
										{
											var col = db.Positionen.Where(x => x.MandantID == IdentityManager.ClientId && x.TechDaten.Geloescht == false);
											Old_Positionen = col.Select(x => new { x.ID, b = x.Bezeichnung.Trim().ToLower() }).ToArray().ToDictionary(x => x.ID, x => x.b);
										}
										// ContainsValue and First scan the dictionary values one
										// by one. If two stored positions normalize to the same
										// name, the first found supplies the ID.
										if (Old_Positionen.ContainsValue(key))
											a.PositionID = Old_Positionen.First(x => x.Value == key).Key;
										else
										{
											// An unknown name creates a Positionen entity whose
											// Bezeichnung keeps the original spelling. It is
											// linked through the navigation property a.Position,
											// since the entity has no stored ID yet.
											New_Positionen.Add(key, new Positionen()
											{
												Bezeichnung = p,
												Beschreibung = "automatisch angelegt über Adressimport",
												MandantID = IdentityManager.ClientId
											});
											a.Position = New_Positionen[key];
										}
									}
									else
										a.Position = New_Positionen[key];
									// Any non-empty value reports a change, even when it resolves
									// to the position the contact person already has.
									ChangedValue = true;
								}
								else ChangedValue = false;
								break;
							case FeldZielAnsprechpartner.OrgZeichen:
								{
									var an1 = a.Abteilung;
									// The org marker column is written to the department field
									// Abteilung.
									ChangedValue = SetValue(ref an1, Value.TrimString(200));
									a.Abteilung = an1;
								} break;
						}
					}
					break;
				// Activity fields are written on a BetriebeTätigkeiten entity, which is cast
				// directly from Entity.
				case FeldZielArt.Tätigkeit:
					switch ((FeldZielTätigkeit)Ziel)
					{
						case FeldZielTätigkeit.Tätigkeit:
							{
								var fw = ((BetriebeTätigkeiten)Entity).Tätigkeit;
								ChangedValue = SetValue(ref fw, Value.TrimString(200));
								((BetriebeTätigkeiten)Entity).Tätigkeit = fw;
							}
							break;
						case FeldZielTätigkeit.DKZ:
							{
								var fw = ((BetriebeTätigkeiten)Entity).DKZ;
								ChangedValue = SetValue(ref fw, Value.TrimString(20));
								((BetriebeTätigkeiten)Entity).DKZ = fw;
							}
							break;
						case FeldZielTätigkeit.Führerscheinklassen:
							{
								var fw = ((BetriebeTätigkeiten)Entity).Führerscheinklassen;
								ChangedValue = SetValue(ref fw, Value.TrimString(50));
								((BetriebeTätigkeiten)Entity).Führerscheinklassen = fw;
							}
							break;
						case FeldZielTätigkeit.MinAlter:
							{
								var fw = ((BetriebeTätigkeiten)Entity).MinAlter;
								// Minimum age is passed as raw text to the SetValue overload for
								// that property's type.
								ChangedValue = SetValue(ref fw, Value);
								((BetriebeTätigkeiten)Entity).MinAlter = fw;
							}
							break;
						case FeldZielTätigkeit.MinSchulabschluss:
							{
								// School-leaving certificate lookup, first step: an exact
								// case-insensitive match on the name in the cached list.
								// Cast<int?> makes FirstOrDefault return null instead of 0 when
								// nothing matches.
								int? fw = (from s in Listings.Schulabschlüsse.Where(s => s.Bezeichnung.ToLower() == Value.ToLower()) select s.ID).Cast<int?>().FirstOrDefault();

								// Second step: among names whose likeLev.ComputeDbl score against
								// the value is below 20, the one with the lowest score wins. If
								// none qualifies, fw stays null.
								if (fw == null)
									fw = (from a in Listings.Schulabschlüsse
										  let l = ImportDataObject.likeLev.ComputeDbl(a.Bezeichnung, Value)
										  where l < 20
										  orderby l
										  select a.ID).Cast<int?>().FirstOrDefault();

								// Nullable compare: null to null is no change, two values compare
								// by ID, and any switch between null and a value is a change. The
								// result is stored in every case, so an unmatched value clears an
								// earlier certificate.
								if (fw == null && ((BetriebeTätigkeiten)Entity).MinSchulabschluss == null)
									ChangedValue = false;
								else if (fw != null && ((BetriebeTätigkeiten)Entity).MinSchulabschluss != null)
									ChangedValue = ((BetriebeTätigkeiten)Entity).MinSchulabschluss.Value != fw.Value;
								else
									ChangedValue = true;
								((BetriebeTätigkeiten)Entity).MinSchulabschluss = fw;
							}
							break;
						case FeldZielTätigkeit.Bemerkungen:
							{
								var fw = ((BetriebeTätigkeiten)Entity).Bemerkungen;
								ChangedValue = SetValue(ref fw, Value);
								((BetriebeTätigkeiten)Entity).Bemerkungen = fw;
							}
							break;
					}
					break;
				// Training-occupation fields mirror the activity branch on
				// BetriebeAusbildungsberufe. The only difference is the property spelling
				// Fuehrerscheinklassen.
				case FeldZielArt.Ausbildung:
					switch ((FeldZielAusbildung)Ziel)
					{
						case FeldZielAusbildung.Berufsbezeichnung:
							var fw = ((BetriebeAusbildungsberufe)Entity).Berufsbezeichnung;
							ChangedValue = SetValue(ref fw, Value.TrimString(200));
							((BetriebeAusbildungsberufe)Entity).Berufsbezeichnung = fw;
							break;
						case FeldZielAusbildung.DKZ:
							var fw2 = ((BetriebeAusbildungsberufe)Entity).DKZ;
							ChangedValue = SetValue(ref fw2, Value.TrimString(20));
							((BetriebeAusbildungsberufe)Entity).DKZ = fw2;
							break;
						case FeldZielAusbildung.Führerscheinklassen:
							var fw3 = ((BetriebeAusbildungsberufe)Entity).Fuehrerscheinklassen;
							ChangedValue = SetValue(ref fw3, Value.TrimString(50));
							((BetriebeAusbildungsberufe)Entity).Fuehrerscheinklassen = fw3;
							break;
						case FeldZielAusbildung.MinAlter:
							var fw5 = ((BetriebeAusbildungsberufe)Entity).MinAlter;
							ChangedValue = SetValue(ref fw5, Value);
							((BetriebeAusbildungsberufe)Entity).MinAlter = fw5;
							break;
						case FeldZielAusbildung.MinSchulabschluss:
							// Same two-step lookup as the activity branch: exact case-insensitive
							// name first, then the lowest ComputeDbl score below 20.
							int? fw11 = (from s in Listings.Schulabschlüsse.Where(s => s.Bezeichnung.ToLower() == Value.ToLower()) select s.ID).Cast<int?>().FirstOrDefault();

							if (fw11 == null)
								fw11 = (from a in Listings.Schulabschlüsse
										let l = ImportDataObject.likeLev.ComputeDbl(a.Bezeichnung, Value)
										where l < 20
										orderby l
										select a.ID).Cast<int?>().FirstOrDefault();

							// Same nullable change rule as for activities. A value that matches
							// nothing sets MinSchulabschluss to null.
							if (fw11 == null && ((BetriebeAusbildungsberufe)Entity).MinSchulabschluss == null)
								ChangedValue = false;
							else if (fw11 != null && ((BetriebeAusbildungsberufe)Entity).MinSchulabschluss != null)
								ChangedValue = ((BetriebeAusbildungsberufe)Entity).MinSchulabschluss.Value != fw11.Value;
							else
								ChangedValue = true;
							((BetriebeAusbildungsberufe)Entity).MinSchulabschluss = fw11;
							break;
						case FeldZielAusbildung.Bemerkungen:
							var fw12 = ((BetriebeAusbildungsberufe)Entity).Bemerkungen;
							ChangedValue = SetValue(ref fw12, Value);
							((BetriebeAusbildungsberufe)Entity).Bemerkungen = fw12;
							break;
					}
					break;
				// Person address fields on PersonenAdressen. Text fields follow the
				// copy/SetValue/write-back pattern, communication fields take Value without a
				// TrimString limit, and Land and Bundesland are resolved to IDs.
				case FeldZielArt.AnsprechpartnerAdresse:
					switch ((FeldZielAnsprechpartnerAdresse)Ziel)
					{
						case FeldZielAnsprechpartnerAdresse.Anzeigename:
							var fw = ((PersonenAdressen)Entity).Anzeigename;
							ChangedValue = SetValue(ref fw, Value.TrimString(255));
							((PersonenAdressen)Entity).Anzeigename = fw;
							break;
						case FeldZielAnsprechpartnerAdresse.Anrede:
							var fw2 = ((PersonenAdressen)Entity).Name.Anrede;
							ChangedValue = SetValue(ref fw2, Value.TrimString(50));
							((PersonenAdressen)Entity).Name.Anrede = fw2;
							break;
						case FeldZielAnsprechpartnerAdresse.Titel:
							var fw22 = ((PersonenAdressen)Entity).Name.Titel;
							ChangedValue = SetValue(ref fw22, Value.TrimString(50));
							((PersonenAdressen)Entity).Name.Titel = fw22;
							break;
						case FeldZielAnsprechpartnerAdresse.Vorname:
							var fw3 = ((PersonenAdressen)Entity).Name.Vorname;
							ChangedValue = SetValue(ref fw3, Value.TrimString(100));
							((PersonenAdressen)Entity).Name.Vorname = fw3;
							break;
						case FeldZielAnsprechpartnerAdresse.Nachname:
							var fw4 = ((PersonenAdressen)Entity).Name.Nachname;
							ChangedValue = SetValue(ref fw4, Value.TrimString(100));
							((PersonenAdressen)Entity).Name.Nachname = fw4;
							break;
						case FeldZielAnsprechpartnerAdresse.Straße:
							var fw5 = ((PersonenAdressen)Entity).Anschrift.Strasse;
							ChangedValue = SetValue(ref fw5, Value.TrimString(200));
							((PersonenAdressen)Entity).Anschrift.Strasse = fw5;
							break;
						case FeldZielAnsprechpartnerAdresse.StraßeNr:
							var fw6 = ((PersonenAdressen)Entity).Anschrift.HausNr;
							ChangedValue = SetValue(ref fw6, Value.TrimString(16));
							((PersonenAdressen)Entity).Anschrift.HausNr = fw6;
							break;
						case FeldZielAnsprechpartnerAdresse.Zustellzusatz:
							var fw7 = ((PersonenAdressen)Entity).Anschrift.Zustellzusatz;
							ChangedValue = SetValue(ref fw7, Value.TrimString(200));
							((PersonenAdressen)Entity).Anschrift.Zustellzusatz = fw7;
							break;
						case FeldZielAnsprechpartnerAdresse.PLZ:
							var fw62 = ((PersonenAdressen)Entity).Anschrift.Plz;
							ChangedValue = SetValue(ref fw62, Value.TrimString(10));
							((PersonenAdressen)Entity).Anschrift.Plz = fw62;
							break;
						case FeldZielAnsprechpartnerAdresse.Ort:
							var fw8 = ((PersonenAdressen)Entity).Anschrift.Ort;
							ChangedValue = SetValue(ref fw8, Value.TrimString(100));
							((PersonenAdressen)Entity).Anschrift.Ort = fw8;
							break;
						case FeldZielAnsprechpartnerAdresse.Telefon1:
							var fw52 = ((PersonenAdressen)Entity).Kommunikation.Telefon1;
							ChangedValue = SetValue(ref fw52, Value);
							((PersonenAdressen)Entity).Kommunikation.Telefon1 = fw52;
							break;
						case FeldZielAnsprechpartnerAdresse.Telefon2:
							var fw53 = ((PersonenAdressen)Entity).Kommunikation.Telefon2;
							ChangedValue = SetValue(ref fw53, Value);
							((PersonenAdressen)Entity).Kommunikation.Telefon2 = fw53;
							break;
						case FeldZielAnsprechpartnerAdresse.Mobiltelefon1:
							var fw10 = ((PersonenAdressen)Entity).Kommunikation.Mobil1;
							ChangedValue = SetValue(ref fw10, Value);
							((PersonenAdressen)Entity).Kommunikation.Mobil1 = fw10;
							break;
						case FeldZielAnsprechpartnerAdresse.Mobiltelefon2:
							var fw64 = ((PersonenAdressen)Entity).Kommunikation.Mobil2;
							ChangedValue = SetValue(ref fw64, Value);
							((PersonenAdressen)Entity).Kommunikation.Mobil2 = fw64;
							break;
						case FeldZielAnsprechpartnerAdresse.Fax:
							var fw11 = ((PersonenAdressen)Entity).Kommunikation.Telefax;
							ChangedValue = SetValue(ref fw11, Value);
							((PersonenAdressen)Entity).Kommunikation.Telefax = fw11;
							break;
						case FeldZielAnsprechpartnerAdresse.EMail1:
							var fw12 = ((PersonenAdressen)Entity).Kommunikation.EMail1;
							ChangedValue = SetValue(ref fw12, Value);
							((PersonenAdressen)Entity).Kommunikation.EMail1 = fw12;
							break;
						case FeldZielAnsprechpartnerAdresse.EMail2:
							var fw66 = ((PersonenAdressen)Entity).Kommunikation.EMail2;
							ChangedValue = SetValue(ref fw66, Value);
							((PersonenAdressen)Entity).Kommunikation.EMail2 = fw66;
							break;
						case FeldZielAnsprechpartnerAdresse.Homepage:
							var fw13 = ((PersonenAdressen)Entity).Kommunikation.Homepage;
							ChangedValue = SetValue(ref fw13, Value);
							((PersonenAdressen)Entity).Kommunikation.Homepage = fw13;
							break;
						case FeldZielAnsprechpartnerAdresse.Land:
							// Every country in Listings.Länder gets a rank; negatives are dropped
							// and the lowest rank wins. An exact match on any field beats every
							// fuzzy match, and within each group the field order is name, short
							// name, adjective, two-letter code, three-letter code. For example, a
							// value equal to one country's Code2 in any case ranks 4 there and
							// wins over a fuzzy name hit (rank 6) for another country.
							var fw14 = (from a in
											(from l in Listings.Länder 
											 select
											 new
												{
													// Text fields compare lowercased and codes compare
													// uppercased, so case never matters. The null checks
													// skip countries missing that field.
													s = (l.Name != null && l.Name.ToLower() == Value.ToLower() ? 1 : 
														(l.Kurzname != null && l.Kurzname.ToLower() == Value.ToLower() ? 2 :
														(l.Adjektiv != null && l.Adjektiv.ToLower() == Value.ToLower() ? 3 :
														(l.Code2 != null && l.Code2.ToUpper() == Value.ToUpper() ? 4 :
														(l.Code3 != null && l.Code3.ToUpper() == Value.ToUpper() ? 5 : 
														(ImportDataObject.likeLev.ComputeDbl(l.Name, Value) < 20 ? 6 :
														(ImportDataObject.likeLev.ComputeDbl(l.Kurzname, Value) < 20 ? 7 :
														(ImportDataObject.likeLev.ComputeDbl(l.Adjektiv, Value) < 20 ? 8 :
														(ImportDataObject.likeLev.ComputeDbl(l.Code2, Value) < 20 ? 9 :
														(ImportDataObject.likeLev.ComputeDbl(l.Code3, Value) < 20 ? 10 : -1)))))))))),
													id = l.ID
												}
											) where a.s > 0 orderby a.s select a.id).Cast<int?>().FirstOrDefault();
							// Same nullable change rule as elsewhere. An unmatched value sets
							// LandID to null even if a country was set before.
							if (((PersonenAdressen)Entity).LandID == null && fw14 == null)
								ChangedValue = false;
							else if (((PersonenAdressen)Entity).LandID != null && fw14 != null)
								ChangedValue = ((PersonenAdressen)Entity).LandID.Value != fw14.Value;
							else
								ChangedValue = true;
							((PersonenAdressen)Entity).LandID = fw14;
							break;
						case FeldZielAnsprechpartnerAdresse.Bundesland:
							// The region rank is an exact-or-fuzzy base (1 exact, 2 when
							// ComputeDbl exceeds 0.8, -1 none) multiplied by 1 for regions of the
							// address's current LandID and by 3 otherwise. A fuzzy hit in the same
							// country (2) therefore beats an exact hit in another country (3), and
							// a non-match stays negative (-1 or -3) and is filtered out.
							var fw15 = (from a in
											(from l in Listings.Bundesländer
											 select
											 new
											 {
												 // The weighting reads LandID as it is when this
												 // column is processed, so a Land column applied
												 // later in the same row does not affect it.
												 s = (l.Name != null && l.Name.ToLower() == Value.ToLower() ? 1 : (ImportDataObject.likeLev.ComputeDbl(l.Name, Value) > 0.8 ? 2 : -1)) 
												 * (l.LandID == ((PersonenAdressen)Entity).LandID ? 1 : 3),
												 id = l.ID
											 }
											) where a.s > 0 orderby a.s select a.id).Cast<int?>().FirstOrDefault();
							if (((PersonenAdressen)Entity).BundeslandID == null && fw15 == null)
								ChangedValue = false;
							else if (((PersonenAdressen)Entity).BundeslandID != null && fw15 != null)
								ChangedValue = ((PersonenAdressen)Entity).BundeslandID.Value != fw15.Value;
							else
								ChangedValue = true;
							((PersonenAdressen)Entity).BundeslandID = fw15;
							break;
					}
					break;
				// Company address fields on FirmenAdressen follow exactly the same pattern and
				// limits as the person address branch above.
				case FeldZielArt.Adresse:
					switch ((FeldZielAdresse)Ziel)
					{
						case FeldZielAdresse.Anzeigename:
							var fw = ((FirmenAdressen)Entity).Anzeigename;
							ChangedValue = SetValue(ref fw, Value.TrimString(255));
							((FirmenAdressen)Entity).Anzeigename = fw;
							break;
						case FeldZielAdresse.Anrede:
							var fw2 = ((FirmenAdressen)Entity).Name.Anrede;
							ChangedValue = SetValue(ref fw2, Value.TrimString(50));
							((FirmenAdressen)Entity).Name.Anrede = fw2;
							break;
						case FeldZielAdresse.Titel:
							var fw22 = ((FirmenAdressen)Entity).Name.Titel;
							ChangedValue = SetValue(ref fw22, Value.TrimString(50));
							((FirmenAdressen)Entity).Name.Titel = fw22;
							break;
						case FeldZielAdresse.Vorname:
							var fw3 = ((FirmenAdressen)Entity).Name.Vorname;
							ChangedValue = SetValue(ref fw3, Value.TrimString(100));
							((FirmenAdressen)Entity).Name.Vorname = fw3;
							break;
						case FeldZielAdresse.Nachname:
							var fw4 = ((FirmenAdressen)Entity).Name.Nachname;
							ChangedValue = SetValue(ref fw4, Value.TrimString(100));
							((FirmenAdressen)Entity).Name.Nachname = fw4;
							break;
						case FeldZielAdresse.Straße:
							var fw5 = ((FirmenAdressen)Entity).Anschrift.Strasse;
							ChangedValue = SetValue(ref fw5, Value.TrimString(200));
							((FirmenAdressen)Entity).Anschrift.Strasse = fw5;
							break;
						case FeldZielAdresse.StraßeNr:
							var fw6 = ((FirmenAdressen)Entity).Anschrift.HausNr;
							ChangedValue = SetValue(ref fw6, Value.TrimString(16));
							((FirmenAdressen)Entity).Anschrift.HausNr = fw6;
							break;
						case FeldZielAdresse.Zustellzusatz:
							var fw7 = ((FirmenAdressen)Entity).Anschrift.Zustellzusatz;
							ChangedValue = SetValue(ref fw7, Value.TrimString(200));
							((FirmenAdressen)Entity).Anschrift.Zustellzusatz = fw7;
							break;
						case FeldZielAdresse.PLZ:
							var fw62 = ((FirmenAdressen)Entity).Anschrift.Plz;
							ChangedValue = SetValue(ref fw62, Value.TrimString(10));
							((FirmenAdressen)Entity).Anschrift.Plz = fw62;
							break;
						case FeldZielAdresse.Ort:
							var fw8 = ((FirmenAdressen)Entity).Anschrift.Ort;
							ChangedValue = SetValue(ref fw8, Value.TrimString(100));
							((FirmenAdressen)Entity).Anschrift.Ort = fw8;
							break;
						case FeldZielAdresse.Telefon1:
							var fw52 = ((FirmenAdressen)Entity).Kommunikation.Telefon1;
							ChangedValue = SetValue(ref fw52, Value);
							((FirmenAdressen)Entity).Kommunikation.Telefon1 = fw52;
							break;
						case FeldZielAdresse.Telefon2:
							var fw53 = ((FirmenAdressen)Entity).Kommunikation.Telefon2;
							ChangedValue = SetValue(ref fw53, Value);
							((FirmenAdressen)Entity).Kommunikation.Telefon2 = fw53;
							break;
						case FeldZielAdresse.Mobiltelefon1:
							var fw10 = ((FirmenAdressen)Entity).Kommunikation.Mobil1;
							ChangedValue = SetValue(ref fw10, Value);
							((FirmenAdressen)Entity).Kommunikation.Mobil1 = fw10;
							break;
						case FeldZielAdresse.Mobiltelefon2:
							var fw64 = ((FirmenAdressen)Entity).Kommunikation.Mobil2;
							ChangedValue = SetValue(ref fw64, Value);
							((FirmenAdressen)Entity).Kommunikation.Mobil2 = fw64;
							break;
						case FeldZielAdresse.Fax:
							var fw11 = ((FirmenAdressen)Entity).Kommunikation.Telefax;
							ChangedValue = SetValue(ref fw11, Value);
							((FirmenAdressen)Entity).Kommunikation.Telefax = fw11;
							break;
						case FeldZielAdresse.EMail1:
							var fw12 = ((FirmenAdressen)Entity).Kommunikation.EMail1;
							ChangedValue = SetValue(ref fw12, Value);
							((FirmenAdressen)Entity).Kommunikation.EMail1 = fw12;
							break;
						case FeldZielAdresse.EMail2:
							var fw66 = ((FirmenAdressen)Entity).Kommunikation.EMail2;
							ChangedValue = SetValue(ref fw66, Value);
							((FirmenAdressen)Entity).Kommunikation.EMail2 = fw66;
							break;
						case FeldZielAdresse.Homepage:
							var fw13 = ((FirmenAdressen)Entity).Kommunikation.Homepage;
							ChangedValue = SetValue(ref fw13, Value);
							((FirmenAdressen)Entity).Kommunikation.Homepage = fw13;
							break;
						case FeldZielAdresse.Land:
							// Same ranked country lookup as for person addresses: exact matches
							// 1–5 beat fuzzy matches 6–10, -1 is dropped, and the lowest rank
							// wins.
							var fw14 = (from a in
											(from l in Listings.Länder
											 select
											 new
											 {
												 s = (l.Name != null && l.Name.ToLower() == Value.ToLower() ? 1 :
														(l.Kurzname != null && l.Kurzname.ToLower() == Value.ToLower() ? 2 :
														(l.Adjektiv != null && l.Adjektiv.ToLower() == Value.ToLower() ? 3 :
														(l.Code2 != null && l.Code2.ToUpper() == Value.ToUpper() ? 4 :
														(l.Code3 != null && l.Code3.ToUpper() == Value.ToUpper() ? 5 :
														(ImportDataObject.likeLev.ComputeDbl(l.Name, Value) < 20 ? 6 :
														(ImportDataObject.likeLev.ComputeDbl(l.Kurzname, Value) < 20 ? 7 :
														(ImportDataObject.likeLev.ComputeDbl(l.Adjektiv, Value) < 20 ? 8 :
														(ImportDataObject.likeLev.ComputeDbl(l.Code2, Value) < 20 ? 9 :
														(ImportDataObject.likeLev.ComputeDbl(l.Code3, Value) < 20 ? 10 : -1)))))))))),
												 id = l.ID
											 }
											) where a.s > 0 orderby a.s select a.id).Cast<int?>().FirstOrDefault();

							// Stored unconditionally, so an unmatched country clears LandID. The
							// change flag follows the nullable compare.
							if (((FirmenAdressen)Entity).LandID == null && fw14 == null)
								ChangedValue = false;
							else if (((FirmenAdressen)Entity).LandID != null && fw14 != null)
								ChangedValue = ((FirmenAdressen)Entity).LandID.Value != fw14.Value;
							else
								ChangedValue = true;
							((FirmenAdressen)Entity).LandID = fw14;
							break;
						case FeldZielAdresse.Bundesland:
							// Same weighted region rank: base 1 or 2, multiplied by 3 when the
							// region belongs to a country other than the company address's current
							// LandID.
							var fw15 = (from a in
											(from l in Listings.Bundesländer
											 select
											 new
											 {
												 s = (l.Name != null && l.Name.ToLower() == Value.ToLower() ? 1 : (ImportDataObject.likeLev.ComputeDbl(l.Name, Value) > 0.8 ? 2 : -1)) 
												 * (l.LandID == ((FirmenAdressen)Entity).LandID ? 1 : 3),
												 id = l.ID
											}
											) where a.s > 0 orderby a.s select a.id).Cast<int?>().FirstOrDefault();
							if (((FirmenAdressen)Entity).BundeslandID == null && fw15 == null)
								ChangedValue = false;
							else if (((FirmenAdressen)Entity).BundeslandID != null && fw15 != null)
								ChangedValue = ((FirmenAdressen)Entity).BundeslandID.Value != fw15.Value;
							else
								ChangedValue = true;
							((FirmenAdressen)Entity).BundeslandID = fw15;
							break;
					}
					break;
				// Bank fields on Bankverbindungen. The account-number fields are normalized with
				// regular expressions before the length limit is applied.
				case FeldZielArt.Bank:
					switch ((FeldZielBankverbindung)Ziel)
					{
						case FeldZielBankverbindung.Bezeichnung:
							var fw9 = ((Bankverbindungen)Entity).Bezeichnung;
							ChangedValue = SetValue(ref fw9, Value.TrimString(100));
							((Bankverbindungen)Entity).Bezeichnung = fw9;
							break;
						case FeldZielBankverbindung.Kontoinhaber:
							var fw10 = ((Bankverbindungen)Entity).Konto.Inhaber;
							ChangedValue = SetValue(ref fw10, Value.TrimString(200));
							((Bankverbindungen)Entity).Konto.Inhaber = fw10;
							break;
						case FeldZielBankverbindung.Institut:
							var fw11 = ((Bankverbindungen)Entity).Konto.Institut;
							ChangedValue = SetValue(ref fw11, Value.TrimString(100));
							((Bankverbindungen)Entity).Konto.Institut = fw11;
							break;
						case FeldZielBankverbindung.BLZ:
							var fw12 = ((Bankverbindungen)Entity).Konto.Bankleitzahl;
							// Every run of non-digits is removed before TrimString(8). For example
							// "123 456 78" becomes "12345678".
							ChangedValue = SetValue(ref fw12, Regex.Replace(Value, "[^0-9]+", "").TrimString(8));
							((Bankverbindungen)Entity).Konto.Bankleitzahl = fw12;
							break;
						case FeldZielBankverbindung.Konto:
							var fw2 = ((Bankverbindungen)Entity).Konto.Nummer;
							// The account number is cut down to its digits in the same way before
							// TrimString(10). Dashes, spaces and letters are dropped.
							ChangedValue = SetValue(ref fw2, Regex.Replace(Value, "[^0-9]+", "").TrimString(10));
							((Bankverbindungen)Entity).Konto.Nummer = fw2;
							break;
						case FeldZielBankverbindung.IBAN:
							var fw3 = ((Bankverbindungen)Entity).Konto.IBAN;
							// Spaces and punctuation are removed but letters are kept, as
							// received, before TrimString(34). For example "ab12 3456" becomes
							// "ab123456".
							ChangedValue = SetValue(ref fw3, Regex.Replace(Value, "[^A-Za-z0-9]+", "").TrimString(34));
							((Bankverbindungen)Entity).Konto.IBAN = fw3;
							break;
						case FeldZielBankverbindung.SWIFT:
							var fw4 = ((Bankverbindungen)Entity).Konto.SWIFT;
							// SWIFT codes are stripped to letters and digits the same way, with a
							// limit of 11.
							ChangedValue = SetValue(ref fw4, Regex.Replace(Value, "[^A-Za-z0-9]+", "").TrimString(11));
							((Bankverbindungen)Entity).Konto.SWIFT = fw4;
							break;
					}
					break;
			}
			// True only when the chosen case reported a change. The secondary writes in the
			// Anzeigename and Firmname1 cases do not affect this result.
			return ChangedValue;
		}
	}
}
