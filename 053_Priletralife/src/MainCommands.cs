/*
 * Holds the application's commands as static, get-only properties, each built once when the type
 * is initialised and returned as that same instance on every read. Most commands carry a
 * LicenseData attribute that names the modules they need, either as one general NeededModule list
 * or as separate Tn, Ma and Mgl lists, and some also set InaktiveUser. Commands without the
 * attribute carry no module list. Next to the commands the class keeps a lookup table from command
 * to license data, a WithParameter collection of selected commands, the array of accepted send
 * types and three patterns that test how a directory name ends.
 */
using static Priletra.life.Licensing;
using DevExpress.Xpf.Ribbon;
using DevExpress.XtraRichEdit.API.Native;
using Priletra.connect.core.Messaging;
using Priletra.Globals;
using Priletra.life.abl.MoreAvailable.davinci;
using Priletra.life.common.Backup;
using Priletra.life.common.Bamf;
using Priletra.life.common.Bamf.DE;
using Priletra.life.common.Bamf.Drv;
using Priletra.life.common.Bamf.FaktSimple;
using Priletra.life.common.Documents;
using Priletra.life.common.Documents.ExporterPages;
using Priletra.life.common.DynamicContent;
using Priletra.life.common.Fcdd;
using Priletra.life.common.FormDesigner;
using Priletra.life.common.Import;
using Priletra.life.common.Jnw;
using Priletra.life.common.MoreAvailable;
using Priletra.life.common.Plugin;
using Priletra.life.common.Statistik;
using Priletra.life.common.Statistik.Administrator;
using Priletra.life.common.Statistik.Administrator.Befuellen;
using Priletra.life.common.Statistik.Administrator.Preview;
using Priletra.life.data.Extensions;
using Priletra.life.ema.DataProvider;
using Priletra.life.ema.SendMessage;
using Priletra.life.emawUi.Model.Email.ReceiveMessage;
using Priletra.life.everywhere;
using Priletra.life.Extensions;
using Priletra.life.Globals;
using Priletra.life.MaintanceControls;
using Priletra.life.MenuBar;
using Priletra.life.Model.TempTable;
using Priletra.life.navi.Models;
using Priletra.life.navi.UserControls.AuftragleistungenControl;
using Priletra.life.navi.UserControls.Calendar;
using Priletra.life.navi.UserControls.Documents;
using Priletra.life.navi.UserControls.Messaging;
using Priletra.life.navi.UserControls.Messaging.List;
using Priletra.life.Pages;
using Priletra.life.Reporting;
using Priletra.life.resources.Frameworks;
using Priletra.life.Tab;
using Priletra.life.TelefonjournalUi;
using Priletra.life.Managers.UserManager;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using LicenseData = Priletra.life.LicenseData;
using EmawSendTypes = Priletra.life.emawUi.EmawSendTypes;


namespace Priletra.life
{
    /// <summary>
    /// Delegate-Kommandos für die Oberfläche
    /// </summary>
    public static partial class MainCommands
    {
        /// <summary>
        /// Rootcontrolsteuerung
        /// </summary>
        private static readonly MainWindow Parent = App.MainWindow;

        #region LicenseData

        /// <summary>
        /// Pairs each command, keyed as ICommand, with its LicenseData and a string. It is readonly
        /// and has no initializer, so only the class's static constructor can assign it, and it
        /// reads as null until that assignment runs.
        /// </summary>
        private static readonly Dictionary<ICommand, Tuple<LicenseData, string>> LicenseResultList;

	    #endregion

