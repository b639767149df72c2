/*
 * A base class for WPF pages whose loading and lifetime follow the person opened in the page's
 * group, that person's active registration, or the active order. When a page loads it subscribes
 * to global events and to person-operation events chosen by NeededTnStatus. Each subscription is
 * recorded in EventList so it is added once and removed on unload or Clear. RefreshData passes
 * every refresh through MustRefreshData. That method compares the person's load state and the IDs
 * cached at the last refresh with the needed status, then decides whether to reload, skip or close
 * the page. The class also logs commands and navigation, validates before saving, works out
 * read-only rules from the registration status, tears down the element tree on close, and routes
 * printing through a PrintManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using seltania.controlsWPF;
using Priletra.life.Classes;
using Priletra.life.Content.Allgemein;
using Priletra.life.Content.Teilnahme.Views;
using Priletra.life.Controls.Browser;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Printing;
using Priletra.Navigator;
using Raldero.Components.ActionMenu;
using Raldero.Components.Editors;
using Raldero.Components.Layout;
using Raldero.Components.Threading;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Interfaces;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types;
using Raldero.Types.Enums;
namespace Priletra.life;

public partial class BasePage : BasePageCore, ISupportsModalDialog, IEditMode
{
	/// <summary>
	/// Markers kept in EventList, one for each group of event subscriptions that is currently
	/// attached, so that attaching and detaching happen once per group.
	/// </summary>
	private enum Basepageevents
	{
		Globalevents,
		TnOpenedClose,
		PartialOpened,
		ActiveRegistrationChanged
	}

	/// <summary>
	/// Says what the page needs from the opened person before it loads. The order of the members
	/// matters, because the code tests ranges such as
	/// ActiveRegistrationsID_AktivBeendet..ActiveRegistrationsID,
	/// FullActiveRegistrations_AktivBeendet..FullActiveRegistrations and
	/// TnOrFullRegistration..FullActiveRegistrations. Inserting or moving a member changes which
	/// statuses fall inside those ranges.
	/// </summary>
	public enum NeededTnTeilnahmestatus
	{
		/// <summary>
		/// No person needed: UpdateTnStateHandler attaches no person events, and MustRefreshData
		/// reloads once until DataRefresh is cleared.
		/// </summary>
		None,
		OnlyTnID,
		OnlyTnID_WithRegistrationEvents,
		/// <summary>
		/// No person needed either, but the page reloads whenever the group's active registration
		/// ID changes. It gets PartialOpened and registration events but not
		/// BeginOpening/Opened/Closed.
		/// </summary>
		None_WithFullActiveRegistrationsEvent,
		OnlyTn,
		TnOrFullRegistration,
		ActiveRegistrationsID_AktivBeendet,
		ActiveRegistrationsID_AktivWartet,
		ActiveRegistrationsID_Aktiv,
		ActiveRegistrationsID,
		FullRegistrations,
		FullActiveRegistrations_AktivBeendet,
		FullActiveRegistrations_AktivWartet,
		FullActiveRegistrations_Aktiv,
		FullActiveRegistrations,
		FullTnData,
		Full,
		/// <summary>
		/// The two order statuses attach no person events. They reload from
		/// AuftragContainer.AktivAuftragID instead.
		/// </summary>
		ActiveAuftragID,
		AuftragID,
		// the forms page's names: a person must be assigned, or the page takes any state
		PersonMustBeAsssigned = OnlyTn,
		DontCare = None
	}

	public delegate void ModalReturnValueSettedEventHandler(object sender, object ModalReturnValue);

	/// <summary>
	/// Statuses for which NeededTnStatusChanged does not hook TestEditMode, so these pages never
	/// veto the opening of a person while they are in edit mode.
	/// </summary>
	private static readonly BasePage.NeededTnTeilnahmestatus[] TestEditModeStatus = new BasePage.NeededTnTeilnahmestatus[]
	{
		BasePage.NeededTnTeilnahmestatus.None,
		BasePage.NeededTnTeilnahmestatus.None_WithFullActiveRegistrationsEvent,
		BasePage.NeededTnTeilnahmestatus.AuftragID,
		BasePage.NeededTnTeilnahmestatus.ActiveAuftragID
	};

	private bool _DisableActionMenu;

	private bool _LastReadOnlyTn;

	private object _ModalReturnValue;

	private AutoLoadPerson _TnData;

	/// <summary>
	/// Active order ID at the last refresh, or as saved on unload. MustRefreshData compares it with
	/// AuftragContainer.AktivAuftragID for order pages.
	/// </summary>
	private int? AuftragSave;

	/// <summary>
	/// Types whose instances DisposeChildren leaves alone together with their whole subtree. The
	/// list starts empty.
	/// </summary>
	private readonly List<System.Type> ExceptFromDisposing;

	/// <summary>
	/// IsMitarbeiter of the person at the last refresh. When it changes, MustRefreshData reloads
	/// the page, or closes it if Mitarbeiterable is false.
	/// </summary>
	private bool MitarbeiterSave;

	private bool TestEditModeSet;

	/// <summary>
	/// ID of the person the page data was last loaded for. A different ID makes MustRefreshData
	/// treat the person as new.
	/// </summary>
	private int? TnRefreshSave;

	/// <summary>
	/// Active registration ID last seen by TnActiveRegistrationChanged or RefreshData. It is used
	/// to drop repeated change notifications for the same registration.
	/// </summary>
	private int? Tv2RefreshSave;

	/// <summary>
	/// Active registration ID at the last data refresh. MustRefreshData compares it with the
	/// group's current registration to detect a switch.
	/// </summary>
	private int? TvRefreshSave;

	/// <summary>
	/// A job run on the dispatcher at ContextIdle priority that raises the read-only notifications.
	/// MustRefreshData starts it instead of notifying directly when the page is read-only.
	/// </summary>
	private readonly DelayedSubProcess UpdateReadonly;
	internal SecureString _WFP_DbConnectionString;
	internal int? _WFP_MandantID;
	internal int? _WFP_UserID;
	internal bool Cancel;
	/// <summary>
	/// True while the loaded data matches the current person, registration or order. Clearing it
	/// makes the next MustRefreshData call look for a reason to reload.
	/// </summary>
	internal bool DataRefresh;
	/// <summary>
	/// Per-page data context, created in the constructor only when logged in and outside the
	/// designer. While it is null and IsDataContextExpected is true, RefreshData loads nothing.
	/// TryToDisposeObjects disposes it under dbLock.
	/// </summary>
	internal Priletra.life.data.QlDataContext db;
	/// <summary>
	/// Set to true by MustRefreshData when it sees a new or freshly created person. Set to false
	/// when an OnlyTnID_WithRegistrationEvents page sees its registration change.
	/// </summary>
	internal bool NoRegActive;
	/// <summary>
	/// Plain-field copy of NeededTnStatus, kept in step by NeededTnStatusChanged. Handlers and
	/// MustRefreshData read it because a WPF dependency property can only be read on the dispatcher
	/// thread.
	/// </summary>
	internal BasePage.NeededTnTeilnahmestatus ThreadSafeNeededTnStatus;
	internal bool IsExport;
	/// <summary>
	/// Whether the four handlers are attached to the current PrintManager. This keeps the attaching
	/// and detaching in pairs when the manager is replaced.
	/// </summary>
	private bool PrintManagerEventsInitialized;
	protected PrintManager PrintManager;
	/// <summary>
	/// Set when Print starts and cleared by the PrintEnded handler. While it is set, a second Print
	/// call is refused with a message.
	/// </summary>
	private bool _IsPrinting;
	/// <summary>
	/// Load status of the shown person, recorded when it opens, partially opens or closes. It falls
	/// back to Disposed when there is no person.
	/// </summary>
	private TnOpenStatus LastknownLoadState = TnOpenStatus.Disposed;
	/// <summary>
	/// Command bindings whose PreviewExecuted already goes through logCommand. CheckCommandRights
	/// uses it to hook each binding once, and Clear uses it to unhook them. Access is locked on the
	/// list itself.
	/// </summary>
	private List<CommandBinding> LoggedCommands = new List<CommandBinding>();

	/// <summary>
	/// Commands that logCommand is executing right now. A true value means CommandCanExecuteOnce
	/// may answer yes one more time for that command.
	/// </summary>
	private readonly Dictionary<ICommand, bool> RunningCommand = new Dictionary<ICommand, bool>();

	/// <summary>
	/// When true, SavePageData moves keyboard focus onto the page before validating, so editors
	/// whose bindings update their source on lost focus write their value first.
	/// </summary>
	protected bool RemoveFocusWhileSaving = true;

	/// <summary>
	/// Taken while db is disposed and set to null in TryToDisposeObjects.
	/// </summary>
	internal Lock dbLock = new Lock();

	/// <summary>
	/// Serialises MustRefreshData, which reads and writes the cached IDs and DataRefresh.
	/// </summary>
	internal object MustRefreshSync = new object();

	public readonly DevExpress.Mvvm.IMessenger Messenger = DevExpress.Mvvm.Messenger.Default;

	/// <summary>
	/// The default is None. Every change runs NeededTnStatusChanged, which rewires the person
	/// subscriptions and the TestEditMode hook.
	/// </summary>
	public static readonly DependencyProperty NeededTnStatusProperty = DependencyProperty.Register("NeededTnStatus", typeof(BasePage.NeededTnTeilnahmestatus), typeof(BasePage), new PropertyMetadata(BasePage.NeededTnTeilnahmestatus.None, NeededTnStatusChanged));

	/// <summary>
	/// Inherits is true, so a value set on an ancestor element flows down to nested pages and
	/// controls unless they set their own.
	/// </summary>
	public static readonly DependencyProperty AdminModeProperty = DependencyProperty.Register("AdminMode", typeof(bool), typeof(BasePage), new FrameworkPropertyMetadata
	{
		Inherits = true,
		DefaultValue = false
	});

	public static readonly DependencyProperty ConfigModeProperty = DependencyProperty.Register("ConfigMode", typeof(bool), typeof(BasePage), new FrameworkPropertyMetadata
	{
		Inherits = true,
		DefaultValue = false
	});

	private readonly List<BasePage.Basepageevents> EventList = new List<BasePage.Basepageevents>();
	internal bool AllowPDFA = true;

	/// <summary>
	/// Lists exactly the statuses in the two active-registration ranges tested in
	/// TnActiveRegistrationChanged and MustRefreshData.
	/// </summary>
	private BasePage.NeededTnTeilnahmestatus[] ReadOnlyNeededTnTeilnahmestatus = new BasePage.NeededTnTeilnahmestatus[]
	{
		BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations_AktivWartet,
		BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations_AktivBeendet,
		BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations_Aktiv,
		BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID_Aktiv,
		BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID_AktivWartet,
		BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID_AktivBeendet,
		BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID,
		BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations
	};

	/// <summary>
	/// Sets up the read-only job and the Loaded/Unloaded handlers. Subscriptions to shared events
	/// wait for Loaded, because they are tied to the page being in the tree.
	/// </summary>
	public BasePage()
	{
		this.ExceptFromDisposing = new List<System.Type>();
		this.UpdateReadonly = new DelayedSubProcess(Raldero.Infrastructure.Threading.ProcessExecutionMode.Dispatcher, delegate()
		{
			base.IsReadOnlyHasChanged();
			base.PropChanged("ReadonlyTvStatus");
		}, 200, int.MaxValue, false, DispatcherPriority.ContextIdle);
		base.Loaded += this.BasePage_Loaded;
		base.Unloaded += this.Page_Unloaded;
		// The data context is created only at run time with a logged-in user. Otherwise db stays
		// null and RefreshData returns early.
		if (!DesignerProperties.GetIsInDesignMode(this) && IdentityManager.IsLoggedIn)
		{
			this.db = ConnectionManager.NewDataContext(base.GetType().Name, null);
		}
	}

	/// <summary>
	/// Passes the flag to the base and does nothing else. No data context, Loaded/Unloaded
	/// handlers, ExceptFromDisposing list or UpdateReadonly job is created.
	/// </summary>
	public BasePage(bool NeverCallInitializeComponent) : base(NeverCallInitializeComponent)
	{
	}

	public event ModalReturnValueSettedEventHandler ModalReturnValueSetted;

	/// <summary>
	/// Marks StartPage and TnPage for reload in every place MustReload reaches: page cache, edit
	/// windows and dialog wrappers.
	/// </summary>
	internal static void NotifyRefreshEmawView()
	{
		BasePage.MustReload<StartPage>(null);
		BasePage.MustReload<TnPage>(null);
	}

	/// <summary>
	/// DataLink is true for CreateLink and false for CreateRelLink. The link text comes from
	/// NavigationProvider for this page.
	/// </summary>
	private string _CreateLink(bool DataLink)
	{
		return new Priletra.life.Navigation.NavigationProvider(this).CreatePageLink(DataLink);
	}

	/// <summary>
	/// Loaded can fire each time the page re-enters the tree. The EventList checks here and in
	/// UpdateTnStateHandler keep repeated loads from subscribing twice. After wiring, the page asks
	/// for a non-forced refresh.
	/// </summary>
	private void BasePage_Loaded(object sender, RoutedEventArgs e)
	{
		if (!DesignerProperties.GetIsInDesignMode(this))
		{
			if (!this.EventList.Contains(BasePage.Basepageevents.Globalevents))
			{
				MainModule.GlobalEvent += this.GlobalEvent_Fired;
				this.EventList.Add(BasePage.Basepageevents.Globalevents);
			}
			this.UpdateTnStateHandler(this.ThreadSafeNeededTnStatus, false);
			ISupportsActionMenu supportsActionMenu = this.DataContext as ISupportsActionMenu;
			if (supportsActionMenu != null)
			{
				// Gives the view model a callback that rebuilds this page's action menu when the
				// model changes its items.
				supportsActionMenu.UpdateActionMenuItems = new Action<ISupportsActionMenu>(this.UpdateActionMenu);
			}
			ISupportDialogResult supportDialogResult = this.DataContext as ISupportDialogResult;
			if (supportDialogResult != null)
			{
				// Lets the view model push its dialog result. Assigning through ModalReturnValue
				// also raises ModalReturnValueSetted.
				supportDialogResult.ReturnDialogResultAction = delegate()
				{
					this.ModalReturnValue = this.GetReturnValue();
				};
			}
			this.RefreshData(null, false);
		}
	}

	/// <summary>
	/// With the default of true, a page without db skips RefreshData entirely. A subclass that
	/// loads without a context returns false here.
	/// </summary>
	internal virtual bool IsDataContextExpected
	{
		get
		{
			return true;
		}
	}

	private void UpdateActionMenu(ISupportsActionMenu actionMenuModel)
	{
		base.InitializeActionMenu(actionMenuModel);
	}

	/// <summary>
	/// Undoes the subscriptions made on load. UpdateTnStateHandler with IsUnload true leaves the
	/// registration-changed pair attached, so that pair is removed here separately.
	/// </summary>
	private void ClearEventList()
	{
		if (this.EventList == null)
		{
			return;
		}
		if (this.EventList.Contains(BasePage.Basepageevents.Globalevents))
		{
			MainModule.GlobalEvent -= new MainModule.GlobalEventEventHandler(this.GlobalEvent_Fired);
			this.EventList.Remove(BasePage.Basepageevents.Globalevents);
		}
		this.UpdateTnStateHandler(this.ThreadSafeNeededTnStatus, true);
		if (this.EventList.Contains(BasePage.Basepageevents.ActiveRegistrationChanged))
		{
			MainModule.TeilnehmerOperations.ActiveRegistrationChanging -= new PersonOperations.ActiveRegistrationChangingEventHandler(this.TnActiveRegistrationChanging);
			MainModule.TeilnehmerOperations.ActiveRegistrationChanged -= new PersonOperations.ActiveRegistrationChangedEventHandler(this.TnActiveRegistrationChanged);
			this.EventList.Remove(BasePage.Basepageevents.ActiveRegistrationChanged);
		}
	}

	/// <summary>
	/// Recursively tears down the element tree below dp. It collects visual children, logical
	/// children and ContentTabItem contents, skipping nested BasePage instances. Each child that is
	/// IDisposable is disposed and not descended into; any other child is recursed into. Then the
	/// bindings on dp are cleared, and dp is either disposed or stripped of command bindings,
	/// resources and items. Each risky step swallows its own exception so one failure does not stop
	/// the rest.
	/// </summary>
	private void DisposeChildren(DependencyObject dp)
	{
		if (dp == null)
		{
			return;
		}
		// A listed type keeps its whole subtree, because the method returns before collecting any
		// children.
		if (this.ExceptFromDisposing.Contains(dp.GetType()))
		{
			return;
		}
		List<DependencyObject> children = new List<DependencyObject>();
		// VisualTreeHelper accepts only Visual or Visual3D, so other dependency objects are
		// reached through the logical tree alone.
		if (dp is Visual || dp is Visual3D)
		{
			int objects = VisualTreeHelper.GetChildrenCount(dp) - 1;
			for (int i = 0; i <= objects; i++)
			{
				DependencyObject item = VisualTreeHelper.GetChild(dp, i);
				if (!(item is BasePage))
				{
					children.Add(item);
				}
			}
		}
		// OfType drops logical children that are not dependency objects, such as plain string
		// content. Contains keeps an element found in both trees from being handled twice.
		foreach (DependencyObject item2 in LogicalTreeHelper.GetChildren(dp).OfType<DependencyObject>())
		{
			if (!children.Contains(item2) && !(item2 is BasePage))
			{
				children.Add(item2);
			}
		}
		// Tab item contents are added explicitly, so a tab's content is torn down even when
		// neither tree walk reaches it.
		if (dp is ContentTab)
		{
			foreach (ContentTabItem item3 in ((ContentTab)dp).Items.OfType<ContentTabItem>())
			{
				DependencyObject item4 = item3.Content as DependencyObject;
				if (!children.Contains(item4) && !(item4 is BasePage))
				{
					children.Add(item4);
				}
			}
		}
		foreach (DependencyObject child in children)
		{
			if (child != null)
			{
				// An IDisposable child is responsible for its own descendants, so the walk stops
				// at it.
				if (child is IDisposable)
				{
					try
					{
						((IDisposable)child).Dispose();
					}
					catch (Exception)
					{
					}
				}
				else
				{
					this.DisposeChildren(child);
				}
			}
		}
		children.Clear();
		try
		{
			// Detaches every binding on dp so its data sources no longer reference the element.
			BindingOperations.ClearAllBindings(dp);
		}
		catch (Exception)
		{
		}
		try
		{
			if (dp is IDisposable)
			{
				((IDisposable)dp).Dispose();
			}
			else
			{
				if (dp is UIElement)
				{
					UIElement uiElement = (UIElement)dp;
					uiElement.CommandBindings.Clear();
					if (dp is FrameworkElement)
					{
						FrameworkElement element = (FrameworkElement)dp;
						// In each resource dictionary: IDisposable resources are disposed; an
						// ObjectDataProvider has its instance disposed and is then reset; arrays
						// have their IDisposable elements disposed. Each resource has its own
						// catch.
						foreach (object resource in element.Resources.Values)
						{
							try
							{
								if (resource is IDisposable)
								{
									((IDisposable)resource).Dispose();
								}
								else if (resource is ObjectDataProvider)
								{
									ObjectDataProvider objectDataProvider = (ObjectDataProvider)resource;
									object instance = objectDataProvider.ObjectInstance;
									if (instance != null && instance is IDisposable)
									{
										((IDisposable)instance).Dispose();
									}
									// Which property gets reset depends on the provider's private
									// _mode field, read by reflection: the value 2 resets
									// ObjectInstance, anything else resets ObjectType. If the
									// field is missing, the resulting exception is swallowed by
									// the per-resource catch.
									if ((int)typeof(ObjectDataProvider).GetField("_mode", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(resource) == 2)
									{
										objectDataProvider.ObjectInstance = null;
									}
									else
									{
										objectDataProvider.ObjectType = null;
									}
								}
								else if (resource is Array)
								{
									foreach (object element2 in (Array)resource)
									{
										IDisposable disposable = element2 as IDisposable;
										if (disposable != null)
										{
											disposable.Dispose();
										}
									}
								}
							}
							catch (Exception)
							{
							}
						}
					}
				}
				// Only one of the two is reset, because WPF throws if Items is modified while
				// ItemsSource is set.
				if (dp is ItemsControl)
				{
					ItemsControl itemsControl = (ItemsControl)dp;
					if (itemsControl.ItemsSource != null)
					{
						itemsControl.ItemsSource = null;
					}
					else if (itemsControl.Items != null && itemsControl?.Items?.Count > 0)
					{
						itemsControl?.Items?.Clear();
					}
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// The global event can be raised from any thread, so handling is marshalled synchronously onto
	/// the page's dispatcher. ContinueNavigate is left untouched.
	/// </summary>
	private void GlobalEvent_Fired(MainModule.PossibleGlobalEvents eventtype, ref bool ContinueNavigate, object Parameter)
	{
		if (base.Dispatcher.CheckAccess())
		{
			this.HandleGlobalEvent(eventtype, Parameter);
			return;
		}
		base.Dispatcher.Invoke(() => { this.HandleGlobalEvent(eventtype, Parameter); });
	}

	/// <summary>
	/// Only the page currently shown in the active frame reacts. Listed events are handled here;
	/// any event without a case falls through to the GlobalEventFired hook.
	/// </summary>
	private void HandleGlobalEvent(MainModule.PossibleGlobalEvents eventtype, object Parameter)
	{
		if (!this.IsCurrentPage)
		{
			return;
		}
		switch (eventtype)
		{
		case MainModule.PossibleGlobalEvents.Save:
			// Moving focus onto the page first lets a field that is being edited commit its value
			// before SavePage runs.
			if (this.CheckIsKeyboardFocusWithin())
			{
				FocusManager.SetFocusedElement(this, this);
				Keyboard.Focus(this);
			}
			base.SavePage(false, false, null, 0, false, false);
			return;
		case MainModule.PossibleGlobalEvents.Print:
		case MainModule.PossibleGlobalEvents.PrintPreview:
		case MainModule.PossibleGlobalEvents.ReporthdesginerPreview:
		case MainModule.PossibleGlobalEvents.Reportdesginer:
			// Printing waits until loading is finished, so a report never runs on partial data.
			if (base.IsLoading)
			{
				Msg.Show("Drucken", "Drucken noch nicht möglich", "Es sind noch keine bzw. nicht alle Daten geladen worden. Warten Sie mit dem Druck, bis der Ladevorgang abgeschlossen ist und versuchen Sie es dann noch einmal.", MsgButtons.OK, MsgIcons.Warning, MsgResult.None, null);
				return;
			}
			// Preview is true for PrintPreview and ReporthdesginerPreview; design is true for
			// Reportdesginer only.
			base.PrintPage(eventtype is MainModule.PossibleGlobalEvents.PrintPreview or MainModule.PossibleGlobalEvents.ReporthdesginerPreview, eventtype == MainModule.PossibleGlobalEvents.Reportdesginer, false);
			return;
		case MainModule.PossibleGlobalEvents.Mandant_opened:
			this.MandantOpened();
			base.PropChanged("CreateLink");
			return;
		case MainModule.PossibleGlobalEvents.Mandant_closed:
			this.MandantClosed();
			return;
		case MainModule.PossibleGlobalEvents.RefreshPage:
			this.RefreshData(null, true);
			return;
		case MainModule.PossibleGlobalEvents.CurrentAuftragChanged:
			// Order pages save before the group content changes, because their data belongs to the
			// previous active order.
			if (this.ThreadSafeNeededTnStatus == BasePage.NeededTnTeilnahmestatus.ActiveAuftragID || this.ThreadSafeNeededTnStatus == BasePage.NeededTnTeilnahmestatus.AuftragID)
			{
				base.SavePage(false, false, null, 0, false, true);
			}
			base.GroupContentChanged();
			base.PropChanged("CreateLink");
			return;
		case MainModule.PossibleGlobalEvents.DbContextMustDetectChanges:
			this.db?.DetectChanges();
			return;
		// These events end here and are not passed to GlobalEventFired.
		case MainModule.PossibleGlobalEvents.Schnelldruck:
		case MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert:
		case MainModule.PossibleGlobalEvents.MitarbeiterDatenChanged:
		case MainModule.PossibleGlobalEvents.CurrentTeilnehmerChanged:
		case MainModule.PossibleGlobalEvents.RefreshSpecialDataType:
		case MainModule.PossibleGlobalEvents.OpenMandant:
			return;
		}
		this.GlobalEventFired(eventtype, Parameter);
	}

	/// <summary>
	/// PreviewExecuted handler put on the page's command bindings. It logs start and end around an
	/// explicit re-execution of the command. While running, it detaches itself so the nested
	/// execution is not intercepted again, and it attaches CommandCanExecuteOnce so the nested
	/// CanExecute check passes exactly once. The finally block restores both handlers and logs
	/// "Ende", or "Error" if execution threw.
	/// </summary>
	private void logCommand(object sender, ExecutedRoutedEventArgs e)
	{
		CommandBinding cb = base.CommandBindings.OfType<CommandBinding>().FirstOrDefault((CommandBinding x) => x.Command == e.Command);
		if (cb == null)
		{
			return;
		}
		// A quick check without the lock, then the real check under the lock. A second execution
		// of the same command while one is running is ignored.
		if (RunningCommand.ContainsKey(e.Command))
			return;
		lock (RunningCommand)
		{
			if (RunningCommand.ContainsKey(e.Command))
			{
				return;
			}
			cb.PreviewCanExecute += this.CommandCanExecuteOnce;
			RunningCommand.Add(e.Command, false);
		}
		string cmdname = "unbekanntes Command";
		bool throwing = true;
		cb.PreviewExecuted -= this.logCommand;
		try
		{
			// A command with no Name is named after the first public field of the page's type that
			// holds this exact command instance.
			if (string.IsNullOrWhiteSpace(((RoutedCommand)e.Command).Name))
			{
				foreach (FieldInfo finfo in base.GetType().GetFields())
				{
					if (finfo.FieldType == typeof(RoutedCommand) && finfo.GetValue(this) == e.Command)
					{
						cmdname = finfo.Name;
						break;
					}
				}
			}
			else
			{
				// Only the part before the first '|' is used, so a Name of "Save|Extra" logs as
				// "Save".
				cmdname = ((RoutedCommand)e.Command).Name.Split('|', StringSplitOptions.None)[0];
			}
			// Parameters appear in the log only when present and, for enumerables, not empty. For
			// example, a list {1, null} is built as "(1,Nothing," and trimmed to "(1,Nothing)". A
			// non-enumerable parameter, or a string, is appended as its ToString text without
			// parentheses.
			if (e.Parameter != null && (!(e.Parameter is IEnumerable) || ((IEnumerable)e.Parameter).GetEnumerator().MoveNext()))
			{
				string param = "(";
				if (e.Parameter is IEnumerable && !(e.Parameter is string))
				{
					foreach (object o in (IEnumerable)e.Parameter)
					{
						param = param + ((o == null) ? "Nothing" : o.ToString()) + ",";
					}
					param = param.Substring(0, param.Length - 1) + ")";
				}
				else
				{
					param = ((e.Parameter == null) ? "Nothing" : e.Parameter.ToString());
				}
				cmdname = string.Concat(new string[]
				{
					"PAGE: ",
					Title,
					" - Command: ",
					cmdname,
					param
				});
			}
			else
			{
				cmdname = "PAGE: " + Title + " - Command: " + cmdname + "(ohne Parameter)";
			}
			Log.Info(cmdname + " - Start", null, null);
			// Arms the one-shot flag that CommandCanExecuteOnce consumes when the nested execution
			// asks CanExecute.
			RunningCommand[e.Command] = true;
			if (e.Command is RoutedCommand)
			{
				((RoutedCommand)e.Command).Execute(e.Parameter, (IInputElement)((RoutedEventArgs)e).OriginalSource);
			}
			else
			{
				e.Command.Execute(e.Parameter);
			}
			throwing = false;
		}
		finally
		{
			cb.PreviewExecuted += this.logCommand;
			cb.PreviewCanExecute -= this.CommandCanExecuteOnce;
			lock (RunningCommand)
			{
				if (RunningCommand.ContainsKey(e.Command))
				{
					RunningCommand.Remove(e.Command);
				}
			}
			Log.Info(cmdname + (throwing ? " - Error" : " - Ende"), null, null);
		}
	}

	/// <summary>
	/// Builds log text for navigation parameters. Null input gives an empty string, null items give
	/// "Nothing", and enums are shown through their description. Nested collections are shown as
	/// element type plus contents, or plus count once they hold more than 6 items. For example, {3,
	/// null, new[] {1, 2}} gives "3, Nothing, System.Int32[1, 2]", and a List&lt;int&gt; of 10
	/// items shows as "System.Int32[10]".
	/// </summary>
	private static string ParamsToString(IEnumerable Parameter)
	{
		if (Parameter == null)
		{
			return string.Empty;
		}
		StringBuilder sb = new StringBuilder();
		foreach (object item in Parameter)
		{
			if (sb.Length > 0)
			{
				sb.Append(", ");
			}
			if (item == null)
			{
				sb.Append("Nothing");
			}
			else if (item.GetType().IsEnum)
			{
				sb.Append(Priletra.life.Enumerations.EnumFunctions.GetEnumDescription((int)item, item.GetType(), true));
			}
			else if (item is IEnumerable && !(item is string))
			{
				// The element type comes from the first generic argument for generic collections
				// and from GetElementType for arrays.
				System.Type elementType = item.GetType().IsGenericType ? item.GetType().GetGenericArguments()[0] : item.GetType().GetElementType();
				int elementCount = ((IEnumerable)item).ToIEnumerable<object>().Count();
				if (elementCount > 6)
				{
					sb.Append($"{elementType}[{elementCount}]");
				}
				else
				{
					sb.Append($"{elementType}[{ParamsToString((IEnumerable)item)}]");
				}
			}
			else
			{
				sb.Append(item);
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// Vetoes opening another person in this page's group while the page is in edit mode. A cancel
	/// that another handler already set is left with its own reason.
	/// </summary>
	private void TestEditMode(object sender, PersonOperations.BeginOpeningEventArgs e)
	{
		if (e.GroupId == base.GroupID && this.PageIsInEditMode && !e.Cancel)
		{
			e.Cancel = true;
			e.CancelReason = this.InEditModeText;
		}
	}

	/// <summary>
	/// Reacts to a change of the active registration in this page's group once registrations are
	/// loaded. Repeated notifications are dropped first. The page then closes if its status no
	/// longer allows the new registration; otherwise it refreshes. Last, the subclass hook and the
	/// read-only notifications run in every case, even after ClosePage.
	/// </summary>
	private void TnActiveRegistrationChanged(object sender, PersonOperations.ActiveRegistrationChangedEventArgs e)
	{
		if (this.TnData == null || e.GroupId != base.GroupID || !this.TnData.HasStatus(TnOpenStatus.RegistrationsLoaded))
		{
			return;
		}
		this.TnData = e.Tn;
		// Skipped when no registration was seen before, none is set now, and the person is the one
		// the data was loaded for, since nothing relevant to the page changed.
		if (this.Tv2RefreshSave == null && e.NewActiveRegistration == null && this.TnRefreshSave != null && e.Tn != null && this.TnRefreshSave == e.Tn.ID)
		{
			return;
		}
		// The same registration ID as last seen means this is a repeat notification.
		if (this.Tv2RefreshSave != null && e.NewActiveRegistration != null && this.Tv2RefreshSave == e.NewActiveRegistration.ID)
		{
			return;
		}
		this.Tv2RefreshSave = e.NewActiveRegistration?.ID;
		base.PropChanged("GroupContent");
		BasePage.NeededTnTeilnahmestatus threadSafeNeededTnStatus = this.ThreadSafeNeededTnStatus;
		// Pages in either active-registration range cannot exist without an active registration,
		// so losing it closes them.
		if (((threadSafeNeededTnStatus >= BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID_AktivBeendet && threadSafeNeededTnStatus <= BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID)
			|| (threadSafeNeededTnStatus >= BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations_AktivBeendet && threadSafeNeededTnStatus <= BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations)) && e.NewActiveRegistration == null)
		{
			base.ClosePage(false);
		}
		else
		{
			Teilnahmestatus? teilnahmeStatus = (Teilnahmestatus?)e.NewActiveRegistration?.Status;
			// _Aktiv pages close on any status other than Aktiv, unless one of the exceptions
			// below keeps them open.
			bool closeAktiv = (threadSafeNeededTnStatus == BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID_Aktiv || threadSafeNeededTnStatus == BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations_Aktiv) && teilnahmeStatus != Teilnahmestatus.Aktiv;
			// An ended registration (Abgebrochen..Beendet by enum order) closes the page only
			// under Nachbetreuung, and then only when cancelled or when the follow-up period is
			// over. For example, Bis 31 Jan with 3 months and 10 days gives 30 Apr (AddMonths
			// clamps to month end) plus 10 days, that is 10 May; the page closes from then on.
			if (closeAktiv && teilnahmeStatus >= Teilnahmestatus.Abgebrochen && teilnahmeStatus <= Teilnahmestatus.Beendet)
			{
				closeAktiv = MainModule.CheckAuftragNachbearbeitungsArt(this.TnData.ActiveRegistrationByGroup(base.GroupID)) == AuftragNachbarbeitungsArt.Nachbetreuung
					&& (teilnahmeStatus == Teilnahmestatus.Abgebrochen
						|| (!App.DbSettings.TimeLessNachbetreuung && e.NewActiveRegistration.Zeitraum.Bis != null
							&& e.NewActiveRegistration.Zeitraum.Bis.Value.AddMonths(App.DbSettings.NachbetreuungMonth).AddDays((double)App.DbSettings.NachbetreuungDays) <= DateTime.Now));
			}
			// A waiting registration keeps the page open when the WartetLikeAktiv setting is on or
			// the registration is EmawAktiv.
			if (closeAktiv && (teilnahmeStatus.GetValueOrDefault() != Teilnahmestatus.Wartet || (!App.DbSettings.WartetLikeAktiv && !e.NewActiveRegistration.EmawAktiv)))
			{
				base.ClosePage(false);
			}
			else
			{
				// _AktivWartet pages accept Aktiv and Wartet. An ended registration closes them
				// only under Nachbetreuung, when the raw Status equals 1 or the same follow-up
				// period is over.
				bool closeAktivWartet = (threadSafeNeededTnStatus == BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID_AktivWartet || threadSafeNeededTnStatus == BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations_AktivWartet)
					&& teilnahmeStatus != Teilnahmestatus.Aktiv && teilnahmeStatus.GetValueOrDefault() != Teilnahmestatus.Wartet;
				if (closeAktivWartet && teilnahmeStatus >= Teilnahmestatus.Abgebrochen && teilnahmeStatus <= Teilnahmestatus.Beendet)
				{
					closeAktivWartet = MainModule.CheckAuftragNachbearbeitungsArt(this.TnData.ActiveRegistrationByGroup(base.GroupID)) == AuftragNachbarbeitungsArt.Nachbetreuung
						&& (e.NewActiveRegistration.Status == 1
							|| (!App.DbSettings.TimeLessNachbetreuung && e.NewActiveRegistration.Zeitraum.Bis != null
								&& e.NewActiveRegistration.Zeitraum.Bis.Value.AddMonths(App.DbSettings.NachbetreuungMonth).AddDays((double)App.DbSettings.NachbetreuungDays) <= DateTime.Now));
				}
				if (closeAktivWartet)
				{
					base.ClosePage(false);
				}
				else
				{
					// Pages of the AktivBeendet kind accept everything from Aktiv to Beendet,
					// and waiting registrations under the same WartetLikeAktiv/EmawAktiv rule.
					bool closeAktivBeendet = (threadSafeNeededTnStatus == BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID_AktivBeendet || threadSafeNeededTnStatus == BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations_AktivBeendet)
						&& !(teilnahmeStatus >= Teilnahmestatus.Aktiv && teilnahmeStatus <= Teilnahmestatus.Beendet);
					if (closeAktivBeendet && (teilnahmeStatus.GetValueOrDefault() != Teilnahmestatus.Wartet || (!App.DbSettings.WartetLikeAktiv && !e.NewActiveRegistration.EmawAktiv)))
					{
						base.ClosePage(false);
					}
					else if (threadSafeNeededTnStatus == BasePage.NeededTnTeilnahmestatus.None_WithFullActiveRegistrationsEvent)
					{
						if (e.Tn != null)
						{
							lock (e.Tn)
							{
								this.DataRefresh = false;
								this.RefreshData(null, false);
							}
						}
					}
					else if (threadSafeNeededTnStatus != BasePage.NeededTnTeilnahmestatus.None && threadSafeNeededTnStatus != BasePage.NeededTnTeilnahmestatus.AuftragID && threadSafeNeededTnStatus != BasePage.NeededTnTeilnahmestatus.ActiveAuftragID)
					{
						if (threadSafeNeededTnStatus == BasePage.NeededTnTeilnahmestatus.OnlyTnID_WithRegistrationEvents || (threadSafeNeededTnStatus >= BasePage.NeededTnTeilnahmestatus.TnOrFullRegistration && threadSafeNeededTnStatus <= BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations))
						{
							this.DataRefresh = false;
						}
						this.RefreshData(null, false);
					}
				}
			}
		}
		this.TnActiveRegistrationHasChanged(sender, e);
		base.IsReadOnlyHasChanged();
		base.PropChanged("ReadonlyTvStatus");
	}

	/// <summary>
	/// Before the registration changes, a page in edit mode vetoes the change. Any other page tries
	/// to save first and vetoes with a message naming the page if saving fails.
	/// </summary>
	private void TnActiveRegistrationChanging(object sender, PersonOperations.ActiveRegistrationChangingEventArgs e)
	{
		if (this.TnData != null && e.GroupId == base.GroupID && this.TnData.HasStatus(TnOpenStatus.RegistrationsLoaded))
		{
			if (this.PageIsInEditMode)
			{
				e.Cancel = true;
				e.CancelReason = this.InEditModeText;
				return;
			}
			if (!base.SavePage(false, false, null, 0, false, false))
			{
				e.Cancel = true;
				e.CancelReason = string.Format("Das Speichern der Seite {0} ist fehlgeschlagen.", this.Title);
			}
		}
	}

	/// <summary>
	/// Forwards to the subclass hook only for this page's group. The next handler does the same for
	/// cancelled openings.
	/// </summary>
	private void TnGroupBeginOpening(object sender, PersonOperations.BeginOpeningEventArgs e)
	{
		if (e.GroupId == base.GroupID)
		{
			this.TNBeginOpening(sender, e);
		}
	}

	private void TnGroupOpenCanceled(object sender, PersonOperations.OpenCanceledEventArgs e)
	{
		if (e.GroupId == base.GroupID)
		{
			this.TNOpenCanceled(sender, e);
		}
	}

	/// <summary>
	/// Opened can list several groups. The page takes the person and records its load status before
	/// the subclass hook runs.
	/// </summary>
	private void TnGroupOpened(object sender, PersonOperations.OpenedEventArgs e)
	{
		if (e.GroupIDs.Contains(base.GroupID))
		{
			this.TnData = e.Tn;
			this.LastknownLoadState = ((this.TnData != null) ? this.TnData.Status : TnOpenStatus.Disposed);
			this.TNOpened(this, e);
		}
	}

	/// <summary>
	/// Each partial load stage triggers a refresh, and MustRefreshData decides whether the stage
	/// loaded so far is enough for NeededTnStatus. When orders have loaded, the group header is
	/// refreshed, and None_WithFullActiveRegistrationsEvent pages are forced to reload under a lock
	/// on the person.
	/// </summary>
	private void TnGroupPartialOpened(object sender, PersonOperations.PartialOpenedEventArgs e)
	{
		if (e.GroupIDs.Contains(base.GroupID))
		{
			this.TnData = e.Tn;
			this.LastknownLoadState = ((this.TnData != null) ? this.TnData.Status : TnOpenStatus.Disposed);
			if (e.Status == TnOpenStatus.AufträgeLoaded)
			{
				base.PropChanged("GroupContent");
			}
			if (e.Status == TnOpenStatus.AufträgeLoaded && this.ThreadSafeNeededTnStatus == BasePage.NeededTnTeilnahmestatus.None_WithFullActiveRegistrationsEvent)
			{
				lock (e.Tn)
				{
					this.DataRefresh = false;
					this.RefreshData(null, false);
				}
			}
			else
			{
				this.RefreshData(null, false);
			}
			this.TNPartialOpened(this, e);
		}
	}

	/// <summary>
	/// Attaches or detaches the person-operation events that TnState needs. The order statuses and
	/// None get none. None_WithFullActiveRegistrationsEvent gets PartialOpened and the registration
	/// pair but not open/close. On unload, the registration pair stays attached; ClearEventList and
	/// Clear remove it.
	/// </summary>
	private void UpdateTnStateHandler(BasePage.NeededTnTeilnahmestatus TnState, bool IsUnload)
	{
		if (TnState == BasePage.NeededTnTeilnahmestatus.None || TnState == BasePage.NeededTnTeilnahmestatus.AuftragID || TnState == BasePage.NeededTnTeilnahmestatus.ActiveAuftragID)
		{
			return;
		}
		if (!IsUnload)
		{
			if (TnState != BasePage.NeededTnTeilnahmestatus.None_WithFullActiveRegistrationsEvent && !this.EventList.Contains(BasePage.Basepageevents.TnOpenedClose))
			{
				MainModule.TeilnehmerOperations.BeginOpening += new PersonOperations.BeginOpeningEventHandler(this.TnGroupBeginOpening);
				MainModule.TeilnehmerOperations.OpenCanceled += new PersonOperations.OpenCanceledEventHandler(this.TnGroupOpenCanceled);
				MainModule.TeilnehmerOperations.Opened += new PersonOperations.OpenedEventHandler(this.TnGroupOpened);
				MainModule.TeilnehmerOperations.Closed += new PersonOperations.ClosedEventHandler(this.TNGroupClosed);
				this.EventList.Add(BasePage.Basepageevents.TnOpenedClose);
			}
			if (!this.EventList.Contains(BasePage.Basepageevents.PartialOpened))
			{
				MainModule.TeilnehmerOperations.PartialOpened += new PersonOperations.PartialOpenedEventHandler(this.TnGroupPartialOpened);
				this.EventList.Add(BasePage.Basepageevents.PartialOpened);
			}
			if (!this.EventList.Contains(BasePage.Basepageevents.ActiveRegistrationChanged))
			{
				MainModule.TeilnehmerOperations.ActiveRegistrationChanging += new PersonOperations.ActiveRegistrationChangingEventHandler(this.TnActiveRegistrationChanging);
				MainModule.TeilnehmerOperations.ActiveRegistrationChanged += new PersonOperations.ActiveRegistrationChangedEventHandler(this.TnActiveRegistrationChanged);
				this.EventList.Add(BasePage.Basepageevents.ActiveRegistrationChanged);
			}
		}
		else
		{
			if (TnState != BasePage.NeededTnTeilnahmestatus.None_WithFullActiveRegistrationsEvent && this.EventList.Contains(BasePage.Basepageevents.TnOpenedClose))
			{
				MainModule.TeilnehmerOperations.BeginOpening -= new PersonOperations.BeginOpeningEventHandler(this.TnGroupBeginOpening);
				MainModule.TeilnehmerOperations.OpenCanceled -= new PersonOperations.OpenCanceledEventHandler(this.TnGroupOpenCanceled);
				MainModule.TeilnehmerOperations.Opened -= new PersonOperations.OpenedEventHandler(this.TnGroupOpened);
				MainModule.TeilnehmerOperations.Closed -= new PersonOperations.ClosedEventHandler(this.TNGroupClosed);
				this.EventList.Remove(BasePage.Basepageevents.TnOpenedClose);
			}
			if (this.EventList.Contains(BasePage.Basepageevents.PartialOpened))
			{
				MainModule.TeilnehmerOperations.PartialOpened -= new PersonOperations.PartialOpenedEventHandler(this.TnGroupPartialOpened);
				this.EventList.Remove(BasePage.Basepageevents.PartialOpened);
			}
		}
	}

	/// <summary>
	/// Outside edit mode the base decides. In edit mode a silent close is refused; otherwise the
	/// user is asked with No as the default, and only Yes allows closing.
	/// </summary>
	public override bool canClose(bool silent)
	{
		if (!this.PageIsInEditMode)
		{
			return base.canClose(silent);
		}
		return !silent && Msg.Show("Navigation", "Schließen nicht möglich", "Programmbereich konnte nicht geschlossen werden:<br/>" + this.InEditModeText, MsgButtons.YesNo, MsgIcons.None, MsgResult.No, null) != MsgResult.No;
	}

	/// <summary>
	/// The combo box and text box validations must both pass before the base check runs. The
	/// &amp;&amp; stops at the first failure.
	/// </summary>
	public override bool CanSavePage()
	{
		return ComboBoxEdit.RaiseValidateControl(this) && TextEdit.RaiseValidateControl(this) && base.CanSavePage();
	}

	/// <summary>
	/// After new command bindings are added, the rights manager checks the page's objects. Then
	/// every binding not yet logged gets logCommand. ToArray takes a snapshot before LoggedCommands
	/// grows in the loop.
	/// </summary>
	public override void CheckCommandRights(bool CommandbindingsAdded)
	{
		if (CommandbindingsAdded && MainModule.GetRightsManager() != null)
		{
			MainModule.GetRightsManager().CheckObjects(this, RightsGuard.GetName(this, null), true);
		}
		base.CheckCommandRights(CommandbindingsAdded);
		lock (this.LoggedCommands)
		{
			foreach (CommandBinding binding in base.CommandBindings.OfType<CommandBinding>().Except(this.LoggedCommands).ToArray<CommandBinding>())
			{
				binding.PreviewExecuted += this.logCommand;
				this.LoggedCommands.Add(binding);
			}
		}
	}

	/// <summary>
	/// Follows the focus chain from the page down through focus scopes, stepping into a
	/// ContentTabItem's edit content or content. It returns true as soon as an element reports
	/// focus within. The walk ends at a non-dependency object, at null, or when a step yields the
	/// same element as the step before.
	/// </summary>
	public bool CheckIsKeyboardFocusWithin()
	{
		IInputElement previousNextElement = null;
		IInputElement nextElement = this;
		while (nextElement != null)
		{
			if (nextElement.IsKeyboardFocusWithin)
			{
				return true;
			}
			DependencyObject dependencyObject = nextElement as DependencyObject;
			if (dependencyObject != null)
			{
				ContentTabItem contentTabitem = nextElement as ContentTabItem;
				if (contentTabitem != null)
				{
					if (contentTabitem.IsInEditMode)
					{
						nextElement = contentTabitem.EditContent;
					}
					else
					{
						nextElement = (FrameworkElement)contentTabitem.Content;
					}
				}
				else
				{
					nextElement = FocusManager.GetFocusedElement(dependencyObject);
				}
			}
			else
			{
				nextElement = null;
			}
			if (previousNextElement != null && previousNextElement == nextElement)
			{
				nextElement = null;
			}
			previousNextElement = nextElement;
		}
		return false;
	}

	/// <summary>
	/// Answers CanExecute for a command that logCommand is running. It says yes once after
	/// logCommand arms the flag and no afterwards. For example: armed true, first query true and
	/// flag reset, second query false. Handled stops other CanExecute handlers from overriding the
	/// answer.
	/// </summary>
	public void CommandCanExecuteOnce(object sender, CanExecuteRoutedEventArgs e)
	{
		lock (this.RunningCommand)
		{
			e.CanExecute = (this.RunningCommand.ContainsKey(e.Command) && this.RunningCommand[e.Command]);
			if (e.CanExecute)
			{
				this.RunningCommand[e.Command] = false;
			}
			e.Handled = true;
		}
	}

	/// <summary>
	/// The person is copied into the next group only when that group has no active person yet.
	/// </summary>
	public override void copyGroup(int GroupID, int nextGroupID)
	{
		if (MainModule.TeilnehmerOperations.GetActive(new int?(nextGroupID)) == null)
		{
			MainModule.TeilnehmerOperations.CopyGroupTN(GroupID, nextGroupID);
		}
	}

	/// <summary>
	/// Pages are scoped to the client by default; ChangeRights is not used here.
	/// </summary>
	public virtual PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
	{
		return PageRightZuständigkeitart.Mandant;
	}

	/// <summary>
	/// The dialog result comes from a view model that implements ISupportDialogResult; other view
	/// models give null.
	/// </summary>
	public virtual object GetReturnValue()
	{
		ISupportDialogResult supportDialogResult = this.DataContext as ISupportDialogResult;
		if (supportDialogResult == null)
		{
			return null;
		}
		return supportDialogResult.GetDialogResult();
	}

	/// <summary>
	/// Hook for global events that HandleGlobalEvent has no case for.
	/// </summary>
	public virtual void GlobalEventFired(MainModule.PossibleGlobalEvents eventtype, object Parameter)
	{
	}

	/// <summary>
	/// By default a page closes when its client closes and reloads with force when a client opens.
	/// </summary>
	public virtual void MandantClosed()
	{
		base.ClosePage(false);
	}

	public virtual void MandantOpened()
	{
		this.RefreshData(null, true);
	}

	public static void MustReload<T>(string Bereich = null)
	{
		BasePage.MustReload(typeof(T), Bereich);
	}

	/// <summary>
	/// Marks the page type for reload in the base page cache, in edit windows and in page dialogs.
	/// </summary>
	public static void MustReload(System.Type type, string Bereich = null)
	{
		BasePageCore.MustReload(type, Bereich);
		EditWindowsForPages.MustReload(type, Bereich);
		PageDialogWrapperControl.MustReloadPage(type);
	}

	/// <summary>
	/// When AutoReload is off, the person, registration and order shown right now are remembered.
	/// On the next load MustRefreshData then compares against what the page displayed when it left.
	/// Subscriptions are removed unless the page is already disposed.
	/// </summary>
	public void Page_Unloaded(object sender, RoutedEventArgs e)
	{
		if (!base.AutoReload)
		{
			this.MitarbeiterSave = this.TnData?.IsMitarbeiter ?? false;
			this.TnRefreshSave = this.TnData?.ID;
			this.TvRefreshSave = this.ActiveRegistration?.ID;
			this.AuftragSave = AuftragContainer.AktivAuftragID;
		}
		if (!this.disposedValue)
		{
			this.ClearEventList();
		}
	}

	/// <summary>
	/// Decides whether a refresh reaches the base loader. A missing context returns true without
	/// loading. A pending close closes the page. A page in edit mode keeps its unsaved input. A
	/// forced refresh before loading sets Init, so the first refresh after load clears DataRefresh.
	/// </summary>
	public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
	{
		if (this.db == null && this.IsDataContextExpected)
		{
			return true;
		}
		if (this._canClose && this.MustClose)
		{
			base.ClosePage(true);
			return false;
		}
		if (base.IsLoaded)
		{
			if (this.PageIsInEditMode)
			{
				return true;
			}
			if (this.Init)
			{
				this.DataRefresh = false;
				this.Init = false;
			}
			else if (ForceRefresh)
			{
				this.DataRefresh = false;
			}
			else if (!base.IsLoading && !this.IsLoadedComplete)
			{
				this.DataRefresh = false;
			}
			if (this.MustRefreshData(this.TnData, Argument))
			{
				// Remembering the registration ID here lets TnActiveRegistrationChanged drop a
				// notification for the registration just loaded.
				this.Tv2RefreshSave = this.ActiveRegistration?.ID;
				return base.RefreshData(Argument, ForceRefresh);
			}
			return false;
		}
		if (ForceRefresh)
		{
			this.Init = true;
		}
		return false;
	}

	/// <summary>
	/// After a reset, the next read of ModalReturnValue asks GetReturnValue again.
	/// </summary>
	public void ResetModalValue()
	{
		this._ModalReturnValue = null;
	}

	/// <summary>
	/// Overrides read-only state independently of rights and registration status. The reason shows
	/// in ReadOnlyReason when no other reason applies.
	/// </summary>
	public void SetReadOnly(bool Readonly, string Reason = "")
	{
		this.OverrideReadOnly = Readonly;
		this.OverrideReadOnlyReason = Reason;
		base.IsReadOnlyHasChanged();
		base.PropChanged("ReadonlyTvStatus");
	}

	/// <summary>
	/// Best-effort teardown on close. It disposes nested pages, pages inside tabs, the data context
	/// under dbLock and the element tree, then uses reflection to dispose property values. Every
	/// step swallows its own exceptions so teardown continues.
	/// </summary>
	public void TryToDisposeObjects()
	{
		try
		{
			foreach (BasePage page in VisualHelper.FindVisualChildren<BasePage>(this))
			{
				try
				{
					// Nested pages found in the visual tree get Dispose, while pages hosted as tab
					// content get DisposeSync.
					page.Dispose();
				}
				catch (Exception)
				{
				}
			}
			foreach (ContentTab tab in VisualHelper.FindVisualChildren<ContentTab>(this))
			{
				foreach (ContentTabItem tabItem in tab.Items.OfType<ContentTabItem>())
				{
					if (tabItem.Content is BasePage)
					{
						try
						{
							((BasePage)tabItem.Content).DisposeSync();
						}
						catch (Exception)
						{
						}
					}
					else if (tabItem.Content is DependencyObject)
					{
						foreach (BasePage childPage in VisualHelper.FindVisualChildren<BasePage>((DependencyObject)tabItem.Content))
						{
							try
							{
								childPage.DisposeSync();
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
			if (this.db != null)
			{
				try
				{
					using (this.dbLock.EnterScope())
					{
						this.db.Dispose();
						this.db = null;
					}
				}
				catch (Exception)
				{
				}
			}
			this.DisposeChildren(this);
			System.Type pageType = base.GetType();
			// Reads all instance properties of the concrete type plus the non-public ones of its
			// base and grandparent type. Distinct removes duplicates.
			IEnumerable<PropertyInfo> properties = pageType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Concat(pageType.BaseType.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic))
				.Concat(pageType.BaseType.BaseType.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic))
				.Distinct();
			foreach (PropertyInfo property in properties)
			{
				// Only writable, non-indexed reference properties other than string are
				// considered. A value is disposed directly, or, for a collection with one generic
				// argument whose element type implements IDisposable, item by item. For example,
				// List<Foo> with Foo disposable qualifies; a dictionary with two type arguments
				// does not.
				if (!property.GetIndexParameters().Any() && property.CanWrite && !property.PropertyType.IsValueType && property.PropertyType != typeof(string))
				{
					try
					{
						object value = property.GetValue(this, null);
						IDisposable disposable = value as IDisposable;
						if (disposable != null)
						{
							try
							{
								disposable.Dispose();
							}
							catch (Exception)
							{
							}
						}
						else
						{
							IEnumerable enumerable = value as IEnumerable;
							if (enumerable != null && enumerable.GetType().IsGenericType && enumerable.GetType().GetGenericArguments().Length == 1
								&& enumerable.GetType().GetGenericArguments()[0].GetInterfaces().Any((System.Type iface) => iface == typeof(IDisposable)))
							{
								foreach (object item in enumerable)
								{
									try
									{
										((IDisposable)item).Dispose();
									}
									catch (Exception)
									{
									}
								}
							}
						}
					}
					catch (Exception)
					{
					}
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Hooks for subclasses, called only for this page's group. Each does nothing by default.
	/// </summary>
	internal virtual void TNBeginOpening(object sender, PersonOperations.BeginOpeningEventArgs e)
	{
	}

	internal virtual void TNOpenCanceled(object sender, PersonOperations.OpenCanceledEventArgs e)
	{
	}

	internal virtual void TNPartialOpened(object sender, PersonOperations.PartialOpenedEventArgs e)
	{
	}

	internal virtual void TNOpened(object sender, PersonOperations.OpenedEventArgs e)
	{
	}

	/// <summary>
	/// By default the page closes itself at Background priority, so the close runs after the
	/// current event handling finishes.
	/// </summary>
	internal virtual void TNClosed(object sender, PersonOperations.ClosedEventArgs e)
	{
		base.Dispatcher.BeginInvoke(new Action(() => base.ClosePage(false)), DispatcherPriority.Background, null);
	}

	/// <summary>
	/// Reacts only when the closed person is the same object this page shows.
	/// </summary>
	internal virtual void TNGroupClosed(object sender, PersonOperations.ClosedEventArgs e)
	{
		if (e.Tn == this.TnData)
		{
			this.LastknownLoadState = ((this.TnData == null) ? TnOpenStatus.Disposed : this.TnData.Status);
			this.TNClosed(sender, e);
		}
	}

	protected virtual void TnActiveRegistrationHasChanged(object sender, PersonOperations.ActiveRegistrationChangedEventArgs e)
	{
	}

	/// <summary>
	/// Runs on every NeededTnStatus change. It first makes the TestEditMode hook match the new
	/// status. On a real change it detaches the old status's events, updates
	/// ThreadSafeNeededTnStatus, notifies the header and attaches the new events. It then runs
	/// MustRefreshData to recompute the cached IDs and read-only state; its result is not used
	/// here.
	/// </summary>
	private static void NeededTnStatusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if (DesignerProperties.GetIsInDesignMode(d))
		{
			return;
		}
		BasePage pp = (BasePage)d;
		if (!BasePage.TestEditModeStatus.Contains(pp.NeededTnStatus))
		{
			if (!pp.TestEditModeSet)
			{
				MainModule.TeilnehmerOperations.BeginOpening += new PersonOperations.BeginOpeningEventHandler(pp.TestEditMode);
				pp.TestEditModeSet = true;
			}
		}
		else if (pp.TestEditModeSet)
		{
			MainModule.TeilnehmerOperations.BeginOpening -= new PersonOperations.BeginOpeningEventHandler(pp.TestEditMode);
			pp.TestEditModeSet = false;
		}
		if (!object.Equals(e.NewValue, e.OldValue))
		{
			object oldValue = e.OldValue;
			if (oldValue is BasePage.NeededTnTeilnahmestatus)
			{
				BasePage.NeededTnTeilnahmestatus oldstate = (BasePage.NeededTnTeilnahmestatus)oldValue;
				pp.UpdateTnStateHandler(oldstate, true);
			}
			pp.ThreadSafeNeededTnStatus = (BasePage.NeededTnTeilnahmestatus)e.NewValue;
			pp.PropChanged("IsAuftragPage");
			pp.PropChanged("GroupContent");
			if (e.NewValue != null)
			{
				pp.UpdateTnStateHandler((BasePage.NeededTnTeilnahmestatus)e.NewValue, false);
			}
			pp.MustRefreshData(pp.TnData, null);
		}
	}

	/// <summary>
	/// Setting this in XAML or code picks the person events and reload rules the page follows.
	/// </summary>
	public BasePage.NeededTnTeilnahmestatus NeededTnStatus
	{
		get
		{
			return (BasePage.NeededTnTeilnahmestatus)base.GetValue(NeededTnStatusProperty);
		}
		set
		{
			base.SetValue(NeededTnStatusProperty, value);
		}
	}

	public bool AdminMode
	{
		get
		{
			return (bool)base.GetValue(AdminModeProperty);
		}
		set
		{
			base.SetValue(AdminModeProperty, value);
		}
	}

	public bool ConfigMode
	{
		get
		{
			return (bool)base.GetValue(ConfigModeProperty);
		}
		set
		{
			base.SetValue(ConfigModeProperty, value);
		}
	}

	/// <summary>
	/// Logs the old and new parameters before the base applies them.
	/// </summary>
	protected override void _ChangeParameter(object[] Params)
	{
		Log.Info($"Navigation: ChangeParameter - {base.GetType().Name} ({ParamsToString(this.LastParameter)}) => ({ParamsToString(Params)}): \"{this.Title}\"", null, null);
		base._ChangeParameter(Params);
	}

	protected override void _LogGroupContentChanged(int OldGroupId, int NewGroupId)
	{
		Log.Info($"Navigation: TnGroupChanged - {base.GetType().Name} ({ParamsToString(this.LastParameter)}): \"{this.Title}\" TnGroup: {OldGroupId} -> {NewGroupId}", null, null);
	}

	protected override void _LogNavigationCanceled(string Reason)
	{
		this._LogNavigationCanceled(base.GetType().Name, this.Title, this.LastParameter, Reason);
	}

	protected override void _LogNavigationCanceled(string Type, string Titel, IEnumerable Parameter, string Reason)
	{
		Log.Info($"Navigation: Canceled - {Type} ({ParamsToString(Parameter)}): \"{Titel}\" Reason: {Reason}", null, null);
	}

	protected override void _LogNavigationFinish()
	{
		Log.Info($"Navigation: NavigatedTo - {base.GetType().Name} ({ParamsToString(this.LastParameter)}): \"{this.Title}\" TnGroup: {base.GroupID}", null, null);
	}

	protected override void _LogNavigationFrom()
	{
		Log.Info($"Navigation: TryLeave - {base.GetType().Name} ({ParamsToString(this.LastParameter)}): \"{this.Title}\"", null, null);
	}

	protected override void _LogNavigationNewTab(string Type, string Titel, IEnumerable Parameter)
	{
		Log.Info($"Navigation: OpenInNewTab - {Type} ({ParamsToString(Parameter)}): \"{Titel}\"", null, null);
	}

	protected override void _LogNavigationTryOpen()
	{
		Log.Info($"Navigation: TryOpen - {base.GetType().Name} ({ParamsToString(this.LastParameter)}): \"{this.Title}\"", null, null);
	}

	/// <summary>
	/// Full teardown when the page closes. Command handlers are removed on the dispatcher, because
	/// the bindings belong to the UI thread. The EventList checks keep subscriptions already
	/// removed by ClearEventList from being removed twice. Disposal of objects runs only when the
	/// DisposeObjectsOnClosePage setting is on, and the base Clear comes last.
	/// </summary>
	protected override void Clear()
	{
		MainModule.GetRightsManager().RemovePageFromCache(this);
		this.ClearEventList();
		this.RemovePrintManagerEvents();
		base.Dispatcher.Invoke(() =>
		{
			lock (this.LoggedCommands)
			{
				foreach (CommandBinding binding in this.LoggedCommands)
				{
					binding.PreviewExecuted -= this.logCommand;
				}
				this.LoggedCommands.Clear();
			}
		});
		if (this.EventList.Contains(BasePage.Basepageevents.Globalevents))
		{
			MainModule.GlobalEvent -= new MainModule.GlobalEventEventHandler(this.GlobalEvent_Fired);
			this.EventList.Remove(BasePage.Basepageevents.Globalevents);
		}
		if (this.TestEditModeSet)
		{
			MainModule.TeilnehmerOperations.BeginOpening -= new PersonOperations.BeginOpeningEventHandler(this.TestEditMode);
		}
		if (this.ThreadSafeNeededTnStatus != BasePage.NeededTnTeilnahmestatus.None && this.ThreadSafeNeededTnStatus != BasePage.NeededTnTeilnahmestatus.AuftragID && this.ThreadSafeNeededTnStatus != BasePage.NeededTnTeilnahmestatus.ActiveAuftragID)
		{
			if (this.ThreadSafeNeededTnStatus != BasePage.NeededTnTeilnahmestatus.None_WithFullActiveRegistrationsEvent && this.EventList.Contains(BasePage.Basepageevents.TnOpenedClose))
			{
				MainModule.TeilnehmerOperations.BeginOpening -= new PersonOperations.BeginOpeningEventHandler(this.TnGroupBeginOpening);
				MainModule.TeilnehmerOperations.OpenCanceled -= new PersonOperations.OpenCanceledEventHandler(this.TnGroupOpenCanceled);
				MainModule.TeilnehmerOperations.Opened -= new PersonOperations.OpenedEventHandler(this.TnGroupOpened);
				MainModule.TeilnehmerOperations.Closed -= new PersonOperations.ClosedEventHandler(this.TNGroupClosed);
				this.EventList.Remove(BasePage.Basepageevents.TnOpenedClose);
			}
			if (this.EventList.Contains(BasePage.Basepageevents.PartialOpened))
			{
				MainModule.TeilnehmerOperations.PartialOpened -= new PersonOperations.PartialOpenedEventHandler(this.TnGroupPartialOpened);
				this.EventList.Remove(BasePage.Basepageevents.PartialOpened);
			}
		}
		if (this.EventList.Contains(BasePage.Basepageevents.ActiveRegistrationChanged))
		{
			MainModule.TeilnehmerOperations.ActiveRegistrationChanging -= new PersonOperations.ActiveRegistrationChangingEventHandler(this.TnActiveRegistrationChanging);
			MainModule.TeilnehmerOperations.ActiveRegistrationChanged -= new PersonOperations.ActiveRegistrationChangedEventHandler(this.TnActiveRegistrationChanged);
			this.EventList.Remove(BasePage.Basepageevents.ActiveRegistrationChanged);
		}
		if (App.DbSettings.DisposeObjectsOnClosePage)
		{
			base.Dispatcher.Invoke(() => this.TryToDisposeObjects());
		}
		base.Clear();
	}

	/// <summary>
	/// This base loads nothing asynchronously and treats completion as successful.
	/// </summary>
	protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
	{
		return null;
	}

	protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
	{
		return true;
	}

	protected override void logClick(string Name)
	{
		Log.Info("PAGE: " + this.Title + " - ActionMenuClick: " + Name, null, null);
	}

	/// <summary>
	/// Decides whether the page must reload now, and keeps DataRefresh and the cached IDs in step.
	/// For example, a FullRegistrations page with person 7 that has only TnLoaded: the ID differs
	/// from TnRefreshSave, so DataRefresh is cleared, but no stage matches and the result is false.
	/// On AufträgeLoaded it matches, saves 7 and returns true. A later call for 7 returns false.
	/// The finally block recomputes read-only state on every path.
	/// </summary>
	protected bool MustRefreshData(AutoLoadPerson TnToRefresh, object Argument)
	{
		try
		{
			lock (this.MustRefreshSync)
			{
				BasePage.NeededTnTeilnahmestatus status = this.ThreadSafeNeededTnStatus;
				// This status reloads whenever the group's active registration ID changes,
				// including to or from null.
				if (status == BasePage.NeededTnTeilnahmestatus.None_WithFullActiveRegistrationsEvent && this.TvRefreshSave != TnToRefresh?.ActiveRegistrationByGroup(base.GroupID)?.ID)
				{
					this.TvRefreshSave = TnToRefresh?.ActiveRegistrationByGroup(base.GroupID)?.ID;
					this.DataRefresh = true;
					return true;
				}
				// Pages that need no person reload once and then wait until DataRefresh is
				// cleared.
				if (status == BasePage.NeededTnTeilnahmestatus.None || status == BasePage.NeededTnTeilnahmestatus.None_WithFullActiveRegistrationsEvent)
				{
					if (!this.DataRefresh)
					{
						this.TvRefreshSave = TnToRefresh?.ActiveRegistrationByGroup(base.GroupID)?.ID;
						this.DataRefresh = true;
						return true;
					}
					return false;
				}
				if (status == BasePage.NeededTnTeilnahmestatus.ActiveAuftragID)
				{
					// An active-order page cannot exist without an active order (ID 0), so it
					// closes.
					if (AuftragContainer.AktivAuftragID == 0)
					{
						base.ClosePage(true);
						return false;
					}
					if (this.DataRefresh && AuftragContainer.AktivAuftragID == this.AuftragSave)
					{
						return false;
					}
					this.DataRefresh = true;
					this.AuftragSave = AuftragContainer.AktivAuftragID;
					return true;
				}
				// Reloads the first time, then on each change of the active order. With nothing
				// saved yet, a positive order ID triggers a reload; otherwise the code falls
				// through to the person checks below.
				if (status == BasePage.NeededTnTeilnahmestatus.AuftragID)
				{
					if (!this.DataRefresh)
					{
						this.DataRefresh = true;
						this.AuftragSave = AuftragContainer.AktivAuftragID;
						return true;
					}
					if (this.AuftragSave != null)
					{
						if (AuftragContainer.AktivAuftragID != this.AuftragSave)
						{
							this.AuftragSave = AuftragContainer.AktivAuftragID;
							return true;
						}
						return false;
					}
					if (AuftragContainer.AktivAuftragID > 0)
					{
						this.AuftragSave = AuftragContainer.AktivAuftragID;
						return true;
					}
				}
				if (TnToRefresh == null)
				{
					return false;
				}
				// A freshly created or different person invalidates the loaded data.
				if (TnToRefresh.Status == TnOpenStatus.Created || this.TnRefreshSave != TnToRefresh.ID)
				{
					this.NoRegActive = true;
					this.DataRefresh = false;
				}
				else
				{
					var activeRegistration = TnToRefresh.ActiveRegistrationByGroup(base.GroupID);
					bool needsActiveRegistration = (status >= BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID_AktivBeendet && status <= BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID)
						|| (status >= BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations_AktivBeendet && status <= BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations);
					// A page needing an active registration reloads when it switched. It returns
					// false while there is none, keeping the old data until one exists.
					if (needsActiveRegistration && (activeRegistration == null || this.TvRefreshSave != activeRegistration.ID))
					{
						if (activeRegistration == null)
						{
							return false;
						}
						this.DataRefresh = false;
					}
					else if (status == BasePage.NeededTnTeilnahmestatus.OnlyTnID_WithRegistrationEvents && (this.TvRefreshSave == 0 || activeRegistration == null || this.TvRefreshSave != activeRegistration.ID))
					{
						this.DataRefresh = false;
						this.NoRegActive = false;
					}
					else if (TnToRefresh.IsMitarbeiter != this.MitarbeiterSave)
					{
						if (!this.Mitarbeiterable)
						{
							base.ClosePage(true);
							return false;
						}
						this.DataRefresh = false;
					}
				}
				// Once invalid, the page reloads only when the person has reached the load stage
				// its status needs, so partial loads are checked again on each PartialOpened.
				if (!this.DataRefresh)
				{
					if (status == BasePage.NeededTnTeilnahmestatus.OnlyTnID && TnToRefresh.HasStatus(TnOpenStatus.Created))
					{
						this.DataRefresh = true;
					}
					else if (status == BasePage.NeededTnTeilnahmestatus.OnlyTnID_WithRegistrationEvents && TnToRefresh.HasStatus(TnOpenStatus.RegistrationsLoaded))
					{
						this.DataRefresh = true;
					}
					else if (status == BasePage.NeededTnTeilnahmestatus.OnlyTn && TnToRefresh.HasStatus(TnOpenStatus.TnLoaded))
					{
						this.DataRefresh = true;
					}
					else if (status == BasePage.NeededTnTeilnahmestatus.TnOrFullRegistration && TnToRefresh.HasStatus(TnOpenStatus.AufträgeLoaded))
					{
						this.DataRefresh = true;
					}
					else
					{
						var activeRegistration = TnToRefresh.ActiveRegistrationByGroup(base.GroupID);
						Teilnahmestatus? teilnahmeStatus = (Teilnahmestatus?)activeRegistration?.Status;
						// True unless the order is in Nachbetreuung and the registration was
						// cancelled or its follow-up period is over. With TimeLessNachbetreuung or
						// no end date, the period never ends.
						bool IsEditableAfterEnd()
						{
							return MainModule.CheckAuftragNachbearbeitungsArt(this.TnData.ActiveRegistrationByGroup(base.GroupID)) != AuftragNachbarbeitungsArt.Nachbetreuung
								|| (teilnahmeStatus != Teilnahmestatus.Abgebrochen
									&& (App.DbSettings.TimeLessNachbetreuung || activeRegistration.Zeitraum.Bis == null
										|| activeRegistration.Zeitraum.Bis.Value.AddMonths(App.DbSettings.NachbetreuungMonth).AddDays((double)App.DbSettings.NachbetreuungDays) > DateTime.Now));
						}
						// Relies on Teilnahmestatus ordering: everything from Abgebrochen to
						// Beendet counts as ended.
						bool IsEnded()
						{
							return teilnahmeStatus >= Teilnahmestatus.Abgebrochen && teilnahmeStatus <= Teilnahmestatus.Beendet;
						}
						// _Aktiv pages load for Aktiv, for ended-but-editable registrations, and
						// for waiting ones when the settings treat waiting as active.
						if (status == BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID_Aktiv && TnToRefresh.HasStatus(TnOpenStatus.RegistrationsLoaded) && MainModule.TeilnehmerOperations.get_HasActiveRegistration(TnToRefresh, base.GroupID)
							&& (teilnahmeStatus == Teilnahmestatus.Aktiv || (IsEnded() && IsEditableAfterEnd())
								|| (teilnahmeStatus == Teilnahmestatus.Wartet && (App.DbSettings.WartetLikeAktiv || activeRegistration.EmawAktiv))))
						{
							this.DataRefresh = true;
						}
						else if (status == BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID_AktivWartet && TnToRefresh.HasStatus(TnOpenStatus.RegistrationsLoaded) && MainModule.TeilnehmerOperations.get_HasActiveRegistration(TnToRefresh, base.GroupID)
							&& (TnToRefresh.ActiveRegistration.Status == 0 || teilnahmeStatus.GetValueOrDefault() == Teilnahmestatus.Wartet || (IsEnded() && IsEditableAfterEnd())))
						{
							this.DataRefresh = true;
						}
						else if (status == BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID_AktivBeendet && TnToRefresh.HasStatus(TnOpenStatus.RegistrationsLoaded) && MainModule.TeilnehmerOperations.get_HasActiveRegistration(TnToRefresh, base.GroupID)
							&& ((teilnahmeStatus >= Teilnahmestatus.Aktiv && teilnahmeStatus <= Teilnahmestatus.Beendet)
								|| (teilnahmeStatus.GetValueOrDefault() == Teilnahmestatus.Wartet && (App.DbSettings.WartetLikeAktiv || activeRegistration.EmawAktiv))))
						{
							this.DataRefresh = true;
						}
						else if (status == BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID && TnToRefresh.HasStatus(TnOpenStatus.RegistrationsLoaded) && MainModule.TeilnehmerOperations.get_HasActiveRegistration(TnToRefresh, base.GroupID))
						{
							this.DataRefresh = true;
						}
						else if (status == BasePage.NeededTnTeilnahmestatus.FullRegistrations && TnToRefresh.HasStatus(TnOpenStatus.AufträgeLoaded))
						{
							this.DataRefresh = true;
						}
						else if (status == BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations_Aktiv && TnToRefresh.HasStatus(TnOpenStatus.AufträgeLoaded) && MainModule.TeilnehmerOperations.get_HasActiveRegistration(TnToRefresh, base.GroupID)
							&& (teilnahmeStatus == Teilnahmestatus.Aktiv || (IsEnded() && IsEditableAfterEnd())
								|| (teilnahmeStatus == Teilnahmestatus.Wartet && (App.DbSettings.WartetLikeAktiv || activeRegistration.EmawAktiv))))
						{
							this.DataRefresh = true;
						}
						else if (status == BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations_AktivWartet && TnToRefresh.HasStatus(TnOpenStatus.AufträgeLoaded) && MainModule.TeilnehmerOperations.get_HasActiveRegistration(TnToRefresh, base.GroupID)
							&& (teilnahmeStatus == Teilnahmestatus.Aktiv || teilnahmeStatus.GetValueOrDefault() == Teilnahmestatus.Wartet || (IsEnded() && IsEditableAfterEnd())))
						{
							this.DataRefresh = true;
						}
						else if (status == BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations_AktivBeendet && TnToRefresh.HasStatus(TnOpenStatus.AufträgeLoaded) && MainModule.TeilnehmerOperations.get_HasActiveRegistration(TnToRefresh, base.GroupID)
							&& ((teilnahmeStatus >= Teilnahmestatus.Aktiv && teilnahmeStatus <= Teilnahmestatus.Beendet)
								|| (teilnahmeStatus.GetValueOrDefault() == Teilnahmestatus.Wartet && (App.DbSettings.WartetLikeAktiv || activeRegistration.EmawAktiv))))
						{
							this.DataRefresh = true;
						}
						else if (status == BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations && TnToRefresh.HasStatus(TnOpenStatus.AufträgeLoaded) && MainModule.TeilnehmerOperations.get_HasActiveRegistration(TnToRefresh, base.GroupID))
						{
							this.DataRefresh = true;
						}
						else if (status == BasePage.NeededTnTeilnahmestatus.FullTnData && TnToRefresh.HasStatus(TnOpenStatus.AdressenLoaded))
						{
							this.DataRefresh = true;
						}
						else if (status == BasePage.NeededTnTeilnahmestatus.Full && TnToRefresh.HasStatus(TnOpenStatus.Completed))
						{
							this.DataRefresh = true;
						}
					}
					// Records the state this load is for, so later calls can tell whether anything
					// changed.
					if (this.DataRefresh)
					{
						this.MitarbeiterSave = TnToRefresh.IsMitarbeiter;
						this.TnRefreshSave = TnToRefresh.ID;
						this.TvRefreshSave = TnToRefresh.ActiveRegistrationByGroup(base.GroupID)?.ID;
						return true;
					}
				}
				return false;
			}
		}
		finally
		{
			// The page is read-only when a navigator exists and its rights manager denies saving;
			// a missing rights manager allows saving. A read-only result defers notification
			// through UpdateReadonly; otherwise listeners are notified right away.
			this._ReadOnly = this.Navigator != null && !(this.Navigator.RightManager?.AllowSavePage(this) ?? true);
			if (this._ReadOnly)
			{
				this.UpdateReadonly.Start(null, null);
			}
			else
			{
				base.IsReadOnlyHasChanged();
				base.PropChanged("ReadonlyTvStatus");
			}
		}
	}

	/// <summary>
	/// Locking on the worker serialises the context swap with other code that locks the same
	/// background worker.
	/// </summary>
	protected void RenewContext(BackgroundWorker worker)
	{
		lock (worker)
		{
			ConnectionManager.RenewDataContext(ref this.db, base.GetType().Name, null);
		}
	}

	protected void RenewContext()
	{
		ConnectionManager.RenewDataContext(ref this.db, base.GetType().Name, null);
	}

	/// <summary>
	/// Override to write the page's data; returning false marks the save as failed.
	/// </summary>
	protected virtual bool SaveData(bool Cancel, bool Closing = false)
	{
		return true;
	}

	/// <summary>
	/// Validates and saves, then logs SAVE or NOSAVE with the Cancel/Closing flags. With invalid
	/// input the user is asked whether to save anyway, defaulting to No. When Cancel is true, the
	/// save is tried without asking. OverridesCanSaveCheck skips validation.
	/// </summary>
	protected override bool SavePageData(bool Cancel, bool Closing = false, bool OverridesCanSaveCheck = false)
	{
		bool saved = false;
		if (this.RemoveFocusWhileSaving)
		{
			if (base.IsKeyboardFocusWithin)
			{
				Keyboard.ClearFocus();
				FocusManager.SetFocusedElement(this, this);
				Keyboard.Focus(this);
			}
			else
			{
				FocusManager.SetFocusedElement(this, this);
			}
		}
		if (OverridesCanSaveCheck || (ComboBoxEdit.RaiseValidateControl(this) && TextEdit.RaiseValidateControl(this)))
		{
			saved = this.SaveData(Cancel, Closing);
		}
		else if (Cancel || Msg.Show("Eingabefehler", "Fehlende Angaben", "Mindestens ein Feld auf der aktuellen Seite gibt an, dass es fehlerhafte Daten enthält. Die Eingabe muss korrigiert werden, bevor die Daten gespeichert werden können.<br /><br />Wenn Sie diese Warnung ignorieren, wird dennoch versucht die Daten zu speichern. Dies kann aber unvorhersehbare Auswirkungen haben oder zu weiteren Fehlern führen.", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No, null) == MsgResult.Yes)
		{
			saved = this.SaveData(Cancel, Closing);
		}
		string logText;
		if (!saved)
		{
			logText = $"PAGE: {this.Title} NOSAVE {(Cancel ? "Cancel" : "")} {(Closing ? "Closing" : "")}";
		}
		else
		{
			logText = $"PAGE: {this.Title} SAVE {(Cancel ? "Cancel" : "")} {(Closing ? "Closing" : "")}";
		}
		Log.Info(logText, null, null);
		return saved;
	}

	/// <summary>
	/// A disposed page reports no return value, even if one was stored.
	/// </summary>
	public bool HasReturnValue
	{
		get
		{
			return base.disposedValue == false && (this._ModalReturnValue != null || this.GetReturnValue() != null);
		}
	}

	public bool PageIsInEditMode
	{
		get
		{
			return ((IEditMode)this).IsInEditMode;
		}
		set
		{
			((IEditMode)this).IsInEditMode = value;
		}
	}

	/// <summary>
	/// True only when this page is the current page of the active frame.
	/// </summary>
	private bool IsCurrentPage
	{
		get
		{
			return this.Frame == PageFrame.Manager.CurrentFrame && this.Frame?.CurrentPage == this;
		}
	}

	public bool DisableActionMenu
	{
		get
		{
			return ((IEditMode)this).DisableMenu;
		}
		set
		{
			((IEditMode)this).DisableMenu = value;
		}
	}

	bool IEditMode.DisableMenu
	{
		get
		{
			return this._DisableActionMenu;
		}
		set
		{
			this._DisableActionMenu = value;
			this.PropChanged("DisableActionMenu");
			this.PropChanged("ActionMenuEnabled");
		}
	}

	/// <summary>
	/// Edit mode is kept as LockPageLoad &gt; 0. Turning it on sets 1; turning it off resets to 0.
	/// When the page has no inner content tab and its content is an AdornerDecorator, the child is
	/// disabled while in edit mode and enabled again afterwards.
	/// </summary>
	bool IEditMode.IsInEditMode
	{
		get
		{
			return this.LockPageLoad > 0;
		}
		set
		{
			if (value)
			{
				this.LockPageLoad = 1;
			}
			else if (this.LockPageLoad > 0)
			{
				this.LockPageLoad = 0;
			}
			if (base.InnerContentTab == null && base.Content != null)
			{
				AdornerDecorator content = base.Content as AdornerDecorator;
				if (content != null)
				{
					content.Child.IsEnabled = !value;
				}
			}
		}
	}

	public override bool ActionMenuEnabled
	{
		get
		{
			return !this.DisableActionMenu;
		}
	}

	public Priletra.life.data.EntityClasses.AuftraegeTypen ActiveAuftragsTyp
	{
		get
		{
			if (this.ActiveRegistration?.Auftrag == null)
			{
				return null;
			}
			return this.ActiveRegistration.Auftrag.Typ;
		}
	}

	/// <summary>
	/// Read live from the person operations for this page's group; null when they are not
	/// available.
	/// </summary>
	public Priletra.life.data.EntityClasses.Teilnahmeverlauf ActiveRegistration
	{
		get
		{
			return MainModule.TeilnehmerOperations?.GetActiveRegistration(base.GroupID);
		}
	}

	/// <summary>
	/// Returns {-1} instead of an empty sequence when no person is set or its registrations have
	/// not loaded. This relies on TnOpenStatus ordering.
	/// </summary>
	public IEnumerable<int> ActiveRegistrationIDs
	{
		get
		{
			if (this.TnData == null)
			{
				return new int[]
				{
					-1
				};
			}
			if (this.TnData.Status < TnOpenStatus.RegistrationsLoaded)
			{
				return new int[]
				{
					-1
				};
			}
			return MainModule.TeilnehmerOperations.GetActiveRegistrationIDs(this.TnData, base.GroupID);
		}
	}

	/// <summary>
	/// False in the designer, and false unless the rights manager is a RightsGuard.
	/// </summary>
	public override bool CanReadAllEntries
	{
		get
		{
			return !DesignerProperties.GetIsInDesignMode(this) && PageFrame.Manager.RightManager is RightsGuard && ((RightsGuard)PageFrame.Manager.RightManager).AllowViewAllEntries(this);
		}
	}

	public bool CanReadOwnEntries
	{
		get
		{
			return !DesignerProperties.GetIsInDesignMode(this) && PageFrame.Manager.RightManager.AllowViewPage(this);
		}
	}

	public override bool CanWriteAllEntries
	{
		get
		{
			return !DesignerProperties.GetIsInDesignMode(this) && PageFrame.Manager.RightManager is RightsGuard && ((RightsGuard)PageFrame.Manager.RightManager).AllowSaveAllEntries(this);
		}
	}

	/// <summary>
	/// A missing rights manager yields false here, unlike the read-only check in MustRefreshData.
	/// </summary>
	public override bool CanWriteOwnEntries
	{
		get
		{
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				bool? flag = PageFrame.Manager.RightManager?.AllowSavePage(this);
				return flag.GetValueOrDefault();
			}
			return false;
		}
	}

	/// <summary>
	/// The setter ignores values. Change notification comes from TnData, Mandant_opened and
	/// CurrentAuftragChanged.
	/// </summary>
	public virtual string CreateLink
	{
		get
		{
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				return this._CreateLink(true);
			}
			return string.Empty;
		}
		set
		{
		}
	}

	public virtual string CreateRelLink
	{
		get
		{
			if (DesignerProperties.GetIsInDesignMode(this))
			{
				return string.Empty;
			}
			return this._CreateLink(false);
		}
		set
		{
		}
	}

	public bool IsAuftragPage
	{
		get
		{
			BasePage.NeededTnTeilnahmestatus threadSafeNeededTnStatus = this.ThreadSafeNeededTnStatus;
			return threadSafeNeededTnStatus == BasePage.NeededTnTeilnahmestatus.ActiveAuftragID || threadSafeNeededTnStatus == BasePage.NeededTnTeilnahmestatus.AuftragID;
		}
	}

	/// <summary>
	/// Builds the header object for the group. None gives an empty view. Order pages, the only case
	/// where isTnPage is set, show the active order name or an empty view when no order is active.
	/// All other pages show the person, or a loading text while its Data is null.
	/// </summary>
	public override object GroupContent
	{
		get
		{
			bool isTnPage = false;
			BasePage.NeededTnTeilnahmestatus threadSafeNeededTnStatus = this.ThreadSafeNeededTnStatus;
			if (threadSafeNeededTnStatus != BasePage.NeededTnTeilnahmestatus.None)
			{
				if (threadSafeNeededTnStatus == BasePage.NeededTnTeilnahmestatus.ActiveAuftragID || threadSafeNeededTnStatus == BasePage.NeededTnTeilnahmestatus.AuftragID)
				{
					isTnPage = true;
				}
			}
			else
			{
				return GroupContentEmptyViewModel.Empty;
			}
			if (isTnPage)
			{
				if (AuftragContainer.AktivAuftragID <= 0)
				{
					return GroupContentEmptyViewModel.Empty;
				}
				return new GroupContentAuftragViewModel
				{
					DisplayName = AuftragContainer.AktivAuftragName,
					Description = "Zum Wechsel des aktuellen Auftrags hier klicken."
				};
			}
			else
			{
				if (this.TnData == null)
				{
					return GroupContentEmptyViewModel.Empty;
				}
				if (this.TnData.Data == null)
				{
					return new GroupContentTextViewModel("wird geladen...");
				}
				return new GroupContentTnViewModel(this.TnData, base.GroupID);
			}
		}
	}

	public bool HasActiveRegistration
	{
		get
		{
			bool? flag = MainModule.TeilnehmerOperations?.get_HasActiveRegistration(this.TnData, base.GroupID);
			return flag.GetValueOrDefault();
		}
	}

	public virtual string InEditModeText
	{
		get
		{
			return "Auf der Seite \"" + this.Title + "\" befinden sich noch nicht gespeicherte Änderungen.";
		}
	}

	/// <summary>
	/// Read-only when the base says so, when the registration status forbids editing, or when
	/// SetReadOnly forced it.
	/// </summary>
	public override bool IsReadOnly
	{
		get
		{
			return base.IsReadOnly || this.ReadonlyTvStatus || this.OverrideReadOnly;
		}
	}

	public bool Mitarbeiterable { get; set; }

	public object ModalReturnValue
	{
		get
		{
			if (this._ModalReturnValue == null && !this.disposedValue)
			{
				this._ModalReturnValue = this.GetReturnValue();
			}
			return this._ModalReturnValue;
		}
		set
		{
			this._ModalReturnValue = value;
			ModalReturnValueSettedEventHandler modalReturnValueSetted = this.ModalReturnValueSetted;
			if (modalReturnValueSetted == null)
			{
				return;
			}
			modalReturnValueSetted(this, value);
		}
	}

	private bool OverrideReadOnly { get; set; }

	private string OverrideReadOnlyReason { get; set; }

	/// <summary>
	/// Missing rights win over registration status, which wins over the SetReadOnly reason. The
	/// second branch applies the same two later checks when the base is not read-only.
	/// </summary>
	public override string ReadOnlyReason
	{
		get
		{
			if (base.IsReadOnly)
			{
				if (!base.HasEntryRights)
				{
					return "aufgrund Ihrer Berechtigungen";
				}
				if (this.ReadonlyTvStatus)
				{
					return "aufgrund des Teilnahmestatus";
				}
				return this.OverrideReadOnlyReason;
			}
			else
			{
				if (this.ReadonlyTvStatus)
				{
					return "aufgrund des Teilnahmestatus";
				}
				return this.OverrideReadOnlyReason;
			}
		}
	}

	/// <summary>
	/// Works out read-only state from the raw status of the active registration. No registration
	/// means read-only. Status 1 is read-only unless the order kind is Nachbearbeiten. Status 2 or
	/// 3 becomes read-only once the time-limited follow-up period is over; for example, Bis 15 Mar
	/// plus 2 months and 5 days gives 20 May. Status 4 is read-only unless waiting counts as
	/// active. In the designer on the UI thread it reports false.
	/// </summary>
	public bool ReadonlyTvStatus
	{
		get
		{
			if (!base.Dispatcher.CheckAccess() || !DesignerProperties.GetIsInDesignMode(this))
			{
				Priletra.life.data.EntityClasses.Teilnahmeverlauf ActiveTV = this.ActiveRegistration;
				if (ActiveTV == null)
				{
					return true;
				}
				if (ActiveTV.Status == 1 && MainModule.CheckAuftragNachbearbeitungsArt(this.TnData.ActiveRegistrationByGroup(base.GroupID)) != AuftragNachbarbeitungsArt.Nachbearbeiten)
				{
					return true;
				}
				if (new int[] { 2, 3 }.Contains(ActiveTV.Status)
					&& MainModule.CheckAuftragNachbearbeitungsArt(this.TnData.ActiveRegistrationByGroup(base.GroupID)) != AuftragNachbarbeitungsArt.Nachbearbeiten
					&& !App.DbSettings.TimeLessNachbetreuung
					&& ActiveTV.Zeitraum.Bis != null
					&& ActiveTV.Zeitraum.Bis.Value.AddMonths(App.DbSettings.NachbetreuungMonth).AddDays((double)App.DbSettings.NachbetreuungDays) <= DateTime.Now)
				{
					return true;
				}
				return ActiveTV.Status == 4 && !App.DbSettings.WartetLikeAktiv && !ActiveTV.EmawAktiv;
			}
			return false;
		}
	}

	/// <summary>
	/// Header and TnData notifications fire only on a real change, but CreateLink is notified on
	/// every set.
	/// </summary>
	public AutoLoadPerson TnData
	{
		get
		{
			return this._TnData;
		}
		set
		{
			if (this._TnData != value)
			{
				this._TnData = value;
				this.PropChanged("GroupContent");
				this.PropChanged("TnData");
			}
			this.PropChanged("CreateLink");
		}
	}

	public override PageRightZuständigkeitart Zuständigkeitart
	{
		get
		{
			return this.get_Zuständigkeitart(false);
		}
	}

	public BasePage PrintCallerPage { get; set; }

	public PrintDataTypes PrintDataType { get; set; }

	public bool IsPrinting
	{
		get
		{
			return this._IsPrinting;
		}
		private set
		{
			this._IsPrinting = value;
		}
	}

	/// <summary>
	/// Starts a print, preview or report design run. It refuses when reporting is off, when a print
	/// is running, or when data is missing or still loading. It then sets IsPrinting, logs the
	/// request and replaces the PrintManager with a new one for this request. Errors from the
	/// asynchronous run are shown in a message. IsPrinting is cleared only by the PrintEnded
	/// handler.
	/// </summary>
	public void Print(PrintDocument Document, int? DocumentID, object DataSource, Dictionary<string, object> PrintVariables, bool Preview, bool Design, bool rememberFile = false, bool ForcePDFA = false, bool ForceNoPDFA = false, PrintDefinitionSettings DefinitionSettings = null, TokenizerReferenceContext TokenizerReferenceContext = null)
	{
		if (!PrintManager.IsReportingEnabled)
		{
			Msg.Show(Priletra.life.Resources.Strings.TopDruckenNichtMöglich, "Auswertungssystem deaktiviert", "Das Auswertungssystem ist zurzeit deaktiviert. Damit ist weder das Drucken, noch das Erstellen von PDF-Dokumenten möglich.<br/><br/>Der Vorgang wird nun abgebrochen.", MsgButtons.OK, MsgIcons.None, MsgResult.None, null);
			return;
		}
		if (this.IsPrinting)
		{
			Msg.Show(Priletra.life.Resources.Strings.TopDruckenNichtMöglich, "Druckvorgang in Bearbeitung", "Es wird zurzeit gedruckt. Warten sie bis der aktuelle Druckvorgang abgeschlossen ist.", MsgButtons.OK, MsgIcons.Information, MsgResult.None, null);
			return;
		}
		EntityDataProvider entDataProvider = DataSource as EntityDataProvider;
		// An EntityDataProvider that wraps null counts as missing data.
		if (base.IsLoading || DataSource == null || (entDataProvider != null && entDataProvider.DataSource == null))
		{
			Msg.Show("Drucken", "Drucken noch nicht möglich", "Es sind noch keine bzw. nicht alle Daten geladen worden. Warten Sie mit dem Druck, bis der Ladevorgang abgeschlossen ist und versuchen Sie es noch einmal.", MsgButtons.OK, MsgIcons.Warning, MsgResult.None, null);
			return;
		}
		this.IsPrinting = true;
		Log.Info(string.Format("PRINT: {0} ({1},{2}) - {3}{4}", new object[]
		{
			this.Title,
			Preview ? "Preview" : "",
			Design ? "Design" : "",
			Document,
			DocumentID == null ? "" : (" (" + DocumentID.ToString() + ")")
		}), null, null);
		// Handlers come off the previous manager before it is replaced, so the old instance no
		// longer calls back into this page.
		this.RemovePrintManagerEvents();
		PrintSettings args = new PrintSettings
		{
			TokenizerReferenceContext = TokenizerReferenceContext,
			PrintDocument = Document,
			PrintDocumentID = DocumentID,
			PrintVariables = PrintVariables,
			Preview = Preview,
			Design = Design,
			IsExport = this.IsExport,
			DefaultPdfFormat = App.ClientDbSettings.DefaultPdfFormat,
			SaveFile = rememberFile,
			ForcePdfA = ForcePDFA,
			ForceNoPdfA = ForceNoPDFA,
			AllowPdfA = this.AllowPDFA,
			PrintCallerPage = this.PrintCallerPage
		};
		this.PrintManager = new PrintManager(DataSource, args, DefinitionSettings)
		{
			Owner = MainModule.AppMainWindow
		};
		this.AddPrintManagerEvents();
		this.PrintManager.ExecuteAsync().ContinueWith(delegate(Task t)
		{
			// The continuation runs only on failure. GetBaseException unwraps the
			// AggregateException to the underlying error shown to the user.
			Exception exception = t.Exception?.GetBaseException();
			if (exception != null)
			{
				Msg.Show("Druckmanager", Priletra.life.Resources.Strings.TopDruckenNichtMöglich, exception.GetLastInnerException()?.Message + "<br /><br />Etwaige weitere Angaben finden Sie  in den Fehlerdetails.", MsgButtons.OK, MsgIcons.Error, MsgResult.None, exception);
			}
		}, TaskContinuationOptions.OnlyOnFaulted);
	}

	/// <summary>
	/// The flag keeps the handlers from being attached twice to the same manager.
	/// </summary>
	private void AddPrintManagerEvents()
	{
		if (!this.PrintManagerEventsInitialized)
		{
			this.PrintManager.BeforePrintExecute += new PrintManager.BeforePrintExecuteEventHandler(this.BeforePrintExecute);
			this.PrintManager.BeforeDesignExecute += new PrintManager.BeforeDesignExecuteEventHandler(this.BeforeDesignExecute);
			this.PrintManager.AfterPrintExecute += new PrintManager.AfterPrintExecuteEventHandler(this.AfterPrintExecute);
			this.PrintManager.PrintEnded += new PrintManager.PrintEndedEventHandler(this._PrintFinished);
			this.PrintManagerEventsInitialized = true;
		}
	}

	private void RemovePrintManagerEvents()
	{
		if (this.PrintManagerEventsInitialized)
		{
			this.PrintManager.BeforePrintExecute -= new PrintManager.BeforePrintExecuteEventHandler(this.BeforePrintExecute);
			this.PrintManager.BeforeDesignExecute -= new PrintManager.BeforeDesignExecuteEventHandler(this.BeforeDesignExecute);
			this.PrintManager.AfterPrintExecute -= new PrintManager.AfterPrintExecuteEventHandler(this.AfterPrintExecute);
			this.PrintManager.PrintEnded -= new PrintManager.PrintEndedEventHandler(this._PrintFinished);
			this.PrintManagerEventsInitialized = false;
		}
	}

	/// <summary>
	/// Convenience overload without a document ID, definition settings or tokenizer context.
	/// </summary>
	public void Print(PrintDocument Document, object DataSource, Dictionary<string, object> PrintVariables, bool Preview, bool Design, bool rememberFile = false, bool ForcePDFA = false, bool ForceNoPDFA = false)
	{
		this.Print(Document, null, DataSource, PrintVariables, Preview, Design, rememberFile, ForcePDFA, ForceNoPDFA, null, null);
	}

	/// <summary>
	/// Forwards to the view model when it implements ISupportPrinting; otherwise does nothing. The
	/// other print handlers below follow the same rule.
	/// </summary>
	public virtual void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
	{
		ISupportPrinting printingSender = this.DataContext as ISupportPrinting;
		if (printingSender == null)
		{
			return;
		}
		printingSender.BeforeDesignExecute(sender, e);
	}

	/// <summary>
	/// The PrintManager can await the view model's preparation before printing.
	/// </summary>
	public virtual async Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
	{
		ISupportPrinting printingSender = this.DataContext as ISupportPrinting;
		if (printingSender != null)
		{
			Task task = printingSender.BeforePrintExecute(sender, e);
			await task;
		}
	}

	public virtual void AfterPrintExecute(object sender, AfterPrintEventArgs e)
	{
		ISupportPrinting printingSender = this.DataContext as ISupportPrinting;
		if (printingSender == null)
		{
			return;
		}
		printingSender.AfterPrintExecute(sender, e);
	}

	/// <summary>
	/// Clears the busy flag before notifying the subclass, so a new print may start from
	/// PrintFinished.
	/// </summary>
	private void _PrintFinished(object sender, EventArgs e)
	{
		this.IsPrinting = false;
		this.PrintFinished(sender, e);
	}

	public virtual void PrintFinished(object sender, EventArgs e)
	{
		ISupportPrinting printingSender = this.DataContext as ISupportPrinting;
		if (printingSender == null)
		{
			return;
		}
		printingSender.PrintFinished(sender, e);
	}

	/// <summary>
	/// Wraps the raw data and navigation property in an EntityDataProvider for the main overload.
	/// </summary>
	public void Print(PrintDocument Document, object DataSource, EntityDataProvider.NavigationProperties NavigationProperty, Dictionary<string, object> PrintVariables, bool Preview, bool Design, bool RememberReportDefinition = false, bool ForcePDFA = false, bool ForceNoPDFA = false, PrintDefinitionSettings DefinitionSettings = null)
	{
		this.Print(Document, null, new EntityDataProvider(DataSource, NavigationProperty), PrintVariables, Preview, Design, RememberReportDefinition, ForcePDFA, ForceNoPDFA, DefinitionSettings);
	}

	public void Print(PrintDocument Document, int? DocumentID, object DataSource, EntityDataProvider.NavigationProperties NavigationProperty, Dictionary<string, object> PrintVariables, bool Preview, bool Design, bool rememberFile = false, bool ForcePDFA = false, bool ForceNoPDFA = false, PrintDefinitionSettings DefinitionSettings = null)
	{
		this.Print(Document, DocumentID, new EntityDataProvider(DataSource, NavigationProperty), PrintVariables, Preview, Design, rememberFile, ForcePDFA, ForceNoPDFA, DefinitionSettings);
	}

	/// <summary>
	/// The cast to object selects the main overload, which hands the provider to PrintManager as
	/// is.
	/// </summary>
	public void Print(PrintDocument Document, int? DocumentID, evrilix.Reporting.DataProviders.IDataProvider DataSource, Dictionary<string, object> PrintVariables, bool Preview, bool Design, bool rememberFile = false, bool ForcePDFA = false, bool ForceNoPDFA = false, PrintDefinitionSettings DefinitionSettings = null)
	{
		this.Print(Document, DocumentID, (object)DataSource, PrintVariables, Preview, Design, rememberFile, ForcePDFA, ForceNoPDFA, DefinitionSettings, null);
	}

	/// <summary>
	/// Prints from a view model that implements ISupportPrinting; without one nothing happens. The
	/// page becomes its own PrintCallerPage and takes over the export flag and data type. A null
	/// data task ends silently, while null data shows a warning. OneTimeDefinitionRequest is passed
	/// as rememberFile.
	/// </summary>
	public override async void Print(bool Preview, bool Design)
	{
		ISupportPrinting PrintSettings = this.DataContext as ISupportPrinting;
		if (PrintSettings != null)
		{
			this.IsExport = PrintSettings.IsExport;
			this.PrintCallerPage = this;
			this.PrintCallerPage.PrintDataType = PrintSettings.PrintDataType;
			Task<object> printDataTask = PrintSettings.GetPrintDataAsync();
			if (printDataTask == null)
			{
				return;
			}
			object data = await printDataTask;
			if (data == null)
			{
				Msg.Show("Druckmanager", "Drucken nicht vorgesehen", "Hier stehen keine Daten für den Druck zur Verfügung.<br/>Die Auswertung würde keine Daten beinhalten. Deshalb wird der Druckvorgang abgebrochen.", MsgButtons.OK, MsgIcons.Warning, MsgResult.None, null);
				return;
			}
			this.Print(PrintSettings.PrintDocument, PrintSettings.PrintSubId, new EntityDataProvider(data, PrintSettings.GetPrintNavigationParameter()), PrintSettings.GetPrintVariables(), Preview, Design, PrintSettings.OneTimeDefinitionRequest, false, false, null);
		}
	}
}
