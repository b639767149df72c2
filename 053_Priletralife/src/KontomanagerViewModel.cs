/*
 * Wraps stored bank transactions as rows with signed amounts and balances. It also holds the
 * manager's lists and selections of transactions and SEPA orders, and writes the stored SEPA XML
 * of chosen orders to files. Each transaction row reads its archive-column visibility from the
 * owning manager, which must be assigned to Parent first. Export takes three steps:
 * ExportOrdersAsync asks for a file or folder and sets the busy state, ExportOrders writes the
 * files, and ExportOrdersEnded clears the busy state and reports the outcome. KontoViewModel
 * carries account details and splits its usage flags into separate booleans.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.connect.core;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Resources;
using Galvira.Sepa;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;


namespace Priletra.life;

/// <summary>
/// Row over one stored transaction; every amount is computed from the referenced entry on each read
/// rather than cached.
/// </summary>
public class KontomanagerUmsatzViewModel : ViewModelBase
{
	/// <summary>
	/// Owning manager; it must be set before ArchivVisibility or ArchivSichtbar are read, since
	/// both dereference it.
	/// </summary>
	internal KontomanagerViewModel? Parent;

	private readonly BankverbindungenUmsätze _DbEntry;

	public decimal Umsatz
	{
		get
		{
			// Debits ("S") and reversals are negated, and credits stay positive: an amount of 100
			// with SH "H" gives 100, and with SH "S" or the reversal flag set it gives -100.
			return _DbEntry.Umsatz.Betrag.Value * ((_DbEntry.Umsatz.SH == "S" | _DbEntry.UmsatzIstStorno) ? -1 : 1);
		}
	}

	public decimal? UmsatzSoll
	{
		get
		{
			// Debits and reversals go in this column, so a reversed "H" entry appears here rather
			// than under UmsatzHaben; the two columns never both hold a value.
			if (_DbEntry.Umsatz.SH != "S" && !_DbEntry.UmsatzIstStorno)
			{
				return null;
			}
			return _DbEntry.Umsatz.Betrag.Value;
		}
	}

	public decimal? UmsatzHaben
	{
		get
		{
			if (_DbEntry.Umsatz.SH != "H" || _DbEntry.UmsatzIstStorno)
			{
				return null;
			}
			return _DbEntry.Umsatz.Betrag.Value;
		}
	}

	public string WKZ => _DbEntry.Umsatz.Währung;

	public decimal? Saldo
	{
		get
		{
			// Null when the entry has no closing balance; a balance of 250 with SH "S" is returned
			// as -250.
			return _DbEntry.Schlusssaldo?.Betrag * ((_DbEntry.Schlusssaldo?.SH == "S") ? -1 : 1);
		}
	}

	public DateTime Buchungsdatum => _DbEntry.Umsatz.Buchungsdatum.Value;

	public DateTime Valuta => _DbEntry.Valuta;

	public string Buchungstext => _DbEntry.Buchungstext;

	public string? Auszug => _DbEntry.AuszugsnummerORG;

	public string AuftraggeberName => _DbEntry.AuftraggeberName;

	public string AuftraggeberKontonummer => _DbEntry.AuftraggeberKontonummer;

	public string AuftraggeberBankkennung => _DbEntry.AuftraggeberBankkennung;

	public string Verwendungszweck => _DbEntry.Verwendungszweck;

	public bool Archiviert
	{
		get
		{
			return DbEntry.TechDaten.Archiviert;
		}
		set
		{
			// The archive date and user are stamped only on a real change, so setting the same
			// value keeps the earlier stamp; the change notice is raised either way.
			if (DbEntry.TechDaten.Archiviert != value)
			{
				DbEntry.TechDaten.Archiviert = value;
				DbEntry.TechDaten.ArchiviertDatum = DateTime.Now;
				DbEntry.TechDaten.ArchiviertUser = MainModule.ActUser.Acronym;
			}
			Changed("Archiviert");
		}
	}

	/// <summary>
	/// Follows the manager's AlleUmsätze flag.
	/// </summary>
	public Visibility ArchivVisibility => Parent.AlleUmsätze.ToVisibility();

	public bool ArchivSichtbar => Parent.AlleUmsätze;

	public BankverbindungenUmsätze DbEntry => _DbEntry;

	protected override bool ChangeTrackingEnabled => false;

	public KontomanagerUmsatzViewModel(BankverbindungenUmsätze ReferencedDbEntry)
	{
		_DbEntry = ReferencedDbEntry;
	}
}

/// <summary>
/// Holds the transaction and order lists, the selections, the mode and the busy state for the page,
/// and drives SEPA export.
/// </summary>
public class KontomanagerViewModel : ViewModelBase
{
	internal KontomanagerPage? ParentPage;

	private readonly KontomanagerOptionsViewModel _Options;

	private readonly ObservableCollection<KontomanagerUmsatzViewModel> _Umsätze = new ObservableCollection<KontomanagerUmsatzViewModel>();

	private readonly ObservableCollection<KontomanagerAuftragViewModel> _Aufträge = new ObservableCollection<KontomanagerAuftragViewModel>();

	private KontomanagerUmsatzViewModel _SelectedUmsatz;

	private KontomanagerAuftragViewModel _SelectedAuftrag;

	private readonly ObservableCollection<KontomanagerAuftragViewModel> _SelectedAuftraege = new ObservableCollection<KontomanagerAuftragViewModel>();

	private readonly ObservableCollection<KontomanagerAuftragViewModel> _SelectedSammelauftrag = new ObservableCollection<KontomanagerAuftragViewModel>();

	private KontomanagerModi _Modus;

	private bool _IsContentBusy;

	private int? _InitalKontoID;

	/// <summary>
	/// Both dialog services are looked up again on each access and prefer services registered
	/// locally.
	/// </summary>
	protected virtual ISaveFileDialogService SaveFileDialogService => ServiceContainer.GetService<ISaveFileDialogService>(ServiceSearchMode.PreferLocal);

	protected virtual IFolderBrowserDialogService FolderBrowserDialogService => ServiceContainer.GetService<IFolderBrowserDialogService>(ServiceSearchMode.PreferLocal);

	public ObservableCollection<KontomanagerUmsatzViewModel> Umsätze => _Umsätze;

	public ObservableCollection<KontomanagerAuftragViewModel> Aufträge => _Aufträge;

	public ObservableCollection<KontomanagerAuftragViewModel> SelectedAuftraege => _SelectedAuftraege;

	public ObservableCollection<KontomanagerAuftragViewModel> SelectedSammelauftrag => _SelectedSammelauftrag;

	public KontomanagerOptionsViewModel Options => _Options;

	public KontomanagerUmsatzViewModel SelectedUmsatz
	{
		get
		{
			return _SelectedUmsatz;
		}
		set
		{
			_SelectedUmsatz = value;
			Changed("SelectedUmsatz");
		}
	}

	public KontomanagerAuftragViewModel SelectedAuftrag
	{
		get
		{
			return _SelectedAuftrag;
		}
		set
		{
			_SelectedAuftrag = value;
			Changed("SelectedAuftrag");
		}
	}

	public KontomanagerModi Modus
	{
		get
		{
			return _Modus;
		}
		set
		{
			_Modus = value;
			Changed("Modus");
		}
	}

	public RelayCommand BuchenCommand { get; set; }

	/// <summary>
	/// Raises no change notice, unlike the properties around it; transaction rows read it through
	/// their Parent.
	/// </summary>
	public bool AlleUmsätze { get; set; }

	public bool IsContentBusy
	{
		get
		{
			return _IsContentBusy;
		}
		set
		{
			_IsContentBusy = value;
			Changed("IsContentBusy");
		}
	}

	public int? InitalKontoID
	{
		get
		{
			return _InitalKontoID;
		}
		set
		{
			_InitalKontoID = value;
			Changed("InitalKontoID");
			// AccountChoosingVisiblity is derived from this value, so its change is announced too;
			// the account chooser is visible only while no initial account is set.
			Changed("AccountChoosingVisiblity");
		}
	}

	public Visibility AccountChoosingVisiblity => (!InitalKontoID.HasValue).ToVisibility();

	protected override bool ChangeTrackingEnabled => false;

	public KontomanagerViewModel()
	{
		BuchenCommand = new RelayCommand(delegate
		{
			using QlDataContext qlDataContext = ConnectionManager.NewDataContext(".ctor");
			DateTime Umsatzdatum = _SelectedUmsatz.Buchungsdatum;
			// Candidates are invoices that have a number and are dated on or before the selected
			// transaction's booking date, so SelectedUmsatz must be set when the command runs.
			var invoices = (from y in qlDataContext.Rechnungen.Where((Rechnungen y) => y.ReNr.HasValue && y.DatumRe.Value <= Umsatzdatum)
				select new
				{
					ReNr = y.ReNr.Value,
					DebitorNr = y.DebitorNr
				}).ToArray();
			int[] invoiceNumbers = invoices.Select(y => y.ReNr).ToArray();
			int?[] debtorNumbers = invoices.Select(y => y.DebitorNr).Distinct()
				.ToArray();
			string Text = _SelectedUmsatz.Verwendungszweck;
			// An invoice matches when its number occurs anywhere in the payment reference as a
			// substring, so 12 also matches a reference containing 3120.
			int[] matchingInvoices = invoiceNumbers.Where((int y) => Text.Contains(y.ToString())).ToArray();
			if (matchingInvoices.Length == 1)
			{
				_ = matchingInvoices.First();
				return;
			}
			if (matchingInvoices.Length == 0)
			{
				// Debtor numbers are searched only when no invoice number matched.
				int?[] matchingDebtors = debtorNumbers.Where((int? y) => Text.Contains(y.ToString())).ToArray();
				if (matchingDebtors.Length != 0)
				{
					_ = matchingDebtors.Length;
				}
			}
		}, (object parameter) => true);
		// The options receive this instance so they can reach back to the manager.
		_Options = new KontomanagerOptionsViewModel(this);
	}

	public void SetParentPage(KontomanagerPage Page)
	{
		ParentPage = Page;
	}

	internal void ExportOrdersAsync(IEnumerable<KontomanagerAuftragViewModel>? Orders)
	{
		// A null selection does nothing.
		if (Orders == null)
		{
			return;
		}
		Options.FolderDlgDescription = "Wählen Sie das Verzeichnis aus, in dem die exportierten SEPA-Dateien abgelegt werden sollen.";
		Options.DialogTitle = "SEPA-Datei speichern unter...";
		SaveFileDialogService.DefaultExt = "xml";
		SaveFileDialogService.DefaultFileName = GetExportFileName(Orders.First());
		SaveFileDialogService.Filter = "SEPA-XML-Dateien|*.xml|Alle Dateien|*.*";
		SaveFileDialogService.FilterIndex = 0;
		// A single order gets a save-file dialog for the exact file. Several orders get a folder
		// dialog, and each file is then named by GetExportFileName.
		if (Orders.Count() == 1)
		{
			SaveFileDialogService.ShowDialog(delegate
			{
				SetBusy("SEPA-Datei wird exportiert...");
				// The orders and the target travel in one object array; ExportOrders tells a file
				// target from a folder path by its type.
				ThreadHelper.BeginAsyncThenDispatcher(ExportOrders, ExportOrdersEnded, new object[2] { Orders, SaveFileDialogService.File });
			}, App.Settings.SepaExportDirectory, GetExportFileName(Orders.First()));
		}
		else if (FolderBrowserDialogService.ShowDialog())
		{
			SetBusy("SEPA-Daten werden exportiert...");
			ThreadHelper.BeginAsyncThenDispatcher(ExportOrders, ExportOrdersEnded, new object[2] { Orders, FolderBrowserDialogService.ResultPath });
		}
	}

	private object ExportOrders(object Args)
	{
		object[] args = (object[])Args;
		IEnumerable<KontomanagerAuftragViewModel> orders = (IEnumerable<KontomanagerAuftragViewModel>)args[0];
		IFileInfo fileInfo = args[1] as IFileInfo;
		// A file target yields its directory; otherwise args[1] is taken as the folder path
		// string.
		string directory = ((fileInfo != null) ? fileInfo.DirectoryName : (args[1] as string));
		foreach (KontomanagerAuftragViewModel item in orders)
		{
			using MemoryStream stream = new MemoryStream(item.DbEntry.SepaXml);
			SepaDocument sepaDocument = SepaDocument.NewDocument(stream);
			// A chosen file keeps its own name; otherwise each order gets a generated name, so
			// orders of the same kind with the same timestamp map to one path.
			string path = Path.Combine(directory, fileInfo?.Name ?? GetExportFileName(item));
			sepaDocument.WriteDocument(path);
		}
		// The count becomes the result that ExportOrdersEnded reports.
		return orders.Count();
	}

	private static string GetExportFileName(KontomanagerAuftragViewModel Order)
	{
		string orderType = (Order.DbEntry.IstSammler ? "Sammler" : "Auftrag");
		// Uses the last change date, or the creation date when there is none, formatted as day,
		// month, two-digit year, hours, minutes and seconds.
		return $"SEPA-{orderType} {Order.DbEntry.TechDaten.GeaendertDatum.GetValueOrDefault(Order.DbEntry.TechDaten.ErstelltDatum):ddMMyyHHmmss}.xml";
	}

	private void ExportOrdersEnded(object Result)
	{
		ClearBusy();
		// An Exception result shows the error dialog with the exception attached; any other result
		// is converted to the exported count.
		if (Result is Exception ex)
		{
			Msg.Show("SEPA-Export", "Fehler beim Export", "Es trat ein Fehler beim Exportieren der Daten auf. Die Fehleranalyse enthält Detailangaben hierzu.", MsgButtons.OK, MsgIcons.Error, MsgResult.None, ex);
		}
		else
		{
			// SelectCaseNz receives the count along with the singular and plural wording.
			Msg.Show("SEPA-Export", "Export abgeschlossen", string.Format("{0} exportiert und am gewählten Speicherort abgelegt.", Convert.ToInt32(Result).SelectCaseNz("Die SEPA-Datei wurde", "Die SEPA-Dateien wurden")), MsgButtons.OK, MsgIcons.Information, MsgResult.None, null);
		}
	}
}

/// <summary>
/// Account details for display. The four Nutzungsart properties each test one flag of Nutzungsarten
/// and read false when it is null, so an account can report several usages at once.
/// </summary>
public class KontoViewModel : ViewModelBase
{
	public string Iban { get; set; }

	public string Inhaber { get; set; }

	public string Kontobezeichnung { get; set; }

	public BankverbindungNutzungsart? Nutzungsarten { get; set; }

	public bool NutzungsartPrimär
	{
		get
		{
			if (Nutzungsarten.HasValue)
			{
				return Nutzungsarten.Value.HasFlag(BankverbindungNutzungsart.Primär);
			}
			return false;
		}
	}

	public bool NutzungsartGutschriften
	{
		get
		{
			if (Nutzungsarten.HasValue)
			{
				return Nutzungsarten.Value.HasFlag(BankverbindungNutzungsart.SepaGutschriften);
			}
			return false;
		}
	}

	public bool NutzungsartLastschriften
	{
		get
		{
			if (Nutzungsarten.HasValue)
			{
				return Nutzungsarten.Value.HasFlag(BankverbindungNutzungsart.SepaLastschriften);
			}
			return false;
		}
	}

	public bool NutzungsartSonst
	{
		get
		{
			if (Nutzungsarten.HasValue)
			{
				return Nutzungsarten.Value.HasFlag(BankverbindungNutzungsart.Sonstige);
			}
			return false;
		}
	}

	public bool SepaLastschriftMandant { get; set; }

	public int ID { get; set; }

	public string Bic { get; set; }

	public string Bankname { get; set; }

	public DateTime? SepaLastschriftmandatDatum { get; set; }

	public int? Mandatsart { get; set; }

	public int? Ausführungsmodalität { get; set; }

	public string DisplayName { get; set; }

	protected override bool ChangeTrackingEnabled => false;

	public KontoViewModel()
	{
	}
}
