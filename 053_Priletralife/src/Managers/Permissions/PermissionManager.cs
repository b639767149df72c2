/*
 * Checks the current user's rights on pages, views and commands, holds a catalogue of view and
 * command permissions, and writes default permission records to the database. Most static checks
 * pass a page name or type, a command name and a Zuständigkeitsart to the rights manager from
 * MainModule.GetRightsManager(). The checks that take a ViewPermission or CommandPermission first
 * work out the scope from the parent chain and turn read or write requests into access-level
 * thresholds. The Protect* methods wrap these checks in callbacks and show a denial message
 * through Msg.Show unless it is suppressed; some overloads throw PermissionException instead. The
 * catalogue is built once, lazily, on the singleton and kept in a static ViewPermissionDictionary,
 * which GetViewPermission searches by type or by ID.
 */
using AsaContingentPage = Priletra.life.Content.Auftrag.AsA.Kontingente.Views.AsaContingentPage;
using ZielePage = Priletra.life.Ziele.ZielePage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.Navigator;
using Priletra.life.Content.Auftrag.AsAflex.Kontingent;
using Priletra.life.Content.Auftrag.Akquise;
using Priletra.life.Content.Auftrag.InGe;
using Priletra.life.Content.Club.Views;
using Priletra.life.Content.Doku.Feinziele.Views;
using Priletra.life.Content.Doku.Praktika.Views;
using Priletra.life.Content.Doku.Profiling.Views;
using Priletra.life.Content.Doku.Testergebnisse.Views;
using Priletra.life.Content.Doku.Unterrichte;
using Priletra.life.Content.Finanzen.KontenKostenstellen;
using Priletra.life.Content.Finanzen.KontenKostenstellen.Views;
using Priletra.life.Content.Finanzen.Rechnung.StandardTexte.Views;
using Priletra.life.Content.MedDat;
using Priletra.life.Content.Seltania.Verträge;
using Priletra.life.Content.Personen.Au.Views;
using Priletra.life.Content.Personen.Medikation.Views;
using Priletra.life.Content.Personen.Teilnahme.Views;
using Priletra.life.Content.Personen.WeitereInfos.Views;
using Priletra.life.Content.SdKontakt;
using Priletra.life.Content.IxraLix;
using Priletra.life.Content.IxraLix.Views;
using Priletra.life.Content.Sicherheit.Benutzer.Views;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.Teilnahme.Views;
using Priletra.life.Content.Views;
using Priletra.life.Content.Ziele;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Attributes;
using Priletra.life.Managers.Permissions.Models;
using Priletra.life.Managers.Responsibilities;
using Priletra.life.Options;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;

namespace Priletra.life.Managers.Permissions
{
    /// <summary>
    /// Manages the permissions.
    /// </summary>
    public class PermissionManager
    {
        /// <summary>
        /// Singleton slot, filled on the first read of Instance. While it is non-null, the
        /// constructor refuses to run again.
        /// </summary>
        static PermissionManager _Instance;
        /// <summary>
        /// Backing field for ServiceContainer. The container is created on first access, with this
        /// manager as its owner.
        /// </summary>
        IServiceContainer _ServiceContainer;
        /// <summary>
        /// Cache for the catalogue returned by ViewPermissions. It is static, so once built, one
        /// catalogue serves every caller for the rest of the process.
        /// </summary>
        private static Raldero.Infrastructure.Security.ViewPermissionDictionary viewPermissions;

        /// <summary> Instantiates the PermissionManager.</summary>
        public PermissionManager()
        {
            // Blocks a second instance once Instance has stored one. The check runs before
            // Instance assigns _Instance, so the first lazy creation passes. A direct new before
            // Instance is ever read also passes, but that object is not stored as the singleton.
            if (_Instance != null) throw new InvalidOperationException("This class is singleton.");
            // Reading ServiceContainer here creates the container, so the scheduler permission
            // service is registered before any caller can reach GetPermissionService<T>.
            ServiceContainer.RegisterService(new SchedulerPermissionService(), false);
        }

        /// <summary> Returns the only instance of this class. </summary>
        internal static PermissionManager Instance
        {
            // The first read constructs the manager and stores it; later reads return the stored
            // object. The instance-level read, write and command checks and CreateViewPermissions
            // are all reached through this property.
            get { return _Instance ?? (_Instance = new PermissionManager()); }
        }

        /// <summary>
        /// Prüft, ob das Speichern von Einträgen erlaubt wurde.
        /// </summary>
        /// <returns>Ergebnis</returns>
        public static bool AllowSavePage<TPage>()
            where TPage : BasePageCore
        {
            // Pass-through to the rights manager; the decision for the page type is made there,
            // with no extra parameters.
            return MainModule.GetRightsManager().AllowSavePage<TPage>();
        }

        /// <summary>
        /// Prüft, ob das Speichern von Einträgen erlaubt wurde.
        /// </summary>
        /// <param name="parameter">Parameter zur Vergabe von berechtigungen.</param>
        /// <returns>Ergebnis</returns>
        public static bool AllowSavePage<TPage>(params object[] parameter)
            where TPage : BasePageCore
        {
            // A call with no arguments binds to the parameterless overload above, because C#
            // prefers the candidate that applies without params expansion. This overload is
            // reached only when at least one parameter or an explicit array is supplied, and it
            // passes the page as a Type together with the array.
            return MainModule.GetRightsManager().AllowSavePage(typeof(TPage), parameter);
        }

        /// <summary>
        /// Prüft, ob das Speichern von Einträgen mit der gewünschten Zuständigkeitsart erlaubt wurde.
        /// </summary>
        /// <param name="PageName">
        /// Definiert die Seite, für die Speichern-Rechte geprüft werden sollen.
        /// </param>
        /// <param name="Zuständigkeitsart">Die gewünschte Zuständigkeitsart.</param>
        /// <returns>Ergebnis</returns>
        public static bool AllowSavePage(string PageName, PageRightZuständigkeitart Zuständigkeitsart)
        {
            // Name-based save check: the page is identified by its string name, and the name and
            // scope are forwarded unchanged.
            return MainModule.GetRightsManager().AllowSavePage(PageName, Zuständigkeitsart);
        }

        /// <summary>
        /// Prüft, ob der Aufruf der Seite erlaubt wurde.
        /// </summary>
        /// <returns>Ergebnis</returns>
        public static bool AllowViewPage<TPage>() where TPage : BasePageCore
        {
            // Type-based view check. The type argument must derive from BasePageCore, and no scope
            // is passed, so the rights manager applies its own default.
            return MainModule.GetRightsManager().AllowViewPage<TPage>();
        }

        /// <summary>
        /// Prüft, ob der Aufruf der Seite mit der gewünschten Zuständigkeitsart erlaubt wurde.
        /// </summary>
        ///<param name="PageName">
        ///   Definiert die Seite, für die Rechte geprüft werden sollen, z.B.
        ///  "TnAblaufplanungPage", "MassnahmeplanungPage", "DokuLog", "PraktikaPage", "TestergebnissePage", "FeinzielePage",
        ///  "TherapeutischeBetreuung", "PsychologischeBetreuung", "Ausbildungsdokumentation", "Gesprächsnotizen", "Notizen",
        ///  "Sozpädbetreuung"
        /// </param> 
        /// <param name="Zuständigkeitsart">Die gewünschte Zuständigkeitsart.</param>
        /// <returns>Ergebnis</returns>
        public static bool AllowViewPage(string PageName, PageRightZuständigkeitart Zuständigkeitsart)
        {
            // Forwards the name and Zuständigkeitsart unchanged, so the accepted page names are
            // those the rights manager knows, such as the examples in the parameter description.
            return MainModule.GetRightsManager().AllowViewPage(PageName, Zuständigkeitsart);
        }

        /// <summary>
        /// Prüft, ob der Aufruf des Commands erlaubt wurde.
        /// </summary>
        /// <param name="Command">Der Command.</param>
        /// <returns>Ergebnis</returns>
        public static bool AllowCommand<TPage>(RoutedCommand Command)
            where TPage : BasePageCore
        {
            // Only the RoutedCommand's Name is passed on, so commands with the same name on the
            // same page share one right. Command must be non-null, because its Name is read here.
            return MainModule.GetRightsManager().AllowCommand<TPage>(Command.Name);
        }

        /// <summary>
        /// Prüft, ob der Aufruf des Commands mit der gewünschten Zuständigkeitsart erlaubt wurde.
        /// </summary>
        /// <param name="zuständigkeitsart">Die gewünschte Zuständigkeitsart.</param>
        /// <param name="pageName">
        /// Definiert die Seite, für die Rechte geprüft werden sollen.
        /// </param>
        /// <param name="commandName">Der Name des Commands.</param>
        /// <returns>Ergebnis</returns>
        public static bool AllowCommand(string pageName, string commandName, PageRightZuständigkeitart zuständigkeitsart)
        {
            // Three-argument form with no record scope; the overloads below add an order ID, or a
            // person ID and a Tn ID.
            return MainModule.GetRightsManager().AllowCommand(pageName, commandName, zuständigkeitsart);
        }

        /// <summary>
        /// Prüft, ob der Aufruf des Commands mit der gewünschten Zuständigkeitsart und AufträgeId erlaubt wurde.
        /// </summary>
        /// <param name="zuständigkeitsart">Die gewünschte Zuständigkeitsart.</param>
        /// <param name="pageName">
        /// Definiert die Seite, für die Rechte geprüft werden sollen.
        /// </param>
        /// <param name="commandName">Der Name des Commands.</param>
        /// <param name="AuftragsId">Die Id des Auftrages auf den dieses Recht bezogen ist.</param>
        /// <returns>Ergebnis</returns>
        public static bool AllowCommand(string pageName, string commandName, PageRightZuständigkeitart zuständigkeitsart, int? AuftragsId)
        {
            // Passes 0 for both the person ID and the Tn ID and null as the last argument, so only
            // the order ID narrows the check. A null AuftragsId is forwarded as null.
            return MainModule.GetRightsManager().AllowCommand(pageName, commandName, zuständigkeitsart, 0, 0, AuftragsId, null);
        }

        /// <summary>
        /// Prüft, ob der Aufruf des Commands mit der gewünschten Zuständigkeitsart und AufträgeId und PersonId und TnId erlaubt wurde.
        /// </summary>
        /// <param name="zuständigkeitsart">Die gewünschte Zuständigkeitsart.</param>
        /// <param name="pageName">
        /// Definiert die Seite, für die Rechte geprüft werden sollen.
        /// </param>
        /// <param name="commandName">Der Name des Commands.</param>
        /// <param name="AuftragsId">Die Id des Auftrages auf den dieses Recht bezogen ist.</param>
        /// <param name="PersonId">Die Id der Person auf die dieses Recht bezogen ist.</param>
        /// <param name="TnId">Die Id des Tn auf den dieses Recht bezogen ist.</param>
        /// <returns>Ergebnis</returns>
        public static bool AllowCommand(string pageName, string commandName, PageRightZuständigkeitart zuständigkeitsart, int PersonId, int TnId, int? AuftragsId)
        {
            // Same call as the previous overload, but the real person and Tn IDs take the place of
            // the two zeros.
            return MainModule.GetRightsManager().AllowCommand(pageName, commandName, zuständigkeitsart, PersonId, TnId, AuftragsId, null);
        }

        /// <summary>
        /// Reading requires at least AccessLevelPage.L01_ReadAccess for the page id within the given
        /// Zuständigkeitsart.
        /// </summary>
        bool CanReadViewData(string Id, PageRightZuständigkeitart Zuständigkeitart = PageRightZuständigkeitart.Alle)
        {
            // The predicate receives an access level as an int and accepts any level numerically
            // at or above L01_ReadAccess. A write level, which ProtectView treats as higher than
            // L01_ReadAccess, therefore also satisfies reading. The default scope Alle applies
            // when no Zuständigkeitart is given.
            return MainModule.GetRightsManager().AllowPage(Id, x => x >= (int)AccessLevelPage.L01_ReadAccess, Zuständigkeitart);
        }

        /// <summary>
        /// Resolves the ViewPermission to its ObjectId and its scope, then applies the read
        /// threshold above. Instance.CanReadViewData(ViewPermission) in the static overload further
        /// down binds to this method.
        /// </summary>
        bool CanReadViewData(ViewPermission ViewPermission)
        {
            // The two-argument call picks the private string overload above, not the public static
            // CanReadViewData(string), which takes one argument only.
            return CanReadViewData(ViewPermission.ObjectId, GetViewPermissionZuständigkeitsart(ViewPermission));
        }

        /// <summary> Überprüft, ob der aktuelle Benutzer die nötige Berechtigung besitzt, um lesend auf die Seite "ViewPermission" zugreifen zu dürfen. </summary>
        /// <param name="Id">Die ID der ViewPermission.</param>
        /// <returns><c>true</c>, wenn der Benutzer die nötige Berechtigung hat, sonst <c>false</c>.</returns>
        public static bool CanReadViewData(string Id)
        {
            // Looks up by ID only, without the classic-name fallback. The entry found is
            // dereferenced further down, so Id must be registered in ViewPermissions.
            var vp = GetViewPermission(Id);
            // Hands over to the static ViewPermission overload, with the denial message enabled
            // and no callback.
            return CanReadViewData(vp, true, null);
        }

        /// <summary> Überprüft, ob der aktuelle Benutzer die nötige Berechtigung besitzt, um lesend auf die Seite "ViewPermission" zugreifen zu dürfen. </summary>
        /// <typeparam name="TPage">Der Typ der Seite.</typeparam>
        /// <typeparam name="TView">Der Typ der View.</typeparam>
        /// <returns><c>true</c>, wenn der Benutzer die nötige Berechtigung hat, sonst <c>false</c>.</returns>
        public static bool CanReadViewData<TPage, TView>()
        {
            // Looks up by both page type and view type. View types such as AdressenView,
            // BankverbindungenView or ResponsibilitiesView are registered under several pages with
            // different IDs, so the view type alone would not be enough.
            var vp = GetViewPermission(typeof(TPage), typeof(TView));
            // Same path as the ID-based overload: the denial message is shown and no callback
            // runs.
            return CanReadViewData(vp, true, null);
        }

        /// <summary> Überprüft, ob der aktuelle Benutzer die nötige Berechtigung besitzt, um lesend auf die Seite "ViewPermission" zugreifen zu dürfen.</summary>
        /// <param name="ViewPermission">Die ViewPermission.</param>
        /// <param name="ShowPermissionDeniedMessage">Soll der Benutzer bei fehlender Berechtigung eine Fehlermeldung erhalten?</param>
        /// <param name="HasPermissionCallback">Die optionale Funktion, welche aufgerufen werden soll, wenn der Benutzer Lesezugriff auf die Seite besitzt.</param>
        /// <returns><c>true</c>, wenn der Benutzer die nötige Berechtigung hat, sonst <c>false</c>.</returns>
        public static bool CanReadViewData(ViewPermission ViewPermission, bool ShowPermissionDeniedMessage = true, Action HasPermissionCallback = null)
        {
            // Binds to the private one-parameter instance overload, not back to this static
            // method. C# prefers the candidate that needs no default arguments, so this does not
            // recurse.
            if (Instance.CanReadViewData(ViewPermission))
            {
                // The callback runs synchronously before true is returned, so its effects are
                // visible to the caller as soon as this call returns.
                HasPermissionCallback?.Invoke();
                return true;
            }
            // Denial path: the message is shown unless suppressed, and false is returned in both
            // cases.
            if (ShowPermissionDeniedMessage)
            {
                // The text includes the view's DisplayName and uses <br/> breaks, like the other
                // denial messages in this class.
                Msg.Show("Richtlinienmanager", "Zugriff verweigert", "Für den Aufruf der Seite \"" + ViewPermission.DisplayName + "\" haben Sie keine ausreichenden Berechtigungen.<br/><br/>Wenden Sie sich ggfs. an die hierfür zuständige Person.", MsgButtons.OK, MsgIcons.Info, MsgResult.OK);
            }
            return false;
        }

