/*
 * Handlers for the main window's commands in the library, finance, person, messaging and
 * administration areas. Most Executed handlers open a page in a new tab through
 * MainWindow.PageManager or NavigationProvider, picking the page type, title and argument array
 * from the command parameter; the export, import, user, security and messaging handlers first
 * close the application menu, and some then show a modal wizard. The CanExecute handlers share one
 * base test, a logged-in user plus a current Mandant, and add conditions from the active
 * participant registration, the active order or the user's flags. Some handlers build on others:
 * Anwesenheit runs the Mandant check before the order check, and MedDatSplit runs whichever of two
 * commands is available.
 */
using System;
using MsgBox = Raldero.Components.Dialogs.Msg;
using Priletra.life.Content.Allgemein;
using Priletra.life.Content.Faktura;
using Priletra.life.Content.Finanzen;
using Priletra.life.Content.Finanzen.Buchhaltung;
using Priletra.life.Content.Finanzen.Faktura;
using Priletra.life.Content.Finanzen.Faktura.Belegimport.Views;
using Priletra.life.Content.Finanzen.KontenKostenstellen;
using Priletra.life.Content.Finanzen.Reisekosten;
using Priletra.life.Content.MedDat;
using Priletra.life.Content.Personen;
using Priletra.life.Content.Personen.ArbeitslosenAkte;
using Priletra.life.Content.Personen.Medikation.Views;
using Priletra.life.Content.Sicherheit.Benutzer.Models;
using Priletra.life.Content.Sicherheit.Benutzer.Views;
using Priletra.life.Content.Sicherheit.Berechtigungen;
using Priletra.life.data.EntityClasses;
using Priletra.life.emawUi;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Navigation;
using Priletra.life.Pages.Finanzen.Reisekosten;
using Priletra.life.Resources;
using Priletra.Navigator;
using Raldero.Types.Enums;
using Raldero.Components.Dialogs;
using Raldero.Components.Windows;

namespace Priletra.life
{
    #region Main Application Commands

    public static partial class MainCommands
    {
        #region Bibliotheken konfigurieren

        /// <summary>
        /// Opens the library configuration page and hooks App.MainWindow.ConfigureLibraries to its
        /// changed event. The page's Regchanged flag records that the hook is in place, so if the
        /// same page instance comes back on a later call the handler is not attached twice, which
        /// would make ConfigureLibraries run twice per change.
        /// </summary>
        private static void BibliothekenKonfigCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // The as cast yields null when OpenPage returns anything other than a
            // BibliothekenKonfigurationPage, and then no event is hooked.
            var page = MainWindow.PageManager.OpenPage(
                typeof(BibliothekenKonfigurationPage),
                null, 
                "Bibliotheken konfigurieren",
                PageManager.NewTabOption.Open)
                as BibliothekenKonfigurationPage;

            if (page != null && !page.Regchanged)
            {
                page.changed += App.MainWindow.ConfigureLibraries;
                page.Regchanged = true;
            }
        }

        #endregion

        #region Bibliothekenübersicht

