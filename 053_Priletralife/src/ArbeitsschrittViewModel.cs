/*
 * Wraps one work-step entry for the UI: it exposes the entry's description, status, read-only
 * state and sender, and it starts remote-support sessions on the step's customer. One path writes
 * a command file and launches an external support tool, then follows that tool's session-history
 * XML files through a file watcher. The other path creates a conference through FastViewerClient
 * and hands its session over through a handshake on a Config row in the customer's database. Both
 * paths share ActualSessionID, which blocks a second start and drives the two visibility
 * properties. Both also append their progress to the entry's FeedbackBemerkung.
 */
using DevExpress.Xpf.Core;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Extensions;
using Raldero.RemoteSupport.Providers;
using Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using ExtendedVorgangType = Priletra.life.ExtendedVorgangType;
using Priletra.life;
using Priletra.life.Components.Passwordview;

namespace Priletra.life;

/// <summary>
/// Also logs progress to the entry, so Entry must be set before any session is started.
/// </summary>
public class ArbeitsschrittViewModel : Raldero.Components.UI.ViewModelBase
{
	/// <summary>
	/// Every constructor path runs this first so the commands exist before any binding reads them;
	/// the two TFS commands have empty actions and a CanExecute that returns false.
	/// </summary>
	public ArbeitsschrittViewModel()
	{
		ConnectTfsCommand	=	new RelayCommand ("ConnectTfsCommand",   () => { }, () => false);
		MakeTfsEntryCommand	=	new RelayCommand ("MakeTfsEntryCommand", () => { }, () => false);
		SetTimeCommand		=	new RelayCommand (nameof(SetTimeCommand), () => { Entry.FeedbackAm	=	DateTime.Now; });
		RemoteSupport		=	new RelayCommand (nameof(RemoteSupport), StartRemoteSupport);
	}

	/// <summary>
	/// item must not be null, because the Entry setter immediately reads its TechDaten to resolve
	/// Absender; Parent is assigned afterwards and is first needed by StartRemoteSupport.
	/// </summary>
	public ArbeitsschrittViewModel(
		VorgängeArbeitsschritte 		item
	,	List<FilterfelderVorgängeArbeitsschritte>	filterFields
	,	ExtendedVorgangType			parent
	) : this()
	{ 
		Entry				=	item;
		DbEntryFilterfelderArbeitsschritt
							=	filterFields;
		Parent				=	parent;
	}

	public VorgängeArbeitsschritte Entry 
	{ 
		get 
		{ 
			return _Entry; 
		}
		// Beschreibung reads through Entry, so its notification is raised here too; Absender is
		// then recomputed from the static employee map.
		set 
		{ 
			_Entry = value; 
			Changed ( nameof(Entry) );
			Changed ( nameof(Beschreibung));
			EvaluateAbsender ( ExtendedVorgangType.MitarbeiterKürzel );
		} 
	}

	/// <summary>
	/// Wechselt die Ansicht zur Anbindung des Vorgangs im TFS
	/// </summary>
	public RelayCommand ConnectTfsCommand { get; set; }

	/// <summary>
	/// Füllt die Vorlagen zur Darstellung im TfS aus
	/// </summary>
	public RelayCommand MakeTfsEntryCommand { get; set; }

	private VorgängeArbeitsschritte _Entry;
	private string _Absender;
	/// <summary>
	/// Holds the process returned by StartMasterSession; its two handlers are detached again in
	/// MasterProcessExited.
	/// </summary>
	private Process? MasterProcess;

	/// <summary>
	/// Has no setter; EvaluateAbsender is the only writer and raises the notification itself.
	/// </summary>
	public string Absender { get => _Absender; }

	/// <summary>
	/// Looks up the creator user of the entry's TechDaten in the given map; a missing key falls
	/// back to the raw user value, and a null user makes ContainsKey throw.
	/// </summary>
	public void EvaluateAbsender ( Dictionary<string, string
	> Mitarbeiter )
	{
		if ( Mitarbeiter.ContainsKey(TechDaten.ErstelltUser) )
		{
			_Absender = Mitarbeiter [ TechDaten.ErstelltUser ];
		}
		else
		{
			_Absender = TechDaten.ErstelltUser;
		}

		RaisePropertyChanged("Absender");
	}