        /// <summary> Überprüft, ob der aktuelle Benutzer die nötige Berechtigung besitzt, um schreibend auf die Seite "ViewPermission" zugreifen zu dürfen.</summary>
        /// <param name="Id">Die ID der ViewPermission.</param>
        /// <returns><c>true</c>, wenn der Benutzer die nötige Berechtigung hat, sonst <c>false</c>.</returns>
        public bool CanWriteViewData(string Id, PageRightZuständigkeitart Zuständigkeitart = PageRightZuständigkeitart.Alle)
        {
            // Writing requires at least AccessLevelPage.L02_WriteAccess, which is a stricter
            // threshold than the L05_DataView used for reading.
            return MainModule.GetRightsManager().AllowPage(Id, x => x >= (int)AccessLevelPage.L02_WriteAccess, Zuständigkeitart);
        }

        /// <summary> Überprüft, ob der aktuelle Benutzer die nötige Berechtigung besitzt, um schreibend auf die Seite "ViewPermission" zugreifen zu dürfen.</summary>
        /// <param name="ViewPermission">Die ViewPermission.</param>
        /// <returns><c>true</c>, wenn der Benutzer die nötige Berechtigung hat, sonst <c>false</c>.</returns>
        public bool CanWriteViewData(ViewPermission ViewPermission)
        {
            // Write counterpart of the private read overload. It uses the same ObjectId and the
            // same scope rule, but the L02_WriteAccess threshold.
            return CanWriteViewData(ViewPermission.ObjectId, GetViewPermissionZuständigkeitsart(ViewPermission));
        }

        /// <summary>
        /// Works out the scope a view is checked under: a parent whose scope is not Alle wins,
        /// otherwise the view's own value applies. Example: a view marked Nur_selbst_angelegte
        /// under a parent marked Alle is checked as Nur_selbst_angelegte. The same view under a
        /// parent marked Nur_eigene_Aufträge is checked as Nur_eigene_Aufträge. A view with no
        /// parent uses its own value.
        /// </summary>
        private static PageRightZuständigkeitart GetViewPermissionZuständigkeitsart(ViewPermission ViewPermission)
        {
            // The null check comes first, so a view without a parent never dereferences Parent.
            return ViewPermission.Parent != null && ViewPermission.Parent.Zuständigkeitsart != PageRightZuständigkeitart.Alle
                ? ViewPermission.Parent.Zuständigkeitsart : ViewPermission.Zuständigkeitsart;
        }

        /// <summary> Prüft, ob der aktuelle Nutzer mit einer bestimmten WOrt-Zuständigkeitsart für eine Seite be Veränderungen darf.</summary>
        /// <param name= "ViewPermission">Die Seite, für die das Recht überprüft werden soll.</param>
        /// <returns>true wenn das Recht erteilt wurde.</returns>
        public static bool HasAdminPermission(ViewPermission ViewPermission)
        {
            // Asks whether the user may change the rights for this view, not whether they may open
            // it. It uses the same scope rule as the read and write checks.
            return MainModule.GetRightsManager().AllowChangeRights(ViewPermission.ObjectId, GetViewPermissionZuständigkeitsart(ViewPermission));
        }

        /// <summary> Überprüft, ob der aktuelle Benutzer die nötige Berechtigung besitzt, um den angegebenen Befehl ausführen zu dürfen.</summary>
        /// <param name="ViewId">Die ID der ViewPermission.</param>
        /// <param name="CommandId">Die ID der Command.</param>
        /// <returns><c>true</c>, wenn der Benutzer die nötige Berechtigung hat, sonst <c>false</c>.</returns>
        public bool CanExecuteCommand(string ViewId, string CommandId, PageRightZuständigkeitart Zuständigkeitart = PageRightZuständigkeitart.Alle)
        {
            // Name-based command check with Alle as the default scope. The CommandPermission
            // overload below calls it once it has worked out the IDs and the scope.
            return MainModule.GetRightsManager().AllowCommand(ViewId, CommandId, Zuständigkeitart);
        }

        /// <summary> Überprüft, ob der aktuelle Benutzer die nötige Berechtigung besitzt, um den angegebenen Befehl ausführen zu dürfen.</summary>
        /// <param name="CommandPermission">Die CommandPermission.</param>
        /// <returns><c>true</c>, wenn der Benutzer die nötige Berechtigung hat, sonst <c>false</c>.</returns>
        public bool CanExecuteCommand(CommandPermission CommandPermission)
        {
            // The owning view's ObjectId serves as the page key. CommandPermission.Parent must be
            // set, because it is dereferenced here and in the scope calculation below.
            string viewId = CommandPermission.Parent.ObjectId;
            // The command's own ObjectId is the command key, unless the command is classic.
            string cmdId = CommandPermission.ObjectId;
            // Same rule as GetViewPermissionZuständigkeitsart, applied to the owning view: the
            // grandparent's scope wins unless the grandparent is null or Alle. Example: a command
            // on a view marked Nur_selbst_angelegte under a page marked Nur_eigene_Aufträge is
            // checked as Nur_eigene_Aufträge; under a page marked Alle it is checked as
            // Nur_selbst_angelegte.
            PageRightZuständigkeitart zuständigkeitArt =
                CommandPermission.Parent.Parent == null || CommandPermission.Parent.Parent.Zuständigkeitsart == PageRightZuständigkeitart.Alle
                ? CommandPermission.Parent.Zuständigkeitsart : CommandPermission.Parent.Parent.Zuständigkeitsart;

            // Classic commands are checked under their classic page and command names instead of
            // the object IDs. The scope computed above is kept either way.
            if (CommandPermission.IsClassic)
            {
                viewId = CommandPermission.ClassicPageName;
                cmdId = CommandPermission.ClassicCommandName;
            }

            // The resolved names and scope go through the string overload, so both kinds of
            // command end up in the same rights-manager call.
            return CanExecuteCommand(viewId, cmdId, zuständigkeitArt);
        }

        /// <summary>
        /// Shared core of the ProtectCommand overloads. On success it runs the callback if one is
        /// given; on denial it shows a message unless suppressed. It returns nothing, so overloads
        /// that need a bool record the outcome inside their callback.
        /// </summary>
        static void ProtectCommand(Action HasPermissionCallback, CommandPermission PermissionCommand, bool suppressMessage)
        {
            // Goes through the singleton because CanExecuteCommand is an instance method.
            if (Instance.CanExecuteCommand(PermissionCommand))
            {
                // A null callback turns the call into a check with no visible effect on success.
                if (HasPermissionCallback == null) return;
                HasPermissionCallback();
                return;
            }

            // Suppression only affects the message. Nothing else happens on denial, and no
            // exception is thrown.
            if (suppressMessage) return;
            // Unlike the page messages, this one names the command's DisplayName as the denied
            // function.
            Msg.Show("Richtlinienmanager", "Zugriff verweigert", "Für den Aufruf der Funktion \"" + PermissionCommand.DisplayName + "\" haben Sie keine ausreichenden Berechtigungen.<br/><br/>Wenden Sie sich ggf. an die hierfür zuständige Person.", MsgButtons.OK, MsgIcons.Info, MsgResult.OK);
        }

        /// <summary> Überprüft die Berechtigungen einer Funktion. Kann diese Funktion ausgeführt werden, wird der Rückruf "HasPermissionCallback" ausgeführt. </summary>
        /// <param name="HasPermissionCallback">Der Rückruf, der ausgeführt wird, wenn der Benutzer die Funktion ausführen darf.</param>
        /// <param name="SupportViewPermission">Das Objekt mit der gewünschten Permission.</param>
        /// <param name="PermissionCommandId">Die ID der CommandPermission.</param>
        /// <param name="suppressMessage">Diese Option verhindert, dass eine Fehlermeldung beim Benutzer erscheint, wenn er nicht die Berechtigung besitzt.</param>
        [Browsable(false)]
        public static void ProtectCommand(string PermissionCommandId, ISupportViewPermission SupportViewPermission, Action HasPermissionCallback, bool suppressMessage = false)
        {
            // new Guid throws FormatException for a malformed ID and ArgumentNullException for
            // null, before any permission is looked up.
            Guid CommandId = new Guid(PermissionCommandId);
            // Searches the commands of every view the object exposes and skips views whose
            // Commands is null. Single throws InvalidOperationException if no command, or more
            // than one command, has the ID, so IDs must be unique across all of the object's
            // views.
            CommandPermission p = SupportViewPermission.ViewPermissions
                .Where(x => x.Commands != null)
                .SelectMany(x => x.Commands)
                .Single(x => x.Id == CommandId);
            // Only the single command found here is checked, against its own parent view and
            // scope.
            ProtectCommand(HasPermissionCallback, p, suppressMessage);
        }

        /// <summary> Überprüft die Berechtigungen einer Funktion. Kann diese Funktion ausgeführt werden, wird der Rückruf "HasPermissionCallback" ausgeführt. </summary>
        /// <typeparam name="PageType">Der ViewPermission.PageType.</typeparam>
        /// <param name="HasPermissionCallback">Der Rückruf, der ausgeführt wird, wenn der Benutzer die Funktion ausführen darf.</param>
        /// <param name="PermissionCommandId">Die ID der CommandPermission.</param>
        /// <param name="suppressMessage">Diese Option verhindert, dass eine Fehlermeldung beim Benutzer erscheint, wenn er nicht die Berechtigung besitzt.</param>
        public static void ProtectCommand<PageType>(string PermissionCommandId, Action HasPermissionCallback, bool suppressMessage = false)
        {
            // Parsed before the lookup, so a malformed ID throws before the catalogue is touched.
            Guid CommandId = new Guid(PermissionCommandId);
            // Looks up the page entry with viewType null and takes only that entry's Commands.
            // Commands on the page's child views are not searched, and zero or duplicate matches
            // make Single throw.
            CommandPermission p = GetViewPermission(typeof(PageType)).Commands.Single(x => x.Id == CommandId);
            // Reuses the shared core, so a denial behaves exactly as in the other overloads.
            ProtectCommand(HasPermissionCallback, p, suppressMessage);
        }

        /// <summary> Überprüft die Berechtigungen einer Funktion. Kann diese Funktion ausgeführt werden, wird der Rückruf "HasPermissionCallback" ausgeführt. </summary>
        /// <typeparam name="PageType">Der ViewPermission.PageType.</typeparam>
        /// <typeparam name="ViewType">Der Typ der View.</typeparam>
        /// <param name="HasPermissionCallback">Der Rückruf, der ausgeführt wird, wenn der Benutzer die Funktion ausführen darf.</param>
        /// <param name="PermissionCommandId">Die ID der CommandPermission.</param>
        /// <param name="suppressMessage">Diese Option verhindert, dass eine Fehlermeldung beim Benutzer erscheint, wenn er nicht die Berechtigung besitzt.</param>
        public static void ProtectCommand<PageType, ViewType>(string PermissionCommandId, Action HasPermissionCallback, bool suppressMessage = false)
        {
            // Parsed before the lookup, so a malformed ID throws before the catalogue is touched.
            Guid CommandId = new Guid(PermissionCommandId);
            // Page-and-view lookup, for commands that belong to a child view rather than to the
            // page entry itself; Single again needs exactly one match.
            CommandPermission p = GetViewPermission(typeof(PageType), typeof(ViewType)).Commands.Single(x => x.Id == CommandId);
            ProtectCommand(HasPermissionCallback, p, suppressMessage);
        }

        /// <summary>
        /// Prüft ob die angegebene Funktion ausgeführt werden darf.
        /// </summary>
        /// <param name="ViewPermissionId">Die PermissionID der View zu der der Befehl gehört.</param>
        /// <param name="PermissionCommandId">Die PermissionID des Befehls.</param>
        /// <param name="suppressMessage">Diese Option verhindert, dass eine Fehlermeldung beim Benutzer erscheint, wenn er nicht die Berechtigung besitzt.</param>
        /// <returns>True bzw. false je nachdem ob die Funktion ausgeführt werden darf.</returns>
        public static bool ProtectCommand(string ViewPermissionId, string PermissionCommandId, bool suppressMessage = false)
        {
            // The Guid is parsed first, so a malformed command ID throws before the view is looked
            // up.
            Guid CommandId = new Guid(PermissionCommandId);

            // There is no fallback here, unlike the ProtectView overload that takes an
            // ISupportViewPermission: the view ID must be in the catalogue.
            CommandPermission p = GetViewPermission(ViewPermissionId).Commands.Single(x => x.Id == CommandId);
            // The flag starts false and only the success callback sets it.
            bool hasPermission = false;
            // The core method invokes the callback synchronously, so the flag holds the outcome by
            // the time the call returns.
            ProtectCommand(() => { hasPermission = true; }, p, suppressMessage);
            // True only if the command check passed; a denial returns false after any message has
            // been shown.
            return hasPermission;
        }

        /// <summary> Überprüft die Berechtigungen einer Funktion. Kann diese Funktion ausgeführt werden, wird der Rückruf "HasPermissionCallback" ausgeführt. </summary>
        /// <param name="HasPermissionCallback">Der Rückruf, der ausgeführt wird, wenn der Benutzer die Funktion ausführen darf.</param>
        /// <param name="SupportViewPermission">Das Objekt mit der gewünschten Permission.</param>
        /// <param name="PermissionId">Die ID der ViewPermission.</param>
        /// <param name="SuppressMsg">Diese Option verhindert, dass eine Fehlermeldung beim Benutzer erscheint, wenn er nicht die Berechtigung besitzt.</param> 
        [DebuggerStepThrough]
        public static void ProtectView(AccessLevelPage Access, string PermissionId, ISupportViewPermission SupportViewPermission, Action HasPermissionCallback, Action HasNoPermissionCallback = null, bool SuppressMsg = false)
        {
            // Parsed before either lookup, so a malformed ID throws FormatException no matter
            // which lookup would have succeeded.
            Guid viewId = new Guid(PermissionId);
            // The global catalogue is tried first. Only when it yields null is the ID searched
            // among the object's own ViewPermissions, where Single needs exactly one match.
            ViewPermission p = GetViewPermission(PermissionId) ?? SupportViewPermission.ViewPermissions.Single(x => x.Id == viewId);
            // From here on the decision is the same as for a ViewPermission passed in directly.
            ProtectView(Access, p, HasPermissionCallback, HasNoPermissionCallback, SuppressMsg);
        }