        private static void BibliothekenUebersichtCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // The tab title comes from the page's static GetTitle member instead of a literal.
            MainWindow.PageManager.OpenPage(typeof(BibliothekenOverviewPage), null, BibliothekenOverviewPage.GetTitle,
                PageManager.NewTabOption.Open);
        }

        #endregion

        #region Bibliothek

        /// <summary>
        /// Chooses the library view from the runtime type of the parameter. Null opens the general
        /// search with an empty argument array, a Dokumentkategorien passes its ID and name, an
        /// InterneBibliotheksarten value and a DevExpress EnumMemberInfo each pass a two-element
        /// array whose second element is false, and any other type throws.
        /// </summary>
        private static void BibliothekCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            switch (e.Parameter)
            {
                case null: //unspezifische Bibliothek
                    // An empty array, not null, is passed as the page arguments for the unspecific
                    // library.
                    MainWindow.PageManager.OpenPage(typeof(BibliothekPage), [], "Online-Bibliotheken durchsuchen", PageManager.NewTabOption.Open);
                    break;

                case Dokumentkategorien kategorie: //spezifische Bibliothek
                    // The category's Bezeichnung is used both as the second page argument and in
                    // the tab title.
                    MainWindow.PageManager.OpenPage(typeof(BibliothekPage), [kategorie.ID, kategorie.Bezeichnung], $"Bibliothek: {kategorie.Bezeichnung}", PageManager.NewTabOption.Open);
                    break;

                case InterneBibliotheksarten art:
                    var bitetitle = "Bibliothek: ";
                    // Maps the internal library kind to a title suffix: Stamm gives "Stammakte",
                    // AuftragStamm gives "Auftragsstammakte", PersUser gives the full name of the
                    // rights manager's current user, TeamAblage gives "Team", and any other member
                    // gives its enum name, so an unlisted member X yields "Bibliothek: X".
                    bitetitle += (art == InterneBibliotheksarten.Stamm ? "Stammakte" : (art == InterneBibliotheksarten.AuftragStamm ? "Auftragsstammakte" : (art == InterneBibliotheksarten.PersUser ? MainModule.GetRightsManager().User.FullName : (art == InterneBibliotheksarten.TeamAblage ? "Team" : art.ToString()))));
                    MainWindow.PageManager.OpenPage(typeof(BibliothekPage), [art, false],
                        bitetitle, PageManager.NewTabOption.Open);
                    break;
               
                // For enum member descriptors the page receives member.Id rather than the
                // descriptor itself, and the title uses member.Name.
                case DevExpress.Mvvm.EnumMemberInfo member:
                    string title = member.Name;
                    MainWindow.PageManager.OpenPage(typeof(BibliothekPage), [member.Id, false],
                        "Bibliothek: " + title, PageManager.NewTabOption.Open);
                    break;
                default:
                     // Null was matched by the first case, so e.Parameter is non-null here and
                     // GetType cannot throw a NullReferenceException.
                     throw new NotImplementedException($"The parameter type '{e.Parameter.GetType()}' is not implemented yet.");
            }
        }

        /// <summary>
        /// Every parameter needs a logged-in user and a current Mandant. Stamm additionally needs
        /// an active participant (TeilnehmerOperations.HasActive), and AuftragStamm needs an active
        /// order (AuftragContainer.HasAuftrag).
        /// </summary>
        private static void BibliothekCommandCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
        {
            if (e.Parameter is InterneBibliotheksarten)
            {
                if ((InterneBibliotheksarten) e.Parameter == InterneBibliotheksarten.Stamm)
                {
                    e.CanExecute = MainWindow.IsLoggedIn && (MainModule.ActMandant != null) &&
                                   MainModule.TeilnehmerOperations.HasActive;
                    return;
                }
                if ((InterneBibliotheksarten) e.Parameter == InterneBibliotheksarten.AuftragStamm)
                {
                    e.CanExecute = MainWindow.IsLoggedIn && (MainModule.ActMandant != null) &&
                                   AuftragContainer.HasAuftrag;
                    return;
                }
                // Other library kinds, like non-enum parameters below, get only the base login and
                // Mandant test.
                e.CanExecute = MainWindow.IsLoggedIn && (MainModule.ActMandant != null);
                return;
            }
            e.CanExecute = MainWindow.IsLoggedIn && (MainModule.ActMandant != null);
        }

        #endregion
        #region Leistungen

        private static void LeistungenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
        }

        #endregion

        #region Reisekosten

        private static void ReisekostenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(ReisekostenListePage),
                null, "Reisekostenabrechnungen", PageManager.NewTabOption.Open);
        }

        #endregion

        #region Buchungslisten

        private static void BuchungslistenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(BuchungslistenPage),
                null, "Buchungslisten", PageManager.NewTabOption.Open);
        }

        #endregion

        #region Leistungsfaktoren

        private static void LeistungsfaktorenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
        }

        #endregion
        #region Konten

        private static void KontenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof (KontenKostenstellenPage),
                                        null, "Konten und Kostenstellen", PageManager.NewTabOption.Open);
        }

        #endregion
        #region Geldtransfer

        private static void GeldtransferCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
        }

        #endregion

        #region Fakturierung

        private static void FakturierungCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // Unlike most handlers here, this one opens its page through NavigationProvider's
            // generic method rather than PageManager.OpenPage.
            NavigationProvider.NavigateToPage<FakturierungPage>("Rechnungsschreibung", PageManager.NewTabOption.Open);
        }

        #endregion

        #region Summen- und Saldenliste

        private static void SummenSaldenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof (SummenSaldenPage), null, SummenSaldenPage.GetTitle(),
                PageManager.NewTabOption.Open);
        }

        #endregion

        #region Primanota

        /// <summary>
        /// The parameter is unboxed straight to BookingViewType, so it must be a boxed value of
        /// that enum; null or another type throws at the cast before the switch is reached.
        /// </summary>
        private static void BuchungenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            switch ((BookingViewType) e.Parameter)
            {
                case BookingViewType.Primanota:
                    // Both handled views open the same BookingPage and pass the view type on as
                    // the page argument; only the tab title differs.
                    NavigationProvider.NavigateToPage<BookingPage>("Buchungen - Primanota", PageManager.NewTabOption.Open, (BookingViewType) e.Parameter);
                    break;

                case BookingViewType.Buchungskonto:
                    NavigationProvider.NavigateToPage<BookingPage>("Buchungen - Kontoblatt", PageManager.NewTabOption.Open, (BookingViewType)e.Parameter);
                    break;


                default:
                    // Any other BookingViewType member is rejected with NotSupportedException.
                    throw new NotSupportedException($"ViewType not supported: {e.Parameter}");
            }
        }
        #endregion

        #region Kontomanager

        private static void KontoauszugCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof (KontomanagerPage), null, "Kontomanager",
                PageManager.NewTabOption.Open);
        }

        #endregion

        #region Online-Banking

        private static void BankingCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof (OnlineBankingPage), null, "Online-Banking",
                                        PageManager.NewTabOption.Open);
        }

        #endregion
       
        #region OPOS

        private static void OposCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof (OposPage), null, "Offene Posten",
                                        PageManager.NewTabOption.Open);
        }

        #endregion
        #region Personal- und Projektkonto

        /// <summary>
        /// Matches the parameter's string form against "Personal", "Project" and "Cash", each
        /// mapped to an AccountTypes value and a tab title. A null parameter becomes null through
        /// ?. and, like any other unmatched string, leaves the handler without doing anything.
        /// </summary>
        private static void AccountCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            switch (e.Parameter?.ToString())
            {
                case "Personal":
                    NavigationProvider.NavigateToPage<AccountPage>("Personenkonto", PageManager.NewTabOption.Open, AccountTypes.Personal);
                    break;
                case "Project":
                    NavigationProvider.NavigateToPage<AccountPage>("Projektkonto", PageManager.NewTabOption.Open, AccountTypes.Project);
                    break;
                case "Cash":
                    NavigationProvider.NavigateToPage<AccountPage>("Kasse", PageManager.NewTabOption.Open, AccountTypes.Cash);
                    break;
            }
        }

        #endregion

        #region DATEV-Export

        private static void DatevExportCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // The application menu is closed before the modal wizard opens, because ShowDialog
            // blocks until the wizard is closed.
            MainWindow.CloseApplicationMenu();

            // The same wizard serves DATEV and HS exports; only the provider passed to its
            // constructor differs.
            new DatevAustauschWizard(DATEV.Provider.DATEV).ShowDialog();
        }

        #endregion

        #region Beleg-Import

        private static void BelegimportCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.CloseApplicationMenu();

            new BelegimportWizard().ShowDialog();
        }

        #endregion

        #region HS-Export

        private static void HsExportCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.CloseApplicationMenu();

            new DatevAustauschWizard(DATEV.Provider.HS).ShowDialog();
        }

        #endregion

        #region Web-Datenaustausch

        private static void WebExchangeCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.CloseApplicationMenu();

            // Only "DOSB" is handled; other or null parameters do nothing after the menu has been
            // closed.
            switch (e.Parameter?.ToString())
            {
                case "DOSB":
                    MainWindow.PageManager.OpenPage(typeof (DosbPage), null, "DOSB-Datenaustausch",PageManager.NewTabOption.Open);
                    break;
            }
        }

        #endregion

        #region Info

        private static void InfoCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // ToString is called without a null check, so a null parameter throws
            // NullReferenceException. All three modes open InfoPage with null arguments, and only
            // the tab title tells them apart; unknown modes throw ArgumentException.
            switch (e.Parameter.ToString())
            {
                case "Notfallinfo":
                    MainWindow.PageManager.OpenPage(typeof (InfoPage), null, "Notfallinformationen",
                        PageManager.NewTabOption.Open);
                    break;
                case "Personalbogen":
                    MainWindow.PageManager.OpenPage(typeof (InfoPage), null, "Personalbogen",
                        PageManager.NewTabOption.Open);
                    break;
                case "Medikationsblatt":
                    MainWindow.PageManager.OpenPage(typeof (InfoPage), null, "Medikationsblatt",
                        PageManager.NewTabOption.Open);
                    break;

                default:
                    throw new ArgumentException("The mode " + e.Parameter + " is not supported by the InfoPage-Class");
            }
        }

        #endregion

        #region Personalbogen

        /// <summary>
        /// Opens the same InfoPage with the same title as the "Personalbogen" case of
        /// InfoCommandExecuted.
        /// </summary>
        private static void PersonalbogenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof (InfoPage), null, "Personalbogen",
                PageManager.NewTabOption.Open);

        }
        #endregion

        #region Medizinische Stammdaten

        private static void MedDatCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof (MedDatPage), null, "Medizinische Stammdaten",
                PageManager.NewTabOption.Open);
        }

        /// <summary>
        /// Prefers the sick-note (AU) command when its CanExecute returns true and otherwise falls
        /// back to the medical master data command. The fallback is executed without a CanExecute
        /// check of its own.
        /// </summary>
        private static void MedDatSplitCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            if (AUBescheinigungenCommand.CanExecute(null))
            {
                AUBescheinigungenCommand.Execute(null);
                return;
            }
            MedDatCommand.Execute(null);
        }

        #endregion

        #region Medikation

        private static void MedikationCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof (MedikationenPage), null, "Medikation",
                PageManager.NewTabOption.Open);
        }

        #endregion

        #region Psychologische Betreuung

        private static void PsychologischeBetreuungCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // The entry type passed as the only page argument selects which entries EintraegePage
            // shows; the therapeutic handler below differs only in that value and the title.
            MainWindow.PageManager.OpenPage(typeof (EintraegePage), new object[] {Eintragstypen.Soziales},
                                        "Psychologische Betreuung", PageManager.NewTabOption.Open);
        }

        #endregion

        #region Therapeutische Betreuung

        private static void TherapeutischeBetreuungCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof (EintraegePage), new object[] {Eintragstypen.Therapeutisches},
                                        "Therapeutische Betreuung", PageManager.NewTabOption.Open);
        }

        #endregion

        #region Benutzerverwaltung

        private static void UsersCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.CloseApplicationMenu();
            // The Mitarbeiter mode selects the staff variant of UsersPage; the participant handler
            // below opens the same page in other modes.
            MainWindow.PageManager.OpenPage(typeof(UsersPage), new object[] { UsersPageMode.Mitarbeiter }, "Benutzerverwaltung",
                PageManager.NewTabOption.Open);
        }
        #endregion

        #region Ribbon konfigurieren
        private static void RibbonConfigurationCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(RibbonConfigurationPage), null, "Arbeitsbereiche konfigurieren",
                PageManager.NewTabOption.Open);
        }
        #endregion
        
        #region Benutzerverwaltung Teilnehmer

        private static void TnUsersCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.CloseApplicationMenu();

            // The parameter is upper-cased, so "tn", "Tn" and "TN" all match. A null parameter
            // throws on ToString, and values other than TN and MGL do nothing beyond closing the
            // menu.
            switch (e.Parameter.ToString().ToUpper())
            {
                case "TN": //Administration des Personenkreises
                    MainWindow.PageManager.OpenPage(typeof(UsersPage), new object[] { UsersPageMode.Teilnehmer }, "Benutzerverwaltung (Tn)", 
                        PageManager.NewTabOption.Open);
                    break;

                case "MGL": //Administration des Personenkreises
                    MainWindow.PageManager.OpenPage(typeof(UsersPage), new object[] { UsersPageMode.Mitglieder }, "Benutzerverwaltung (Mitglieder)",
                        PageManager.NewTabOption.Open);
                    break;
            }

        }

        #endregion

        #region Berechtigungen

        private static void SecurityCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.CloseApplicationMenu();
            MainWindow.PageManager.OpenPage(typeof (SecurityPage), null, "Berechtigungen",
                PageManager.NewTabOption.Open);
        }

        #endregion


        #region Logout

        private static void LogoutCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // The splash screen is shown before logout starts. LogoutAsync is not awaited, so the
            // handler returns while logout is still running; its second argument is true only when
            // the parameter's string form is exactly "CHANGE-ACTIVATION".
            MainModule.ActivateSplashScreen("Abmeldung wird ausgeführt...", true, true, SplashScreenPosition.CenterPage);
            IdentityManager.Instance.LogoutAsync(true, e.Parameter?.ToString() == "CHANGE-ACTIVATION", true);
        }
        #endregion

        #region Nachricht schreiben

        /// <summary>
        /// Starts from the base login and Mandant test. Only when that passes and the parameter is
        /// an EmawSendTypes value outside AllowedTypes does it also require an active registration
        /// with EmawAktiv set; parameters of other types and allowed send types keep the base
        /// result.
        /// </summary>
        private static void SendMessageCommandCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
        {
            e.CanExecute = MainWindow.IsLoggedIn && (MainModule.ActMandant != null);

            //Darf sender aktiv sein, darf nach Ihren Aktiv-Flags repekestiert werden?
            if (e.CanExecute)
            {
                // The && chain calls GetActiveRegistration only after HasActiveRegistration has
                // returned true.
                if (e.Parameter is EmawSendTypes && !AllowedTypes.Contains((EmawSendTypes) e.Parameter))
                {
                    e.CanExecute = MainModule.TeilnehmerOperations.HasActiveRegistration &&
                                   MainModule.TeilnehmerOperations.GetActiveRegistration().EmawAktiv;
                }
            }
        }

        /// <summary>
        /// Runs one of two flows. If the active registration has EMAW enabled and the parameter is
        /// null, a SpecialTyp or an EmawSendTypes, the wizard is built for that registration;
        /// otherwise the user first picks an order and the wizard is built for that order's ID.
        /// Both flows check the Emaw_NEW right on PostfachPage, show dlg.Err after a failed dialog
        /// and show a success message otherwise.
        /// </summary>
        private static void SendMessageCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.CloseApplicationMenu();

            if (MainModule.TeilnehmerOperations.HasActiveRegistration && MainModule.TeilnehmerOperations.GetActiveRegistration().EmawAktiv && (e.Parameter is SpecialTyp || e.Parameter is EmawSendTypes || e.Parameter == null) )
            {

                var v = MainModule.TeilnehmerOperations.GetActiveRegistration();
                // Without a registration or a rights manager the handler ends silently, with no
                // message.
                if (v == null || MainWindow.PageManager?.RightManager == null)
                    return;
                // Users lacking the Emaw_NEW right on PostfachPage get the standard no-access
                // notice, and no wizard opens.
                if (!MainWindow.PageManager.RightManager.AllowCommand(typeof(PostfachPage), "Emaw_NEW", null))
                {
                    MainWindow.PageManager.RightManager.ShowNoAccess();
                    return;
                }


                EmawWizardWindow dlg;

                if (e.Parameter == null)
                {
                    dlg = new EmawWizardWindow(v);
                }
                else
                {
                    // The outer condition limits a non-null parameter here to EmawSendTypes or
                    // SpecialTyp, so the SpecialTyp cast in the else arm always matches.
                    dlg = e.Parameter is EmawSendTypes
                                  ? new EmawWizardWindow(v, (EmawSendTypes) e.Parameter)
                                  : new EmawWizardWindow(v, (SpecialTyp) e.Parameter);
                }

                // ShowDialog returns a nullable bool. Only an explicit false counts as failure; a
                // null result is not equal to false and so reaches the success message, as true
                // does.
                var ret = dlg.ShowDialog();

                if (ret == false)
                {
                    // The error box appears only when the wizard left a non-blank Err; a plain
                    // cancel returns without a message.
                    if (!string.IsNullOrWhiteSpace(dlg.Err))
                        MsgBox.ShowThread("Ereignis erstellen", "Ereignis fehlerhaft", "Das erstellte Ereignis ist Fehlerhaft: " + dlg.Err, MsgButtons.OK, MsgIcons.Error);
                    return;
                }

                MsgBox.ShowThread("EMAW-Nachricht versenden", Strings.NachrichtErfolgreichErstellt, Strings.NachrichtErfolgreichErstelltDetails, MsgButtons.OK, MsgIcons.Check);
            }
            else
            {
                // The selection callback stores the chosen order's ID. The handler reads AuftragID
                // right after ShowSelectDialog returns, so it relies on the callback having run by
                // then; a null value means nothing was chosen and ends the handler.
                int? AuftragID = null;

                Dialog.ShowSelectDialog<Auftraege>(typeof(AuftraegePage), "Auftrag auswählen", delegate(Auftraege ChoosenAuftrag) { AuftragID = ChoosenAuftrag.ID; });

                if (AuftragID == null)
                    return;

                if (MainWindow.PageManager?.RightManager == null)
                    return;

                if (!MainWindow.PageManager.RightManager.AllowCommand(typeof(PostfachPage), "Emaw_NEW", null))
                {
                    MainWindow.PageManager.RightManager.ShowNoAccess();
                    return;
                }

                // In this flow a SpecialTyp or null parameter gets the constructor without a send
                // type; only EmawSendTypes is passed on.
                var dlg = e.Parameter is EmawSendTypes
                              ? new EmawWizardWindow(AuftragID.Value, (EmawSendTypes) e.Parameter)
                              : new EmawWizardWindow(AuftragID.Value);

                var ret = dlg.ShowDialog();

                if (ret == false)
                {
                    if (!string.IsNullOrWhiteSpace(dlg.Err))
                        MsgBox.ShowThread("Ereignis erstellen", "Ereignis fehlerhaft", "Das erstellte Ereignis ist Fehlerhaft: " + dlg.Err, MsgButtons.OK, MsgIcons.Error);
                    return;
                }

                MsgBox.ShowThread("EMAW-Nachricht versenden", Strings.NachrichtErfolgreichErstellt, Strings.NachrichtErfolgreichErstelltDetails, MsgButtons.OK, MsgIcons.Check);
            }
        }

        #endregion


        #region Aktive Massnahme
        /// <summary>
        /// Requires login, a Mandant and an active registration; tlnVerv is read only after
        /// HasActiveRegistration passes because &amp;&amp; short-circuits. Status 0 passes. Status
        /// 1 to 3 pass when the order's aftercare kind is not KeinZeitraum, or for 2 and 3 when
        /// TimeLessNachbetreuung is set or the aftercare window is still open. Status 4 passes with
        /// WartetLikeAktiv or EmawAktiv; other statuses fail.
        /// </summary>
        private static void ActiveMassnahmeCommandCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
        {
            var tlnVerv = MainModule.TeilnehmerOperations.GetActiveRegistration();

            // The window ends at Bis plus NachbetreuungMonth months plus NachbetreuungDays days.
            // With 2 months and 10 days, a status-3 registration whose Bis was one month ago is
            // still open, while one whose Bis was three months ago is closed and disabled unless
            // TimeLessNachbetreuung is set. A missing Bis keeps the window open.
            e.CanExecute = MainWindow.IsLoggedIn && (MainModule.ActMandant != null)
                           && MainModule.TeilnehmerOperations.HasActiveRegistration
                           && (tlnVerv.Status == 0 || ((tlnVerv.Status == 3 || tlnVerv.Status == 2 || tlnVerv.Status == 1)
                                                        && (MainModule.CheckAuftragNachbearbeitungsArt(tlnVerv) != AuftragNachbarbeitungsArt.KeinZeitraum
                                                         || (tlnVerv.Status != 1 && (App.DbSettings.TimeLessNachbetreuung || !(tlnVerv.Zeitraum.Bis.HasValue &&
                                                                                                              tlnVerv.Zeitraum.Bis.Value.AddMonths(App.DbSettings.NachbetreuungMonth)
                                                                                                                    .AddDays(App.DbSettings.NachbetreuungDays) <= DateTime.Now))))) ||
                            (tlnVerv.Status == 4 && (App.DbSettings.WartetLikeAktiv || tlnVerv.EmawAktiv)));
        }

        /// <summary>
        /// Same base test as ActiveMassnahme, but status 1 to 3 pass without the aftercare window
        /// check, so finished registrations stay enabled; status 4 keeps the WartetLikeAktiv or
        /// EmawAktiv rule.
        /// </summary>
        private static void ActiveMassnahmeWithBeendetCommandCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
        {
            var tlnVerv = MainModule.TeilnehmerOperations.GetActiveRegistration();

            e.CanExecute = MainWindow.IsLoggedIn && (MainModule.ActMandant != null)
                           && MainModule.TeilnehmerOperations.HasActiveRegistration
                           && (tlnVerv.Status == 0 || (tlnVerv.Status == 3 || tlnVerv.Status == 2
                                                       || tlnVerv.Status == 1
                                                       || (tlnVerv.Status == 4 && (App.DbSettings.WartetLikeAktiv || tlnVerv.EmawAktiv))));
        }

        /// <summary>
        /// Same aftercare window rule as ActiveMassnahme for status 1 to 3, but status 4 passes
        /// unconditionally, with no WartetLikeAktiv or EmawAktiv check.
        /// </summary>
        private static void ActiveMassnahmeWithWartetCommandCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
        {
            var tlnVerv = MainModule.TeilnehmerOperations.GetActiveRegistration();

            e.CanExecute = MainWindow.IsLoggedIn && (MainModule.ActMandant != null)
                           && MainModule.TeilnehmerOperations.HasActiveRegistration
                           && (tlnVerv.Status == 0 || tlnVerv.Status == 4 || ((tlnVerv.Status == 3 || tlnVerv.Status == 2
                                                        || tlnVerv.Status == 1) && (MainModule.CheckAuftragNachbearbeitungsArt(tlnVerv) != AuftragNachbarbeitungsArt.KeinZeitraum
                                                         || (tlnVerv.Status != 1 && (App.DbSettings.TimeLessNachbetreuung ||
                                                                                    !(tlnVerv.Zeitraum.Bis.HasValue &&
                                                                                    tlnVerv.Zeitraum.Bis.Value.AddMonths(App.DbSettings.NachbetreuungMonth)
                                                                                        .AddDays(App.DbSettings.NachbetreuungDays) <= DateTime.Now)))))
                            );
        }


        #endregion
        #region Massnahme

        private static void MassnahmeCommandCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
        {
            // Only checks that an active registration exists, whatever its status.
            e.CanExecute = MainWindow.IsLoggedIn && (MainModule.ActMandant != null)
                           && MainModule.TeilnehmerOperations.HasActiveRegistration;
        }

        #endregion

        #region Aktiver Auftrag

        private static void ActiveAuftragCommandCanExecute(object sender,
            PriletraCommandCanExecuteRoutedEventArgs e)
        {
            // An AktivAuftragID of 0 counts as no active order.
            e.CanExecute = MainWindow.IsLoggedIn && (MainModule.ActMandant != null)
                           && (AuftragContainer.AktivAuftragID != 0);
        }
        #endregion

        #region Teilnehmer command states
        private static void TeilnehmerCommandCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
        {
            // Uses HasActive on the participant operations rather than HasActiveRegistration, as
            // the Stamm library check does.
            e.CanExecute = MainWindow.IsLoggedIn && (MainModule.ActMandant != null)
                && MainModule.TeilnehmerOperations.HasActive;
        }

        #endregion

        #region Mandant command states
        private static void MandantCommandCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
        {
            e.CanExecute = MainWindow.IsLoggedIn && (MainModule.ActMandant != null);
        }

        #endregion

        #region Anwesenheit
        private static void AnwesenheitCommandCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
        {
            // Sets the base Mandant result first; only when that is true and the parameter's
            // string form is "AUFTRAG" does AuftragCommandCanExecute overwrite e.CanExecute, so
            // both conditions must hold. Other parameters keep the Mandant result.
            MandantCommandCanExecute(sender, e);
            if (e.CanExecute)
            {
                switch (e.Parameter?.ToString())
                {
                    case "AUFTRAG":
                        AuftragCommandCanExecute(sender, e);
                    break;
                }
            }
        }

        #endregion

        #region Generic command states

        private static void IsAdminWithMandantCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
        {
            // ActUser is read only after IsLoggedIn has passed, because && short-circuits.
            e.CanExecute = MainWindow.IsLoggedIn && (MainModule.ActMandant != null) &&
                           MainModule.ActUser.IsClientAdmin;
        }
        private static void IsSeltaniaSupportCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
        {
            // The support flag needs no current Mandant, only a logged-in user.
            e.CanExecute = MainWindow.IsLoggedIn && MainModule.ActUser.IsSeltaniaSupport;
        }
        private static void LoggedinCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
        {
            e.CanExecute = MainWindow.IsLoggedIn;
        }

        private static void NeuerMandantCommandCanExecute(object sender,
            PriletraCommandCanExecuteRoutedEventArgs e)
        {
            // Creating a Mandant needs client-admin rights but no current Mandant, so an admin can
            // use it before any Mandant is selected.
            e.CanExecute = MainWindow.IsLoggedIn && MainModule.ActUser.IsClientAdmin;

        }

        private static void NeuerAuftragCommandCanExecute(object sender,
            PriletraCommandCanExecuteRoutedEventArgs e)
        {
            // Availability depends on the rights manager allowing Auftraege_ADD on AuftraegePage,
            // not on a Mandant or an active order.
            e.CanExecute = MainWindow.IsLoggedIn && MainModule.GetRightsManager().AllowCommand<AuftraegePage>("Auftraege_ADD");
        }

        private static void AlwaysCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
        {
            // For commands that must stay enabled even before login.
            e.CanExecute = true;
        }


        #endregion
    }

    #endregion
}
