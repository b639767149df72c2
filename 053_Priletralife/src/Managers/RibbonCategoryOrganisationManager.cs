/*
 * Defines the ORGANISATION ribbon tab: the client, administration, personal organisation and
 * interfaces groups with their commands. BuildRibbonItems creates each command through AddCommand
 * under a RibbonCommandIdentifier. CreateDefaultRibbonCategory then fetches commands by those
 * identifiers with GetCommands and arranges them into four groups. Some identifiers point to a
 * sub-menu or split button whose children were added just before it, so the order of the
 * AddCommand calls matters. Two client-related group and address entries are added only when the
 * club module is licensed.
 */
using Raldero.Components.Ribbon.Customization;
using System;

namespace Priletra.life.Managers
{
	public class RibbonCategoryOrganisationManager : RibbonCategoryManagerBase
	{
		public RibbonCategoryOrganisationManager(RibbonConfigurationManager MainManager)
		  : base(MainManager)
		{
		}

		/// <summary>
		/// Builds the default layout only from identifiers. Each group gets a title, a true flag,
		/// an icon key and the commands returned by GetCommands. The commands themselves come from
		/// the BuildRibbonItems calls.
		/// </summary>
		public override RibbonCategory CreateDefaultRibbonCategory()
		{
			var groupMandant = new RibbonGroup(
				"Mandant",
				true,
				"company-building",
				GetCommands(
					RibbonCommandIdentifier.MandantStammdaten,
					RibbonCommandIdentifier.MandantPersonal
				)
			);

			// This group lists the GruppenverwaltungSub and AdressverwaltungSplit container
			// identifiers rather than their children. The single group and address entries
			// therefore appear only inside those two menus.
			var groupVerwaltung = new RibbonGroup(
				"Verwaltung",
				true,
				"settings-user-group",
				GetCommands(
					RibbonCommandIdentifier.GruppenverwaltungSub,
					RibbonCommandIdentifier.AdressverwaltungSplit,
					RibbonCommandIdentifier.Ressourcen,
					RibbonCommandIdentifier.Ablaufpläne,
					RibbonCommandIdentifier.KurseUnterrichte
				)
			);

			var groupEigenorganisation = new RibbonGroup(
				"Eigenorganisation",
				true,
				"mail-back-filled",
				GetCommands(
					RibbonCommandIdentifier.Postfach,
					RibbonCommandIdentifier.Termine,
					RibbonCommandIdentifier.Aufgaben,
					RibbonCommandIdentifier.FristenUser
				)
			);

			// EmawVerlaufMandant and PriletraLifeOnline are not registered in this class, so they
			// must come from another manager before this layout is resolved.
			var groupInterfaces = new RibbonGroup(
				"Schnittstellen",
				true,
				"internet-link",
				GetCommands(
					RibbonCommandIdentifier.EmawVerlaufMandant,
					RibbonCommandIdentifier.Kursnet,
					RibbonCommandIdentifier.PriletraLifeOnline
				)
			);

			// The groups appear on the tab in the order of this collection expression: Mandant,
			// Verwaltung, Eigenorganisation, Schnittstellen.
			return new RibbonCategory("ORGANISATION", true,
				[
					groupMandant,
					groupVerwaltung,
					groupEigenorganisation,
					groupInterfaces
				]
			);
		}


		/// <summary>
		/// Each helper only adds commands and none reads another helper's results. Inside
		/// CreateGroupVerwaltungCommands, however, each child must be added before the container
		/// that fetches it.
		/// </summary>
		public override void BuildRibbonItems()
		{
			CreateGroupMandantCommands();
			CreateGroupVerwaltungCommands();
			CreateGroupEigenorganisationCommands();
			CreateGroupInterfacesCommands();
		}

		private void CreateGroupMandantCommands()
		{
			AddCommand(
				RibbonCommandIdentifier.MandantStammdaten,
				new RibbonCommand("Stammdaten", "company-building",
					"Mandantenstammdaten", "In diesem Programmbereich können Sie auf die allgemeinen Daten Ihres Unternehmens zugreifen.",
					MainCommands.MandantStammdatenCommand)
			);

			AddCommand(RibbonCommandIdentifier.MandantPersonal,
				new RibbonCommand("Mitarbeiter", "people-employees-company", "Mitarbeiterliste",
					"Dieser Programmbereich enthält die Liste aller Mitarbeiter Ihres Unternehmens.",
					MainCommands.MandantPersonalCommand)
			);
		}

