/*
 * Keeps a participation's overall period in step with its stages, its funding period and its
 * order, books leave into the attendance store, and opens the participation and employee wizards.
 * GenerateTnZeitraum takes the start from the first counted stage and the end from the last one.
 * When IsMaMode is off, it then fills gaps from the funding period, and for a participation with
 * an order it fills open ends from the order's period. It clears an end that no source backed. The
 * id-based overloads create and dispose their own data context, while the entity-based ones work
 * in the caller's context. The wizard entry points call MeetsStartConditions first and open
 * nothing when it returns false.
 */
using Microsoft.EntityFrameworkCore;

using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Interfaces.DI;
using Raldero.Types.Enums;

using Priletra.life.Aw;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Localization;
using Priletra.life.Managers.Permissions;
using Priletra.life.MzPflege;
using Priletra.life.Pages.Teilnehmer.TnVerlauf;

using System.Security;
using System.Windows.Input;


namespace Priletra.life.Managers;

public partial class TeilnahmeManager : ITnManager
{
	/// <summary>
	/// This is the TN data synchronization central station.
	/// </summary>
	public static ZeitraumType GenerateTnZeitraum(int tnId, bool IsMaMode = false)
	{
		using QlDataContext db = ConnectionManager.NewDataContext(ContainerName: nameof(GenerateTnZeitraum));
		// Single throws unless exactly one participation has this id. The changes to the tracked
		// participation and its stages are saved in this context before it is disposed.
		ZeitraumType d = GenerateTnZeitraum(db.Teilnahmeverlauf.Single(x => x.ID == tnId), db, IsMaMode);
		db.SaveChanges();
		return d;
	}

