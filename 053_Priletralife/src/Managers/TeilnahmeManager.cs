/*
 * Static helpers for participation records ("Teilnahmeverlauf") and their stages. They pick the
 * current stage by server time, sort stages, and build new records with a waiting stage and a
 * regular stage. They also copy entries onto several participations by reflection, saving each
 * copy with a retry dialog. Further helpers load detached lookup entities, restore a soft-deleted
 * participation and track changes to dates. Each database-touching method opens and disposes its
 * own data context, except CreateNewEmawTeilnahmeverlauf and CopyTnEntity, which use the context
 * the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Security;
using Microsoft.EntityFrameworkCore;
using Priletra.Setup.Helper;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.EntityClassExtensions;
using Priletra.life.Managers.Permissions;
using Priletra.life.Infrastructure;
using Priletra.life.Identity;
using Priletra.life.Types;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Types.Enums.TN;
using Raldero.Infrastructure.Interfaces.DI;
using Raldero.Components.Dialogs;
using Priletra.life.Types.Enums.General;
using Raldero.Components;
using Priletra.life.Resources;
using Priletra.life.Components.UII;

namespace Priletra.life.Managers;

public partial class TeilnahmeManager : ITnManager
{
	/// <summary>
	/// Picks the stage active at the database server's current time, falling back to the
	/// earliest-starting undeleted stage. It returns null only when every stage is deleted or the
	/// array is empty. Example at 10 June: A runs 1 June to open end, B runs 5 to 8 June. Both have
	/// started, but only A is still open, and that open flag is sorted descending first, so A wins
	/// over the later-starting B.
	/// </summary>
	public static TeilnahmeverlaufsStufen? EvaluateActualAbschnitt(TeilnahmeverlaufsStufen[] Abschnitte)
	{
		DateTime ActualTime;
		// The time comes from the server, not the local clock, so the choice does not depend on
		// the client's clock.
		using (QlDataContext db = ConnectionManager.NewDataContext(nameof(EvaluateActualAbschnitt)))
		{
			ActualTime = db.ServerTime;
		}

		TeilnahmeverlaufsStufen? selectedAbschnitt = Abschnitte.Where(DataItem => DataItem.TechDaten.Geloescht == false && (DataItem.RealerZeitraum.Von == null || DataItem.RealerZeitraum.Von <= ActualTime)).OrderByDescending(DataItem => DataItem.RealerZeitraum.Bis == null || DataItem.RealerZeitraum.Bis >= ActualTime).ThenByDescending(DataItem => DataItem.RealerZeitraum.Von).ThenBy(DataItem => DataItem.RealerZeitraum.Bis).ThenByDescending(DataItem => DataItem.GeplanterZeitraum.Von).ThenBy(DataItem => DataItem.GeplanterZeitraum.Bis).Take(1).FirstOrDefault();
		if (selectedAbschnitt == null)
		{
			// No stage has started yet. In LINQ to Objects a null start sorts before any date, so
			// a stage without a real start is preferred here.
			selectedAbschnitt = Abschnitte.Where(DataItem => DataItem.TechDaten.Geloescht == false).OrderBy(DataItem => DataItem.RealerZeitraum.Von).Take(1).FirstOrDefault();
		}

		return selectedAbschnitt;
	}

	/// <summary>
	/// Returns a deferred query over the array, so it sorts again on every enumeration. A null
	/// array gives null rather than an empty sequence.
	/// </summary>
	public static IOrderedEnumerable<TeilnahmeverlaufsStufen>? OrderAbschnitte(TeilnahmeverlaufsStufen[] abschnitte)
	{
		if (abschnitte == null)
		{
			return null;
		}

		// Stages with status 4 get sort key 0 and come first. The rest follow by real start, then
		// planned start, real end, planned end, and finally ID as a tie-breaker.
		var query = from x in abschnitte
			orderby x.Status != 4 ? 1 : 0, x.RealerZeitraum.Von, x.GeplanterZeitraum.Von, x.RealerZeitraum.Bis, x.GeplanterZeitraum.Bis, x.ID
			select x;
		return query;
	}

	public static Teilnahmeverlauf CreateNewTeilnahmeverlauf()
	{
		// The collection initializer adds one empty result to the Massnahmeergebnisse collection
		// the constructor provides; it does not replace it.
		return new Teilnahmeverlauf
		{
			Massnahmeergebnisse = { new Massnahmeergebnisse() },
            Maßnahmedaten = new TeilnehmerMaßnahmedaten()
        };
	}

	public static Teilnahmeverlauf CreateNewTeilnahmeverlauf(int PersonID)
	{
		var result = CreateNewTeilnahmeverlauf();
		result.TeilnehmerID = PersonID;
		return result;
	}

	/// <summary>
	/// Builds an unsaved record with two stages: a status-4 waiting stage from BeginnDatum, and a
	/// status-0 stage over the funding period. The context is used only to look up the order's
	/// first stage; nothing is added to it.
	/// </summary>
	public static Teilnahmeverlauf CreateNewEmawTeilnahmeverlauf(QlDataContext db, int AuftragID, DateTime BeginnDatum, ZeitraumType Förderzeitraum)
	{
		Teilnahmeverlauf NewTeilnahmeverlauf = CreateNewTeilnahmeverlauf();

		var NewAbschnittSonderstatus = new TeilnahmeverlaufsStufen();

		var NewAbschnittNormatius = new TeilnahmeverlaufsStufen();

		NewTeilnahmeverlauf.FoerderZeitraum = Förderzeitraum;

		NewTeilnahmeverlauf.Status = 4;
		NewTeilnahmeverlauf.StatusSeit = BeginnDatum;
		NewTeilnahmeverlauf.AuftragID = AuftragID;
		NewTeilnahmeverlauf.EmawAktiv = true;

		NewAbschnittSonderstatus.AuftraegeStufenID = null;
		NewAbschnittSonderstatus.GrundKeineStufe = "Wartet";
		NewAbschnittSonderstatus.RealerZeitraum.Von = BeginnDatum;
		NewAbschnittSonderstatus.RealerZeitraum.Bis = null;
		NewAbschnittSonderstatus.GeplanterZeitraum.Von = BeginnDatum;
		if (Förderzeitraum.Von != null)
		{
			// Planned waiting ends the day before funding starts. For example, funding from 1
			// March gives a planned end of the last day of February. Without a funding start, the
			// planned end stays unset.
			NewAbschnittSonderstatus.GeplanterZeitraum.Bis = Förderzeitraum.Von.Value.AddDays(-1);
		}
		NewAbschnittSonderstatus.Status = 4;

		NewAbschnittNormatius.GeplanterZeitraum.Von = Förderzeitraum.Von;
		NewAbschnittNormatius.GeplanterZeitraum.Bis = Förderzeitraum.Bis;
		NewAbschnittNormatius.Status = 0;

		NewAbschnittNormatius.AuftraegeStufenID = null;
		NewAbschnittNormatius.StandortID = null;
		NewAbschnittNormatius.IstExtern = false;

        // Finds the earliest undeleted stage of the order by period start and then ID, but only if
        // the order uses stages. The cast to int? makes FirstOrDefault return null instead of 0
        // when there is no match, which the HasValue check below relies on.
        var aufStufe = (from s in db.AuftraegeStufen
						where s.AuftraegeID == NewTeilnahmeverlauf.AuftragID && s.Auftrag.VerwendetStufen == true && s.TechDaten.Geloescht == false
						orderby s.Zeitraum.Von, s.ID
						select s.ID).Cast<int?>().FirstOrDefault();

		NewAbschnittNormatius.AuftraegeStufenID = aufStufe;

		if (!NewAbschnittNormatius.AuftraegeStufenID.HasValue)
		{
			NewAbschnittNormatius.GrundKeineStufe = "Teilnahme";
		}

		NewAbschnittNormatius.RealerZeitraum.Von = null;
		NewAbschnittNormatius.RealerZeitraum.Bis = null;

		NewTeilnahmeverlauf.Qualifizierungsstufen.Add(NewAbschnittSonderstatus);
		NewTeilnahmeverlauf.Qualifizierungsstufen.Add(NewAbschnittNormatius);

		return NewTeilnahmeverlauf;
	}

	/// <summary>
	/// Copies every entry onto every participation ID, so 2 entries and 3 IDs produce 6 new rows.
	/// Each copy is saved on its own, so copies saved before a Cancel stay in the database even
	/// though null is returned. HadErrors is OR-ed in, so errors from earlier calls persist and
	/// decide which finish message is shown. Empty input returns an empty list.
	/// </summary>
	public static IEnumerable<CommonEntityBase>? CopyEntitiesToTn<T>(T[] Entries, int[] TnvIDs, ref bool HadErrors, string[]? ExceptProperties = null, bool ShowFinishMessage = false, Action<CommonEntityBase>? AdditionalOperation = null)
		where T : CommonEntityBase
	{
		bool newError = false;
		List<CommonEntityBase> resultList = new();

		using (var db = ConnectionManager.NewDataContext(nameof(CopyEntitiesToTn)))
		{
			foreach (T entry in Entries)
			{
				foreach (var tnvId in TnvIDs)
				{
					Type EntitiyType = entry.GetType();

					var tnvIdPropertyFound = false;
					// The runtime type of the entry is used, so the copy has the same concrete
					// type as the source.
					CommonEntityBase newEntry = CopyTnEntity(ExceptProperties, db, entry, tnvId, EntitiyType, ref tnvIdPropertyFound);
					if (!tnvIdPropertyFound)
					{
						newError = true;
						// An entity without a participation ID property cannot be assigned, so the
						// whole run stops with an exception.
						throw new ArgumentException($"TeilnahmeverlaufID-Property wurde nicht gefunden!");
					}

					try
					{
						while (EntitiyType.BaseType != typeof(CommonEntityBase))
						{
							EntitiyType = EntitiyType.BaseType;
						}
						// The caller's hook sees the copy before it is added to the context.
						AdditionalOperation?.Invoke(newEntry);
						db.Add(newEntry);
					}
					catch (Exception ex)
					{
						newError = true;
						Msg.Show("Einträge kopieren", "Fehler beim Hinzufügen von Einträgen", "Es ist ein Fehler beim Hinzufügen von Einträgen aufgetreten. Kontaktieren Sie den Support.", MsgButtons.Ok, MsgIcons.Error, MsgResult.Cancel, ex);
					}

					// The copy is listed even when adding it failed and an error message was
					// shown.
					resultList.Add(newEntry);

					// This loop is left only when SaveChanges succeeds or the dialog answers
					// Cancel. Ignore marks the run as erroneous.
					while (true)
					{
						try
						{
							db.SaveChanges();
							break;
						}
						catch (Exception exc)
						{
							var result = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Cancel, exc);
					
							switch (result)
							{
								case MsgResult.Cancel:
								return null;
								case MsgResult.Ignore:
								newError = true;
								break;
								case MsgResult.Retry:
								break;
							}
						}
					}
				}
			}

			HadErrors |= newError;

			if (ShowFinishMessage)
			{
				if (HadErrors)
				{
					Msg.Show("Einträge kopieren", "Kopiervorgang abgeschlossen", "Das Kopieren der Einträge, auf die ausgewählten Dokumentationen, wurde mit Fehlern abgeschlossen.", MsgButtons.Ok, MsgIcons.Info, MsgResult.Ok);
				}
				else
				{
					Msg.Show("Einträge kopieren", "Kopiervorgang erfolgreich abgeschlossen", "Das Kopieren der Einträge, auf die ausgewählten Dokumentationen, ist abgeschlossen.", MsgButtons.Ok, MsgIcons.Success, MsgResult.Ok);
				}
			}

			return resultList;
		}
	}

	/// <summary>
	/// Creates a new instance through EntityType's parameterless constructor. It then fills each
	/// readable property with a public setter, unless the property's name is in ExceptProperties.
	/// TnvIdPropertyFound tells the caller whether the participation ID property existed.
	/// </summary>
	internal static CommonEntityBase CopyTnEntity(string[]? ExceptProperties, QlDataContext db, CommonEntityBase EntryToCopy, int TnvId, Type EntityType, ref bool TnvIdPropertyFound)
	{
		CommonEntityBase newEntry = (CommonEntityBase)EntityType.GetConstructor(new Type[]
		{
		}).Invoke(new object[]
		{
		});

		TnvIdPropertyFound = false;
		foreach (var prop in EntryToCopy.GetType().GetProperties().Where(x => x.CanWrite && x.CanRead && x.GetSetMethod(false) != null))
		{
			object? newValue = null;

			if (ExceptProperties == null || !ExceptProperties.Contains(prop.Name))
			{
				if (prop.Name == nameof(EintraegeBase.TeilnahmeverlaufID))
				{
					newValue = TnvId;
					TnvIdPropertyFound = true;
				}
				else if (prop.Name != nameof(EintraegeBase.ID) && (prop.PropertyType.IsPrimitive || prop.PropertyType.BaseType == typeof(ValueType) || prop.PropertyType.BaseType == typeof(CommonValueTypeBase) || prop.PropertyType == typeof(string)) && prop.PropertyType != typeof(TechDatenType) && prop.PropertyType != typeof(HandlungsbedarfType))
				{
					newValue = EntityType.InvokeMember(prop.Name, System.Reflection.BindingFlags.GetProperty, null,
					                                   EntryToCopy,
					                                   new object[]
					                                   {
					                                   });
					if (prop.Name == nameof(EintraegeBase.LeistungID) && newValue != null)
					{
						int LeistungId = (int)newValue;
						// A reference to a deleted or archived service is not carried over, so the
						// copy keeps its default LeistungID.
						if (db.Leistungen.AsNoTracking().Any(x => x.ID == LeistungId && (x.TechDaten.Geloescht || x.TechDaten.Archiviert)))
						{
							continue;
						}
					}
				}
				else if (prop.Name == nameof(EintraegeBase.Eigenschaften))
				{
					var enhancedProps = EntityType.InvokeMember("EnhancedProps", System.Reflection.BindingFlags.GetProperty, null, EntryToCopy, Array.Empty<object>()).DeepClone();
					ClearExceptedValues(enhancedProps, "EnhancedProps", ExceptProperties);
					newValue = enhancedProps.AsJsonString();
					continue;
				}
				else if (prop.Name == "EnhancedProps")
				{
				}
				else if (prop.Name == nameof(EintraegeBase.Categories))
				{
					// Category links are recreated by category ID on the copy. newValue stays
					// null, so the collection property itself is not set.
					if (EntryToCopy is EintraegeBase eintrag)
					{
						// Kategorien müssen kopiert werden
						foreach (var kategorie in eintrag.Categories)
						{
							((EintraegeBase)newEntry).Categories.Add(new EntryBaseCategoryLinks { CategoryID = kategorie.CategoryID });
						}
					}
				}
				else if (prop.Name == nameof(EintraegeGespraechsnotizen.Gesprächspartner))
				{
					//Gesprächspartner müssen kopiert werden
					if (EntryToCopy is EintraegeGespraechsnotizen g)
					{
						// Each conversation partner becomes a new row holding the same values, so
						// the copy does not share partner rows with the source.
						foreach (var gespartner in g.Gesprächspartner)
						{
							var gp = new EinträgeGesprächsnotizenPartner
							{
								Eigenschaften = gespartner.Eigenschaften,
								Quelle = gespartner.Quelle,
								QuelleId = gespartner.QuelleId,
								Rolle = gespartner.Rolle
							};

							((EintraegeGespraechsnotizen)newEntry).Gesprächspartner.Add(gp);
						}
					}
				}

				// A null source value is not written, so the copy keeps the value from its
				// constructor.
				if (newValue != null)
				{
					EntityType.InvokeMember(prop.Name, System.Reflection.BindingFlags.SetProperty, null,
					                        newEntry,
					                        new object[]
					                        {
					                            newValue
					                        });
				}
			}
		}

		return newEntry;
	}

	/// <summary>
	/// Removes values named in exceptProperties entries of the form "epPropName.Sub". For example,
	/// "EnhancedProps.Notiz" sets ep's Notiz property to null, because the one-element argument
	/// array holds a null. Entries with further dots are passed on recursively to the value of the
	/// epPropName property.
	/// </summary>
	private static void ClearExceptedValues(object ep, string epPropName, string[] exceptProperties)
	{
		string[] subProps = exceptProperties.Where(x => x.StartsWith(epPropName + ".")).Select(x => x.Substring(epPropName.Length + 1)).ToArray();

		var epValue = ep.GetType().GetProperty(epPropName).GetValue(ep);
		foreach (string subProp in subProps)
		{
			if (subProp.Contains("."))
			{
				ClearExceptedValues(epValue, subProp.Split(".").First(), exceptProperties);
			}
			else
			{
				ep.GetType().InvokeMember(subProp, System.Reflection.BindingFlags.SetProperty, null,
				                          ep,
				                          new object[1]);
			}
		}
	}

	/// <summary>
	/// Loads a single detached entity with its reference numbers, or null if it is missing.
	/// SingleOrDefault throws if more than one row matches. The other three getters below work the
	/// same way.
	/// </summary>
	public static PersonenBase? GetPerson(int PersonId)
	{
		using (var db = ConnectionManager.NewDataContext(nameof(GetPerson)))
		{
			return db.PersonenBase.Include(nameof(PersonenBase.Referenznummern)).AsNoTracking().SingleOrDefault(x => x.ID == PersonId);
		}
	}

	public static AdressenBase? GetAdresse(int AdressId)
	{
		using (var db = ConnectionManager.NewDataContext(nameof(GetAdresse)))
		{
			return db.AdressenBase.Include(nameof(AdressenBase.Referenznummern)).AsNoTracking().SingleOrDefault(x => x.ID == AdressId);
		}
	}

	public static Auftraege? GetAuftrag(int AuftragId)
	{
		using (var db = ConnectionManager.NewDataContext(nameof(GetAuftrag)))
		{
			return db.Auftraege.Include(nameof(Auftraege.Referenznummern)).AsNoTracking().SingleOrDefault(x => x.ID == AuftragId);
		}
	}

	public static FirmenBase? GetKontakt(int AdressId)
	{
		using (var db = ConnectionManager.NewDataContext(nameof(GetKontakt)))
		{
			return db.FirmenBase.Include(nameof(FirmenBase.Referenznummern)).AsNoTracking().SingleOrDefault(x => x.ID == AdressId);
		}
	}


	/// <summary>
	/// Only developer-database or support users may run this. It throws when the record is missing
	/// or not soft-deleted, and otherwise clears the deleted flag, saves, logs and refreshes the
	/// participant views. True is the only return value.
	/// </summary>
	public static bool RestoreTn(int tnId)
	{
		if (!IdentityManager.User.IsSeltaniaDevDb && !IdentityManager.User.IsSeltaniaSupport)
		{
			throw new PermissionException("Sie haben nicht ausreichende Berechtigungen zum Ausführen dieser Funktion.");
		}

		using var db = ConnectionManager.NewDataContext(nameof(RestoreTn));
		Log.Info($"Wiederherstellung Teilnahme Id {tnId} gestartet.");
		var tn = db.Teilnahmeverlauf.SingleOrDefault(x => x.ID == tnId);
		if (tn == null)
			throw new EntityNotFoundException(tnId);
		if (!tn.TechDaten.Geloescht)
			throw new InvalidOperationException("Die Teilnahme ist nicht gelöscht und kann deshalb nicht wiederhergestellt werden.");
		tn.TechDaten.Geloescht = false;
		db.SaveChanges();
		Log.Info($"Wiederherstellung Teilnahme Id {tnId} durchgeführt.");
		MainModule.TeilnehmerOperations.Active.Refresh();
		TeilnehmerFilter.Refresh();
		return true;
	}

	/// <summary>
	/// Only a non-null new value counts. Once isValueChanged is true, from this call or an earlier
	/// one sharing the flag, later values are written without comparison. Example: original 5 Jan,
	/// new 5 Jan, flag false: nothing changes. Original null, new 5 Jan: the flag becomes true and
	/// the original becomes 5 Jan.
	/// </summary>
	private static void CheckChangeAndSetValue(ref bool isValueChanged, ref DateTime? originalValue, DateTime? newValue)
	{
		if (newValue.HasValue)
		{
			if (!isValueChanged)
			{
				isValueChanged = !originalValue.HasValue || originalValue.Value != newValue.Value;
			}
	
			if (isValueChanged)
			{
				originalValue = newValue;
			}
		}
	}
}
