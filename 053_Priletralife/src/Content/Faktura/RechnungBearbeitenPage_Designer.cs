/*
 * Code-behind for a page that edits one invoice, identified by an ID taken from either an
 * InvoiceViewModel or a plain integer. It fills the action menu with view model commands plus the
 * close, unlock and participant-list entries. Loading and saving go to the view model. When either
 * fails, a dialog lets the user retry or give up.
 */
namespace Priletra.life.Content.Faktura;

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.Navigator;
using Priletra.life.Resources;

public partial class RechnungBearbeitenPage : BasePage
{
	/// <summary>
	/// Each command name packs an identifier, a German title and a German description, separated by
	/// pipes.
	/// </summary>
	public static RoutedCommand EditReceiptCommand = new RoutedCommand("EditReceiptCommand|Beleg bearbeiten|Ermöglicht das Bearbeiten der Belegangaben und Positionen.", typeof(RechnungBearbeitenPage));
	public static RoutedCommand EditPaymentCommand = new RoutedCommand("EditPaymentCommand|Zahlungen bearbeiten|Ermöglicht das Bearbeiten von Zahlungen in den Belegen wie z.B. Rechnungen.", typeof(RechnungBearbeitenPage));
	public static RoutedCommand UnlockCommand = new RoutedCommand("RE_UNLOCK|Beleg entsperren|Ermöglicht es, den verarbeiteten Beleg temporär zu entsperren. Dies dient ausschließlich der Fehlerkorrektur.", typeof(RechnungBearbeitenPage));

	private readonly RechnungBearbeitenPageViewModel ViewModel;
	private readonly int InvoiceId;

	public RechnungBearbeitenPage()
	{
		InitializeComponent();
		// The view model is read from the DataContext once InitializeComponent has run; a
		// DataContext of another type makes the cast throw.
		this.ViewModel = (RechnungBearbeitenPageViewModel) this.DataContext;
	}

	/// <summary>
	/// Chains to the parameterless constructor so the view model is bound before the ID is stored
	/// for loading and for the participant tab.
	/// </summary>
	public RechnungBearbeitenPage(InvoiceViewModel Invoice) : this()
	{
		this.InvoiceId = Invoice.ID;
	}

	public RechnungBearbeitenPage(int InvoiceId) : this()
	{
		this.InvoiceId = InvoiceId;
	}

	/// <summary>
	/// Returns None whatever the page name or guard flag.
	/// </summary>
	public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
	{
		return PageRightZuständigkeitart.None;
	}

	public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
	{
		return PageRightZuständigkeitart.None;
	}

	protected override void ActivateActionMenu()
	{
		base.AddMenuItem(this.CloseAndSaveActionMenu, "Schließen", BasePageCore.Icons.Close, false, BasePageCore.IconColors.Default, BasePageCore.IconColors.White, false);
		base.AddMenuItem(UnlockCommand, "Vorgang entsperren", BasePageCore.Icons.Unlock, true, BasePageCore.IconColors.Orange, BasePageCore.IconColors.White, false);
		base.AddMenuItem(this.ViewModel.NavigateCommand, "DEFAULTTEXTS", "Standard-Vorgangsdaten bearbeiten", BasePageCore.Icons.Edit, true, BasePageCore.IconColors.Blue, BasePageCore.IconColors.White, false);
		base.AddMenuItem(this.ViewModel.NavigateCommand, "ZAHLUNGEBEDINGUNGEN", "Zahlungsbedingungen bearbeiten", BasePageCore.Icons.Edit, false, BasePageCore.IconColors.Blue, BasePageCore.IconColors.White, false);
		base.AddMenuItem(this.ViewModel.ActionCommand, "ReceiptCancel", "Beleg stornieren", BasePageCore.Icons.Cancel, true, BasePageCore.IconColors.Red, BasePageCore.IconColors.White, false);
		base.AddMenuItem(this.ViewModel.ActionCommand, "ReceiptDelete", "Beleg löschen", BasePageCore.Icons.Delete, false, BasePageCore.IconColors.Red, BasePageCore.IconColors.White, false);
		// The Tn menu entry is added only when the seltania module is licensed.
		if (Licensing.IsLicensed(Licensing.Modules.seltania))
		{
			base.AddMenuItem(this.ListTnData, "Berechnete Tn anzeigen", BasePageCore.Icons.Edit, true, BasePageCore.IconColors.Blue, BasePageCore.IconColors.White, false);
		}
	}

	/// <summary>
	/// Opens the participants counted for the receipt's positions in a tab of their own.
	/// </summary>
	private void ListTnData(object sender, RoutedEventArgs e)
	{
		// Each call opens a new tab, passing the invoice ID as the argument.
		Priletra.life.Navigation.NavigationProvider.NavigateToPage<RechnungBerechneteTnPage>("Berechnete Tn", PageManager.NewTabOption.AlwaysNewTab, InvoiceId);
	}

	private void UnlockCommandExecuted(object sender, ExecutedRoutedEventArgs e)
	{
		// Repeated execution toggles the read-only override back and forth.
		this.ViewModel.ToggleOverrideIsReadOnly();
	}

	private void UnlockCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
	{
		e.CanExecute = true;
	}

	protected override void Clear()
	{
		// The view model is unlocked before the base class clears the page.
		this.ViewModel.Unlock();
		base.Clear();
	}

	protected override bool LoadDataAsyncBegin(object Argument)
	{
		// Loading happens here on the view model and always reports success; LoadDataAsync returns
		// null, so the completion step receives no loaded data.
		this.ViewModel.LoadData(new LoadEventMessage("RechnungBearbeitenPage", LoadReasons.Edit, this.InvoiceId));
		return true;
	}

	protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
	{
		return null;
	}

	protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
	{
	}

	protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
	{
		if (Exception != null)
		{
			MsgResult result = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception);
			// Only Retry returns false; any other answer, or no exception at all, returns true.
			if (result == MsgResult.Retry)
			{
				return false;
			}
		}
		return true;
	}

	protected override bool SaveData(bool Cancel, bool Closing = false)
	{
		// Repeats the save until it succeeds or the user answers Ignore or Cancel.
		while (true)
		{
			try
			{
				// With Cancel set, nothing is saved and the method returns true.
				if (!Cancel)
				{
					this.ViewModel.SaveCurrentView();
					// After a save, the invoicing page is flagged to reload so it shows the
					// changed invoice.
					BasePage.MustReload(typeof(FakturierungPage), null);
				}
				return true;
			}
			catch (Exception ex)
			{
				// Any answer other than Ignore or Cancel, including Retry, leaves the switch and
				// tries the save again.
				switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex))
				{
					case MsgResult.Ignore:
						return true;
					case MsgResult.Cancel:
						return false;
				}
			}
		}
	}

	/// <summary>
	/// Printing is a no-op for this page.
	/// </summary>
	public override void Print(bool Preview, bool Design)
	{
	}
}