        /// <summary>
        /// Selected commands that are consulted as one group. The collection expression is
        /// evaluated once, during type initialisation. Several commands occur more than once, such
        /// as AdressenCommand, NeuerTeilnehmerCommand, BankingCommand and NeuerAuftragCommand
        /// (three times). A membership test gives the same answer either way, but a full
        /// enumeration visits those commands repeatedly. The field is typed IEnumerable, so a count
        /// needs a full pass.
        /// </summary>
        private static readonly IEnumerable<PriletraCommand> WithParameter =
        [
            TeilnehmerCommand,
            AdressenCommand,
            AuftraegeCommand,
            AuftragCommand,
            MandantCommand,
            BankingCommand,
            LocalBibliothekCommand,
            BibliothekCommand,
            NeuerTeilnehmerCommand,
            NeuerKontaktCommand,
            NeuerMandantCommand,
            NeuerAuftragCommand,
            SendEMailCommand,
            NavigateLinkCommand,
            NavigateLinkTabCommand,
            NavigateLinkExternCommand,
            NavigateLinkCopyCommand,
            StammdatenCommand,
            FormulareCommand,
            WeitereInfosCommand,
            InfoCommand,
            AUBescheinigungenCommand,
            MedDatCommand,
            MedikationCommand,
            AusbildungCommand,
            ZeugnisseCommand,
            MassnahmedatenCommand,
            ArbeitsverhaeltnisCommand,
            GruppenzuordnungCommand,
            AnwesenheitTnCommand,
            BamfDatenCommand,
            RessourcenZuweisungCommand,
            EPostfachCommand,
            SendMessageCommand,
            BamfCommand,
            BamfTnTransaktionCommand,
            BamfAuftragTransaktionCommand,
            DrvCommand,
            BamfDeBeVCommand,
            JobnetzwerkCommand,
            ZieleCommand,
            SozialanalyseCommand,
            ProfilingCommand,
            TestergebnisseCommand,
            PlanungCommand,
            BausteineCommand,
            FeinzieleCommand,
            PraktikaCommand,
            UnterrichtCommand,
            EintraegeVerlaufCommand,
            EintraegeSozpaedCommand,
            EintraegeAusbildungCommand,
            EintraegeGespraecheCommand,
            EintraegeNotizenCommand,
            PsychologischeBetreuungCommand,
            TherapeutischeBetreuungCommand,
            EintraegeÜbersichtCommand,
            EintraegeCommand,
            MassnahmeleistungenCommand,
            MassnahmeergebnisseCommand,
            BerichtsheftCommand,
            BerichteCommand,
            KategorieOverviewCommand,
            HandlungsbedarfOverviewCommand,
            ChangesOverviewCommand,
            NeuerAuftragCommand,
            LehrpläneCommand,
            UnterrichteCommand,
            TnGruppenCommand,
            RessourcenCommand,
            VereinStatistikCommand,
            AnwesenheitCommand,
            MaßnahmeausstiegslisteCommand,
            MaßnahmeeinstiegslisteCommand,
            TeilnehmerListeCommand,
            PraktikaListeCommand,
            ZeiterfassungCommand,
            VerlaufsbeobachtungCommand,
            SsaAuswertungCommand,
            VerbleibsbilanzCommand,
            TeilnehmerZahlenCommand,
            VermittlungserfolgCommand,
            BeendigungsbilanzCommand,
            StatistikCommand,
            BestandWechselnCommand,
            MandantStammdatenCommand,
            MandantPersonalCommand,
            OrgaCommand,
            FallCommand,
            AdressenCommand,
            PostfachCommand,
            KalenderCommand,
            AufgabenCommand,
            FristenCommand,
            ReisenCommand,
            LocalBibliothekCommand,
            BibliothekCommand,
            BibliothekenUpdateCommand,
            BibliothekenKonfigCommand,
            BibliothekenUebersichtCommand,
            LeistungsfaktorenCommand,
            LeistungenCommand,
            ReisekostenCommand,
            KontenCommand,
            GeldtransferCommand,
            BuchungslistenCommand,
            FakturierungCommand,
            BuchungenCommand,
            KontoauszugCommand,
            BankingCommand,
            OposCommand,
            AccountCommand,
            SummenSaldenCommand,
            DatevExportCommand,
            BelegimportCommand,
            HsExportCommand,
            WebExchangeCommand,
            AuftragleistungenOverviewCommand,
            FilterleistungenCommand,
            AbrechnungListeCommand,
            NeuerTeilnehmerCommand,
            AnwesenheitCommand,
            TeilnehmerauskunftCommand,
            NeuerKontaktCommand,
            NeuerMandantCommand,
            NeuerAuftragCommand,
            VorgängePageCommand,
            TelefonjournalPageCommand,
            QMStatistikPageCommand,
            VerträgePageCommand,
            DatenbankenPageCommand,
            UpdatesPageCommand,
            AktivierungenPageCommand,
            TRFPageCommand,
            KundenStatistikPageCommand,
            EreignissePageCommand,
            BestandsPageCommand,

            MitgliederCommand,
            MitgliederFunktionenCommand,
            MitgliedschaftenCommand,
            BeitragsstrukturCommand,
            HaushaltCommand,

            RibbonConfigurationCommand,
            OptionenCommand,
            MandantOptionenCommand,
            DbOptionenCommand,
            UsersCommand,
            TnUsersCommand,
            SecurityCommand,
            StartMaintanceCommand,
            ImportEmawDataCommand,
            ImportTnDataCommand,
            ImportMaDataCommand,
            ImportMgDataCommand,
            ImportAddressDataCommand,
            DocumentCreatorCommand,
            AdminToolboxCommand,
            OnlineFileOpenCommand
        ];