	/// <summary>
	/// This is the TN data synchronization central station.
	/// </summary>
	/// <param name="IsMaMode">If flag 'true', the Förderzeitraum is not used to complete the Zeitraum.</param>
	public static ZeitraumType GenerateTnZeitraum(Teilnahmeverlauf tn, QlDataContext db, bool IsMaMode = false)
	{
		if (tn == null)
		{
			return null;
		}

		// The loaded stage collection is used as is. Only when it is empty are the non-deleted
		// stages queried from the database.
		var qus = tn.Qualifizierungsstufen.ToArray();
		if (!qus.Any())
		{
			qus = db.TeilnahmeverlaufsStufen.Where(x => x.TeilnahmeverlaufID == tn.ID && !x.TechDaten.Geloescht).ToArray();
		}

		bool Dirty = false;
		bool DateSet = false;
		// Planned stages and stages ended without completion do not count. tns and tne are the
		// first and last remaining non-deleted stages in collection or query order, not sorted by
		// date.
		var Status = new int[] { (int)Teilnahmestatus.geplant, (int)Teilnahmestatus.BeendetOhneAbschluss };
		var tns = qus.FirstOrDefault(x => !Status.Contains(x.Status) && !x.TechDaten.Geloescht);
		var tne = qus.LastOrDefault(x => !Status.Contains(x.Status) && !x.TechDaten.Geloescht);
		if (tns != null)
		{
			var von = tn.Zeitraum.Von;
			// The real start wins. The planned start is used only while the real start is missing.
			if (tns.RealerZeitraum.Von == null)
			{
				CheckChangeAndSetValue(ref Dirty, ref von, tns.GeplanterZeitraum.Von);
			}
			else
			{
				CheckChangeAndSetValue(ref Dirty, ref von, tns.RealerZeitraum.Von);
			}
			tn.Zeitraum.Von = von;
		}
		if (tne != null)
		{
			var bis = tn.Zeitraum.Bis;
			if (tne.RealerZeitraum.Bis == null)
			{
				CheckChangeAndSetValue(ref Dirty, ref bis, tne.GeplanterZeitraum.Bis);
				tn.Zeitraum.Bis = bis;
				// DateSet records whether the stage gave a non-null end. A null planned end is
				// copied, but DateSet stays false so the later fallbacks may still fill the end.
				DateSet = tne.GeplanterZeitraum.Bis != null;
			}
			else
			{
				CheckChangeAndSetValue(ref Dirty, ref bis, tne.RealerZeitraum.Bis);
				tn.Zeitraum.Bis = bis;
				DateSet = tne.RealerZeitraum.Bis != null;
			}
		}

		// The branches below depend on the participation's status, not on the stages' statuses.
		Teilnahmestatus status = (Teilnahmestatus)tn.Status;

		if (!IsMaMode)
		{
			// The funding end is used when the stages set no end or left it empty.
			if (!DateSet || tn.Zeitraum.Bis == null)
			{
				var bis = tn.Zeitraum.Bis;
				CheckChangeAndSetValue(ref Dirty, ref bis, tn.FoerderZeitraum.Bis);
				tn.Zeitraum.Bis = bis;
				DateSet = DateSet || tn.FoerderZeitraum.Bis != null;
			}

			// The funding start fills the start only when neither stage gave one.
			if (tn.Zeitraum.Von == null)
			{
				var von = tn.Zeitraum.Von;
				CheckChangeAndSetValue(ref Dirty, ref von, tn.FoerderZeitraum.Von);
				tn.Zeitraum.Von = von;
			}

			// In an approved or ended status, a last stage that has a real start but no real end
			// gets the funding end as its real end. In planned status, a missing planned end of
			// the last stage gets the funding end.
			if (status is Teilnahmestatus.Bewilligt or Teilnahmestatus.Bewilligt2 or Teilnahmestatus.BeendetOhneAbschluss)
			{
				//tne anpassen
				if (tne != null && tne.RealerZeitraum.Bis == null && tne.RealerZeitraum.Von != null && tne.RealerZeitraum.Bis == null)
				{
					var realerBis = tne.RealerZeitraum.Bis;
					CheckChangeAndSetValue(ref Dirty, ref realerBis, tn.FoerderZeitraum.Bis);
					tne.RealerZeitraum.Bis = realerBis;
				}
			}
			else if (status == Teilnahmestatus.geplant)
			{
				//tne anpassen
				if (tne != null && tne.GeplanterZeitraum.Bis == null && tne.GeplanterZeitraum.Bis == null)
				{
					var geplanterBis = tne.GeplanterZeitraum.Bis;
					CheckChangeAndSetValue(ref Dirty, ref geplanterBis, tn.FoerderZeitraum.Bis);
					tne.GeplanterZeitraum.Bis = geplanterBis;
				}
			}
		}

		// The order's period is a later fallback, so it only matters where the stage or the
		// participation still has an open end after the funding step.
		if (tn.AuftragID.HasValue)
		{
			if (
				status is Teilnahmestatus.Bewilligt
				or Teilnahmestatus.Bewilligt2
				or Teilnahmestatus.BeendetOhneAbschluss)
			{
				if (
					(tne != null && tne.RealerZeitraum.Bis == null && tne.RealerZeitraum.Von != null)
					|| tn.Zeitraum.Bis == null
				)
				{
					ZeitraumType auftrag;
					// The order period comes from the loaded navigation if there is one. A
					// detached participation cannot have the property loaded, so it gets a
					// no-tracking query. Otherwise the order is loaded explicitly.
					if (tn.Auftrag != null)
					{
						auftrag = tn.Auftrag.Zeitraum;
					}
					else if (db.GetState(tn) == EntityState.Detached)
					{
						auftrag = db.Auftraege.AsNoTracking().Where(y => y.ID == tn.AuftragID).Select(y => y.Zeitraum).SingleOrDefault();
					}
					else
					{
						db.LoadProperty(tn, x => x.Auftrag);
						auftrag = tn.Auftrag.Zeitraum;
					}
					if (tne != null)
					{
						if (tne.RealerZeitraum.Bis == null && tne.RealerZeitraum.Von != null)
						{
							var realerBis = tne.RealerZeitraum.Bis;
							CheckChangeAndSetValue(ref Dirty, ref realerBis, auftrag.Bis);
							tne.RealerZeitraum.Bis = realerBis;
						}
						// The end date copies the stage's end, or the order's end for a stage that
						// has not begun, only when there is one, so DateSet never turns true for a
						// null end.
						if (!DateSet || tn.Zeitraum.Bis == null)
						{
							if ((tne.RealerZeitraum.Bis ?? auftrag.Bis) != null)
							{
								var bis = tn.Zeitraum.Bis;
								CheckChangeAndSetValue(ref Dirty, ref bis, tne.RealerZeitraum.Bis ?? auftrag.Bis);
								tn.Zeitraum.Bis = bis;
								DateSet = true;
							}
						}
					}
					else
					{
						if (!DateSet || tn.Zeitraum.Bis == null)
						{
							var bis = tn.Zeitraum.Bis;
							CheckChangeAndSetValue(ref Dirty, ref bis, auftrag.Bis);
							tn.Zeitraum.Bis = bis;
							// Without a counted stage, the order end is used directly. DateSet
							// turns true only when the order has an end.
							DateSet = DateSet || auftrag.Bis != null;
						}
					}
				}
			}
			else if (status == Teilnahmestatus.geplant)
			{
				if (
					(tne != null && tne.GeplanterZeitraum.Bis == null)
					|| tn.Zeitraum.Bis == null
				)
				{
					ZeitraumType auftrag;
					if (tn.Auftrag != null)
					{
						auftrag = tn.Auftrag.Zeitraum;
					}
					else if (db.GetState(tn) == EntityState.Detached)
					{
						// This mirrors the approved branch, but for planned participations only
						// the planned end of the last stage is considered.
						auftrag = db.Auftraege.AsNoTracking().Where(y => y.ID == tn.AuftragID).Select(y => y.Zeitraum).SingleOrDefault();
					}
					else
					{
						db.LoadProperty(tn, x => x.Auftrag);
						auftrag = tn.Auftrag.Zeitraum;
					}
					if (tne != null)
					{
						if (tne.GeplanterZeitraum.Bis == null)
						{
							var geplanterBis = tne.GeplanterZeitraum.Bis;
							CheckChangeAndSetValue(ref Dirty, ref geplanterBis, auftrag.Bis);
							tne.GeplanterZeitraum.Bis = geplanterBis;
						}
						if (!DateSet || tn.Zeitraum.Bis == null)
						{
							// The planned end used here may just have been filled from the order
							// end above.
							if (tne.GeplanterZeitraum.Bis != null)
							{
								var bis = tn.Zeitraum.Bis;
								CheckChangeAndSetValue(ref Dirty, ref bis, tne.GeplanterZeitraum.Bis);
								tn.Zeitraum.Bis = bis;
								DateSet = true;
							}
						}
					}
					else
					{
						if (!DateSet || tn.Zeitraum.Bis == null)
						{
							var bis = tn.Zeitraum.Bis;
							CheckChangeAndSetValue(ref Dirty, ref bis, auftrag.Bis);
							tn.Zeitraum.Bis = bis;
							DateSet = DateSet || auftrag.Bis != null;
						}
					}
				}
			}
		}

		// An end that no stage, funding period or order confirmed is removed. For example, in
		// IsMaMode with only planned stages, any stored end becomes null.
		if (!DateSet && tn.Zeitraum.Bis != null)
		{
			tn.Zeitraum.Bis = null;
			Dirty = true;
		}

		if (Dirty)
		{
			// The log entry is written only when a step raised Dirty.
			Log.Info("Teilnahmezeiträume automatisch angepasst.", tn.TeilnehmerID, tn.ID);
		}

		return tn.Zeitraum;
	}