        /// <summary> Überprüft die Berechtigungen einer Funktion. Kann diese Funktion ausgeführt werden, wird der Rückruf "HasPermissionCallback" ausgeführt. </summary>
        /// <param name="HasPermissionCallback">Der Rückruf, der ausgeführt wird, wenn der Benutzer die Funktion ausführen darf.</param>
        /// <param name="Permission">Die Berechtigung, die geprüft werden soll.</param>
        /// <param name="SuppressMsg">Diese Option verhindert, dass eine Fehlermeldung beim Benutzer erscheint, wenn er nicht die Berechtigung besitzt.</param> 
        [DebuggerStepThrough]
        public static void ProtectView(AccessLevelPage Access, ViewPermission Permission, Action HasPermissionCallback, Action HasNoPermissionCallback = null, bool SuppressMsg = false)
        {

            // Access decides which check runs. At or above L02_WriteAccess the write check runs.
            // From L01_ReadAccess up to, but not including, L02_WriteAccess the read check runs.
            // Below L01_ReadAccess neither clause can be true, so access is denied without asking
            // the rights manager. Example: with a read right but no write right, L01_ReadAccess is
            // allowed and L02_WriteAccess is denied.
            bool accessDenied =
                 !((Access >= AccessLevelPage.L02_WriteAccess && Instance.CanWriteViewData(Permission))
                 || (Access < AccessLevelPage.L02_WriteAccess && Access >= AccessLevelPage.L01_ReadAccess && Instance.CanReadViewData(Permission)));
            // The success path runs the optional callback and returns without touching the denial
            // callback or the message.
            if (!accessDenied)
            {
                HasPermissionCallback?.Invoke();
                return;
            }

            // Runs before the message. If this callback throws, as ThrowPermissionException does,
            // the message below is never reached.
            HasNoPermissionCallback?.Invoke();

            // Suppression skips only the message; the denial callback above has already run.
            if (SuppressMsg) return;
            // The message names the page's DisplayName, because the function was refused for lack
            // of a page right.
            Msg.Show("Richtlinienmanager", "Zugriff verweigert", "Aufgrund einer fehlenden Berechtigung für die Seite \"" + Permission.DisplayName + "\", darf diese Funktion nicht ausgeführt werden.<br/><br/>Wenden Sie sich ggfs. an die hierfür zuständige Person.", MsgButtons.OK, MsgIcons.Info, MsgResult.OK);
        }


        /// <summary> Überprüft die Berechtigungen einer Funktion. Bei fehlender Berechtigung wird eine PermissionException ausgelöst. </summary>
        /// <param name="SupportViewPermission">Das Objekt mit der gewünschten Permission.</param>
        /// <param name="PermissionCommandId">Die ID der CommandPermission.</param>
        [DebuggerStepThrough]
        public static void ProtectView(AccessLevelPage Access, string PermissionCommandId, ISupportViewPermission SupportViewPermission)
        {
            // Throwing variant: it passes no success callback, ThrowPermissionException as the
            // denial callback, and suppresses the message. It returns normally when access is
            // allowed and throws PermissionException when it is not.
            ProtectView(Access, PermissionCommandId, SupportViewPermission, null, ThrowPermissionException, true);
        }

        // callers pass NavigationAwareDataViewModelBase.NavigationViewModel (061 types it as ViewModelBase)
        public static void ProtectView(AccessLevelPage Access, string PermissionId, Raldero.Infrastructure.UI.ViewModelBase NavigationViewModel, Action HasPermissionCallback, Action HasNoPermissionCallback = null, bool SuppressMsg = false) => ProtectView(Access, PermissionId, (ISupportViewPermission)NavigationViewModel, HasPermissionCallback, HasNoPermissionCallback, SuppressMsg);
        /// <summary>
        /// Adapter for view models of the infrastructure ViewModelBase type. The explicit cast
        /// throws InvalidCastException if the object does not implement ISupportViewPermission; on
        /// denial this form throws PermissionException.
        /// </summary>
        public static void ProtectView(AccessLevelPage Access, string PermissionCommandId, Raldero.Infrastructure.UI.ViewModelBase NavigationViewModel) => ProtectView(Access, PermissionCommandId, (ISupportViewPermission)NavigationViewModel);
        /// <summary>
        /// Generic adapter for DevExpress view models. It makes the same explicit cast to
        /// ISupportViewPermission and keeps the same callbacks and message option as the
        /// ISupportViewPermission overload.
        /// </summary>
        public static void ProtectView<TViewModel>(AccessLevelPage Access, string PermissionId, TViewModel NavigationViewModel, Action HasPermissionCallback, Action HasNoPermissionCallback = null, bool SuppressMsg = false) where TViewModel : DevExpress.Mvvm.ViewModelBase => ProtectView(Access, PermissionId, (ISupportViewPermission)NavigationViewModel, HasPermissionCallback, HasNoPermissionCallback, SuppressMsg);
        /// <summary>
        /// Throwing form for DevExpress view models, reached through the cast and the
        /// three-argument throwing overload.
        /// </summary>
        public static void ProtectView<TViewModel>(AccessLevelPage Access, string PermissionCommandId, TViewModel NavigationViewModel) where TViewModel : DevExpress.Mvvm.ViewModelBase => ProtectView(Access, PermissionCommandId, (ISupportViewPermission)NavigationViewModel);

        /// <summary>
        /// Serves as the denial callback of the throwing ProtectView overload. DebuggerStepThrough
        /// keeps the debugger from stepping into this one-line throw.
        /// </summary>
        [DebuggerStepThrough]
        static void ThrowPermissionException()
        {
            throw new PermissionException();
        }

        /// <summary>
        /// Prüft ob die angegebene Funktion ausgeführt werden darf.
        /// </summary>
        /// <param name="permissionId">Die PermissionID der View zu der der Befehl gehört.</param>
        /// <param name="SuppressMsg">Diese Option verhindert, dass eine Fehlermeldung beim Benutzer erscheint, wenn er nicht die Berechtigung besitzt.</param>
        /// <returns>True bzw. false je nachdem ob die Funktion ausgeführt werden darf.</returns>
        public static bool ProtectView(AccessLevelPage access, string permissionId, bool SuppressMsg = false)
        {
            // A failed lookup throws PermissionException with a hint to check
            // CreateViewPermissions, so an unregistered ID is treated as a programming error
            // rather than a denial.
            var p = GetViewPermission(permissionId) ?? throw new PermissionException("Requested permission Id not found. Check PermissionManager.CreateViewPermissions()...");
            // Same flag pattern as the bool-returning ProtectCommand: only the success callback
            // sets it.
            var hasPermission = false;
            // No denial callback is passed; SuppressMsg controls only whether the denial message
            // appears.
            ProtectView(access, p, () => { hasPermission = true; }, null, SuppressMsg);
            return hasPermission;
        }