	    #region Private Helper

        /// <summary>
        /// Set to the local clock time when the type is initialised, not when a command first runs.
        /// DateTime.Now is local time and can jump at daylight-saving changes, so anything compared
        /// against it has to use local time as well.
        /// </summary>
        private static DateTime lastchange = DateTime.Now;

        /// <summary>
        /// Starts as false, the default for a static bool. Its value is shared by every caller in
        /// the process.
        /// </summary>
        private static bool ExportingFiles;

        /// <summary>
        /// The send types in this array are the only ones accepted where it is consulted; the static
        /// constructor (MainCommands.StaticConstructor.cs) fills it. Adding a new send type requires adding it there
        /// before it can pass that check.
        /// </summary>
        private static readonly EmawSendTypes[] AllowedTypes;

        /// <summary>
        /// Tests whether a string ends in 5 to 9 digits, three underscores and 1 to 3 digits. The
        /// start is not anchored, so any prefix is allowed. For example "Akte12345___7" matches.
        /// "1234___7" fails, because only four digits precede the underscores. "123456789012___7"
        /// matches, because the 5-to-9 run is taken from the last nine digits.
        /// </summary>
        private static readonly Regex newTnDirEnding = new Regex("\\d{5,9}___\\d{1,3}$", RegexOptions.Compiled);
        /// <summary>
        /// Tests only for a trailing run of 5 to 9 digits, so "X12345" matches and "X1234" fails.
        /// "12345___12345" matches this pattern as well as the three-underscore one, so the order
        /// in which the patterns are tried decides how such a name is classified. "12345___12"
        /// matches only the three-underscore pattern, because it ends in two digits.
        /// </summary>
        private static readonly Regex oldTnDirEnding = new Regex("\\d{5,9}$", RegexOptions.Compiled);
        /// <summary>
        /// Tests for 5 to 9 digits, exactly one underscore and 1 or 2 trailing digits, so "12345_3"
        /// matches. "12345___3" fails, because the character before the underscore must be a digit.
        /// "12345_123" fails here and also fails the plain-digit pattern, because its tail "123"
        /// has only three digits.
        /// </summary>
        private static readonly Regex oldTvDirEnding = new Regex("\\d{5,9}_\\d{1,2}$", RegexOptions.Compiled);

        #endregion

        #region Extern Access

        /// <summary>
        /// Has the widest per-group lists in the first block: fact, base and ac for both Tn and Ma,
        /// club for Mgl, with InaktiveUser set. Modules.@base needs the @ prefix because base is a
        /// C# keyword. Unlike most commands here, it is built with the two-argument constructor
        /// (null, true).
        /// </summary>
        [LicenseData(TnNeededModule = [Modules.fact, Modules.@base, Modules.ac], MaNeededModule = [Modules.fact, Modules.@base, Modules.ac], MglNeededModule = [Modules.club], InaktiveUser = true)]
        public static PriletraCommand StammdatenCommand { get; } = new PriletraCommand(null, true);