	/// <summary>
	/// Aktualisiert einen Urlaubsfall im Anwesenheitsspeicher.
	/// </summary>
	public static AnwesenheitenError UpdateUrlaubAW(QlDataContext db, Teilnahmeverlauf tv, Urlaub item, Anwesenheitsschluessel UKey)
	{
		// Unpacks the participation's id, order and Emaw flag for the id-based overload.
		return UpdateUrlaubAW(db, tv.ID, tv.AuftragID, tv.EmawAktiv, item, UKey);
	}

	/// <summary>
	/// Aktualisiert einen Urlaubsfall im Anwesenheitsspeicher.
	/// </summary>
	public static AnwesenheitenError UpdateUrlaubAW(QlDataContext db, int tnId, int? auftragId, bool useEmaw, Urlaub item, Anwesenheitsschluessel UKey)
	{
		// Both ends are required. The check runs before anything is written to the attendance
		// store.
		if (!item.Zeitraum.Von.HasValue || !item.Zeitraum.Bis.HasValue)
		{
			throw new ArgumentNullException("Der Zeitraum ist unvollständig.");
		}

		// The leave key travels in an AwData object to either storage path.
		var UrlaubKey = new AwData()
		{
			AWKey = UKey
		};

		//Urlaub
		if (useEmaw && auftragId != null)
		{
			// With Emaw active and an order present, the leave is stored as primary attendance
			// with the Emaw holiday key. Otherwise it goes through SetAnwesenheit under the leave
			// item's own participation id, with the order id passed along.
			return Anwesenheiten.SetPrimäreAnwesenheit(db, tnId, auftragId ?? default, Enumerations.AnwesendEmawSchluessel.Ferien,
								item.Zeitraum.Von!.Value,
								item.Zeitraum.Bis!.Value,
								AwHerkunft.Urlaubsplanung,
								item.ID,
								UrlaubKey);
		}
		else
		{
			return Anwesenheiten.SetAnwesenheit(db, item.TeilnahmeverlaufID,
						item.Zeitraum.Von!.Value,
						item.Zeitraum.Bis!.Value,
						AwHerkunft.Urlaubsplanung,
						(long)item.ID,
						UrlaubKey, AuftragId: auftragId);
		}
	}