		private void CreateGroupVerwaltungCommands()
		{
			// All four group-administration entries run the same MainCommands.TnGruppenCommand.
			// Only the trailing value ("TN", "FÄLLE", "MA", "MITGLIEDER") tells them apart.
			AddCommand(RibbonCommandIdentifier.GruppenverwaltungTn,
				new RibbonCommand("Gruppenverwaltung (Teilnehmer)", "settings-user-group",
					"Gruppenverwaltung für Teilnehmer", "Der Programmbereich dient der Verwaltung von Teilnehmergruppen.",
					MainCommands.TnGruppenCommand, "TN")
			);
			AddCommand(RibbonCommandIdentifier.GruppenverwaltungFälle,
				new RibbonCommand("Gruppenverwaltung (Fälle)", "settings-user-group-orange",
					"Gruppenverwaltung für Fälle", "Der Programmbereich dient der Verwaltung von Fallgruppen.",
					MainCommands.TnGruppenCommand, "FÄLLE")
			);
			AddCommand(RibbonCommandIdentifier.GruppenverwaltungMa,
				new RibbonCommand("Gruppenverwaltung (Mitarbeiter)", "settings-user-group-green",
					"Gruppenverwaltung für Mitarbeiter", "Der Programmbereich dient der Verwaltung von Mitarbeitergruppen.",
					MainCommands.TnGruppenCommand, "MA")
			);
			// Without the club licence, nothing is added under GruppenverwaltungMgl. The
			// sub-command below still asks for that identifier.
			if (Licensing.IsLicensed(Licensing.Modules.club))
				AddCommand(RibbonCommandIdentifier.GruppenverwaltungMgl,
					new RibbonCommand("Gruppenverwaltung (Mitglieder)", "settings-user-group-gray",
						"Gruppenverwaltung für Mitglieder", "Der Programmbereich dient der Verwaltung von Mitgliedergruppen.",
						MainCommands.TnGruppenCommand, "MITGLIEDER")
				);
			// Added after the three or four entries above, because GetCommands looks them up by
			// identifier while this sub-command is being built.
			AddCommand(RibbonCommandIdentifier.GruppenverwaltungSub,
				new RibbonSubCommand(
					"Gruppenverwaltung", "settings-user-group",
					"Gruppenverwaltung",
					"Die Programmbereiche dienen der Verwaltung von Teilnehmern, Mitarbeitern, Fällen und Mitgliedern.",
					GetCommands(
						RibbonCommandIdentifier.GruppenverwaltungTn,
						RibbonCommandIdentifier.GruppenverwaltungFälle,
						RibbonCommandIdentifier.GruppenverwaltungMa,
						RibbonCommandIdentifier.GruppenverwaltungMgl
					)
				)
			);

			// The four address entries must be added before AdressverwaltungSplit below, which
			// fetches them by identifier. AdressverwaltungMgl is added only with the club licence.
			AddCommand(RibbonCommandIdentifier.AdressverwaltungTn,
			new RibbonCommand("Teilnehmer", "address-book-business-user-group-blue", "Teilnehmeradressen",
				"Der Programmbereich zeigt eine Übersicht von allen Tn und deren Stammdaten.",
				MainCommands.TeilnehmerCommand)
		);
			AddCommand(RibbonCommandIdentifier.AdressverwaltungFälle,
				new RibbonCommand("Fälle", "address-book-business-user-group-orange", "Adressen der Fälle",
					"Der Programmbereich zeigt eine Übersicht von allen Fällen und deren Stammdaten.",
					MainCommands.FallCommand)
			);
			if (Licensing.IsLicensed(Licensing.Modules.club))
				AddCommand(RibbonCommandIdentifier.AdressverwaltungMgl,
					new RibbonCommand("Mitglieder", "address-book-business-user-group-gray", "Adressen der Mitglieder",
						"Der Programmbereich zeigt eine Übersicht auf allen Mitgliedern (nur Personen) und deren Stammdaten.",
						MainCommands.MitgliederCommand)
				);
			AddCommand(RibbonCommandIdentifier.AdressverwaltungKontakte,
				new RibbonCommand("Adressen/Kontakte", "address-book-business-user-group", "Kontakte",
					"Der Programmbereich zeigt eine Übersicht der Adressbücher und die enthaltenen Kontakte.",
					MainCommands.AdressenCommand)
			);
			// The main part of the split button runs MainCommands.AdressenCommand, the same
			// command as the Kontakte entry. The drop-down lists the four address identifiers.
			AddCommand(RibbonCommandIdentifier.AdressverwaltungSplit, new RibbonSplitCommand(
				"Adressverwaltung", "address-book-business-user-group",
				"Adressverwaltung",
				"Der Programmbereich zeigt eine Übersicht der Adressbücher und die enthaltenen Kontakte.",
				MainCommands.AdressenCommand,
				GetCommands(
					RibbonCommandIdentifier.AdressverwaltungTn,
					RibbonCommandIdentifier.AdressverwaltungFälle,
					RibbonCommandIdentifier.AdressverwaltungMgl,
					RibbonCommandIdentifier.AdressverwaltungKontakte
				)
			));

			// This overload takes an extra text after the description, here the note that orders
			// and participants can book resources. The description itself spans two lines through
			// Environment.NewLine.
			AddCommand(RibbonCommandIdentifier.Ressourcen,
				new RibbonCommand("Ressourcen", "resource", "Ressourcen",
					"Konfigurieren Sie die Ressourcenarten und Verwalten Sie Ihre Ressourcen." + Environment.NewLine + "Ressourcen können Dienstwagen, Arbeitsstellen, Lehrmittel, Räume etc. sein.",
					"Aufträge und Tn können Ressourcen buchen",
					MainCommands.RessourcenCommand)
			);
			AddCommand(RibbonCommandIdentifier.Ablaufpläne,
				new RibbonCommand("Ablaufpläne", "delivery-list", "Ablaufpläne",
					"Ablaufpläne als Grundlage für Ablaufplanung, Kurse und Unterrichte.",
					"Auswirkung auf Ablaufplanung, Bausteine und Abschnitte, Kurse und Unterrichte",
					MainCommands.LehrpläneCommand)
			);
			AddCommand(RibbonCommandIdentifier.KurseUnterrichte,
				new RibbonCommand("Kurse und Unterrichte", "class-filled", "Kurse und Unterrichte",
					"Durchgeführte Kurse oder Unterrichte inklusive Kurs-/bzw. Klassenbuch.",
					"Auswirkung auf Unterrichte",
					MainCommands.UnterrichteCommand)
			);
		}