        /// <summary>
        /// Uses the two-list form, fact for Tn and base for Ma, with no Mgl list and no
        /// InaktiveUser. AUBescheinigungenCommand, AnwesenheitTnCommand and AnwesenheitCommand have
        /// exactly the same license data.
        /// </summary>
        [LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base])]
        public static PriletraCommand FormulareCommand { get; } = new PriletraCommand();

        /// <summary>
        /// Uses the three-list form, fact for Tn, base for Ma and club for Mgl. AusbildungCommand,
        /// ZeugnisseCommand, GruppenzuordnungCommand and RessourcenZuweisungCommand carry the same
        /// lists.
        /// </summary>
        [LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], MglNeededModule = [Modules.club])]
		public static PriletraCommand WeitereInfosCommand { get; }  = new PriletraCommand();

        /// <summary>
        /// Has Tn and Mgl lists but no Ma list. MedDatCommand, MedDatSplitCommand and
        /// MedikationCommand share this combination.
        /// </summary>
        [LicenseData(TnNeededModule = [Modules.fact], MglNeededModule = [Modules.club])]
		public static PriletraCommand InfoCommand { get; }  = new PriletraCommand();

        [LicenseData(TnNeededModule = [Modules.fact], MaNeededModule =  [Modules.@base])]
		public static PriletraCommand AUBescheinigungenCommand { get; }  = new PriletraCommand();

        /// <summary>
        /// Has the same license data as MedDatSplitCommand below, but is built with (null, true)
        /// while MedDatSplitCommand uses the parameterless constructor. Only MedDatCommand is
        /// listed in WithParameter.
        /// </summary>
        [LicenseData(TnNeededModule = [Modules.fact], MglNeededModule = [Modules.club])]
		public static PriletraCommand MedDatCommand { get; }  = new PriletraCommand(null, true);

        [LicenseData(TnNeededModule = [Modules.fact], MglNeededModule = [Modules.club])]
		public static PriletraCommand MedDatSplitCommand { get; }  = new PriletraCommand();

        [LicenseData(TnNeededModule = [Modules.fact], MglNeededModule = [Modules.club])]
		public static PriletraCommand MedikationCommand { get; }  = new PriletraCommand();

        [LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], MglNeededModule = [Modules.club])]
		public static PriletraCommand AusbildungCommand { get; }  = new PriletraCommand();

        [LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], MglNeededModule = [Modules.club])]
		public static PriletraCommand ZeugnisseCommand { get; }  = new PriletraCommand();

        /// <summary>
        /// Sets only a Tn list, and that list names two modules, fact and ac. It is another command
        /// built with (null, true).
        /// </summary>
        [LicenseData(TnNeededModule = [Modules.fact, Modules.ac])]
		public static PriletraCommand MassnahmedatenCommand { get; }  = new PriletraCommand(null, true);

        /// <summary>
        /// Sets only an Ma list. Of the commands in this block, only this one declares no Tn list.
        /// </summary>
        [LicenseData(MaNeededModule = [Modules.@base])]
		public static PriletraCommand ArbeitsverhaeltnisCommand { get; }  = new PriletraCommand();

        /// <summary>
        /// Has the same three lists as WeitereInfosCommand, but is built with (null, true).
        /// </summary>
        [LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], MglNeededModule = [Modules.club])]
		public static PriletraCommand GruppenzuordnungCommand { get; }  = new PriletraCommand(null, true);

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base])]
		public static PriletraCommand AnwesenheitTnCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// Has the same Tn-only fact list and (null, true) construction as TeilnehmerProfilCommand
		/// below. BamfDatenCommand appears in WithParameter and TeilnehmerProfilCommand does not.
		/// </summary>
		[LicenseData(TnNeededModule = [Modules.fact])]
		public static PriletraCommand BamfDatenCommand { get; }  = new PriletraCommand(null, true);

		[LicenseData(TnNeededModule = [Modules.fact])]
		public static PriletraCommand TeilnehmerProfilCommand { get; }  = new PriletraCommand(null, true);

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], MglNeededModule = [Modules.club])]
		public static PriletraCommand RessourcenZuweisungCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// Uses the general NeededModule list instead of per-group lists, naming emaw.
		/// SendMessageCommand and ImportEmawDataCommand use the same single-module list.
		/// </summary>
		[LicenseData(NeededModule = [Modules.emaw])]
		public static PriletraCommand EPostfachCommand { get;}  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.emaw])]
		public static PriletraCommand SendMessageCommand { get;}  = new PriletraCommand();

		/// <summary>
		/// Starts a run of five commands up to BamfDeBeVCommand that all use the general list with
		/// fact alone. All five appear in WithParameter.
		/// </summary>
		[LicenseData(NeededModule = [Modules.fact])]
		public static PriletraCommand BamfCommand { get;}  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact])]
		public static PriletraCommand BamfTnTransaktionCommand { get;}  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact])]
		public static PriletraCommand BamfAuftragTransaktionCommand { get;}  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact])]
		public static PriletraCommand DrvCommand { get;}  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact])]
		public static PriletraCommand BamfDeBeVCommand { get;}  = new PriletraCommand();

		/// <summary>
		/// Is the only command whose list names jnw.
		/// </summary>
		[LicenseData(NeededModule = [Modules.jnw])]
		public static PriletraCommand JobnetzwerkCommand { get;}  = new PriletraCommand();

		/// <summary>
		/// Sets InaktiveUser with a Tn fact list and no other list. PlanungCommand,
		/// BausteineCommand, FeinzieleCommand and MassnahmeergebnisseCommand follow the same
		/// pattern.
		/// </summary>
		[LicenseData(TnNeededModule = [Modules.fact], InaktiveUser = true)]
		public static PriletraCommand ZieleCommand { get;}  = new PriletraCommand();

		/// <summary>
		/// Adds an Ma base list to the InaktiveUser form. The same three-part data repeats for most
		/// commands from here through ChangesOverviewCommand, apart from the Tn-only ones named at
		/// ZieleCommand and the note-based BerichtsheftCommand.
		/// </summary>
		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand SozialanalyseCommand { get;}  = new PriletraCommand();

        [LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand ProfilingCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand TestergebnisseCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], InaktiveUser = true)]
		public static PriletraCommand PlanungCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], InaktiveUser = true)]
		public static PriletraCommand BausteineCommand { get; }  = new PriletraCommand();

        [LicenseData(TnNeededModule = [Modules.fact], InaktiveUser = true)]
		public static PriletraCommand FeinzieleCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// From PraktikaCommand through MassnahmeleistungenCommand, every entry has identical
		/// license data: Tn fact, Ma base and InaktiveUser.
		/// </summary>
		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand PraktikaCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand UnterrichtCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand EintraegeVerlaufCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand EintraegeSozpaedCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand EintraegeAusbildungCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand EintraegeGespraecheCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand EintraegeNotizenCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand PsychologischeBetreuungCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand TherapeutischeBetreuungCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand EintraegeÜbersichtCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand EintraegeCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand MassnahmeleistungenCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// Switches to general lists. This command needs only fact, while FilterleistungenCommand
		/// and AbrechnungListeCommand below list fact and base.
		/// </summary>
		[LicenseData(NeededModule = [Modules.fact])]
		public static PriletraCommand AuftragleistungenOverviewCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact, Modules.@base])]
		public static PriletraCommand FilterleistungenCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact, Modules.@base])]
		public static PriletraCommand AbrechnungListeCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], InaktiveUser = true)]
		public static PriletraCommand MassnahmeergebnisseCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// Is the only command that names note, and it names it for both the Tn and the Ma list
		/// while keeping InaktiveUser.
		/// </summary>
		[LicenseData(TnNeededModule = [Modules.note], MaNeededModule = [Modules.note], InaktiveUser = true)]
		public static PriletraCommand BerichtsheftCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand BerichteCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand KategorieOverviewCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand HandlungsbedarfOverviewCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base], InaktiveUser = true)]
		public static PriletraCommand ChangesOverviewCommand { get; }  = new PriletraCommand();







		/// <summary>
		/// Starts two commands, LehrpläneCommand and UnterrichteCommand, with a general fact-only
		/// list.
		/// </summary>
		[LicenseData(NeededModule = [Modules.fact])]
		public static PriletraCommand LehrpläneCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact])]
		public static PriletraCommand UnterrichteCommand { get; }  = new PriletraCommand();


		/// <summary>
		/// Lists three modules in the general list: fact, base and club. RessourcenCommand below
		/// carries the same list, while VereinStatistikCommand drops base.
		/// </summary>
		[LicenseData(NeededModule = [Modules.fact, Modules.@base, Modules.club])]
		public static PriletraCommand TnGruppenCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact, Modules.@base, Modules.club])]
		public static PriletraCommand RessourcenCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact, Modules.club])]
		public static PriletraCommand VereinStatistikCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact], MaNeededModule = [Modules.@base])]
		public static PriletraCommand AnwesenheitCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// The exit and entry list commands both use a Tn-only fact list without InaktiveUser.
		/// </summary>
		[LicenseData(TnNeededModule = [Modules.fact])]
		public static PriletraCommand MaßnahmeausstiegslisteCommand { get; }  = new PriletraCommand();

		[LicenseData(TnNeededModule = [Modules.fact])]
		public static PriletraCommand MaßnahmeeinstiegslisteCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// Names only base, while PraktikaListeCommand beside it names only fact.
		/// </summary>
		[LicenseData(NeededModule = [Modules.@base])]
		public static PriletraCommand TeilnehmerListeCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact])]
		public static PriletraCommand PraktikaListeCommand { get; } = new PriletraCommand();

		/// <summary>
		/// Its Tn list names two modules, fact and base, while its Ma list names base alone.
		/// </summary>
		[LicenseData(TnNeededModule = [Modules.fact, Modules.@base], MaNeededModule =  [Modules.@base])]
		public static PriletraCommand ZeiterfassungCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// Starts six evaluation commands, through BeendigungsbilanzCommand, that each use a
		/// general fact-only list. StatistikCommand after them names only base.
		/// </summary>
		[LicenseData(NeededModule = [Modules.fact])]
		public static PriletraCommand VerlaufsbeobachtungCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact])]
		public static PriletraCommand SsaAuswertungCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact])]
		public static PriletraCommand VerbleibsbilanzCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact])]
		public static PriletraCommand TeilnehmerZahlenCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact])]
		public static PriletraCommand VermittlungserfolgCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact])]
		public static PriletraCommand BeendigungsbilanzCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.@base])]
		public static PriletraCommand StatistikCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// Carries no LicenseData attribute, so it has no module list, although it is listed in
		/// WithParameter.
		/// </summary>
		public static PriletraCommand BestandWechselnCommand { get; }  = new PriletraCommand();



		/// <summary>
		/// Names four modules: fact, base, cash and ac. MandantPersonalCommand, AuftraegeCommand,
		/// AuftragCommand, MandantCommand, ImportTnDataCommand and ImportMaDataCommand carry the
		/// same four, though not always in this order.
		/// </summary>
		[LicenseData(NeededModule = [Modules.fact, Modules.@base, Modules.cash, Modules.ac])]
		public static PriletraCommand MandantStammdatenCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact, Modules.@base, Modules.cash, Modules.ac])]
		public static PriletraCommand MandantPersonalCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.@base])]
		public static PriletraCommand OrgaCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact])]
		public static PriletraCommand FallCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// Names base and cash but not fact, unlike the other master-data commands around it.
		/// </summary>
		[LicenseData(NeededModule = [Modules.@base, Modules.cash])]
		public static PriletraCommand TeilnehmerCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact, Modules.@base])]
		public static PriletraCommand AdressenCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.@base, Modules.fact, Modules.cash, Modules.ac])]
		public static PriletraCommand AuftraegeCommand { get; } = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.@base, Modules.fact, Modules.cash, Modules.ac])]
		public static PriletraCommand AuftragCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.@base, Modules.fact, Modules.cash, Modules.ac])]
		public static PriletraCommand MandantCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// Starts five commands, through ReisenCommand, whose general list is base alone.
		/// </summary>
		[LicenseData(NeededModule = [Modules.@base])]
		public static PriletraCommand PostfachCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.@base])]
		public static PriletraCommand KalenderCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.@base])]
		public static PriletraCommand AufgabenCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.@base])]
		public static PriletraCommand FristenCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.@base])]
		public static PriletraCommand ReisenCommand { get; }  = new PriletraCommand();
   
        /// <summary>
        /// Starts five library commands, through BibliothekenUebersichtCommand, that each list
        /// fact, base and ac.
        /// </summary>
        [LicenseData(NeededModule = [Modules.fact, Modules.@base, Modules.ac])]
		public static PriletraCommand LocalBibliothekCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact, Modules.@base, Modules.ac])]
		public static PriletraCommand BibliothekCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact, Modules.@base, Modules.ac])]
		public static PriletraCommand BibliothekenUpdateCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact, Modules.@base, Modules.ac])]
		public static PriletraCommand BibliothekenKonfigCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact, Modules.@base, Modules.ac])]
		public static PriletraCommand BibliothekenUebersichtCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// Starts sixteen commands, through HsExportCommand, whose general list names cash alone.
		/// </summary>
		[LicenseData(NeededModule = [Modules.cash])]
		public static PriletraCommand LeistungsfaktorenCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.cash])]
		public static PriletraCommand LeistungenCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.cash])]
		public static PriletraCommand ReisekostenCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.cash])]
		public static PriletraCommand KontenCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.cash])]
		public static PriletraCommand GeldtransferCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.cash])]
		public static PriletraCommand BuchungslistenCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.cash])]
		public static PriletraCommand FakturierungCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.cash])]
		public static PriletraCommand BuchungenCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.cash])]
		public static PriletraCommand KontoauszugCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.cash])]
		public static PriletraCommand BankingCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.cash])]
		public static PriletraCommand OposCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.cash])]
		public static PriletraCommand AccountCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.cash])]
		public static PriletraCommand SummenSaldenCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.cash])]
		public static PriletraCommand DatevExportCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.cash])]
		public static PriletraCommand BelegimportCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.cash])]
		public static PriletraCommand HsExportCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// Names only club, the same as the member commands from MitgliederCommand to
		/// HaushaltCommand and ImportMgDataCommand.
		/// </summary>
		[LicenseData(NeededModule = [Modules.club])]
		public static PriletraCommand WebExchangeCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// From StartseiteCommand through CloseCommand, none of these commands has a LicenseData
		/// attribute. Each is simply a shared instance built with the parameterless constructor.
		/// </summary>
		public static PriletraCommand StartseiteCommand { get; }  = new PriletraCommand();

		public static PriletraCommand SpeichernCommand { get; }  = new PriletraCommand();

		public static PriletraCommand ReportPreviewCommand { get; }  = new PriletraCommand();

		public static PriletraCommand LogoutCommand { get; }  = new PriletraCommand();

		public static PriletraCommand DbWechselnCommand { get; }  = new PriletraCommand();

		public static PriletraCommand RefreshCommand { get; }  = new PriletraCommand();

		public static PriletraCommand SwitchActionMenuCommand { get; }  = new PriletraCommand();

		public static PriletraCommand SwitchRibbonViewCommand { get; }  = new PriletraCommand();

		public static PriletraCommand CloseCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// Has the longest list in the class, naming five modules: fact, base, cash, ac and club.
		/// </summary>
		[LicenseData(NeededModule = [Modules.fact, Modules.@base, Modules.cash, Modules.ac, Modules.club])]
		public static PriletraCommand NeuerTeilnehmerCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// Is the last command built with (null, true), with a general fact-only list.
		/// </summary>
		[LicenseData(NeededModule = [Modules.fact])]
		public static PriletraCommand TeilnehmerauskunftCommand { get; }  = new PriletraCommand(null, true);

		/// <summary>
		/// Names fact and base. DocumentCreatorCommand and ImportAddressDataCommand carry the same
		/// two modules.
		/// </summary>
		[LicenseData(NeededModule = [Modules.fact, Modules.@base])]
		public static PriletraCommand NeuerKontaktCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact, Modules.@base])]
		public static PriletraCommand DocumentCreatorCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// Neither NeuerMandantCommand nor NeuerAuftragCommand has a LicenseData attribute. Both
		/// appear in WithParameter, NeuerAuftragCommand more than once.
		/// </summary>
		public static PriletraCommand NeuerMandantCommand { get; }  = new PriletraCommand();

		public static PriletraCommand NeuerAuftragCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// The page commands up to BestandsPageCommand all depend only on the seltania module.
		/// </summary>
		[LicenseData(NeededModule = [Modules.seltania])]
		public static PriletraCommand VorgängePageCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.seltania])]
		public static PriletraCommand TelefonjournalPageCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.seltania])]
		public static PriletraCommand QMStatistikPageCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.seltania])]
		public static PriletraCommand VerträgePageCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.seltania])]
		public static PriletraCommand DatenbankenPageCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.seltania])]
		public static PriletraCommand UpdatesPageCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.seltania])]
		public static PriletraCommand AktivierungenPageCommand { get; }  = new PriletraCommand();


		[LicenseData(NeededModule = [Modules.seltania])]
		public static PriletraCommand TRFPageCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.seltania])]
		public static PriletraCommand KundenStatistikPageCommand { get; }  = new PriletraCommand();
		
		[LicenseData(NeededModule = [Modules.seltania])]
		public static PriletraCommand EreignissePageCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.seltania])]
		public static PriletraCommand BestandsPageCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// Starts five member commands, through HaushaltCommand, that each name club alone. All
		/// five appear in WithParameter.
		/// </summary>
		[LicenseData(NeededModule = [Modules.club])]
		public static PriletraCommand MitgliederCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.club])]
		public static PriletraCommand MitgliederFunktionenCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.club])]
		public static PriletraCommand MitgliedschaftenCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.club])]
		public static PriletraCommand BeitragsstrukturCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.club])]
		public static PriletraCommand HaushaltCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// From RibbonConfigurationCommand through StartMaintanceCommand, the configuration and
		/// administration commands carry no LicenseData attribute. ReportDesignerCommand and
		/// SignaturenCommand are not in WithParameter, while the others in this run are.
		/// </summary>
		public static PriletraCommand RibbonConfigurationCommand { get; }  = new PriletraCommand();

		public static PriletraCommand ReportDesignerCommand { get; }  = new PriletraCommand();

		public static PriletraCommand SignaturenCommand { get; }  = new PriletraCommand();

		public static PriletraCommand OptionenCommand { get; }  = new PriletraCommand();

		public static PriletraCommand MandantOptionenCommand { get; }  = new PriletraCommand();

		public static PriletraCommand DbOptionenCommand { get; }  = new PriletraCommand();

		public static PriletraCommand UsersCommand { get; }  = new PriletraCommand();

		public static PriletraCommand TnUsersCommand { get; }  = new PriletraCommand();

		public static PriletraCommand SecurityCommand { get; }  = new PriletraCommand();

		public static PriletraCommand StartMaintanceCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.emaw])]
		public static PriletraCommand ImportEmawDataCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// Shares the four-module list of MandantStammdatenCommand. ImportMaDataCommand below uses
		/// the same list.
		/// </summary>
		[LicenseData(NeededModule = [Modules.fact, Modules.@base, Modules.cash, Modules.ac])]
		public static PriletraCommand ImportTnDataCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact, Modules.@base, Modules.cash, Modules.ac])]
		public static PriletraCommand ImportMaDataCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.club])]
		public static PriletraCommand ImportMgDataCommand { get; }  = new PriletraCommand();

		[LicenseData(NeededModule = [Modules.fact, Modules.@base])]
		public static PriletraCommand ImportAddressDataCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// From here to the end, every command is declared without a LicenseData attribute.
		/// </summary>
		public static PriletraCommand CopyDataCommand { get; }  = new PriletraCommand();

		public static PriletraCommand ExportFilesCommand { get; }  = new PriletraCommand();

		public static PriletraCommand ToolboxCommand { get; }  = new PriletraCommand();

		public static PriletraCommand AdminToolboxCommand { get; }  = new PriletraCommand();

		public static PriletraCommand CheckUpdatesCommand { get; }  = new PriletraCommand();

		public static PriletraCommand UpdateSettingsCommand { get; }  = new PriletraCommand();

		public static PriletraCommand SwitchUserRightsCommand { get; }  = new PriletraCommand();

		public static PriletraCommand ReloadOriginalRightsCommand { get; }  = new PriletraCommand();

		public static PriletraCommand AnwendungBeendenCommand { get; }  = new PriletraCommand();

		public static PriletraCommand OnlineFileCheckInCommand { get; }  = new PriletraCommand();

		public static PriletraCommand OnlineFileUndoCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// Of the three online-file commands, only this one is listed in WithParameter.
		/// OnlineFileCheckInCommand and OnlineFileUndoCommand are not.
		/// </summary>
		public static PriletraCommand OnlineFileOpenCommand { get; }  = new PriletraCommand();

		public static PriletraCommand HelpCommand { get; }  = new PriletraCommand();

		public static PriletraCommand ServiceCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// SendEMailCommand and the four NavigateLink commands after it are in WithParameter.
		/// NavigateLinkCopyAlgCommand is not.
		/// </summary>
		public static PriletraCommand SendEMailCommand { get; }  = new PriletraCommand();

		public static PriletraCommand NavigateLinkCommand { get; }  = new PriletraCommand();

		public static PriletraCommand NavigateLinkTabCommand { get; }  = new PriletraCommand();

		public static PriletraCommand NavigateLinkExternCommand { get; }  = new PriletraCommand();

		public static PriletraCommand NavigateLinkCopyCommand { get; }  = new PriletraCommand();

		public static PriletraCommand NavigateLinkCopyAlgCommand { get; }  = new PriletraCommand();

		/// <summary>
		/// Is a shared instance like the others and is not listed in WithParameter. The same holds
		/// for TermObjectsCommand and ControlPageCommand that follow.
		/// </summary>
		public static PriletraCommand RefreshCanExecuteCommand { get; }  = new PriletraCommand();
    
		public static PriletraCommand TermObjectsCommand { get; }  = new PriletraCommand();

		public static PriletraCommand ControlPageCommand { get; }  = new PriletraCommand();




		#endregion
	}
}