	public static Array GetVorMaßnahmen(Teilnahmeverlauf[] AlleTn, Teilnahmeverlauf AktiveTn, bool IncludeSelf, bool ExceptCourses = false)
	{
		// Delegates to WizardOperations with the same arguments.
		return WizardOperations.GetVorMaßnahmen(AlleTn, AktiveTn, IncludeSelf, ExceptCourses);
	}

	/// <summary>
	/// Retrieve the 'Auftragstyp' of the assigned 'Auftrag' of a TN.
	/// </summary>
	/// <returns>'Auftragstyp'</returns>
	public static async Task<Auftragstyp> GetAuftragstypAsync(int tnvId)
	{
		await using QlDataContext db = ConnectionManager.NewDataContext(ContainerName: nameof(GetAuftragstypAsync));
		// SingleAsync requires exactly one matching participation. The order id's Value is read
		// without a check, so the participation needs an order.
		int? aid = await db.Teilnahmeverlauf.AsNoTracking().Where(x => x.ID == tnvId).Select(x => x.AuftragID).SingleAsync();
		return await AufträgeManager.GetAuftragstypAsync(aid.Value);
	}

	public static TnEnhancedProperties GetEnhancedProperties(Teilnahmeverlauf tn)
	{
		// The enhanced properties are deserialized from the participation through the
		// PropertyManager singleton.
		return PropertyManager.Instance.Deserialize<TnEnhancedProperties>(tn);
	}

	public static async Task<Teilnahmeverlauf> GetTn(int tnId)
	{
		await using QlDataContext db = ConnectionManager.NewDataContext(ContainerName: nameof(GetTn));
		// The participant is included because the returned entity outlives the context created
		// here.
		return await db.Teilnahmeverlauf.Include(x => x.Teilnehmer).SingleAsync(x => x.ID == tnId);
	}


	public static async void TeilnahmeWizard(Teilnahmeverlauf tn, bool IsInProfiMode, bool Abschnittswechsel = false)
	{
		// Check user permissions first.
		if (MeetsStartConditions() == false)
        {
			return;
        }

		// The participation wizard reads the profi mode from the Ctrl key as the callers do; a
		// section change opens it on the stage change page. It is modal, so it has ended here.
		WizardOperations.StartWizard(tn.TeilnehmerID ?? 0, tn.ID, false, Abschnittswechsel ? TnOrderWizardStartModes.AsaExitPhaseOne : null);
		await Task.CompletedTask;
	}

	private static bool MeetsStartConditions(bool Silent = false)
	{
		// The active person decides the rule. A member passes outright. A participant or case
		// needs the first command permission, and an employee needs the second. Any other person
		// type is refused.
		AutoLoadPerson active = MainModule.TeilnehmerOperations.Active;

		bool meetsPermissions;

		if (active.IsMitglied)
		{
			meetsPermissions = true;
		}
		else if ((active.IsTeilnehmer || active.IsFall) && PermissionManager.ProtectCommand("2EF35265-93B1-4F67-9B62-C5D83B14AB74", "939F8C6C-5A04-4C9D-95B6-161D37AE73CD", suppressMessage: false))
		{
			meetsPermissions = true;
		}
		else if (active.IsMitarbeiter)
		{
			meetsPermissions = PermissionManager.ProtectCommand("2EF35265-93B1-4F67-9B62-C5D83B14AB74", "325FDFAF-597E-418B-8051-6B647E255133", suppressMessage: false);
		}
		else
		{
			meetsPermissions = false;
		}

		// The warning names the permission that matters for the person type. For other person
		// types comm stays null, and string concatenation turns it into nothing.
		if (!meetsPermissions && !Silent)
        {
			string comm = null;

			if (active.IsTeilnehmer || active.IsFall)
            {
				comm = "\"Teilnahme-Assistent\" der Seite TEILNEHMER→Teilnahmeverlauf";
            }
			else if (active.IsMitarbeiter)
            {
				comm = "\"Assistent für Änderungen am Beschäftigungsverhältnis\" der Seite MITARBEITER→Arbeitsverhältnis";
			}
			
			Msg.Show("Berechtigungen", "Unzureichende Berechtigung", "Für die Ausführung dieser Funktion haben Sie nicht-ausreichende Berechtigungen.<br/><br/>Relevant für das Starten dieses Assistenten ist die Berechtigung " + comm + ".<br/><br/>Konsultieren Sie ggfs. Ihren Administrator.", MsgButtons.OK, MsgIcons.Warning, MsgResult.Cancel);
		}

		return meetsPermissions;
	}