        /// <summary>
        /// Shows a PermissionException to the user on the UI thread; the exception object is also
        /// passed to Msg.Show along with the text.
        /// </summary>
        internal static void EvaluatePermissionException(PermissionException Exception)
        {
            // Off the UI thread, the method re-enters itself through the dispatcher.
            if (!App.Dispatcher.CheckAccess())
            {
                // Invoke blocks until the UI thread has shown the message. The inner call takes
                // the direct path because CheckAccess is true there.
                App.Dispatcher.Invoke(() =>
                {
                    PermissionManager.EvaluatePermissionException(Exception);
                });
                return;
            }


            // Exception.Message comes before fixed guidance text. The Stop icon is used here
            // instead of the Info icon of the denial messages above.
            Msg.Show("Richtlinienmanager", "Unzureichende Berechtigungen", Exception.Message + "<br/><br/>Wenn Sie diese Berechtigungen benötigen, wenden Sie sich an die für das Berechtigungskonzept zuständige Person.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Stop, MsgResult.OK, Exception);
        }

        /// <summary> Prüft, ob der Aufruf der Seite und das Lesen der Datensätze für die angegebenen Parameter erlaubt wurde. </summary>
        /// <typeparam name="TPageType">Der Typ der Seite.</typeparam>
        /// <param name="Parameters">Die Parameter.</param>
        /// <returns><c>true</c>, wenn das Lesen für den Datensatz und der Seitenaufruf verfügbar sind, sonst <c>false</c>.</returns>
        public static bool AllowReadEntry<TPageType>(params object[] Parameters) where TPageType : BasePage
        {
            // The rights manager is fetched once and used for both checks below.
            RightsGuard Manager = MainModule.GetRightsManager();
            // Both the page right and the right on all entries must hold. && short-circuits, so
            // the entry check is skipped once the page check fails.
            return Manager.AllowViewPage(typeof(TPageType), Parameters) && Manager.AllowViewAllEntries(typeof(TPageType), Parameters);
        }

        /// <summary> Prüft, ob das Speichern der Datensätze und der Aufruf der Seite für die angegebenen Parameter erlaubt wurde. </summary>
        /// <typeparam name="TPageType">Der Typ der Seite.</typeparam>
        /// <param name="Parameters">Die Parameter.</param>
        /// <returns><c>true</c>, wenn das Speichern für den Datensatz und der Seitenaufruf verfügbar sind, sonst <c>false</c>.</returns>
        public static bool AllowWriteEntry<TPageType>(params object[] Parameters) where TPageType : BasePage
        {
            // The rights manager is fetched once and used for both checks below.
            RightsGuard Manager = MainModule.GetRightsManager();
            // Write counterpart: the page save right and the save right for all entries, with the
            // same parameters; the entry check runs only if the page check passes.
            return Manager.AllowSavePage(typeof(TPageType), Parameters) && Manager.AllowSaveAllEntries(typeof(TPageType), Parameters);
        }

        /// <summary>
        /// Gets the ServiceContainer.
        /// </summary>
        protected IServiceContainer ServiceContainer
        {
            // Created on first access, with this manager as owner; the constructor's registration
            // call is what first triggers it.
            get { return _ServiceContainer ?? (_ServiceContainer = new ServiceContainer(this)); }
        }

        /// <summary> Prüft lesend, ob für den Benutzer eine PermissionService existiert. </summary>
        /// <typeparam name="T">Der Typ des Services.</typeparam>
        /// <returns>Der PermissionService-Typ, <code>NULL</code>, wenn keiner existiert.</returns>
        public T GetPermissionService<T>() where T : class
        {
            // Resolves services registered in this container, such as the
            // SchedulerPermissionService registered by the constructor.
            return ServiceContainer.GetService<T>();
        }

        #region Defaults
        /// <summary>
        /// Writes the default permission objects and their global access rights to the database.
        /// For each default entry, an object row is created if none with that type and name exists.
        /// If one exists and has no non-deleted access right with every scope column null, a global
        /// default right is added. Once both rows exist, running it again adds nothing.
        /// </summary>
        internal void EnsureDefaultPermissions()
        {
            // The full default list is built before the database connection is opened.
            DefaultPermissionBase[] permissions = GetDefaultPermissions();
            // One data context serves the whole pass; the nameof argument labels the context with
            // this method's name.
            using (var db = ConnectionManager.NewDataContext(nameof(EnsureDefaultPermissions)))
            {
                foreach (DefaultPermissionBase defaultPermission in permissions)
                {
                    // AsNoTracking keeps this read-only lookup out of the change tracker.
                    // SingleOrDefault throws if two object rows share the type and name, so that
                    // pair must be unique in the table.
                    var existingEntry = db.Objects.AsNoTracking().SingleOrDefault(x => x.Objecttype == (int)defaultPermission.ObjectType && x.Objectname == defaultPermission.ObjectName);
                    // The global-right check further down runs only for objects that already
                    // existed when the loop reached them.
                    if (existingEntry == null)
                    {
                        // The row is built by the default entry itself, so any rows it brings
                        // along come from CreatePermissionObject.
                        db.Objects.Add(defaultPermission.CreatePermissionObject());
                        // Each entry is saved on its own, so an exception part-way through the
                        // loop keeps the rows saved before it.
                        db.SaveChanges();
                        // Moves on straight after the insert; the new row gets its global-right
                        // check on a later run, when it is found as an existing entry.
                        continue;
                    }

                    // A right counts as global only if its Teilnehmerfilter, Zuständigkeit,
                    // Auftragstyp, Person and Mandant references are all null and its TechDaten is
                    // not marked deleted. Example: an object whose only right is person-scoped
                    // still gets a global default added.
                    var defaultGlobalAccess = db.AccessRights.AsNoTracking().Any(x => x.ObjectID == existingEntry.ID && x.TeilnehmerfilterID == null && x.ZuständigkeitID == null && x.AuftragstypID == null && x.PersonID == null && x.MandantID == null && x.TechDaten.Geloescht == false);
                    // Only when no such right exists is one added, so rights that are already
                    // global are left as they are.
                    if (!defaultGlobalAccess)
                    {
                        // The new right refers to the existing object's ID and is built by the
                        // default entry, which decides its access level.
                        db.AccessRights.Add(defaultPermission.CreateDefaultGlobalAccess(existingEntry.ID));
                        // Saved right away, like the object inserts above.
                        db.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the list of defaults that EnsureDefaultPermissions writes. Command names follow
        /// the pattern Page#Command, with an optional [variant] after the page; pages are named by
        /// page name or by an ID. Every entry starts with no access: AccessLevelCommand.NoAccess
        /// for commands and AccessLevelPage.L00_NoAccess for pages.
        /// </summary>
        DefaultPermissionBase[] GetDefaultPermissions()
        {
            var defaultData = new List<DefaultPermissionBase>();

            // Reads the main-window permissions directly, without going through the cached
            // catalogue.
            foreach (var viewPermission in GetMainWindowPermissions())
            {
                foreach (var cmd in viewPermission.Commands)
                {
                    // Each main-window command becomes a default named MainWindow# plus the
                    // command's ObjectId. The four commands in GetMainWindowPermissions give four
                    // entries here.
                    defaultData.Add(new DefaultCommandPermission("MainWindow#" + cmd.ObjectId, cmd.DisplayName, cmd.Description, AccessLevelCommand.NoAccess));
                }
            }

            // Seven more main-window commands, not among those in GetMainWindowPermissions, are
            // listed by hand with the same MainWindow# prefix.
            defaultData.Add(new DefaultCommandPermission("MainWindow#NeuerMandantCommand", "Neuen Mandanten anlegen", $"Ermöglicht das Starten des Assistenten zur Anlage eines neuen Mandanten", AccessLevelCommand.NoAccess));
            defaultData.Add(new DefaultCommandPermission("MainWindow#SecurityCommand", "Berechtigungen", $"Ermöglicht das Öffnen der Seite 'Rechte verwalten'.", AccessLevelCommand.NoAccess));
            defaultData.Add(new DefaultCommandPermission("MainWindow#UsersCommand", "Benutzerverwaltung", $"Ermöglicht das Öffnen der Seite 'Benutzerverwaltung'.", AccessLevelCommand.NoAccess));
            defaultData.Add(new DefaultCommandPermission("MainWindow#TnUsersCommand", "Benutzerverwaltung (Tn)", $"Ermöglicht das Öffnen der Seite 'Benutzerverwaltung Tn'.", AccessLevelCommand.NoAccess));
            defaultData.Add(new DefaultCommandPermission("MainWindow#MandantOptionenCommand", "Mandantenweite Einstellungen", $"Ermöglicht das Öffnen der mandantenweiten Einstellungen.", AccessLevelCommand.NoAccess));
            defaultData.Add(new DefaultCommandPermission("MainWindow#CopyDataCommand", "Daten kopieren", $"Ermöglicht das Kopieren von Daten auf andere Mandanten/Datenbestände.", AccessLevelCommand.NoAccess));
            defaultData.Add(new DefaultCommandPermission("MainWindow#SepaCommand", "IBAN Assistent", $"Ermöglicht das datenbestandsweite Konvertieren von Konto-Nummern und Bankleitzahlen in IBAN-Nummern.", AccessLevelCommand.NoAccess));
            // One TopicEditCommand default per EintraegePage variant. The bracketed variant keeps
            // the eight names distinct even though their display name and description are
            // identical.
            defaultData.Add(new DefaultCommandPermission("EintraegePage[TherapeutischeBetreuung]#TopicEditCommand", "Themenliste bearbeiten", $"Ermöglicht das Bearbeiten der Themenliste im Auswahlfeld \"Thema\".", AccessLevelCommand.NoAccess));
            defaultData.Add(new DefaultCommandPermission("EintraegePage[PsychologischeBetreuung]#TopicEditCommand", "Themenliste bearbeiten", $"Ermöglicht das Bearbeiten der Themenliste im Auswahlfeld \"Thema\".", AccessLevelCommand.NoAccess));
            defaultData.Add(new DefaultCommandPermission("EintraegePage[DokuLog]#TopicEditCommand", "Themenliste bearbeiten", $"Ermöglicht das Bearbeiten der Themenliste im Auswahlfeld \"Thema\".", AccessLevelCommand.NoAccess));
            defaultData.Add(new DefaultCommandPermission("EintraegePage[Sozpädbetreuung]#TopicEditCommand", "Themenliste bearbeiten", $"Ermöglicht das Bearbeiten der Themenliste im Auswahlfeld \"Thema\".", AccessLevelCommand.NoAccess));
            defaultData.Add(new DefaultCommandPermission("EintraegePage[Ausbildungsdokumentation]#TopicEditCommand", "Themenliste bearbeiten", $"Ermöglicht das Bearbeiten der Themenliste im Auswahlfeld \"Thema\".", AccessLevelCommand.NoAccess));
            defaultData.Add(new DefaultCommandPermission("EintraegePage[Gesprächsnotizen]#TopicEditCommand", "Themenliste bearbeiten", $"Ermöglicht das Bearbeiten der Themenliste im Auswahlfeld \"Thema\".", AccessLevelCommand.NoAccess));
            defaultData.Add(new DefaultCommandPermission("EintraegePage[Notizen]#TopicEditCommand", "Themenliste bearbeiten", $"Ermöglicht das Bearbeiten der Themenliste im Auswahlfeld \"Thema\".", AccessLevelCommand.NoAccess));
            defaultData.Add(new DefaultCommandPermission("EintraegePage[VerlaufsErfolgskontrolle]#TopicEditCommand", "Themenliste bearbeiten", $"Ermöglicht das Bearbeiten der Themenliste im Auswahlfeld \"Thema\".", AccessLevelCommand.NoAccess));
            // Page defaults: two are named by page name, the third by an ID.
            defaultData.Add(new DefaultPagePermission("DataManagerPage", "Bestandsmanager", "Programmbereich zum Bearbeiten und Löschen von bestimmten Daten bei mehreren Personen.", AccessLevelPage.L00_NoAccess));
            defaultData.Add(new DefaultPagePermission("SecurityPage", "Berechtigungen", "Dieser Programmbereich enthält Funktionen zum Ändern von Berechtigungen.", AccessLevelPage.L00_NoAccess));
            // Formatted with N, which gives 32 hex digits without hyphens. The Guid literal is the
            // same one used for the UsersPage view permission in AddUsersPagePermissions.
            defaultData.Add(new DefaultPagePermission($"{new Guid("62E8753E-4996-4341-A7C2-AD25DD97AB98"):N}", "Benutzerverwaltung", "Ermöglicht das Lesen und Bearbeiten von Benutzern.", AccessLevelPage.L00_NoAccess));
            // The array keeps the order of the Add calls, and EnsureDefaultPermissions processes
            // and saves the entries in that order.
            return defaultData.ToArray();
        }

        #endregion

        #region ViewPermissions

        /// <summary>
        /// Eine Liste aller ViewPermissions.
        /// </summary>
        public static Raldero.Infrastructure.Security.ViewPermissionDictionary ViewPermissions
        {
            // The first read builds the catalogue through the singleton and caches it in the
            // static field; later reads return the cached dictionary.
            get { return viewPermissions ?? (viewPermissions = Instance.CreateViewPermissions()); }
        }

        /// <summary>
        /// Gibt eine ViewPermission anhand des Seiten- und Viewtyps zurück.
        /// </summary>
        /// <param name="pageType">PageType der ViewPermission.</param>
        /// <param name="viewType">ViewType der ViewPermission.</param>
        /// <returns></returns>
        public static Raldero.Infrastructure.Security.ViewPermission GetViewPermission(Type pageType, Type viewType = null)
        {
            // A null viewType looks up by page type alone. Pass the view type to reach a specific
            // child view, since several view types occur under more than one page.
            return ViewPermissions.GetViewPermission(pageType, viewType);
        }

        /// <summary>
        /// Gibt eine ViewPermission anhand der ID zurück.
        /// </summary>
        /// <param name="permissionId">Die PermissionID.</param>
        /// <param name="checkClassicName">Gibt es die Permission nicht, so wird über ihr ClassicPageName gesucht.</param>
        /// <returns></returns>
        public static Raldero.Infrastructure.Security.ViewPermission GetViewPermission(string permissionId, bool checkClassicName = false)
        {
            // Hands the ID lookup, and the optional classic-name fallback, to the dictionary. The
            // ProtectView overloads above treat a null result as not found.
            return ViewPermissions.GetViewPermission(permissionId, checkClassicName);
        }

        #region ViewPermissions Creation

        /// <summary>
        /// Builds the catalogue in a fresh dictionary. Each helper adds one page type, or two, with
        /// an array of view permissions for that page; none depends on what another helper added.
        /// </summary>
        Raldero.Infrastructure.Security.ViewPermissionDictionary CreateViewPermissions()
        {
            // A new dictionary on each call; the ViewPermissions property is what keeps the single
            // cached instance.
            Raldero.Infrastructure.Security.ViewPermissionDictionary dict = new Raldero.Infrastructure.Security.ViewPermissionDictionary();

            // Page-by-page registration; both ProfilingPage and ProfilingProfilesPage are added by
            // AddProfilingPermissions, and both TätigkeitenPage and TätigkeitenOverviewPage by
            // AddPraktikaPermissions.
            AddPredefinedDataPermissions(dict);
            AddSdPersonPermissions(dict);
            AddTnPermissions(dict);
            AddSdWeitereInfosPermissions(dict);
            AddFeinzielePermissions(dict);
            AddPraktikaPermissions(dict);
            AddSdKontaktPermissions(dict);
            AddIxraLixPagePermissions(dict);
            AddAsaContingentPermissions(dict);
            AddBamfSprachtestMeldenPagePermissions(dict);
            AddProfilingPermissions(dict);
            AddZertifikatPagePermissions(dict);
            AddUsersPagePermissions(dict);
            AddMemberRolePermissions(dict);
            AddAkquisePermissions(dict);
            AddTnUnterrichtePermissions(dict);
            AddRechnungStandardTextePermissions(dict);
            AddKontenKostenstellenPermissions(dict);
            AddTestergebnissePermissions(dict);
            AddMedDataPermissions(dict);
            AddContractPermissions(dict);
            AddTnAblaufplanungPermissions(dict);
            AddAuBescheinigungenPermissions(dict);
            AddMedikationenPersmissions(dict);

            // Returned to ViewPermissions, which caches it.
            return dict;
        }

        /// <summary>
        /// Registers the main-window permissions under the MainWindow type, using the same array
        /// that GetDefaultPermissions reads.
        /// </summary>
        void AddMainWindowPermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            dict.Add(typeof(MainWindow), GetMainWindowPermissions());
        }

        /// <summary>
        /// Static, so GetDefaultPermissions can read it without building the catalogue; each call
        /// creates new objects. The single entry has scope Alle and null where other page entries
        /// pass a page name, and its four commands have only an ID, a name and a description.
        /// </summary>
        static Raldero.Infrastructure.Security.ViewPermission[] GetMainWindowPermissions()
        {
            return new Raldero.Infrastructure.Security.ViewPermission[]{
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("06765933-5135-430C-876D-D9F338B9FC65"), typeof(MainWindow), "Berechtigungen im Hauptfenster", "Hier verwalten Sie die Berechtigungen im Hauptfenster.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("4EF30EBA-AB3B-4D9D-9BDE-7AAA10195F2F"), $"Tn-Daten importieren", $"Ermöglicht das Starten des Assistenten zum Importieren von Teilnehmerdaten."),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("5E8B4BC0-20D4-4531-B30A-2603D6D39DA5"), $"MA-Daten importieren", $"Ermöglicht das Starten des Assistenten zum Importieren von Mitarbeiterdaten."),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("73600522-4BCA-428D-B620-966BCAFC5BC5"), $"Mitgliederdaten importieren", $"Ermöglicht das Starten des Assistenten zum Importieren von Mitgliederdaten."),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("B7D77853-B0C7-4F97-B296-A84C08E8C99F"), $"Adress-/Kontaktdaten importieren", $"Ermöglicht das Starten des Assistenten zum Importieren von Adress-/Kontaktdaten."),
                },null, PageRightZuständigkeitart.Alle)
            };
        }

        /// <summary>
        /// Registers two page types. Each page's own entry, which carries the page-level commands,
        /// is prepended so that it sits at index 0 ahead of its views.
        /// </summary>
        void AddProfilingPermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // Page entry with scope Nur_selbst_angelegte. Each of its three commands pairs a
            // command name with the page name StärkenSchwächenanalysePage.
            dict.Add(typeof(ProfilingPage), GetProfilingPermissions().Prepend(
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("241E3278-20FE-40DA-A34D-25F190117135"), typeof(ProfilingPage), "Stärken-/Schwächenanalyse", "Hier verwalten Sie die Analysen und die Formulare.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("C4C08D15-6C33-4A93-A464-911F3E4814D7"), "Analysen bearbeiten", "Hier können Sie entscheiden, ob Analysen inkl. ihrer Formulare erstellt und bearbeitet werden dürfen.", "Formular_RENAME", "StärkenSchwächenanalysePage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("4B93FB65-4537-4A18-BAF5-0F8C5E7D669F"), "Analysen löschen", "Hier können Sie entscheiden, ob Analysen gelöscht werden dürfen.", "Analyse_DEL", "StärkenSchwächenanalysePage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("5089E16F-D557-4007-9FBC-A92856CB9294"), "Analyseformulare löschen", "Hier können Sie entscheiden, ob Formulare aus Analysen gelöscht werden dürfen.", "Formular_DEL", "StärkenSchwächenanalysePage"),
                }, "StärkenSchwächenanalysePage", PageRightZuständigkeitart.Nur_selbst_angelegte)).ToArray());