	/// <summary>
	/// Throws when Entry is null, unlike Beschreibung and TechDaten, which return null.
	/// </summary>
	public ZeitraumType Bearbeitungszeitraum { get { return Entry.Bearbeitungszeitraum; } }

	public string? Beschreibung 
	{
		get { return Entry?.Beschreibung; }
		set { Entry.Beschreibung	=	value; Changed ( "Beschreibung" ); }
	}

	public TechDatenType TechDaten { get { return Entry?.TechDaten; } }

	public int StatusID { get { return Entry.StatusID; } set { Entry.StatusID = value; Changed ( "StatusID" ); } }

	/// <summary>
	/// True only when StatusID, cast to the status enum, is Abgebrochen or Erledigt; every other
	/// number, including values without a named member, gives false.
	/// </summary>
	public bool IsReadOnly 
	{
		get
		{
			return new ExtendedVorgangType.VorgangArbeitschritteStatus [ ]
			{	ExtendedVorgangType.VorgangArbeitschritteStatus.Abgebrochen
			,	ExtendedVorgangType.VorgangArbeitschritteStatus.Erledigt
			} .Contains ( (ExtendedVorgangType.VorgangArbeitschritteStatus)StatusID );
		}
	}

	public virtual RelayCommand SetTimeCommand { get; set; }
	public RelayCommand RemoteSupport { get; set; }

	public ExtendedVorgangType Parent { get; set; }

