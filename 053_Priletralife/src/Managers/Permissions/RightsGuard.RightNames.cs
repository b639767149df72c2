/*
 * Builds the string ids under which page rights are stored and checked, and lists the ids a page
 * type can produce. An id is the page's base name plus an optional bracketed variant, such as
 * PostfachPage[Mail], so one page class can carry separate rights per mode. GetAllRightNames lists
 * the variants with titles and descriptions, partly read from the database. The interface GetName
 * derives the id from a page type and its opening arguments, and the static GetName derives it
 * from a live page and can append '#' plus a command name. For a configured right to apply to an
 * opened page, the three must produce the same string for the same mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using Microsoft.EntityFrameworkCore;

using Priletra.life.data.EntityClasses;
using Priletra.life.Types;

using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;

using Priletra.life.Configurator;
using Priletra.life.Content.Doku.Leistungserfassung;

using Priletra.life.Content.Orga.Ressourcen.Views;
using Priletra.life.DataModules.ConfigXML;
using Priletra.life.Dock;
using Priletra.life.Dock.Models;
using Priletra.Navigator;
using Priletra.life.Reporting;
using Priletra.life.Enumerations;
using Priletra.life.Managers;
using DevExpress.Mvvm;
using Priletra.life.Dock.Controls;
using Priletra.life.Dock.EventArgs;
using Priletra.life.Content.Orga.Ressourcen.Models;
using Priletra.life.Content.Orga.Einrichtung.Models;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.Stammdaten.Auswertung.Models;
using Priletra.life.Content.Orga.Jurisdiktion.Rts.Models;
using Priletra.life.Managers.Permissions;
using Priletra.life.Content.Stammdaten.Auswertung.ChangesOverview.Overview;
using Priletra.life.Content.Stammdaten.Auswertung.ChangesOverview;
using System.Windows.Threading;
using Raldero.Infrastructure.Attributes;
using Priletra.life.Content.OnlineCoaching.Debriefing.Models;
using System.Reflection;
using System.Linq.Expressions;
using Priletra.life.Configurator.Content.Werkzeuge.Inppas.Models;
using Priletra.Resources;
using Priletra.life.Content.Beschaeftigung.AT.BPVAbschl.Models;
using Priletra.life.Content.Beschaeftigung.AT.ABH.Models;
using Priletra.life.Content.Dienstleistungen.Partner.Models;
using Priletra.life.Content.Doku.Eintraege;
using Priletra.life.Infrastructure.Localization;
using Priletra.life.Content.Vermittlung.Bewerber.Models;
using Priletra.life.Commons;
using Priletra.AI.Desktop.Management.Models;
using Priletra.life.Permissions;
using Priletra.life.Dock.Documents;


namespace Priletra.life.Managers.Permissions
{
	using LeistungenPage = Priletra.life.Content.Doku.Leistungserfassung.LeistungenPage;
	public partial class RightsGuard: Priletra.Navigator.IPageRightsManager, INotifyPropertyChanged
    {
		/// <summary>
		/// Returns one PagePermissionNameModel per variant of a page type, each holding an id, a
		/// title and a description. Branches compare the exact type, so a subclass of a listed page
		/// falls through to the final lookup. Ids here start with Type.Name; the GetName methods
		/// use a PermissionAttribute Id instead when one is declared.
		/// </summary>
		public IEnumerable<PagePermissionNameModel> GetAllRightNames(Type PageType)
		{
			string pagename = PageType.Name;
			if (PageType == typeof(CustomPage))
			{
				// A new context is opened for each call and disposed when the branch returns, so
				// the query has to be materialized before returning.
				using var dataContext = ConnectionManager.NewDataContext();

				// ToArray runs the query for ID and title only, and the collection expression
				// copies the results before disposal. Deleted configurations are skipped, and a
				// null title falls back to "Eigene Seite". Example: configuration ID 7 gives
				// CustomPage[7].
				return [.. dataContext.PageConfiguration.Where(x => !x.TechDaten.Geloescht).Select(x => new { x.ID, Titel = x.PageTitle }).ToArray().Select(x => new PagePermissionNameModel($"{pagename}[{x.ID}]", x.Titel ?? "Eigene Seite", $"Eigene Seite mit der ID {x.ID}"))];
			}
			else if (PageType == typeof(EintraegePage))
			{
				// Produces one right per Eintragstypen value, e.g. EintraegePage[Allgemein]. The
				// sequence is lazy and is rebuilt each time it is enumerated.
				return Enum.GetValues(typeof(Eintragstypen)).OfType<Eintragstypen>().Select(x =>
				{
					// The bracket holds the enum member name, the same text GetName appends
					// through ToString.
					string RightId = $"{pagename}[{x}]";
					string RightName = x.GetEnumDescription();
					// Two entry types have their own description text; every other type reuses its
					// enum description.
					string? description = x switch
					{
						Eintragstypen.Dokumentation => $"Dieser Programmbereich enthält eine Übersicht über alle Eintragungen in der Programmgruppe Dokumentation.",
						Eintragstypen.Allgemein => $"Dieser Programmbereich enthält allgemeine Notizen",
						_ => $"Dieser Programmbereich enthält die {x.GetEnumDescription()}"};

					return new PagePermissionNameModel(RightId, RightName, description);
				});
			}
			else if (PageType == typeof(emawPostfachPage))
			{
				// These ids are written out literally rather than built from pagename. The entry
				// without brackets is the participant view.
				return new[]
				{
					new PagePermissionNameModel($"emawPostfachPage[Mandant]", $"EMAW-Verlauf Mandant", $"Dieser Programmbereich stellt den EMAW-Datenverkehr des Mandanten dar"),
					new PagePermissionNameModel($"emawPostfachPage[Maßnahme]", $"EMAW-Verlauf Maßnahme", $"Dieser Programmbereich stellt den EMAW-Datenverkehr der Maßnahme dar"),
					new PagePermissionNameModel($"emawPostfachPage", $"EMAW-Verlauf Teilnehmer", $"Dieser Programmbereich stellt den EMAW-Datenverkehr der Teilnehmer dar")
				};
			}
			else if (PageType == typeof(LeistungenPage))
			{
				// The unbracketed id covers documentation for a single person, [Global] covers
				// several persons and [Auftrag] covers an order.
				return new[]
				{
					new PagePermissionNameModel($"LeistungenPage[Global]", $"Leistungsdokumentation (mehrere Personen)", $"Dieser Programmbereich gestattet das Dokumentieren von erbrachten Leistungen."),
					new PagePermissionNameModel($"LeistungenPage[Auftrag]", $"Leistungsdokumentation (Auftrag)", $"Dieser Programmbereich gestattet das Dokumentieren von erbrachten Leistungen."),
					new PagePermissionNameModel($"LeistungenPage", $"Leistungsdokumentation (einzelne Person)", $"Dieser Programmbereich gestattet das Dokumentieren von erbrachten Leistungen.")
				};
			}
			else if (PageType == typeof(PostfachPage))
			{
				// Matches GetName, where a true bool or an EMAW message gives [Emaw] and anything
				// else gives [Mail].
				return new[]
				{
					new PagePermissionNameModel($"{pagename}[Emaw]", $"EMAW-Postfach", $"Dieser Programmbereich stellt den EMAW-Datenaustausch in Form eines Postfaches dar"),
					new PagePermissionNameModel($"{pagename}[Mail]", $"Postfach", $"Dieser Programmbereich dient dem internen Nachrichtenaustausch")
				};
			}
			else if (PageType == typeof(StatistikPage))
			{
				// Produces one lazy right per Statistiken value, built the same way as the entry
				// types above.
				return Enum.GetValues(typeof(StatistikPage.Statistiken)).OfType<StatistikPage.Statistiken>().Select(x =>
				{
					string RightId = $"{pagename}[{x}]";
					string RightName = x.GetEnumDescription();
					// The two balance statistics are feminine nouns and take "der X". The others
					// take the genitive "des Xs".
					string description = ((x == StatistikPage.Statistiken.Beendigungsbilanz || x == StatistikPage.Statistiken.Verbleibsbilanz) 
							? $"Dieser Programmbereich zeigt die statistische Auswertung der {x.GetEnumDescription()}" 
							: $"Dieser Programmbereich zeigt die statistische Auswertung des {x.GetEnumDescription()}s");

					return new PagePermissionNameModel(RightId, RightName, description);
				});
			}
			else if (PageType == typeof(VerlaufsbeobachtungPage))
			{
				// Each id embeds the Beobachtungen member name, the same form GetName produces
				// when it casts its first argument.
				return new[]
				{
					new PagePermissionNameModel($"{pagename}[{VerlaufsbeobachtungPage.Beobachtungen.Verlaufsbeobachtung}]", VerlaufsbeobachtungPage.Beobachtungen.Verlaufsbeobachtung.GetEnumDescription(), $"Dieser Programmbereich bietet einen Überblick über den Verlauf einer Maßnahme"),
					new PagePermissionNameModel($"{pagename}[{VerlaufsbeobachtungPage.Beobachtungen.VerlaufsbeobachtungABH}]", VerlaufsbeobachtungPage.Beobachtungen.VerlaufsbeobachtungABH.GetEnumDescription(), $"Dieser Programmbereich bietet einen Überblick über den Verlauf einer abH Maßnahme"),
					new PagePermissionNameModel($"{pagename}[{VerlaufsbeobachtungPage.Beobachtungen.VerlaufsbeobachtungBVB}]", VerlaufsbeobachtungPage.Beobachtungen.VerlaufsbeobachtungBVB.GetEnumDescription(), $"Dieser Programmbereich bietet einen Überblick über den Verlauf einer BvB Maßnahme")
				};
			}
			else if (PageType == typeof(BibliothekPage))
			{
				// Same per-call context as above; it is disposed when this branch returns.
				using var dataContext = ConnectionManager.NewDataContext();

				// Only undeleted categories with KategorieArt 0 become libraries, keyed with '#'
				// before the ID, e.g. BibliothekPage[#12]. ToArray materializes them, so the
				// Concat with the eight fixed library variants runs in memory after the context is
				// gone.
				return dataContext.Dokumentkategorien.Where(x => x.KategorieArt == 0 && !x.TechDaten.Geloescht).Select(x => new {x.ID, Titel = x.Bezeichnung}).ToArray().Select(x => new PagePermissionNameModel($"{pagename}[#{x.ID}]", $"Bibliothek: {x.Titel}", $"Dieser Programmbereich entspricht einer selbst angelegten Online-Dokumentenbibliothek"))
					.Concat(new[] { new PagePermissionNameModel($"{pagename}[Dokumentensuche]", $"Bibliothek: Dokumentensuche", $"Dieser Programmbereich ermöglicht es in den angelegten Onlinebibliotheken nach Dateien zu suchen"),
						new PagePermissionNameModel($"{pagename}[Teilnehmer]", $"Bibliothek: Teilnehmer", $"Dieser Programmbereich entspricht den Dokumenten der Teilnehmer erreichbar über den ausgewählten Teilnehmer im Teilnehmerfilter"),
						new PagePermissionNameModel($"{pagename}[Lokal]", $"Bibliothek: Lokal", $"Dieser Programmbereich entspricht der Lokalen-Dokumentenbibliothek"),
						new PagePermissionNameModel($"{pagename}[Teilnehmer(Global)]", $"Bibliothek: Teilnehmer(Global)", $"Dieser Programmbereich entspricht den Dokumenten der Teilnehmer erreichbar über die Verwaltung"),
						new PagePermissionNameModel($"{pagename}[TeilnehmerStammdaten(Global)]", $"Bibliothek: TeilnehmerStammdaten(Global)", $"Dieser Programmbereich entspricht den Dokumenten in den Teilnehmerstammdaten erreichbar über die Verwaltung"),
						new PagePermissionNameModel($"{pagename}[TeilnehmerStammdaten]", $"Bibliothek: TeilnehmerStammdaten", $"Dieser Programmbereich entspricht den Dokumenten in den Teilnehmerstammdaten erreichbar über den ausgewählten Teilnehmer im Teilnehmerfilter"),
						new PagePermissionNameModel($"{pagename}[Auswahl]", $"Bibliothek: Auswahl", $"Dieser Programmbereich entspricht der Dateiauswahl (Datei öffnen/Datei Speichern)"),
						new PagePermissionNameModel($"{pagename}[Aufträge]", $"Bibliothek: Aufträge", $"Dieser Programmbereich entspricht einer Online-Dokumentenbibliothek vom Typ Aufträge")});
			}
			else if (PageType == typeof(GruppenzuordnungPage))
			{
				// Produces one configuration right per group kind: Teilnehmer, Mitglied,
				// Mitarbeiter and Fall.
				return new[]
				{
					new PagePermissionNameModel($"{pagename}[{GruppenArt.Teilnehmer}]", $"Teilnehmergruppen konfigurieren", $"Dieser Programmbereich enthält die Gruppen dennen Teilnehmer zugeordnet werden können"),
					new PagePermissionNameModel($"{pagename}[{GruppenArt.Mitglied}]", $"Mitgliedergruppen konfigurieren", $"Dieser Programmbereich enthält die Gruppen dennen Mitglieder zugeordnet werden können"),
					new PagePermissionNameModel($"{pagename}[{GruppenArt.Mitarbeiter}]", $"Mitarbeitergruppen konfigurieren", $"Dieser Programmbereich enthält die Gruppen dennen Mitarbeiter zugeordnet werden können"),
					new PagePermissionNameModel($"{pagename}[{GruppenArt.Fall}]", $"Fallgruppen konfigurieren", $"Dieser Programmbereich enthält die Gruppen dennen Fälle zugeordnet werden können")
				};
			}
			else if (PageType == typeof(GruppeBearbeitenPage))
			{
				// Covers the same four group kinds for editing. GetName takes the kind from the
				// first argument.
				return new[]
				{
					new PagePermissionNameModel($"{pagename}[{GruppenArt.Teilnehmer}]", $"Teilnehmergruppe bearbeiten", $"In diesem Programmbereich kann eine Teilnehmergruppe konfiguriert werden"),
					new PagePermissionNameModel($"{pagename}[{GruppenArt.Mitglied}]", $"Mitgliedergruppe bearbeiten", $"In diesem Programmbereich kann eine Mitgliedergruppe konfiguriert werden"),
					new PagePermissionNameModel($"{pagename}[{GruppenArt.Mitarbeiter}]", $"Mitarbeitergruppe bearbeiten", $"In diesem Programmbereich kann eine Mitarbeitergruppe konfiguriert werden"),
					new PagePermissionNameModel($"{pagename}[{GruppenArt.Fall}]", $"Fallgruppe bearbeiten", $"In diesem Programmbereich kann eine Fallgruppe konfiguriert werden")
				};
			}
			else if (PageType == typeof(SdPersonPage))
			{
				// [Teilnehmer(Global)] is the page opened with arguments, which need not show the
				// person in the filter. [Teilnehmer] is the page opened without arguments, showing
				// the filter's current person.
				return new[]
				{
					new PagePermissionNameModel($"{pagename}[Teilnehmer(Global)]", $"Teilnehmer Stammdaten (Global)", $"Dieser Programmbereich enthält die allgemeinen Informationen zu einer Person (In diesem Programmbereich handelt es sich dabei NICHT umbedingt um die Person die aktuell im Teilnehmerfilter ausgewählt ist)"),
					new PagePermissionNameModel($"{pagename}[Teilnehmer]", $"Teilnehmer Stammdaten (Aktuell)", $"Dieser Programmbereich enthält die allgemeinen Informationen zu einer Person (In diesem Programmbereich handelt es sich dabei um die Person die aktuell im Teilnehmerfilter ausgewählt ist)"),
				};
			}
			else if (PageType == typeof(ChangesOverviewPage))
			{
				// GetName chooses [Auftrag] when the first argument is true and [Teilnehmer]
				// otherwise.
				return new[]
				{
					new PagePermissionNameModel($"{pagename}[Auftrag]", $"Qualifizierungslogbuch Maßnahme", $"Dieser Programmbereich bietet eine Übersicht über die letzten im Bereich Qualifizierung gemachten Änderungen bei den Teilnehmern in der aktiven Maßnahme, in einem einstellbaren Zeitraum"),
					new PagePermissionNameModel($"{pagename}[Teilnehmer]", $"Qualifizierungslogbuch Teilnehmer", $"Dieser Programmbereich bietet eine Übersicht über die letzten im Bereich Qualifizierung gemachten Änderungen beim aktiven Teilnehmer, in einem einstellbaren Zeitraum"),
				};
			}
			else
			{
				// Fallback for page types that have a single, unbracketed right.
				using var dataContext = ConnectionManager.NewDataContext();

				// Looks up a stored object row whose Objectname equals the type name exactly and
				// whose Objecttype is 0, reading only its display name and description.
				var ob = dataContext.Objects.Where(x => x.Objectname == pagename && x.Objecttype == 0).Select(x => new { Titel = x.Displayname, x.Description }).FirstOrDefault();

				if (ob == null)
				{
					// With no stored row, the page itself is created to read its rights texts.
					// This is only tried on the dispatcher thread, because the page is a UI
					// element tied to the thread that creates it. Other threads get an empty list.
					if (Application.Current.Dispatcher.CheckAccess())
					{
						// The type needs a public parameterless constructor and must derive from
						// BasePage, otherwise Activator or the cast throws.
						var obPage = (BasePage)Activator.CreateInstance(PageType);
						return [new PagePermissionNameModel(pagename, obPage.RightsTitle, obPage.RightsDescription)];
					}
					else return [];
				}

				return [new PagePermissionNameModel(pagename, ob.Titel, ob.Description)];
			}
		}
		#region IPageRightsManager-Implementierung

		/// <summary>
		/// Computes the id of a page about to be opened, from its type and the arguments it will be
		/// opened with. Several branches read Params[0] without a length check, so those page types
		/// need at least one argument or indexing throws.
		/// </summary>
		string IPageRightsManager.GetName(Type NewPageType, object[] Params)
		{

			// With inherit set to false, an attribute declared only on a base class is ignored.
			// Single throws if the attribute occurs more than once.
			string name = NewPageType.IsDefined(typeof(PermissionAttribute), false) ? (NewPageType.GetCustomAttributes(typeof(PermissionAttribute), false).Single() as PermissionAttribute).Id : NewPageType.Name;
			if (NewPageType == typeof(CustomPage))
			{
				// A ribbon view model supplies its iD. Any other value is inserted through string
				// formatting, so an argument 7 appends [7].
				if (Params[0] is CustomPageRibbonViewModel)
				{
					name += "[" + ((CustomPageRibbonViewModel)Params[0]).iD + "]";
				}
				else
				{
					name += $"[{Params[0]}]";
				}
			}
			else if (NewPageType == typeof(EintraegePage))
			{
				// The explicit check replaces the null-unboxing failure of the cast below with a
				// readable message.
				if (Params[0] == null) throw new Exception("Eintragstyp darf nicht Null sein.");
				name += "[" + ((Eintragstypen)Params[0]).ToString() + "]";
			}
			else if (NewPageType == typeof(emawPostfachPage))
			{
				// The base name is replaced entirely: the helper builds the whole id from the
				// arguments, with null passed for the page.
				name = PostfachPageBase.GetPageName(Params, null);
			}
			else if (NewPageType == typeof(LeistungenPage))
			{
				name = LeistungenPage.GetPageName(Params, null);
			}
			else if (NewPageType == typeof(PostfachPage))
			{
				// A bool true selects the EMAW box, and a Message selects by IsEmawMessage. Any
				// other value defaults to [Mail].
				if (Params[0] is bool)
				{
					name += (bool)Params[0]
						? $"[Emaw]"
						: $"[Mail]";
                }
                else if(Params[0] is Message msg)
                {
                    name += (msg.IsEmawMessage) ? "[Emaw]" : "[Mail]";
                }
				else
				{
					name += $"[Mail]";
				}
			}
			else if (NewPageType == typeof(StatistikPage))
			{
				// Same null guard as for entry types, ahead of the enum cast.
				if (Params[0] == null) throw new Exception("Statistiktyp darf nicht Null sein.");
				name += "[" + ((StatistikPage.Statistiken)Params[0]).ToString() + "]";
			}
			else if (NewPageType == typeof(VerlaufsbeobachtungPage))
			{
				if (Params[0] == null) throw new Exception("Beobachtungstyp darf nicht Null sein.");
				name += $"[{(VerlaufsbeobachtungPage.Beobachtungen)Params[0]}]";
			}
			else if (NewPageType == typeof(BibliothekPage))
			{
				// The library helper supplies the bracket content from the arguments.
				name += $"[{BibliothekPage.GetRightsName(Params)}]";
			}
			else if (NewPageType == typeof(GruppenzuordnungPage))
			{
				// Like the mailbox case, the helper returns the complete id.
				name = GruppenzuordnungPage.GetPageName(Params, null);
			}
			else if (NewPageType == typeof(GruppeBearbeitenPage))
			{
				// First throws on an empty argument list, and the cast throws if the argument is
				// not a GruppenArt.
				name += $"[{((GruppenArt)Params.First()).ToString()}]";
			}
			else if (NewPageType == typeof(SdPersonPage))
			{
				// Any argument at all, whatever its value, selects the global variant.
				if (Params.Any())
				{
					name += $"[Teilnehmer(Global)]";
				}
				else
				{
					name += $"[Teilnehmer]";
				}
			}
			else if (NewPageType == typeof(ChangesOverviewPage))
			{
				// Any guards the index, and a non-bool first argument makes the cast throw.
				// Example: [true] gives ChangesOverviewPage[Auftrag], while [] or [false] gives
				// [Teilnehmer].
				name +=  $"[{(Params.Any() && (bool)Params[0] ? "Auftrag": "Teilnehmer")}]";
			}

			// For every page type not listed above, the base name is returned unchanged.
			return name;
		}

		/// <summary>
		/// Public entry to the explicitly implemented interface method, usable without casting to
		/// IPageRightsManager.
		/// </summary>
		public string GetNameExtern(Type NewPageType, object[] Params)
		{
			return ((IPageRightsManager)this).GetName(NewPageType, Params);
		}

		/// <summary>
		/// Builds the id from a live page, reading the mode from the page or its view model instead
		/// of from arguments. With a command it adds '#' and the command name, giving a
		/// command-level right. The else-if chain stops at the first match, so the order of checks
		/// decides which branch a page takes.
		/// </summary>
		public static string GetName(BasePageCore page, RoutedCommand Command = null)
		{
            var Type = page.GetType();
            
            var name = Type.IsDefined(typeof(PermissionAttribute), false) ? (Type.GetCustomAttributes(typeof(PermissionAttribute), false).Single() as PermissionAttribute).Id
            :
            Type.Name;
            #region Teilnehmerlisten
			// A participant list bound to a custom page gets a CustomPage suffix with the Guid in
			// N format (32 hex digits, no hyphens).
			if (page is TeilnehmerListen teilnehmerListenPage && teilnehmerListenPage.ViewModel.CustomPageId != null)
			{
				name += $"[CustomPage|{teilnehmerListenPage.ViewModel.CustomPageId.Value:N}]";
			}
			else 
				#endregion
			if (page is Priletra.life.Content.Orga.Ressourcen.Views.ResourcesPage  resourcesPage && resourcesPage.CustomPageId != null)
            {
				// Same CustomPage suffix for a resources page bound to a custom page.
				name += $"[CustomPage|{resourcesPage.CustomPageId.Value:N}]";
			}
			else if (page is CustomPage listPage)
			{
				// A null Page yields empty brackets, e.g. CustomPage[].
				name += $"[{listPage.Page?.TableID}]";
			}
			else if (page is EintraegePage)
			{
				name += $"[{(page as EintraegePage).ViewModel.Entrytype.ToString()}]";
			}
			else if (page is PostfachPageBase)
			{
				// This check comes before the PostfachPage branch, so a page matching both takes
				// only this one.
				name = PostfachPageBase.GetPageName(null, page);
			}
			else if (page is PostfachPage)
			{
				// IsNotEmawMailBox true gives [Mail] and false gives [Emaw], mirroring the bool
				// argument of the interface GetName.
				name += (page as PostfachPage).IsNotEmawMailBox
						? $"[Mail]"
						: $"[Emaw]";
			}
			else if (page is LeistungenPage)
			{
				name = LeistungenPage.GetPageName(null, page);
			}
			else if (page is StatistikPage)
			{
				name += $"[{(page as StatistikPage).ViewModel.Modus.ToString()}]";
			}
			else if (page is VerlaufsbeobachtungPage)
			{
				name += $"[{(page as VerlaufsbeobachtungPage).Modus.ToString()}]";
			}
			else if (page is BibliothekPage)
			{
				name += $"[{(page as BibliothekPage).GetRightsName()}]";
			}
			else if (page is GruppenzuordnungPage)
			{
				name = GruppenzuordnungPage.GetPageName(null, page);
			}
			else if (page is GruppeBearbeitenPage)
			{
				name += $"[{(page as GruppeBearbeitenPage).GruppenArt.ToString()}]";
			}
			else if (page is SdPersonPage)
			{
				// A page not showing the current participant maps to the global variant, matching
				// a page opened with arguments.
				if (!(page as SdPersonPage).IsActualTeilnehmer)
				{
					name += $"[Teilnehmer(Global)]";
				}
				else
				{
					name += $"[Teilnehmer]";
				}
			}
			else if (page is ChangesOverviewPage)
			{
				// Order mode maps to Auftrag, otherwise Teilnehmer, matching the bool argument of
				// the interface GetName.
				name +=  $"[{((ChangesOverviewPage)page).ViewModel.IsAuftragModus switch{ true => "Auftrag", false => "Teilnehmer"}}]";
			}

			// Without a command, the page-level id is the result.
			if (Command == null) return name;
			string s = Command.Name;
			// A command name with exactly three '|'-separated parts keeps only the first, so
			// "A|B|C" becomes "A". Any other part count keeps the whole name.
			if (s.Split('|').Length == 3) s = s.Split('|')[0];
			if (page is PostfachPage)
			{
				// Mailbox command names carry two variants separated by ';': index 0 for the EMAW
				// box and index 1 for the mail box. A mail box therefore needs a ';' in the name,
				// or index 1 throws.
				string[] cname = s.Split(';');
				// If the variant for the current mode is blank, the page-level id is returned
				// without a command suffix.
				if (string.IsNullOrWhiteSpace((page as PostfachPage).IsNotEmawMailBox ? cname[1] : cname[0])) return name;
				// Example: a command named "A;B" yields the page id plus "#B" on a mail box and
				// "#A" on an EMAW box.
				return name + "#" + (((page is PostfachPage) && (page as PostfachPage).IsNotEmawMailBox) ? cname[1] : cname[0]);
			}
			else return name + "#" + s;
		}

		/// <summary>
		/// The extra parameters are ignored; only the page type determines the permission.
		/// </summary>
		public Raldero.Infrastructure.Security.ViewPermission GetViewPermission(Type pageType, params object[] parameter)
		{
			return PermissionManager.GetViewPermission(pageType);
		}

		/// <summary>
		/// Unwraps the permission into its object id and responsibility kind and delegates to the
		/// overload taking those two values.
		/// </summary>
		public bool AllowViewPage(Raldero.Infrastructure.Security.ViewPermission viewPermission)
		{
			return AllowViewPage(viewPermission.ObjectId, viewPermission.Zuständigkeitsart);
		}

		/// <summary>
		/// Same unwrapping, for the right to change permissions.
		/// </summary>
		public bool AllowChangeRights(Raldero.Infrastructure.Security.ViewPermission viewPermission)
		{
			return AllowChangeRights(viewPermission.ObjectId, viewPermission.Zuständigkeitsart);
		}

		/// <summary>
		/// Same unwrapping, for the right to save the page.
		/// </summary>
		public bool AllowSavePage(Raldero.Infrastructure.Security.ViewPermission viewPermission)
		{
			return AllowSavePage(viewPermission.ObjectId, viewPermission.Zuständigkeitsart);
		}
		#endregion

		/// <summary>
		/// Setting the last account load time to DateTime.MinValue makes it earlier than any real
		/// timestamp, marking the accounts as not loaded.
		/// </summary>
		public void KontenRefresh()
		{
			_LastKontoload = DateTime.MinValue;
		}
	}
}