		private void CreateGroupEigenorganisationCommands()
		{
			AddCommand(RibbonCommandIdentifier.Postfach,
				new RibbonCommand("Postfach", "mail-back-filled", "Ihr Postfach",
					"Das Postfach für interne Nachrichten zwischen den Benutzern.",
					MainCommands.PostfachCommand)
			);
			AddCommand(RibbonCommandIdentifier.Termine,
				new RibbonCommand("Termine", "appointment", "Ihr Terminkalender",
					"Der Terminkalender für Ihre Termine.",
					MainCommands.KalenderCommand)
			);
			AddCommand(RibbonCommandIdentifier.Aufgaben,
				new RibbonCommand("Aufgaben", "flag", "Ihre Aufgaben",
					"Übersicht über die Handlungsbedarfe, bei denen der aktuelle Benutzer zuständig sind.",
					MainCommands.AufgabenCommand)
			);
			// The Fristen page opens in FristenPageModes.User, which is passed after the command
			// in the same slot that the group entries use for their tag.
			AddCommand(RibbonCommandIdentifier.FristenUser,
				new RibbonCommand("Fristen", "alert-filled", "Ihre Fristen",
					"Übersicht über die Fristen, bei denen der aktuelle Benutzer zuständig sind.",
					MainCommands.FristenCommand, Priletra.life.Fristen.FristenPageModes.User)
			);

		}

		private void CreateGroupInterfacesCommands()
		{
			// The only interface command created in this class. It runs
			// MainCommands.MandantCommand with "KURSNET" as its trailing value.
			AddCommand(RibbonCommandIdentifier.Kursnet,
				new RibbonCommand("KURSNET Bildungsangebot", "BaLogoRedIcon", "KURSNET-Schnittstelle",
					"Hier erhalten Sie einen Überblick über Ihr Bildungsangebot und können dieses an das KURSNET der BA übertragen und dort veröffentlichen.",
					MainCommands.MandantCommand, "KURSNET")
			);
		}
	}
}