	/// <summary>
	/// Runs as async void, so any exception not caught here is raised on the UI context. It checks
	/// for a running session, validates the customer and database, asks for the provider, loads
	/// customer data, then takes the legacy tool path or the conference path.
	/// </summary>
	private async void StartRemoteSupport( object Parameter ) 
	{
		string Message		=	string.Empty;
		// Only string.Empty counts as no session; null fails this test and is treated as a running
		// session.
		if ( ActualSessionID != string.Empty )
		{
			Msg.Show ( 
				"Fernbetreuung"
			,	"Session bereits gestartet"
			,	"Es läuft aktuell eine Session. Beenden Sie diese, bevor Sie eine neue beginnen."
			,	MsgButtons.OK
			,	MsgIcons.Stop );
			return;
			
		}
		///
		/// Test auf Kunde
		///
		if ( Parent.Vorgang.KundeID == 0 )
		{
			// Both prerequisites are checked before aborting, so one dialog lists everything
			// missing; the <br/> separators are rendered as markup by the dialog.
			Message += "Es ist kein Kunde eingetragen. Geben Sie vorab an, um welchen Kunden es sich handelt und mit welchem Ansprechpartner Sie in Kontakt sind." + "<br/>";
		}
		///
		/// Test auf Datenbank
		///
		if ( !Parent.Vorgang.PriletraDatenbankID.HasValue )
		{
			Message += "Es ist keine Datenbank eingetragen. Geben Sie vorab an, welche Datenbank der Kunde verwendet. Ansonsten kann die Fernbetreuung nicht gestartet werden." + "<br/>";
		}
		///
		/// Abbruch bei Meldungen
		///
		if ( Message != string.Empty )
		{
			Msg.Show ( 
				"Fernbetreuung"
			,	"Fernbetreuung nicht gestattet"
			,	"Erfüllen Sie erst die Voraussetzungen:<br/><br/>" + Message
			,	MsgButtons.OK
			,	MsgIcons.Stop );
			return;
			
		}

		/// 
		/// Modus ermitteln
		/// 
		bool UseProviderFastViewer	=	true;
		bool ManualMode				=	false;
		MsgResult Result		=	Msg.Show ( 
			"Fernbetreuung"
		,	"Providerwahl"
		,	""
			+	"In Priletra.life ab Version 16.3 wurde die Fernbetreuung von PCVISIT auf FASTVIEWER umgestellt.<br/><br/>"
			+	"Geben Sie an, welche Version von Priletra.life der Kunde im Einsatz hat.<br/><br/>"
			+	"Mit \"Manuell\" starten Sie das Supportmodul und es wird eine Sitzung erzeugt. Geben Sie die Sitzungsnummer an den Kunden weiter."
		,	new MsgCustomButtons ()
			{	MsgButtons	=	MsgButtons.Others | MsgButtons.Cancel
			,	Button1Content	=	">=16.3"
			,	Button2Content	=	"<16.3"
			,	Button3Content	=	"Manuell"
			}
		,	MsgIcons.QuestionBox
		,	MsgResult.Others
		)	;
		// Cancel aborts. Any other result keeps the defaults: FastViewer in automatic mode.
		switch ( Result)
		{
		case MsgResult.Cancel:
			return;
		// Button2 is the only choice that leaves the conference path and uses the external tool
		// with the command file.
		case MsgResult.Button2:	
			UseProviderFastViewer	=	false;
			break;
		// Manual mode skips password generation and the database handshake in StartNewSession.
		case MsgResult.Button3:
			UseProviderFastViewer	=	true;
			ManualMode				=	true;
			break;
		case MsgResult.Button1:
			UseProviderFastViewer	=	true;
			break;
		}

		// Every return below this point resets the cursor before leaving.
		Mouse.OverrideCursor		=	Cursors.AppStarting;
		string? Kundenname;
		string? Kundennummer;
		// FirstOrDefaultAsync yields null when nothing matches; the values are then written as
		// empty text into the command file.
		await using ( var db = ConnectionManager.NewDataContext(nameof (StartRemoteSupport)) )
		{
			Kundenname	=	await db.FirmenBase
									.Where ( x => x.ID == Parent.Vorgang.KundeID )
									.Select ( x => x.Anzeigename )
									.AsNoTracking()
									.FirstOrDefaultAsync();
			// Only undeleted references of the debitor-number kind count; the first one found is
			// used.
			Kundennummer=	await db.Referenznummern
									.Where ( x => x.FirmaID == Parent.Vorgang.KundeID == true
									&&	x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.DebitorNr
									&&	x.TechDaten.Geloescht == false
									)
									.Select ( x => x.Wert )
									.AsNoTracking()
									.FirstOrDefaultAsync();
		}
		if ( !UseProviderFastViewer )
		{
			// GetTempFileName creates an empty unique file, which is then overwritten (append
			// false) in UTF-8 with three [CommentN] sections.
			string			Temp	=	System.IO.Path.GetTempFileName ();
			await using ( var cmdFile = new System.IO.StreamWriter ( Temp, false, Encoding.UTF8 ) )
			{ 
				cmdFile.WriteLine ( "[Comment0]" );
				cmdFile.WriteLine ( "DescriptionInGUI = \"Kunde\"" );
				cmdFile.WriteLine ( "VisibilityInGUI  = \"hidden\"" );
				cmdFile.WriteLine ( "DefaultValue     = \"" + Kundenname + "\"" );
				cmdFile.WriteLine ( "CommentAlias     = " + Kundennummer );
				cmdFile.WriteLine ( "[Comment1]" );
				cmdFile.WriteLine ( "DescriptionInGUI = \"Arbeitsschritt\"" );
				cmdFile.WriteLine ( "VisibilityInGUI  = \"hidden\"" );
				// The title is written without quotes, unlike the customer name.
				cmdFile.WriteLine ( "DefaultValue     = " + Entry.Titel );
				cmdFile.WriteLine ( "Timing           = \"AtStart\"" );
				cmdFile.WriteLine ( "CommentAlias     = " + Entry.ID.ToString () );
				cmdFile.WriteLine ( "[Comment2]" );
				cmdFile.WriteLine ( "DescriptionInGUI = \"Schritte / Zusammenfassung\"" );
				cmdFile.WriteLine ( "VisibilityInGUI  = \"visible\"" );
				cmdFile.WriteLine ( "Timing           = \"AtEnter\"" );
				cmdFile.WriteLine ( "CommentAlias     = " + Entry.ID.ToString () );
				cmdFile.Close ();
			}
			string	RoamingAppData;
			try
			{
				// If the special-folder lookup throws, the APPDATA user variable is tried; if that
				// also throws, the cursor is reset and the first exception is wrapped.
				RoamingAppData	=	System.Environment.GetFolderPath ( Environment.SpecialFolder.ApplicationData );
			}
			catch ( Exception NoSpecial )
			{
				try 
				{ 
					RoamingAppData	=	Environment.GetEnvironmentVariable ( "APPDATA", EnvironmentVariableTarget.User );
				}
				catch
				{
					Mouse.OverrideCursor		=	null;
					throw new Exception ( "Der Roaming-Pfad des Benutzers konnte nicht ermittelt werden.", NoSpecial );
				}
			}
			// The watcher is built once and reused; CloseActualSession disposes it and sets it to
			// null, so the next legacy start builds a fresh one over the whole history subtree.
			if ( Spiogent == null )
			{
				Spiogent	=	new FileSystemWatcher ( System.IO.Path.Combine ( RoamingAppData, "pcvisit Data\\Session History" ) );
				Spiogent.BeginInit ();
				Spiogent.IncludeSubdirectories		=	true;
				Spiogent.NotifyFilter				=	NotifyFilters.FileName | NotifyFilters.Size | NotifyFilters.LastWrite;
				Spiogent.Error						+=	SessionFileErrorCreated;
				Spiogent.Changed					+=	SessionFileChanged;
				Spiogent.Created					+=	SessionFileCreated;
				Spiogent.EndInit ();
				Spiogent.EnableRaisingEvents			=	true;
			}
			try 
			{
				// A missing executable makes Start throw, which the catch below turns into a
				// dialog.
				string 		ExePath	=	@"C:\Program Files (x86)\pcvisit Software AG\pcvisit Support 15.0\host.exe";
				var proc		=	new Process();
				var si			=	proc.StartInfo;
				si.FileName		=	ExePath;
				si.UseShellExecute	=	false;
				// The temp path is quoted so spaces in it survive argument parsing.
				si.Arguments	=	"-I CommandLine.txt --connectToRH \"" + Temp + "\"";
				proc.Start ();
			}
			catch ( Exception Starter )
			{
				Mouse.OverrideCursor = null;
				Msg.Show ( "Fernbetreuung"
				,	"pcvisit-Startfehler"
				,	"Beim Starten des Fernbetreuungstools ist ein Fehler aufgetreten. Prüfen Sie, ob das pcvisit-Supportermodul installiert ist."
				,	detail			: Starter	);
				return;
			}
			// On this path ActualSessionID stays empty until SessionFileChanged reads a session
			// element.
			Log.Info ( $"Fernbetreuung mit Kunden {Kundenname} ({Kundennummer}) in Arbeitsschritt {Entry.ID} aus Vorgang {Entry.VorgangID} wurde gestartet." );
		}
		else
		{
			var				Client			=	new FastViewerClient();
			// A null password is passed when the manual mode was chosen.
			string			? Passwort		= ManualMode
											? null
											: await PasswordController.GenerateAsync();
			int					Dauer		=	30;
			// The title pads VorgangID to five digits: VorgangID 42 gives "Supportfall #NST00042".
			SimpleCreateConferenceResponse	Session	=	await Client.SimpleCreateConference ( $"Supportfall #NST{Entry.VorgangID:D5}", Dauer, 2, Passwort, DateTime.Now );
			bool				Started;
			try
			{
				// StartNewSession may set ActualSessionID before it throws, so the catch clears it
				// again.
				Started		=	await StartNewSession ( Session, ManualMode );
			}
			catch ( Exception Starter )
			{
				ActualSessionID		=	string.Empty;
				Mouse.OverrideCursor = null;
				Msg.Show ( "Fernbetreuung"
				,	"FastViewer-Startfehler"
				,	"Beim Starten der Fernbetreuung ist ein Fehler aufgetreten."
				,	detail			: Starter	);
				return;
			}
			if ( Started )
			{
				MainModule.ActivateSplashScreen ( $"Supportmodul wird gestartet...", true, true );
				// The master session is launched only after a successful start;
				// MasterProcessExited later clears the session state.
				MasterProcess											=	await Client.StartMasterSession ( Session );
				MasterProcess.OutputDataReceived						+=	MasterProcessOutputDataReceived;
				MasterProcess.Exited									+=	MasterProcessExited;
				MainModule.DeactivateSplashScreen ();
			}
			else
			{
				// A refused or timed-out handshake leaves the id set inside StartNewSession, so it
				// is cleared here to allow a new start.
				ActualSessionID		=	string.Empty;
			}
		}
		Mouse.OverrideCursor = null;
	}
	/// <summary>
	/// Detaching both handlers and clearing ActualSessionID re-enables the RemoteSupport command's
	/// own session check.
	/// </summary>
	private void MasterProcessExited(object? sender, EventArgs e)
	{
		MasterProcess.OutputDataReceived							-=	MasterProcessOutputDataReceived;
		MasterProcess.Exited										-=	MasterProcessExited;
		ActualSessionID												=	string.Empty;
		AddSessionLog(@"Fernbetreuung Support-Modul beendet");
	}
	private void MasterProcessOutputDataReceived(object sender, DataReceivedEventArgs e)
	{
	}