	internal static string CheckDeleteInfo(IEnumerable<Teilnahmeverlauf> Teilnahmeverläufe, bool IncludeHtmlLineBreak = true)
	{
		// The note is returned only if at least one participation's order has Emaw active.
		// Otherwise the method returns null. The optional HTML breaks separate the note from text
		// the caller puts in front.
		if (Teilnahmeverläufe.Any(x => x.Auftrag?.EmawDaten?.EmawAktiv == true))
		{
			return (IncludeHtmlLineBreak ? "<br/><br/>" : string.Empty) + "Gemäß dem Infopaket zur fachlichen Nutzung der elektronischen Maßnahmeabwicklung Punkt 5.2.6 sind \"die Originale der Leistungs- und Verhaltensbeurteilung beim Auftragnehmer bis zu zwei Jahre nach Maßnahmeende vorzuhalten\". Mit der Löschung der Tn werden etwaige Dokumente ebenfalls gelöscht.";
		}

		return null;
	}

	/// <summary>
	/// Startmethode für TN-Statusänderungen mit dem Statusänderungs-Wizard.
	/// </summary>
	public static void StartTnWizard(int PersonID, int? AktiveMaßnahmeID, bool ClearCursor = false, TnOrderWizardStartModes? StartMode = null, bool SendCorrection = false)
	{
		// Check user permissions first.
		if (MeetsStartConditions() == false)
        {
			return;
        }

		// Emaw/AW wizard.
		WizardOperations.StartWizard(PersonID, AktiveMaßnahmeID, ClearCursor, StartMode, SendCorrection);
	}

	internal static void StartTnWizard((int PersonID, int? VerlaufID)[] Ids, int? AuftragId, bool ClearCursor = false)
	{
		// Forwards the id pairs and order id to WizardOperations. This overload has no permission
		// check of its own.
		WizardOperations.StartWizard(Ids, AuftragId, ClearCursor);
	}

	public static async Task MitarbeiterWizard(Teilnahmeverlauf tn, bool IsInProfiMode)
	{
		// The context lives for the whole dialog, because the window edits entities tracked by it.
		// They are saved only when the dialog returns true.
		await using QlDataContext db = ConnectionManager.NewDataContext(ContainerName: nameof(MitarbeiterWizard));
		if (MeetsStartConditions() == false)
		{
			return;
		}

		// The wait cursor and splash cover only the loading. Both are reset before the modal
		// dialog opens.
		Mouse.OverrideCursor = Cursors.Wait;
		MainModule.ActivateSplashScreen("Assistent für Änderungen am Arbeitsverhältnis wird geladen...", true, true, SplashScreenPosition.CenterPage);
		var vwindow = new MitarbeiterStatusWizardWindow(await db.Teilnahmeverlauf.Include(nameof(Teilnahmeverlauf.Qualifizierungsstufen)).Include(nameof(Teilnahmeverlauf.Teilnehmer)).SingleAsync(x => x.ID == tn.ID), db);
		MainModule.DeactivateSplashScreen();
		Mouse.OverrideCursor = null;
		var r = vwindow.ShowDialog();
		if (r == true)
		{
			MainModule.ActivateSplashScreen("Änderungen am Arbeitsverhältnis werden gespeichert...", true, true, SplashScreenPosition.CenterPage);
			await db.SaveChangesAsync();
			// After saving, the participation page is flagged to reload so it shows the changed
			// data.
			BasePage.MustReload<Priletra.life.Content.Teilnahme.Views.TnPage>();
			MainModule.DeactivateSplashScreen();
		}
	}
}