            // The profiles page has scope Alle and one command under
            // ProfilingProfileBearbeitenPage.
            dict.Add(typeof(ProfilingProfilesPage), GetProfilingProfilesPermissions().Prepend(
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("D63FBCF1-DA74-40ED-88FD-B1F93918ED92"), typeof(ProfilingProfilesPage), "Stärken-/Schwächenanalyse", "Hier verwalten Sie die Profile für die Stärken-/Schwächenanalyse (Profiling).", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("ADE394FB-BD58-4603-A608-FF14DAD6DD1A"), "Analysen löschen", "Hier können Sie entscheiden, ob Analysen gelöscht werden dürfen.", "Profil_DEL", "ProfilingProfileBearbeitenPage")
                }, "ProfilingProfileBearbeitenPage", PageRightZuständigkeitart.Alle)).ToArray());
        }

        /// <summary>
        /// Views of ProfilingPage, returned without the page entry; that entry is added only in
        /// AddProfilingPermissions. All four views have scope Nur_selbst_angelegte, and only
        /// NotesSumView has a command.
        /// </summary>
        public static Raldero.Infrastructure.Security.ViewPermission[] GetProfilingPermissions()
        {
            return new Raldero.Infrastructure.Security.ViewPermission[]
            {
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("5F32EE04-3629-4B0B-8ACE-1FFFBD526684"), typeof(FormsView), "Formularwerte", "Hier können Sie einstellen, ob Benutzer auf die Formularwerte zugreifen können.", null, PageRightZuständigkeitart.Nur_selbst_angelegte),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("CFCBDFB0-F353-46B8-8A15-651B993E104B"), typeof(AverageView), "Durchschnittswerte", "Hier können Sie einstellen, ob Benutzer die Durchschnittswerte der Formulare einsehen dürfen.", null, PageRightZuständigkeitart.Nur_selbst_angelegte),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("9ACFF8B5-A335-466A-8504-025A444F790A"), typeof(NotesView), "Einschätzungen (Formular)", "Hier können Sie einstellen, ob Benutzer auf Einschätzungen und Förderbedarfe zugreifen dürfen.", null, PageRightZuständigkeitart.Nur_selbst_angelegte),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("9D3B231D-AFBB-421B-BBDE-9CCB63B49797"), typeof(NotesSumView), "Gesamteinschätzungen (Analyse)", "Hier können Sie einstellen, ob Benutzer auf Gesamteinschätzungen und Förderbedarfe zugreifen dürfen.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("D727CFD3-2790-4E46-9787-5E57BA2D638C"), "Einschätzungen zusammenfassen", "Hiermit können Sie entscheiden, ob der Benutzer die Funktion zum Zusammenführen der Einschätzungen der einzelnen Formulare nutzen darf.", "AnalyseGenerateTextsCommand", "StärkenSchwächenanalysePage"),
                }, null, PageRightZuständigkeitart.Nur_selbst_angelegte),
            };
        }

        /// <summary>
        /// Views of ProfilingProfilesPage, both with scope Alle. ProfileContentView has one command
        /// with no page or command name attached.
        /// </summary>
        public static Raldero.Infrastructure.Security.ViewPermission[] GetProfilingProfilesPermissions()
        {
            return new Raldero.Infrastructure.Security.ViewPermission[]
            {
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("1F79C298-13BF-4AD7-875A-53C0F7A7F089"), typeof(ProfileContentView), "Inhalte des Profils", "Hier können Sie die eigentlichen Inhalte wie Formulare, Kompetenzen und Indikatoren konfigurieren.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("45A02F0C-3DE8-404D-B792-8F3DDC1C75DC"), "Formulare bearbeiten", "Hier können Sie entscheiden, ob Formulare erstellt und bearbeitet werden dürfen."),
                }, null, PageRightZuständigkeitart.Alle),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("4457EE07-1AF3-452B-94D1-70A12A5C7EB3"), typeof(ProfileSettingsView), "Einstellungen zum Profil", "Hier können Sie die Einstellungen, wie z.B. die Bewertungsskala, konfigurieren.", null, PageRightZuständigkeitart.Alle),
            };
        }

        /// <summary>
        /// The PredefinedDataPage entry has scope Alle and no commands.
        /// </summary>
        void AddPredefinedDataPermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // nameof(PredefinedDataPage) supplies the page name, so renaming the class also
            // changes the name the entry carries.
            dict.Add(typeof(PredefinedDataPage), GetPredefinedDataViewPermissions().Prepend(
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("567FD83A-698B-459B-BD3D-1359D37697FF"), typeof(PredefinedDataPage), "Voreinstellungen für Auswahllisten", "Ermöglicht die Bearbeitung von datenbestandsbasierten Grunddaten.", nameof(PredefinedDataPage), PageRightZuständigkeitart.Alle)).ToArray());

        }

        /// <summary>
        /// Thirteen views, all with scope Alle and no commands; they differ only in view type, ID
        /// and texts.
        /// </summary>
        public static Raldero.Infrastructure.Security.ViewPermission[] GetPredefinedDataViewPermissions()
        {
            return new Raldero.Infrastructure.Security.ViewPermission[]
            {
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("924D5479-F089-4EC1-8D29-5F3280652764"), typeof(AbschlüsseView), "Bildungsabschlüsse", "Ermöglicht die Anzeige und/oder Bearbeitung der Bildungsabschlüsse.", null, PageRightZuständigkeitart.Alle),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("8BA2C48D-2937-4D4C-B730-C646696CDC5B"), typeof(BeendigungsgründeView), "Beendigungsgründe", "Ermöglicht die Anzeige und/oder Bearbeitung der Beendigungsgründe.", null, PageRightZuständigkeitart.Alle),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("E2DD257D-71F8-4CFD-895B-1A5D1DA2AE2F"), typeof(VerbleibsgründeView), "Verbleibsgründe", "Ermöglicht die Anzeige und/oder Bearbeitung der Verbleibsgründe.", null, PageRightZuständigkeitart.Alle),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("B301D73D-B4FC-4D76-BBCE-17A1C7C11DE9"), typeof(BerufsfelderView), "Berufsfelder", "Ermöglicht die Anzeige und/oder Bearbeitung der Berufsfelder.", null, PageRightZuständigkeitart.Alle),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("972CA39A-05BF-47DB-9AB1-6CCAF2DF60FA"), typeof(KompetenzenView), "Basiskompetenzen/Sequenzen", "Ermöglicht die Anzeige und/oder Bearbeitung der Kompetenzen und Qualifizierungssequenzen.", null, PageRightZuständigkeitart.Alle),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("A8ECD5E8-50C9-4ECF-A468-3B66A8A2A528"), typeof(ZahlungsbedingungenView), "Zahlungsbedingungen", $"Ermöglicht die Anzeige und/oder Bearbeitung der Zahlungsbedingungen.", null, PageRightZuständigkeitart.Alle),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("80ED2105-3445-41BC-8048-1B9F47709046"), typeof(ZeugnisConfigFaecherView), "Unterrichtsfächer", $"Ermöglicht die Anzeige und/oder Bearbeitung der Unterrichtsfächer in den Zeugnissen.", null, PageRightZuständigkeitart.Alle),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("F01ED39A-6B21-4D39-9B4D-15C8C402DD3E"), typeof(ZeugnisConfigVorlagenView), "Zeugnis-Vorlagen", $"Ermöglicht die Anzeige und/oder Bearbeitung der Vorlagen für die Zeugnisse.", null, PageRightZuständigkeitart.Alle),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("0354729C-7B67-4891-9DE0-505CE800E34E"), typeof(DateiTypenView), "Dateitypen", $"Ermöglicht die Anzeige und/oder Bearbeitung der Dateitypen.", null, PageRightZuständigkeitart.Alle),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("CBE7010B-A12E-465B-BCAA-8EA34F60019A"), typeof(MarkierungenView), "Markierungen", $"Mit dieser Seite bearbeiten Sie die Markierungen, die insbesondere in den Programmbereichen der QUALIFIZIERUNG und im Kalender angewandt werden.", null, PageRightZuständigkeitart.Alle),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("B3F214EB-6FB9-4D3E-8B65-6107AD62AA0F"), typeof(AddressBookConfigView), "Adressbücher", $"Ermöglicht die Anzeige und/oder Bearbeitung der verfügbaren Adressbücher.", null, PageRightZuständigkeitart.Alle),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("08750AD4-975B-4AEA-980B-050D5597C578"), typeof(VorgangsfilterConfigsView), "Vorgangskategorien", $"Ermöglicht die Anzeige und/oder Bearbeitung der verfügbaren Vorgangskategorien.", null, PageRightZuständigkeitart.Alle),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("68D3EBEB-4CB0-452F-ADEB-BFA2BB0C650F"), typeof(FristenartenView), "Fristenarten", $"Ermöglicht die Anzeige und/oder Bearbeitung der verfügbaren Fristenarten.", null, PageRightZuständigkeitart.Alle),

            };
        }

        /// <summary>
        /// Registers the further-information page with its views.
        /// </summary>
        void AddSdWeitereInfosPermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // The page entry has scope Nur_selbst_angelegte and takes its page name from nameof,
            // so renaming the class changes that name.
            dict.Add(typeof(TeilnehmerWeitereInfosPage), GetSdWeitereInfosViewPermissions().Prepend(
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("849085A2-CE06-47FC-9378-501E049B3889"), typeof(TeilnehmerWeitereInfosPage), "Weiteren Informationen zu einer Person", "Ermöglicht die Bearbeitung der weiteren Informationen zu einer Person.", nameof(TeilnehmerWeitereInfosPage), PageRightZuständigkeitart.Nur_selbst_angelegte)).ToArray());
        }

        /// <summary>
        /// Five views built with the short constructor, so none passes commands or a scope.
        /// Wherever the page entry is their parent, GetViewPermissionZuständigkeitsart gives them
        /// the page's Nur_selbst_angelegte.
        /// </summary>
        public static Raldero.Infrastructure.Security.ViewPermission[] GetSdWeitereInfosViewPermissions()
        {
            return new Raldero.Infrastructure.Security.ViewPermission[]
            {
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("BB5A7359-9AB9-44CF-8BE7-652F454A8AD9"), typeof(InformationView), "Informationen", "Ermöglicht die Anzeige bzw. das Bearbeiten der Seite \"Informationen\"."),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("2AB550A7-4891-4602-B1E0-AB878A6EB2CD"), typeof(SozVersView), "Sozialversicherung", "Ermöglicht die Anzeige bzw. das Bearbeiten der Seite \"Sozialversicherung\"."),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("46C3058A-00C4-4B85-B475-90E3DCD1265F"), typeof(UnterbringungView), "Unterbringung", "Ermöglicht die Anzeige bzw. das Bearbeiten der Seite \"Unterbringung\"."),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("30DC66A6-07C8-445F-8A13-78C3572CE3C3"), typeof(ZuständigkeitenView), "Zuständige Institute", "Ermöglicht die Anzeige bzw. das Bearbeiten der Seite \"Zuständige Institute\"."),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("DBB67564-BC3A-4F72-80FC-47BACEB11C7F"), typeof(BankverbindungenView), "Bankverbindungen", "Ermöglicht die Anzeige bzw. das Bearbeiten der Seite \"Bankverbindungen\"."),
            };
        }

        /// <summary>
        /// Registers a single entry with no child views.
        /// </summary>
        void AddFeinzielePermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // Its three commands use the page name FeinzielePage, the same name nameof gives the
            // entry.
            dict.Add(typeof(FeinzielePage), new Raldero.Infrastructure.Security.ViewPermission[]
            {
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("1442F915-D53F-49FB-A761-BA7FB8C52A17"), typeof(FeinzielePage), "Feinziele", "Ermöglicht die Einsicht und Bearbeitung der Feinziele des Tn.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("85198B00-9908-4CC1-A161-B4E683CED5FD"), "Einträge bearbeiten", "Ermöglicht das Bearbeiten von Feinzielen.", "Entry_EDIT", "FeinzielePage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("06C0F93C-B00C-403A-960A-6D45DE200082"), "Einträge löschen", "Ermöglicht das Löschen von Feinzielen.", "Entry_DEL", "FeinzielePage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("2BF6B4D3-EFB9-4791-A3A8-837EAD161714"), "Einträge auf andere Tn kopieren", "Ermöglicht das Kopieren von Feinzielen in die Dokumentation anderer Tn.", "Entry_COPY", "FeinzielePage"),
                }, nameof(FeinzielePage), PageRightZuständigkeitart.Nur_selbst_angelegte),
            });
        }

        /// <summary>
        /// Registers two page types: the per-Tn page with its commands and scope
        /// Nur_selbst_angelegte, and an overview page with no commands and scope Alle.
        /// </summary>
        void AddPraktikaPermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // The page name here is PraktikaPage, not the type name TätigkeitenPage; the three
            // commands carry the same page name.
            dict.Add(typeof(TätigkeitenPage), new Raldero.Infrastructure.Security.ViewPermission[]
            {
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("351C087C-D03A-4E98-9EF7-52B1A8C11917"), typeof(TätigkeitenPage), "Praktische Tätigkeiten", "Ermöglicht die Einsicht und Bearbeitung der praktischen Tätigkeiten (wie z.B. Praktika) des aktuell im Personenfilter ausgewählten Tn.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("BCED3979-A57E-4E7C-A7A9-0C19EE95C425"), "Einträge bearbeiten", "Ermöglicht das Bearbeiten von praktischen Tätigkeiten.", "Praktika_EDIT", "PraktikaPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("B8275D02-D53D-4C78-BB44-8449A556ED02"), "Einträge löschen", "Ermöglicht das Löschen von praktischen Tätigkeiten.", "Praktika_DEL", "PraktikaPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("6C0B4F64-00BB-4283-A33D-CAD9B67C42A5"), "Einträge auf andere Tn kopieren", "Ermöglicht das Kopieren von praktischen Tätigkeiten in die Dokumentation anderer Tn.", "Praktika_COPY", "PraktikaPage"),
                }, "PraktikaPage", PageRightZuständigkeitart.Nur_selbst_angelegte),
            });
            // The overview page takes PraktikaListePage as its page name.
            dict.Add(typeof(TätigkeitenOverviewPage), new Raldero.Infrastructure.Security.ViewPermission[]
            {
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("39D74258-F9C2-422B-8256-3753DBC1C68D"), typeof(TätigkeitenOverviewPage), "Übersicht: Praktische Tätigkeiten", "Ermöglicht die Einsicht und Bearbeitung der praktischen Tätigkeiten (wie z.B. Praktika) des aktuell im Personenfilter ausgewählten Tn.", "PraktikaListePage", PageRightZuständigkeitart.Alle),
            });
        }

        /// <summary>
        /// Registers the contingent page with its three views.
        /// </summary>
        void AddAsaContingentPermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // The page entry has scope Nur_eigene_Aufträge and one command with no command or page
            // name attached.
            dict.Add(typeof(AsaContingentPage), GetAsaContingentViewPermissions().Prepend(
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("7A0E2402-7565-4E7B-A212-CF0762D44EFD"), typeof(AsaContingentPage), "AsA-Übersicht", "Dieser Programmbereich dient der Auswertung von AsA-Kontingenten.", new Raldero.Infrastructure.Security.CommandPermission[]{
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("5914AACD-9D25-4984-A7B6-10D27B0D6532"), "Erneutes Senden von Begleitungsstunden", $"Ermöglicht das erneute Senden von Begleitungsstunden.")
                }, nameof(AsaContingentPage), PageRightZuständigkeitart.Nur_eigene_Aufträge)).ToArray());
        }

        /// <summary>
        /// Internal rather than public, unlike the other view getters. Two view types are written
        /// fully qualified because their namespace is reached here only through the alias for
        /// AsaContingentPage. The Leistungen view carries two commands without names.
        /// </summary>
        internal static Raldero.Infrastructure.Security.ViewPermission[] GetAsaContingentViewPermissions()
        {
            return new Raldero.Infrastructure.Security.ViewPermission[]
            {
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("2F9FA882-235D-4FCF-A744-AF4E7A2D8A71"), typeof(Priletra.life.Content.Auftrag.AsA.Kontingente.Views.StammdatenView), "Monatliche Stundenabrechnung", "Ermöglicht die Einsicht und Auswertung der monatlichen Gesamtstunden."),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("23789023-F8D2-4CD7-805B-238374F047AB"), typeof(AuftragLeistungenView), "Maßnahmebezogene Leistungen", $"Ermöglicht die Einsicht und Bearbeitung der maßnahmebezogenen Leistungen.", new Raldero.Infrastructure.Security.CommandPermission[]{
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("E4D3A3AA-A5DA-4BDF-A5EE-BFD2F09E91A5"), "Leistung bearbeiten", $"Ermöglicht das Bearbeiten von Leistungen."),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("FE812EB7-85E2-4D98-B61A-C62C4B3123A1"), "Leistung löschen", $"Ermöglicht das Löschen von Leistungen.")
                }),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("7B33475A-C739-4DA9-ADD3-62A236ABDCF1"), typeof(Priletra.life.Content.Auftrag.AsA.Kontingente.Views.CompensationView), $"Jährliche Ausgleichszahlung", $"Ermöglicht die Einsicht und Auswertung der jährlichen Gesamtstunden."),
            };
        }

        /// <summary>
        /// Registers the contact page with its eleven views.
        /// </summary>
        void AddSdKontaktPermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // The contact page entry has scope Alle and the page name KontaktBearbeitenPage.
            dict.Add(typeof(SdKontaktPage), GetSdKontaktViewPermissions().Prepend(
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("61B39B33-B356-4D09-9572-DE61D76F582A"), typeof(SdKontaktPage), "Kontaktstammdaten", "Ermöglicht die Einsicht und Bearbeitung von Stammdaten eines Kontakts.", "KontaktBearbeitenPage", PageRightZuständigkeitart.Alle)
                ).ToArray());

        }
        /// <summary>
        /// Eleven contact views. The commands on Stammdaten, Adressen and Beziehungen all use the
        /// page name KontaktBearbeitenPage. Several of these view types also appear in the person
        /// and client catalogues, each time with its own ID.
        /// </summary>
        public static Raldero.Infrastructure.Security.ViewPermission[] GetSdKontaktViewPermissions()
        {
            return new Raldero.Infrastructure.Security.ViewPermission[]
            {
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("A1BF9240-24E0-487F-8685-97E89011DC09"), typeof(Priletra.life.Content.SdKontakt.StammdatenView), "Stammdaten", "Hier können Sie einstellen, welche Zugriffsrechte auf Stammdaten, wie z.B. Name und Betriebsdaten, existieren.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("7B8F3EB0-5FAA-4341-A5A6-FF908917A02A"), "Referenznummern bearbeiten", "Hier können Sie entscheiden, ob Referenznummern bearbeitet werden dürfen.", "Refnr_EDIT", "KontaktBearbeitenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("0AC07071-488B-406A-ACC7-F36D292513C2"), "Adressbücher zuweisen", $"Ermöglicht das Zuweisen eines Kontakts zu Adressbüchern.", "Adressbücher_EDIT", "KontaktBearbeitenPage")
                }),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("56B2C1F9-AE39-419E-B8F8-D617876BD764"), typeof(AttributesView), "Merkmale", "Hier können Sie einstellen, welche Zugriffsrechte auf Merkmale existieren."),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("9997CC73-3742-4D7F-81AA-0AF1D659B0C7"), typeof(BankverbindungenView), "Bankverbindungen", "Hier können Sie einstellen, welche Zugriffsrechte auf die Bankverbindungen existieren."),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("5982612B-C795-4929-9424-A9337DDA9C53"), typeof(BerufeView), "Berufe", "Hier können Sie einstellen, welche Zugriffsrechte auf Ausbildungsberufe und Tätigkeiten existieren."),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("02E5FE2E-152E-4A92-ADD3-94863DDA61F9"), typeof(AdressenView), "Adressen", "Hier können Sie einstellen, welche Zugriffsrechte auf Adressen existieren.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("D813421A-7F75-440A-B8A5-233EE4727F69"), "Hauptadresse auswählen", "Hier können Sie entscheiden, ob eine Adresse als Hauptadresse festgelegt werden darf.", "Adressen_HA", "KontaktBearbeitenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("6740AAF6-6659-4DC0-8A12-45E4C850A73D"), "Kontaktadresse auswählen", "Hier können Sie entscheiden, ob eine Adresse als Kontaktadresse festgelegt werden darf.", "Adressen_KA", "KontaktBearbeitenPage")
                }),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("72027709-0B85-4649-81B0-D5DCB2D04649"), typeof(BeziehungenView), "Beziehungen", "Hier können Sie einstellen, welche Zugriffsrechte auf Beziehungen existieren.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("83016D6D-132C-4511-9008-120E524B3B02"), "Beziehungsart bearbeiten", "Hiermit können Sie entscheiden, ob die Beziehungsarten bearbeitet werden dürfen.", "Beziehungsart_EDIT", "KontaktBearbeitenPage")
                }),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("918299B3-F15B-4C23-8FC3-67A2510B2BCE"), typeof(AnsprechpartnerView), "Ansprechpartner", "Hier können Sie einstellen, welche Zugriffsrechte auf Ansprechpartner existieren."),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("5DB27322-7BA7-4A3B-BFCA-B2F208CF6C94"), typeof(GesprächsnotizenView), "Gesprächsnotizen", "Hier können Sie einstellen, welche Zugriffsrechte auf Gesprächsnotizen existieren."),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("C8F936FA-2725-400A-9CE7-75E2DA36938D"), typeof(AusbildungenView), "Ausbildungen", "Hier können Sie einstellen, welche Zugriffsrechte auf Ausbildungen existieren."),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("682FCD20-3961-40E0-BAFF-C79B7392B82F"), typeof(VermittlungenView), "Vermittlungen", "Hier können Sie einstellen, welche Zugriffsrechte auf Vermittlungen existieren."),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("51977778-76C5-4E78-90B9-F17A4CE31C50"), typeof(Priletra.life.Content.SdKontakt.TätigkeitenView), "Praktische Tätigkeiten", "Hier können Sie einstellen, welche Zugriffsrechte auf praktische Tätigkeiten existieren."),
            };
        }

        /// <summary>
        /// Registers the certificates page as a single entry.
        /// </summary>
        void AddZertifikatPagePermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // The entry has scope Alle. Each of its three commands has its own command name under
            // ZertifikatePage, the same name nameof gives the entry.
            dict.Add(typeof(ZertifikatePage), new Raldero.Infrastructure.Security.ViewPermission[]{
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("64250B70-86F7-4A5B-AAAF-8E668DD1F44E"), typeof(ZertifikatePage), "Zertifikate", "Ermöglicht die Einsicht und Bearbeitung Ihrer Zertifikate.", new Raldero.Infrastructure.Security.CommandPermission[]{
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("558EB30A-75CD-4FEF-99A7-482F73D0BB2E"), "Zertifikat speichern", "Ermöglicht das Hochladen und Speichern von Zertifikaten.", "Zertifikat_speichern", "ZertifikatePage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("346EA7FB-7AC0-44B8-B390-8849776304EA"), "Zertifikat löschen", "Ermöglicht das Entfernen von vorhandenen Zertifikaten.", "Zertifikat_entfernen", "ZertifikatePage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("8A36AEC6-D7EE-43AF-8904-BF575AC12176"), "Freigabekennwort ändern", "Ermöglicht für das Zertifikat ein Freigabekennwort zu hinterlegen, um die Nutzung einzuschränken.", "ZertifikatePW_aendern", "ZertifikatePage")
                }, nameof(ZertifikatePage), PageRightZuständigkeitart.Alle),
            });
        }

        /// <summary>
        /// Registers the client master-data page with its views.
        /// </summary>
        void AddIxraLixPagePermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // The page entry uses StammdatenPage as its page name, the same name the view commands
            // below carry.
            dict.Add(typeof(IxraLixPage), GetIxraLixViewPermissions().Prepend(
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("D06D6042-15F0-4CC3-862A-358B1B57BB54"), typeof(IxraLixPage), "Mandantenstammdaten", "Ermöglicht die Einsicht und Bearbeitung der Stammdaten des Mandanten.", "StammdatenPage", PageRightZuständigkeitart.Alle)).ToArray());

        }
        /// <summary>
        /// Five views. The command names Refnr_EDIT, Adressen_HA and Adressen_KA also appear on the
        /// contact and person pages, and only the page name tells them apart. The third
        /// Anwesenheitsschlüssel command has no names attached.
        /// </summary>
        public static Raldero.Infrastructure.Security.ViewPermission[] GetIxraLixViewPermissions()
        {
            return new Raldero.Infrastructure.Security.ViewPermission[]{
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("5A8380D2-BA4E-442A-B88C-76599D2A7322"), typeof(Priletra.life.Content.IxraLix.Views.StammdatenView), "Stammdaten", "Hier können Sie einstellen, welche Zugriffsrechte auf Stammdaten, wie z.B. den Namen, existieren.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("1D9CDA01-133F-4C16-BAA6-8BE450C826F2"), "Referenznummern bearbeiten", "Hier können Sie entscheiden, ob Referenznummern bearbeitet werden dürfen.", "Refnr_EDIT", "StammdatenPage")
                }),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("1A184BF5-FB43-4057-B174-A30B889C73A8"), typeof(BankverbindungenView), "Bankverbindungen", "Hier können Sie einstellen, welche Zugriffsrechte auf die Bankverbindungen existieren."),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("AA911FCF-71B3-4F26-B03F-86BFD47C5EBB"), typeof(AdressenView), "Standorte", "Hier können Sie einstellen, welche Zugriffsrechte auf Standorte existieren.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("51DAEF8C-D054-4E76-8C77-A55B803820A6"), "Hauptadresse auswählen", "Hier können Sie entscheiden, ob ein Standort als Hauptadresse festgelegt werden darf.", "Adressen_HA", "StammdatenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("52FC6C6E-D094-4933-B9F3-572A2A0F4839"), "Kontaktadresse auswählen", "Hier können Sie entscheiden, ob ein Standort als Kontaktadresse festgelegt werden darf.", "Adressen_KA", "StammdatenPage")
                }),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("FDAB3F24-9D3D-45EC-8749-26CC374F209E"), typeof(AwSchlüsselClientListView), "Anwesenheitsschlüssel", "Hier können Sie einstellen, welche Zugriffsrechte auf Anwesenheitsschlüssel existieren.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("8DFB5229-614E-41A9-A88F-A9DA579A37C9"), "Anwesenheitsschlüssel bearbeiten", "Ermöglicht das Ändern der Einstellungen vorhandener Ausprägungen.", "AWKey_EDIT", "StammdatenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("FDB587DF-A31B-40D4-842D-44E7F3D3C2BF"), "Anwesenheitsschlüssel löschen", "Ermöglicht das Löschen von Ausprägungen.", "AWKey_DEL", "StammdatenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("ACE2823C-A4D4-4CA2-A4EA-B216BF559F5D"), "Anwesenheitsschlüssel zusammenführen", "fügt mehrere Anwesenheitsschlüssel zu einem zusammen."),
                }),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("416A577B-68B7-4172-9DF6-05CED69EDAE5"), typeof(ArbeitszeitenView), "Arbeitszeiten", "Hier können Sie einstellen, welche Zugriffsrechte auf Arbeitszeiten existieren."),
            };
        }

        /// <summary>
        /// Registers the language-test reporting page as a single entry.
        /// </summary>
        void AddBamfSprachtestMeldenPagePermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // The entry has scope Nur_eigene_Aufträge; the entry and its one command share the
            // page name AuftraegeBearbeitenBamfSprachtestMeldenPage.
            dict.Add(typeof(BamfSprachtestMeldenPage), new Raldero.Infrastructure.Security.ViewPermission[]{
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("8057721F-978D-4DB2-802C-6622C6F3F636"), typeof(BamfSprachtestMeldenPage), "BAMF-Sprachtest melden", $"Ermöglicht die Einsicht in gesendete Meldungen, sowie das Senden von Meldungen.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("50AF2EE0-D27E-4510-95E9-697282184A44"), "Sprachtest melden senden", $"Ermöglicht das senden der Transaktion: \"Sprachtest melden\".", "Bamf_ANMELDUNG", "AuftraegeBearbeitenBamfSprachtestMeldenPage"),
                }, "AuftraegeBearbeitenBamfSprachtestMeldenPage", PageRightZuständigkeitart.Nur_eigene_Aufträge),
            });
        }

        /// <summary>
        /// Registers the person page's views.
        /// </summary>
        void AddSdPersonPermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // The array from GetSdPersonViewPermissions is registered as it is, so under
            // SdPersonPage there is no page-level entry, unlike most pages here.
            dict.Add(typeof(SdPersonPage),
                GetSdPersonViewPermissions());
        }
        /// <summary>
        /// Seven person views built with the short constructors, so none passes a scope. Their
        /// commands use the page name TeilnehmerStammdaten.
        /// </summary>
        public static Raldero.Infrastructure.Security.ViewPermission[] GetSdPersonViewPermissions() => new Raldero.Infrastructure.Security.ViewPermission[]{
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("D52A307C-732C-4B7B-BA51-4CF2451CF6F8"), typeof(PersonendatenView), "Personendaten", "Hier können Sie einstellen, welche Zugriffsrechte auf Personendaten, wie z.B. Staatsangehörigkeiten und Name, existieren.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("3D8B6984-69E7-4BCB-BFA5-CAFBE3BC8546"), "Referenznummern bearbeiten", "Hier können Sie entscheiden, ob Referenznummern bearbeitet werden dürfen.", "Refnr_EDIT", "TeilnehmerStammdaten")
                }),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("A923DF8F-53D8-44A9-ACDE-6D6739E29651"), typeof(AdressenView), "Adressen", "Hier können Sie einstellen, welche Zugriffsrechte auf Adressen existieren.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("4D69A21F-BF10-4D81-88CF-A5AB1A361C29"), "Korrespondenzadresse ändern", "Hiermit können Sie entscheiden, ob die Korrespondenzadresse geändert werden darf.", "Adressen_KA", "TeilnehmerStammdaten"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("DB6A6AB8-8677-4FBE-8A53-191C07F70B1B"), "Hauptadresse ändern", "Hiermit können Sie entscheiden, ob die Hauptadresse geändert werden darf.", "Adressen_HA", "TeilnehmerStammdaten")
                }),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("E9535BD4-B96B-4299-AFC9-0883C3E5ADFD"), typeof(BeziehungenView), "Beziehungen", "Hier können Sie einstellen, welche Zugriffsrechte auf Beziehungen existieren.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("1D56B0F1-43BB-4DB2-AA48-C254171FE033"), "Beziehungsart bearbeiten", "Hiermit können Sie entscheiden, ob die Beziehungsarten bearbeitet werden dürfen.", "Beziehungsart_EDIT", "TeilnehmerStammdaten")
                }),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("0C1B77FF-5F87-4686-9296-CD1E89930AD3"), typeof(AttributesView), "Merkmale", "Ermöglicht die Einsicht und Bearbeitung von Merkmalen der Person."),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("0F664687-FFBD-468B-B81A-646F3E3F532B"), typeof(FallBeziehungenView), "Fallbeziehungen", "Hier können Sie einstellen, welche Zugriffsrechte auf Fallbeziehungen existieren. Diese Seite ist nur bei Fällen verfügbar und ermöglicht keine Bearbeitung der Beziehungen."),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("7C5734FA-B7EC-4C3D-8435-D33FFFBC189A"), typeof(StandortZugehoerigkeitenView), "Standortzugehörigkeiten", "Hier können Sie einstellen, welche Zugriffsrechte auf Standortzugehörigkeiten existieren.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("0AEE9B28-2782-45C5-A4B1-DFE756CEDA0C"), "Korrespondenzstandort auswählen", "Hiermit können Sie entscheiden, ob der Korrespondenzstandort geändert werden darf.", "Standort_SET", "TeilnehmerStammdaten")
                }),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("48E1251F-F3A8-40CB-B6F5-74376EDAF35A"), typeof(FotoView), "Foto", "Hier können Sie einstellen, welche Zugriffsrechte auf das Foto existieren."),
        };

        /// <summary>
        /// Registers the participation page with its views.
        /// </summary>
        void AddTnPermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // The TnPage entry has scope Nur_selbst_angelegte, the page name
            // TeilnehmerMassnahmedatenPage and two wizard commands. It is prepended to the seven
            // views.
            dict.Add(typeof(TnPage),
                GetTnViewPermissions().Prepend(
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("2EF35265-93B1-4F67-9B62-C5D83B14AB74"), typeof(TnPage), "Teilnahme", "Ermöglicht die Einsicht und Bearbeitung der Teilnahme einer Person.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("939F8C6C-5A04-4C9D-95B6-161D37AE73CD"), "Teilnahme-Assistent", "Ermöglicht das Starten des Assistenten zur Bearbeitung von Teilnahmen.", "Wizard", "TeilnehmerMassnahmedatenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("325FDFAF-597E-418B-8051-6B647E255133"), "Arbeitsverhältnis-Assistent", $"Ermöglicht das Starten des Assistenten zur Änderungen von Arbeitsverhältnissen bei Mitarbeitern.", "Mitarbeiter_Wizard", "TeilnehmerMassnahmedatenPage"),
                }, "TeilnehmerMassnahmedatenPage", PageRightZuständigkeitart.Nur_selbst_angelegte)
            ).ToArray());
        }

        /// <summary>
        /// Seven Tn views. All but the first pass Nur_selbst_angelegte explicitly and null as the
        /// page name, while their commands carry TeilnehmerMassnahmedatenPage. The two
        /// SettlementView commands have no names attached.
        /// </summary>
        public static Raldero.Infrastructure.Security.ViewPermission[] GetTnViewPermissions() => new Raldero.Infrastructure.Security.ViewPermission[]
            {
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("C8DF647C-1B69-41B0-9D74-BA2539E2C552"), typeof(Priletra.life.Content.Teilnahme.Views.OverviewView), "Übersicht", "Ermöglicht die Einsicht aller Teilnahmen der Person."),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("600C8679-7CB1-4784-926D-1489D15C0E74"), typeof(Priletra.life.Content.Teilnahme.Views.TnView), "Teilnahme", "Ermöglicht die Einsicht und Bearbeitung der aktuellen Teilnahme der Person.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("69064429-D19B-4A60-B0C5-76A9FA9860B2"), "Abschnittswechsel durchführen", "Ermöglicht die Ausführung den Wechsel des Abschnitts.", "Stufe_CHANGE", "TeilnehmerMassnahmedatenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("96214636-9D86-4BC5-AED4-148A4FDBA6F6"), "Abschnitt bearbeiten", "Ermöglicht das Bearbeiten von Abschnitten.", "Stufe_EDIT", "TeilnehmerMassnahmedatenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("920F07E9-2AE3-4165-9294-8384BF723B80"), "Abschnitt löschen", "Ermöglicht das Löschen von Abschnitten.", "Stufe_DEL", "TeilnehmerMassnahmedatenPage"),
                }, null, PageRightZuständigkeitart.Nur_selbst_angelegte),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("F0E13F5E-66B2-4119-A8E3-65B1FC3CE989"), typeof(AttributesView), "Merkmale", "Ermöglicht die Einsicht und Bearbeitung von Merkmalen der Teilnahme.", null, PageRightZuständigkeitart.Nur_selbst_angelegte),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("6BAE1D91-58FE-432E-9F7F-1DA068017D13"), typeof(ResponsibilitiesView), "Zuständigkeiten", "Ermöglicht die Einsicht und Bearbeitung von Zuständigkeiten der Teilnahme.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("3B627BBF-F9DE-4EF9-896F-668468840C20"), "Zuständigkeit bearbeiten", "Ermöglicht das Bearbeiten von Zuständigkeiten.", "Zuständigkeiten_EDIT", "TeilnehmerMassnahmedatenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("D280B698-1B77-462B-B372-A072997E021E"), "Primären Betreuer bearbeiten", "Ermöglicht das Bearbeiten des primären Betreuers.", "Zuständigkeiten_PBEDIT", "TeilnehmerMassnahmedatenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("FD93C2B0-4C04-480B-86FE-E1E545116096"), "Kosten-/Bedarfsträger bearbeiten", "Ermöglicht das Bearbeiten des Kosten-/Bedarfsträgers.", "EDIT_DEBITOR", "TeilnehmerMassnahmedatenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("14B219E5-CE49-4C21-9100-535CB8A4B80B"), "Zuständigkeit auf andere Tn kopieren", "Ermöglicht das Kopieren von Zuständigkeiten auf andere Tn.", "Zuständigkeiten_COPY", "TeilnehmerMassnahmedatenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("7E0FDF73-9A95-4709-B64B-825E6C37855B"), "Zuständigkeit löschen", "Ermöglicht das Löschen von Zuständigkeiten.", "Zuständigkeiten_DEL", "TeilnehmerMassnahmedatenPage"),
                }, null, PageRightZuständigkeitart.Nur_selbst_angelegte),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("B473D65A-37E4-4EA5-BF40-5D6EC9FC96FD"), typeof(ArbeitszeitenView), "Arbeitszeiten", "Ermöglicht die Einsicht und Bearbeitung von Arbeitszeiten der Teilnahme.", null, PageRightZuständigkeitart.Nur_selbst_angelegte),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("119F172A-6FF5-407F-9560-64A936D0560A"), typeof(VacationView), "Urlaub", "Ermöglicht die Einsicht und Bearbeitung von Urlaubsregelungen der Teilnahme.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("4ED88FD0-E712-4374-AABE-9421330EA7C4"), "Urlaub bearbeiten", "Ermöglicht das Bearbeiten von Urlaubsregelungen.", "Urlaub_EDIT", "TeilnehmerMassnahmedatenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("FFA0A511-E4FE-4104-AB8D-62C74F0C7D88"), "Urlaub löschen", "Ermöglicht das Löschen von Urlaubsregelungen.", "Urlaub_DEL", "TeilnehmerMassnahmedatenPage"),
                }, null, PageRightZuständigkeitart.Nur_selbst_angelegte),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("58D71480-5EFA-47BD-989D-570B70EE1F5D"), typeof(SettlementView), "Abrechnung", "Ermöglicht die Einsicht und Bearbeitung von abrechnungsrelevanten Daten der Teilnahme.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("73B4F8A8-83DF-49E7-B91A-86C2DBBF482F"), "Gutschein bearbeiten", "Ermöglicht das Bearbeiten von Gutscheinen."),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("80CAE21A-07B9-4200-9879-AB66E8889598"), "Urlaub löschen", "Ermöglicht das Löschen von Gutscheinen."),
                }, null, PageRightZuständigkeitart.Nur_selbst_angelegte),
            };

        /// <summary>
        /// Registers the user-management page as a single entry.
        /// </summary>
        void AddUsersPagePermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // The entry's Guid literal is the one GetDefaultPermissions uses for its
            // Benutzerverwaltung page default. The entry has scope Alle and two commands under
            // UsersPage.
            dict.Add(typeof(UsersPage), new Raldero.Infrastructure.Security.ViewPermission[]
            {
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("62E8753E-4996-4341-A7C2-AD25DD97AB98"), typeof(UsersPage), "Benutzer", "Ermöglicht die Einsicht und Bearbeitung von Benutzern.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("AB603551-76C8-4F78-9387-1FC48D924354"), "Benutzer bearbeiten", "Ermöglicht das Hinzufügen, Bearbeiten, Aktivieren, Deaktivieren und Löschen von Benutzern.", "User_DO", "UsersPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("90097231-511B-49F9-B04E-ACC747B97125"), "Mandanten zuordnen", "Ermöglicht es festzulegen, auf welche Mandanten ein Benutzer zugreifen kann.", "User_MANDANT", "UsersPage"),
                }, nameof(UsersPage), PageRightZuständigkeitart.Alle),
            });
        }

        /// <summary>
        /// Registers the member-functions page as a single entry.
        /// </summary>
        void AddMemberRolePermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // The entry has scope Alle. Both commands use MitgliederFunktionenPage, which is also
            // the entry's page name, while the type is MemberRolePage.
            dict.Add(typeof(MemberRolePage), new Raldero.Infrastructure.Security.ViewPermission[]
            {
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("E0092CDA-6987-4B21-A757-9F549DB01C18"), typeof(MemberRolePage), "Funktionen der Mitglieder", "Ermöglicht die Einsicht und Bearbeitung von Funktionen im Verein.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("1385A434-AF58-4E13-9E22-D5C0C8E22764"), "Funktion bearbeiten", "Ermöglicht das Hinzufügen und Bearbeiten von Funktionen.", "Funktion_EDIT", "MitgliederFunktionenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("590E4C4C-B0FD-43DF-9568-9B22AFD76091"), "Funktion löschen", "Ermöglicht das Löschen von Funktionen.", "Funktion_DEL", "MitgliederFunktionenPage"),
                }, "MitgliederFunktionenPage", PageRightZuständigkeitart.Alle),
            });
        }

        /// <summary>
        /// Registers the acquisition page as a single entry.
        /// </summary>
        void AddAkquisePermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // The entry has scope Nur_eigene_Aufträge, three commands under AkquisePage, and a
            // fourth command without names.
            dict.Add(typeof(AkquisePage), new Raldero.Infrastructure.Security.ViewPermission[]
            {
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("D38D5837-59CE-48FA-84B5-3DDA44535B1C"), typeof(AkquisePage), "Akquise von Tn", "Ermöglicht die Einsicht und Bearbeitung von Interessenten.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("A1974198-90B4-46C4-9EDD-96B0FF2CBA79"), "Interessenten bearbeiten", "Ermöglicht das Hinzufügen und Bearbeiten von Interessenten zu einem Auftrag.", "Entry_EDIT", "AkquisePage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("CBF5C8C0-C4B1-4FAA-8824-F33C6CAD9C40"), "Interessenten entfernen", "Ermöglicht das Entfernen von Interessenten aus einem Auftrag.", "Entry_DEL", "AkquisePage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("FC49CE33-D4BD-4FC3-8FDA-80F78849AB74"), "Tn anlegen", "Ermöglicht das Anlegen von Tn aus einer Akquise.", "Entry_TOTN", "AkquisePage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("23331629-BAF5-4BF9-B78F-83409C89D866"), "Interessenten verschieben", "Ermöglicht das verschieben von Interessenten in einen anderen Auftrag"),
                }, nameof(AkquisePage), PageRightZuständigkeitart.Nur_eigene_Aufträge),
            });
        }

        /// <summary>
        /// Registers the test-results page as a single entry.
        /// </summary>
        void AddTestergebnissePermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // The entry has scope Nur_selbst_angelegte. Its page names come from
            // nameof(TestergebnissePage), so renaming the class changes the names of the entry and
            // of all four commands.
            dict.Add(typeof(TestergebnissePage), new Raldero.Infrastructure.Security.ViewPermission[]
            {
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("49566F05-B9F1-403C-9359-9844DA02D43C"), typeof(TestergebnissePage), "Testergebnisse einsehen und bearbeiten.", "Dieser Programmbereich ermöglicht die Einsicht und Bearbeitung von Testergebnissen.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("F39A4C9A-2A6F-4872-97D5-35270EDB2BBC"), "Testergebnis bearbeiten", "Ermöglicht das Hinzufügen und Bearbeiten von Testergebnissen.", "Entry_EDIT", nameof(TestergebnissePage)),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("7203AEA9-A511-461D-9D88-BAEF7FB6748F"), "Testergebnis löschen", "Ermöglicht das Löschen von Testergebnissen.", "Entry_DEL", nameof(TestergebnissePage)),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("3747C6B8-2431-49E6-BE7F-7D5D40F17BFC"), "Testergebnis in andere Tn übernehmen", "Ermöglicht die Übernahme eines Testergebnisses in eine andere Tn.", "Entry_COPY", nameof(TestergebnissePage)),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("8A3AD047-562C-4F3E-90DD-4A45FC72878B"), "In Verlaufs- und Erfolgskontrolle übernehmen", "Ermöglicht die Übernahme eines Testergebnisses in die Verlaufs- und Erfolgskontrolle.", "Entry_Übernahme", nameof(TestergebnissePage))
                }, nameof(TestergebnissePage), PageRightZuständigkeitart.Nur_selbst_angelegte)
            });
        }

        /// <summary>
        /// Registers the medical-data page.
        /// </summary>
        void AddMedDataPermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // The array from GetMedDataPermissions already holds the page entry at index 0, so no
            // Prepend is needed.
            dict.Add(typeof(MedDatPage), GetMedDataPermissions());
        }
        /// <summary>
        /// The page entry has scope Alle and the page name MedizinischeDatenPage, followed by five
        /// views. Anamnese, Impfungen and Untersuchungen use
        /// Nur_selbst_angelegte_anhand_primäre_betreuer. Because the page entry is Alle,
        /// GetViewPermissionZuständigkeitsart would use each view's own scope even with the page as
        /// parent.
        /// </summary>
        public static Raldero.Infrastructure.Security.ViewPermission[] GetMedDataPermissions() => new Raldero.Infrastructure.Security.ViewPermission[]
            {
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("CECE0CDD-F23C-4283-9F7E-0B6B58AB427B"), typeof(MedDatPage), "Medizinische Stammdaten", "Ermöglicht die Einsicht und Bearbeitung medizinischer Stammdaten.", "MedizinischeDatenPage", PageRightZuständigkeitart.Alle),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("753987B1-C2A7-4C17-8D31-770401CFCBB8"), typeof(AnamneseView), "Anamnese", "Ermöglicht die Anzeige bzw. das Bearbeiten der Seite \"Anamnese\".", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("4D254F3E-ADCE-402A-9BD1-D6723E16D839"), "Diagnose bearbeiten", "Ermöglicht das Hinzufügen und Bearbeiten von Diagnosen.", "Diagnose_ADD", "MedizinischeDatenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("C900C7CB-38BA-4113-B380-A98DF6A5877D"), "Diagnose löschen", "Ermöglicht das Löschen von Diagnosen.", "Diagnose_DEL", "MedizinischeDatenPage")
                },null, PageRightZuständigkeitart.Nur_selbst_angelegte_anhand_primäre_betreuer),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("765D6360-465B-4795-A0DF-93592820911A"), typeof(ImpfungenView), "Impfungen", "Ermöglicht die Anzeige bzw. das Bearbeiten der Seite \"Impfungen\".", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("2880F9B9-86CB-4267-9FFD-C2FDA9CEDEA0"), "Impfung bearbeiten", "Ermöglicht das Hinzufügen und Bearbeiten von Impfungen.", "Impfung_ADD", "MedizinischeDatenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("27CE9161-54E4-4B05-A5FB-CCE2215E4741"), "Impfung löschen", "Ermöglicht das Löschen von Impfungen.", "Impfung_DEL", "MedizinischeDatenPage")
                },null, PageRightZuständigkeitart.Nur_selbst_angelegte_anhand_primäre_betreuer),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("59911F72-24A9-4276-9886-BAD279A1C3ED"), typeof(UntersuchungenView), "Untersuchungen", "Ermöglicht die Anzeige bzw. das Bearbeiten der Seite \"Untersuchungen\".", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("BB18102C-7054-4932-A1B1-F454AD513EE2"), "Untersuchung bearbeiten", "Ermöglicht das Hinzufügen und Bearbeiten von Untersuchungen.", "Untersuchung_ADD", "MedizinischeDatenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("170ADA54-8F66-4D05-958D-3AE3D9E43505"), "Untersuchung löschen", "Ermöglicht das Löschen von Untersuchungen.", "Untersuchung_DEL", "MedizinischeDatenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("8526572F-DBE3-4B76-A954-A85D19B40AC5"), "Untersuchungsart ändern", "Ermöglicht das Ändern der Art einer Untersuchung.", "Untersuchung_Change", "MedizinischeDatenPage")
                },null, PageRightZuständigkeitart.Nur_selbst_angelegte_anhand_primäre_betreuer),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("D6627924-061C-4F6D-943A-E3E32351485B"), typeof(ResponsibilitiesView), "Zuständigkeiten", "Ermöglicht die Anzeige bzw. das Bearbeiten der Seite \"Zuständigkeiten\".", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("C7BD16AA-A294-4343-8161-76AC5C0597E5"), "Zuständigkeit bearbeiten", "Ermöglicht das Hinzufügen und Bearbeiten von Zuständigkeiten."),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("2A176AB1-C588-48B1-B043-CEC608BEAEC3"), "Zuständigkeit löschen", "Ermöglicht das Löschen von Zuständigkeiten.")
                }),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("5FC81018-A7B9-4EDA-B74F-70E026EA54ED"), typeof(MedAngabenView), "Medizinische Angaben", "Ermöglicht die Anzeige bzw. das Bearbeiten der Seite \"Medizinische Angaben\".")
            };

        /// <summary>
        /// Registers the contract page.
        /// </summary>
        void AddContractPermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // As with the medical-data page, the page entry is part of the array itself.
            dict.Add(typeof(VertragBearbeitenPage), GetContractPermissions());
        }
        /// <summary>
        /// Both entries have scope Alle. The page name comes from nameof(VertragBearbeitenPage),
        /// and the Zuständigkeiten commands carry no names.
        /// </summary>
        public static Raldero.Infrastructure.Security.ViewPermission[] GetContractPermissions() => new Raldero.Infrastructure.Security.ViewPermission[]
            {
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("BED6C64D-1E98-4E07-926C-D015ECFD950E"), typeof(VertragBearbeitenPage), "Übersicht", "Ermöglicht die Einsicht der Vertragsinhalte.", nameof(VertragBearbeitenPage), PageRightZuständigkeitart.Alle),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("E8825048-7420-412B-890A-CFF5CA790FE5"), typeof(ResponsibilitiesView), "Zuständigkeiten", "Ermöglicht die Einsicht und Bearbeitung von Zuständigkeiten des Vertrages.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("33B3CA86-11DF-4EA7-BE5E-1B1B88141829"), "Zuständigkeiten bearbeiten", "Ermöglicht das Bearbeiten von Zuständigkeiten."),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("F860C059-B15C-43A9-AD68-A05C1EF1A94E"), "Zuständigkeiten löschen", "Ermöglicht das Löschen von Zuständigkeiten.")
                },null, PageRightZuständigkeitart.Alle),
            };

        /// <summary>
        /// Registers the planning page with its view.
        /// </summary>
        void AddTnAblaufplanungPermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // Registered under ZielePage, the alias for Priletra.life.Ziele.ZielePage at the top
            // of the file; the page scope is Nur_selbst_angelegte.
            dict.Add(typeof(ZielePage),
                GetTnAblaufplanungViewPermissions().Prepend(new Raldero.Infrastructure.Security.ViewPermission(new Guid("C2B91FDC-47D6-445F-A57F-FCE90D0EC5EA"), typeof(ZielePage), "Ablaufplanung / Ziele", "Ermöglicht die Einsicht und Bearbeitung der Ablaufplanung und des Qualifizierungsziels.", nameof(ZielePage), PageRightZuständigkeitart.Nur_selbst_angelegte)).ToArray()
            );
        }
        /// <summary>
        /// One view whose scope, Nur_selbst_angelegte_anhand_primäre_betreuer, differs from the
        /// page's. Because the page's value is not Alle, a check with the page as parent takes the
        /// page's Nur_selbst_angelegte instead. Its commands use MassnahmeplanungPage.
        /// </summary>
        public static Raldero.Infrastructure.Security.ViewPermission[] GetTnAblaufplanungViewPermissions()
        {
            return new Raldero.Infrastructure.Security.ViewPermission[]{
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("53A22C38-7B05-41F4-8C56-012871AC2A95"), typeof(TnAblaufplanungView), "Ablaufplanung", "Ermöglicht die Einsicht und Bearbeitung der Ablaufplanung des Tn.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("8DA8BF94-448D-4CB1-9F2B-9C5F5C30969A"), "Einträge bearbeiten", "Ermöglicht das Bearbeiten von Planungsschritten.", "Entry_EDIT", "MassnahmeplanungPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("3A29058C-8C7E-4487-BDA4-2B381B8CF770"), "Einträge löschen", "Ermöglicht das Löschen von Planungsschritten.", "Entry_DEL", "MassnahmeplanungPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("89831C5D-03DD-4100-A5E5-03C1360F795E"), "Einträge auf andere Tn kopieren", "Ermöglicht das Kopieren von Planungsschritten in die Dokumentation anderer Tn.", "Entry_COPY", "MassnahmeplanungPage")
                }, "MassnahmeplanungPage", PageRightZuständigkeitart.Nur_selbst_angelegte_anhand_primäre_betreuer),
            };
        }

        /// <summary>
        /// Registers the lessons page with its two views.
        /// </summary>
        void AddTnUnterrichtePermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // The page entry has scope Nur_selbst_angelegte and is named with
            // nameof(TnUnterrichtePage).
            dict.Add(typeof(TnUnterrichtePage), GetTnUnterrichteViewPermissions().Prepend(
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("BEB17413-4A4C-4636-97CB-7E3736798978"), typeof(TnUnterrichtePage), "Unterrichte", $"Ermöglicht die Einsicht der Unterrichte", nameof(TnUnterrichtePage), PageRightZuständigkeitart.Nur_selbst_angelegte)
                ).ToArray()
            );
        }

        /// <summary>
        /// Two views with three commands each, all under nameof(TnUnterrichtePage). The copy
        /// commands are told apart as Entry_COPY and GeplantEntry_COPY, and the other commands by
        /// their DUnterricht and GUnterricht prefixes.
        /// </summary>
        public static Raldero.Infrastructure.Security.ViewPermission[] GetTnUnterrichteViewPermissions()
        {
            return new Raldero.Infrastructure.Security.ViewPermission[]{
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("80C5E760-B966-4FD7-ADC3-2880AEDE76C5"), typeof(DurchgeführteUnterrichteView), "Durchgeführte Unterrichte", $"Ermöglicht die Einsicht und Bearbeitung der durchgeführten Unterrichte des aktuell im Personenfilter ausgewählten Tn.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("C3C7C2C7-4621-4340-85FD-B8FE80527D21"), $"Unterricht bearbeiten", "Ermöglicht das Hinzufügen, Duplizieren und Bearbeiten von Unterrichten.", "DUnterricht_EDIT", nameof(TnUnterrichtePage)),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("3D1CD92E-16DD-44A0-8B41-544A16912DAD"), $"Unterricht löschen", $"Ermöglicht das Löschen von Unterrichten.", "DUnterricht_DEL", nameof(TnUnterrichtePage)),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("4322151F-747F-4E5C-A298-5768527BBE02"), $"Unterrichte auf anderen Tn kopieren", $"Ermöglicht das Kopieren von durchgeführten Unterrichten in die Dokumentation anderer Tn.", "Entry_COPY", nameof(TnUnterrichtePage)),
            }, null, PageRightZuständigkeitart.Nur_selbst_angelegte),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("941FC4B6-46F9-4086-BD24-80FC9EF69460"), typeof(GeplanteUnterrichteView), "Geplante Unterrichte", $"Ermöglicht die Einsicht und Bearbeitung der geplanten Unterrichte des aktuell im Personenfilter ausgewählten Tn.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("56925765-5122-464D-BD68-3CA5B0548967"), $"Unterricht bearbeiten", "Ermöglicht das Hinzufügen und Bearbeiten von Unterrichten.", "GUnterricht_EDIT", nameof(TnUnterrichtePage)),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("D237C957-F73F-4A52-ADB0-CC6F25FE1E82"), $"Unterricht löschen", $"Ermöglicht das Löschen von Unterrichten.", "GUnterricht_DEL", nameof(TnUnterrichtePage)),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("626B43C5-6568-4DD8-8F77-3E125AF77279"), $"Unterrichte auf anderen Tn kopieren", $"Ermöglicht das Kopieren von geplanten Unterrichten in die Dokumentation anderer Tn.", "GeplantEntry_COPY", nameof(TnUnterrichtePage)),
            }, null, PageRightZuständigkeitart.Nur_selbst_angelegte)
            };
        }

        /// <summary>
        /// Account and cost-centre views, each with add, edit and delete commands under KontenPage;
        /// no scope is passed.
        /// </summary>
        public static Raldero.Infrastructure.Security.ViewPermission[] GetKontenKostenstellenViewPermissions()
        {
            return new Raldero.Infrastructure.Security.ViewPermission[]{
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("D971444F-7A47-41DB-BE06-AAC1FC6F6C1F"), typeof(KontenplanView), "Kontenplan", $"Hier können Sie einstellen, welche Zugriffsrechte auf den Kontenplan existieren.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("398516BE-5E6F-4E63-8881-465798E1CB1F"), $"Konto hinzufügen",  $"Gestattet das hinzufügen von Konten zum Kontenplan.", "Konto_ADD", "KontenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("994913CE-E9F3-41E0-B950-2EC8DD4B5F62"), $"Konto bearbeiten",  $"Gestattet das bearbeiten von Konten im Kontenplan.", "Konto_EDIT", "KontenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("6892CB13-E450-4D53-BB42-0F70F51E7476"), $"Konto löschen",  $"Gestattet das Löschen von Konten aus dem Kontenplan.", "Konto_DEL", "KontenPage"),
                }),
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("5DFA8FB9-D83A-4914-A9DF-818946670DA8"), typeof(KostenstellenView), "Kostenstellen", $"Hier können Sie einstellen, welche Zugriffsrechte auf die Kostenstellen existieren.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("D9BA13C9-C1ED-4AB4-A16A-4648C4C22FCA"), $"Kostenstelle hinzufügen",  $"Gestattet das hinzufügen von Kostenstellen.", "Kostenstelle_ADD", "KontenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("85D05AB3-9BB9-4C9D-90BE-C9BBDC8F7AE8"), $"Kostenstelle bearbeiten",  $"Gestattet das bearbeiten von Kostenstellen", "Kostenstelle_EDIT", "KontenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("DFD69704-5104-4766-B5BC-ECF11E165D3A"), $"Kostenstelle löschen",  $"Gestattet das Löschen von Kostenstellen.", "Kostenstelle_DEL", "KontenPage"),
                }),
                 };
        }
        /// <summary>
        /// Registers the accounts page with its two views.
        /// </summary>
        void AddKontenKostenstellenPermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // The page entry has scope Alle, carries the three business-year commands under
            // KontenPage, and is prepended to the two views.
            dict.Add(typeof(KontenKostenstellenPage), GetKontenKostenstellenViewPermissions().Prepend(
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("A5A0F3A1-C0CC-427D-B6AB-6CF3C4240CE2"), typeof(KontenKostenstellenPage), "Konten und Kostenstellen", "Ermöglicht die Einsicht und Bearbeitung von Konten und Kostenstellen.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("7D65F157-9A46-45F9-95C8-21D935E91E23"), "Wirtschaftsjahr anlegen", "Hier können Sie entscheiden, ob ein neues Wirtschaftsjahr angelegt werden darf.", "KWirtschaftsjahr_ADD", "KontenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("6A2C0ADD-5299-4190-B602-C612F30F7A76"), "Wirtschaftsjahr bearbeiten", "Hier können Sie entscheiden, ob das Wirtschaftsjahr bearbeitet werden darf.", "KWirtschaftsjahr_EDIT", "KontenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("F9EFD555-A243-42DC-AB68-26BBE726E8F4"), "Wirtschaftsjahr löschen", "Hier können Sie entscheiden, ob das Wirtschaftsjahr gelöscht werden darf.", "KWirtschaftsjahr_DEL", "KontenPage"),
                }, "KontenPage", PageRightZuständigkeitart.Alle)).ToArray());
        }

        /// <summary>
        /// Registers the invoice-texts page as a single entry.
        /// </summary>
        void AddRechnungStandardTextePermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // The single entry has no commands and scope Alle; its page name comes from nameof.
            dict.Add(typeof(RechnungStandardTextePage), new Raldero.Infrastructure.Security.ViewPermission[]
            {
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("545D91CA-5E0C-4C55-82EA-484F22789C16"), typeof(RechnungStandardTextePage), "Standard Vorgangsdaten bearbeiten", "Dieser Programmbereich dient zum bearbeiten der standard Vorgangsdaten für die Rechnungsschreibung.", nameof(RechnungStandardTextePage), PageRightZuständigkeitart.Alle),
            });
        }

        /// <summary>
        /// Registers the sick-note page as a single entry.
        /// </summary>
        void AddAuBescheinigungenPermissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict)
        {
            // The entry has scope Nur_selbst_angelegte_anhand_primäre_betreuer, and all three
            // commands use TeilnehmerAUBescheinigungenPage.
            dict.Add(typeof(AuBescheinigungenPage), new Raldero.Infrastructure.Security.ViewPermission[]
            {
                new Raldero.Infrastructure.Security.ViewPermission(new Guid("49E75A92-1244-4555-B95D-7E33FE19CBCD"), typeof(AuBescheinigungenPage), "AU-Bescheinigungen einsehen und bearbeiten.", "Dieser Programmbereich ermöglicht die Einsicht und Bearbeitung von Testergebnissen.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("324AD447-3184-4AB8-AF2A-7EF51676A95D"), $"AU-Bescheinigung bearbeiten", "Ermöglicht das Hinzufügen und Bearbeiten von AU-Bescheinigungen.", "AUBescheinigung_EDIT", "TeilnehmerAUBescheinigungenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("60A87A4A-9131-4986-A161-E49E2F9151C0"), "AU-Bescheinigung löschen", "Ermöglicht das Löschen von AU-Bescheinigungen.", "AUBescheinigung_DEL", "TeilnehmerAUBescheinigungenPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("1021E835-7166-4E75-A086-D572380928F4"), "In Verlaufs- und Erfolgskontrolle übernehmen", "Ermöglicht die Übernahme einer AU-Bescheinigung in die Verlaufs- und Erfolgskontrolle.", "Entry_Übernahme", "TeilnehmerAUBescheinigungenPage")
                }, "TeilnehmerAUBescheinigungenPage", PageRightZuständigkeitart.Nur_selbst_angelegte_anhand_primäre_betreuer),
            });
        }

        /// <summary>
        /// Expression-bodied registration of a single entry. Its page name is MedikationPage, which
        /// differs from the type name MedikationenPage, and its scope is
        /// Nur_selbst_angelegte_anhand_primäre_betreuer.
        /// </summary>
        void AddMedikationenPersmissions(Raldero.Infrastructure.Security.ViewPermissionDictionary dict) => dict.Add(
               typeof(MedikationenPage), new Raldero.Infrastructure.Security.ViewPermission[]
               {
                   new Raldero.Infrastructure.Security.ViewPermission(new Guid("94EF878E-4A2A-4FE0-A6E7-68BE5FCE2B2E"), typeof(MedikationenPage), "Medikation", "Dieser Programmbereich enthält eine Auflistung der Medikationen der Person.", new Raldero.Infrastructure.Security.CommandPermission[] {
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("1CFB38E2-9EF5-43E4-B16F-09C7F76F655C"), "Medikation bearbeiten", "Ermöglicht das Hinzufügen und Bearbeiten von Medikationen.", "Medikation_EDIT", "MedikationPage"),
                    new Raldero.Infrastructure.Security.CommandPermission(new Guid("E6FA2509-74E4-4801-84CD-E054A7D76554"), "Medikation löschen", "Ermöglicht das Löschen von Medikationen.", "Medikation_DEL", "MedikationPage")
                }, "MedikationPage", PageRightZuständigkeitart.Nur_selbst_angelegte_anhand_primäre_betreuer)
        });
        #endregion
        #endregion
    }
}