	/// <summary>
	/// Both URLs are required; the session id comes from the file name in the participant URL, e.g.
	/// "..._i_AB12.exe" gives "AB12". When the pattern does not match, the group value is empty, so
	/// ActualSessionID becomes string.Empty.
	/// </summary>
	private async Task<bool> StartNewSession( SimpleCreateConferenceResponse? Data, bool ManualMode )
	{
		if( string.IsNullOrEmpty(Data?.masterUrl) || string.IsNullOrEmpty(Data?.participantUrl))
		{
			throw new ArgumentException("Session Url's ware not set.");
		}
		// The regex is created on first use and cached in the field.
		SessionIdRegEx			??= new Regex("_i_(?<SessionId>\\S*)(_(?<Password>.*)|)\\.exe", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		ActualSessionID			= SessionIdRegEx.Match(Data.participantUrl).Groups["SessionId"].Value;
		AddSessionLog("Fernbetreuung Session-Id: " + ActualSessionID);

		if ( !ManualMode )
		{		
			AddSessionLog("Fernbetreuung im Automatik-Modus");
		
			// Two contexts are needed: the first reads the customer database's connection string
			// from the contract table, and the second opens that customer database.
			string			Database	=	"";
			await using ( var db = ConnectionManager.NewDataContext(nameof(StartNewSession)) )
			{
				// SingleAsync throws unless exactly one contract database matches the Vorgang's
				// PriletraDatenbankID.
				Database	=
				await db.PriletraVerträgeDatenbanken
					.Where ( x => x.ID == Entry.Vorgang.PriletraDatenbankID!.Value )
					.Select ( x => x.ConnectionString )
					.SingleAsync ();
			}
			bool		Accepted	=	false;
			await using ( var db = ConnectionManager.NewDataContext(@"ArbeitsschritteExtendedType::StartNewSession", Database.ToSecure()) )
			{
				MainModule.ActivateSplashScreen("Warte auf Antwort vom Kunden...", true, false);
				// Polls every 2 seconds for a Config row whose name starts with the Fvw header and
				// whose value is the initialized marker, for about 30 seconds. The progress bar
				// after 12 seconds shows 100*12/30 = 40.
				DateTime		Timeout		=	DateTime.Now;
				Config? Settings;
				do
				{
					SplashScreenManager.ActiveSplashScreens.First().ViewModel.Progress = 100*(DateTime.Now - Timeout).Seconds/30d;
					System.Threading.Thread.Sleep ( 2000 );
					Settings			=	await db.Config.FirstOrDefaultAsync(x => x.Name.StartsWith(SupportSettingHeaderFvw) && x.Value == SupportInitilized);
				}	while ( Settings is null && Timeout.AddSeconds(30) >= DateTime.Now );
				if ( Settings is not null )
				{
					AddSessionLog("Fernbetreuung Kundenbestätigung eingegangen");
					// Kunde hat reagiert
					MainModule.ActivateSplashScreen("Session-ID wird übergeben...", true, true);
					// The same row is renamed and rewritten as the reply: for id "AB12" the name
					// becomes "FernbetreuungFvw|AB12" and the value "ACCEPTED|<guid>|<participant
					// URL>".
					Settings.Name	= SupportSettingHeaderFvw + ActualSessionID.ToString();
					Settings.Value	= SupportAccepted + Data.Guid.ToString() + "|" + Data.participantUrl;
					Settings.ChangeDate	=	DateTime.Now;
					Settings.ChangeUser	=	MainModule.ActUser.Acronym;
					db.SaveChanges();
					AddSessionLog("Fernbetreuung Gegenbestätigung ausgeführt");
					MainModule.DeactivateSplashScreen();
				}
				else
				{
					AddSessionLog("Fernbetreuung Kundenbestätigung nicht erhalten");
					MainModule.DeactivateSplashScreen();
					Msg.Show
					(	Priletra.life.Resources.Strings.TopError
					,	"Seltania Fernbetreuung"
					,	"Der Kunde hat die Fernbetreuung nicht innerhalb von 30 Sekunden angefordert. Der Vorgang wurde abgebrochen."
					,	icon : MsgIcons.Error
					)	;
					Accepted						=	false;
					// Returning false here leaves ActualSessionID set; StartRemoteSupport clears
					// it.
					return Accepted;
				}
			}
		}
		else
		{
			AddSessionLog("Fernbetreuung im nauellen Modus");
			MainModule.DeactivateSplashScreen();
			MsgResult Message			=	Msg.Show
			(  	"Fernbetreuung"
			,   "Sitzungsnummer"
			,   "Im Folgenden wird das Supportermodul gestartet. Dieses zeigt die Sitzungsnummer an, die Sie dem Kunden weitergeben müssen.<br/><br/>Das Supportermodul wird nun gestartet."
			,	buttons					:	MsgButtons.YesNo
			,	icon					:	MsgIcons.Info
			,	defaultButton			:	MsgResult.Yes
			)	;
			// Choosing No ends the start; Yes falls through to a true result and the master
			// session is launched.
			if ( Message == MsgResult.No )
			{
				AddSessionLog("Fernbetreuung durch Support abgebrochen");
				return false;
			}
		}
		return true;
	}
	#region Legacy
	public const string							SupportSettingHeaderFvw	=	"FernbetreuungFvw|";
	private Regex? SessionIdRegEx;
	private List<FilterfelderVorgängeArbeitsschritte>	_DbEntryFilterfelderArbeitsschritt;
	/// <summary>
	/// "FernbetreuungFvw|" does not begin with "Fernbetreuung|", so the legacy poll never matches
	/// rows written for the conference path.
	/// </summary>
	public const string							SupportSettingHeader	=	"Fernbetreuung|";
	public const string							SupportInitilized		=	"INITIALIZED BY USER";
	public const string							SupportAccepted			=	"ACCEPTED|";
	public const string							PcVisitDownloadUrl		=	"https://remote.vendor.example/repository/KundenModul/pcvisit_Support_15_Kunden_Modul.exe";
	public const string							PcvisitClientFilenameTemplate	=	"{0}\\pcvisit_Support_15_Kunden_Modul.c.S{1}...g.remote.vendor.example.._.exe";
 	private FileSystemWatcher?					Spiogent;
	/// <summary>
	/// Records the full path of the last protocol file handled by the Created branch.
	/// </summary>
	private string								Protocolfile			=	"";
	/// <summary>
	/// string.Empty is the "no session" value that the guards and visibility properties test for.
	/// </summary>
	private string?								_ActualSessionID		=	string.Empty;
	/// <summary>
	/// Reacts only while no session id is known or when the changed file's name contains the
	/// current id. Because subdirectories are watched, e.Name may include a relative folder.
	/// </summary>
	private void SessionFileChanged( Object source, System.IO.FileSystemEventArgs e)
	{	// Parsing of Session File
		if ( ActualSessionID == string.Empty || e.Name.Contains(ActualSessionID ) ) 
		{
			switch ( e.ChangeType )
			{
			case WatcherChangeTypes.Created | WatcherChangeTypes.Deleted:
				return;
			case WatcherChangeTypes.Changed:
				try
				{
				    // FileShare.ReadWrite lets the file be opened while the tool still writes it;
				    // any read or parse error ends this pass silently, and the next change event
				    // reads the file again.
				    using ( var reader = new System.IO.FileStream(e.FullPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite) )
				    {
						var XmlFile	=	XmlReader.Create ( reader );
						do
						{
							XmlFile.Read ();
							if ( XmlFile.NodeType == XmlNodeType.Element )
							{
								if ( XmlFile.Name.ToLower () == "session" )
								{
									if ( ActualSessionID == string.Empty )
									{
										XmlFile.MoveToAttribute ( "SessionID" );
										// This string overload runs synchronously and blocks here
										// until its handshake finishes or times out.
										StartNewSession ( XmlFile.Value );
										Log.Info ( $"Fernbetreuung SessionID {ActualSessionID} in Arbeitsschritt {Entry.ID} aus Vorgang {Entry.VorgangID}" );
										AddSessionLog("Fernbetreuung SessionID: " + ActualSessionID);
										}
									}
								else if ( XmlFile.Name.ToLower () == "useractivity" )
								{
									XmlFile.MoveToAttribute ( "Activity" );
									string info	=	XmlFile.Value;
									// Any Activity text containing "beendet" closes the session
									// and disposes the watcher; other activities are only logged.
									if ( info.Contains ( "beendet" ) )
									{
										Log.Info ( $"Fernbetreuung SessionID {ActualSessionID} in Arbeitsschritt {this.Entry.ID} aus Vorgang {Entry.VorgangID} wurde beendet." );
										CloseActualSession ();
										AddSessionLog("Fernbetreuung beendet.");
									}
									else
									{
										Log.Info ( $"Fernbetreuung SessionID {ActualSessionID} in Arbeitsschritt {Entry.ID} aus Vorgang {Entry.VorgangID}: " + info );
									}
								}
							}

						} while ( !XmlFile.EOF );
						XmlFile.Close ();
						reader.Close ();
				    }
				}
				catch (Exception ) {}
				break;
			case WatcherChangeTypes.Created:
				{
					Protocolfile = e.FullPath;
					Log.Debug ( "New Protocolfile created: " + e.Name );
					break;
				}
			case WatcherChangeTypes.Deleted:
				{
					Log.Info ( $"Fernbetreuung SessionID {ActualSessionID} in Arbeitsschritt {Entry.ID} aus Vorgang {Entry.VorgangID} - Log wurde gelöscht." );
					CloseActualSession ();
					Msg.Show ( "Fernbetreuung", "Sicherheitsverstoß", "Die pcvisit-Logdatei wurde unerwartet gelöscht. Die Fernbetreuung wurde beendet." );
					break;
				}
			case WatcherChangeTypes.Renamed:
				{
					Log.Info ( $"Fernbetreuung SessionID {ActualSessionID} in Arbeitsschritt {Entry.ID} aus Vorgang {Entry.VorgangID} - Log wurde umbenannt." );
					CloseActualSession ();
					Msg.Show ( "Fernbetreuung", "Sicherheitsverstoß", "Die pcvisit-Logdatei wurde unerwartet umbenannt. Die Fernbetreuung wurde beendet." );
					break;
				}
			}

		}
	}
	/// <summary>
	/// Appends a new line with a short date-time stamp (format "g") and the text; a null
	/// FeedbackBemerkung is concatenated as empty, so the first entry begins with a newline.
	/// </summary>
	private void AddSessionLog(string Text)
	{
		Entry.FeedbackBemerkung +=	$"{System.Environment.NewLine}{DateTime.Now:g}: {Text}";
	}

    public List<FilterfelderVorgängeArbeitsschritte> DbEntryFilterfelderArbeitsschritt {     get => _DbEntryFilterfelderArbeitsschritt;
        set {  _DbEntryFilterfelderArbeitsschritt   =   value; Changed("DbEntryFilterfelderArbeitsschritt"); }    }

	/// <summary>
	/// Stores the id and narrows the watcher filter, e.g. id "4711" gives "*4711.xml". It then runs
	/// the same 30-second Config handshake under the legacy header, replying
	/// "ACCEPTED|&lt;id&gt;|&lt;download url&gt;". Single throws unless exactly one contract
	/// database matches.
	/// </summary>
	private void StartNewSession(string SessionID)
	{
	 	ActualSessionID			=	SessionID;
		Spiogent.Filter			=	"*" + ActualSessionID + ".xml";
		string	Database;
		using ( var db = ConnectionManager.NewDataContext( "StartNewSession" ) )
		{
			Database	=
			db.PriletraVerträgeDatenbanken.Where ( x => x.ID == Entry.Vorgang.PriletraDatenbankID.Value ).Select ( x=> x.ConnectionString ).Single ();
		}
	  	using ( var db							=	ConnectionManager.NewDataContext( "Fernbetreuung", Database.ToSecure() ) )
	  	{
			MainModule.ActivateSplashScreen("Warte auf Antwort vom Kunden...", true, false);
			DateTime		Timeout		=	DateTime.Now;
			Config? Settings;
			do
			{
				SplashScreenManager.ActiveSplashScreens.First().ViewModel.Progress = 100*(DateTime.Now - Timeout).Seconds/30d;
				System.Threading.Thread.Sleep ( 2000 );
				Settings			=	db.Config.FirstOrDefault(x => x.Name.StartsWith(SupportSettingHeader) && x.Value == SupportInitilized);
			}	while ( Settings is null && Timeout.AddSeconds(30) >= DateTime.Now );
			if ( Settings is not null )
			{
				// Kunde hat reagiert
				MainModule.ActivateSplashScreen("Session-ID wird übergeben...", true, true);
				Settings.Name	= SupportSettingHeader + SessionID;
				Settings.Value	= SupportAccepted + SessionID + "|" + PcVisitDownloadUrl;
				Settings.ChangeDate	=	DateTime.Now;
				Settings.ChangeUser	=	MainModule.ActUser.Acronym;
				db.SaveChanges();
				MainModule.DeactivateSplashScreen();
			}
			else
			{
				MainModule.DeactivateSplashScreen();
				Msg.Show
				(	Priletra.life.Resources.Strings.TopError
				,	"Seltania Fernbetreuung"
				,	"Der Kunde hat die Fernbetreuung nicht innerhalb von 30 Sekunden angefordert. Der Vorgang wurde abgebrochen."
				,	icon : MsgIcons.Error
				);
			}
		}
	}


	/// <summary>
	/// Clears the id first, then stops and disposes the watcher and sets it to null, so the next
	/// legacy start builds a new one.
	/// </summary>
	private void CloseActualSession()
	{
		ActualSessionID				=	string.Empty;
		Spiogent.EnableRaisingEvents	=	false;
		Spiogent.Dispose ();
		Spiogent					=	null;
	}
	private void SessionFileErrorCreated(object sender,ErrorEventArgs e)
	{
		// Watcher errors are logged on the watcher's thread.
		Log.Info ( "Fernbetreuung Dateiüberwachung Fehler: " + e.GetException () );
	}
	public string? ActualSessionID	
	{
		get	{ return _ActualSessionID; }
		// Both visibility properties derive from this value, so their notifications are raised
		// with it.
		set	{ _ActualSessionID		=	value; Changed ( nameof ( ActualSessionID ) ); Changed ( nameof ( RemotesupportVisibility ) ); Changed ( nameof ( NotRemotesupportVisibility ) ); }
	}

	/// <summary>
	/// The two properties test opposite conditions, so for any id, including null, exactly one of
	/// them is true.
	/// </summary>
	public Visibility		RemotesupportVisibility	=> (ActualSessionID != string.Empty).ToVisibility();
	public Visibility		NotRemotesupportVisibility	=> (ActualSessionID == string.Empty).ToVisibility();

	private void SessionFileCreated(object sender,FileSystemEventArgs e)
	{
	}
	#endregion

	protected override bool ChangeTrackingEnabled { get { return false; } }
}
