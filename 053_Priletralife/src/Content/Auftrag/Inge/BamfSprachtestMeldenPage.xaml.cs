/*
 * Page for reporting a BAMF language test for the active order. The constructor creates the view
 * model and sets it as DataContext. Before any loading, the page checks that the order's type
 * supports InGe; if it does not, the page closes itself, and otherwise the view model is
 * initialized with the load argument. The background-load hooks do no work: LoadDataAsync returns
 * null and the partial and complete hooks are empty or return true.
 */
using System.ComponentModel;
using System.Linq;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Attributes;
using Raldero.bamf.inge;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;
namespace Priletra.life.Content.Auftrag.InGe;

/// <summary>
/// Interaktionslogik für BamfSprachtestMeldenPage.xaml
/// </summary>
[Permission("AuftraegeBearbeitenBamfSprachtestMeldenPage")]
public partial class BamfSprachtestMeldenPage : BasePage {
	private readonly BamfSprachtestMeldenPageViewModel ViewModel;

	public BamfSprachtestMeldenPage() : base() {
		ViewModel = new BamfSprachtestMeldenPageViewModel();
		DataContext = ViewModel;
		InitializeComponent();
	}

	protected override bool LoadDataAsyncBegin(object Argument) {
		var auftragId = AuftragContainer.AktivAuftragID;
		// Checks with one database query that an order with AktivAuftragID exists and that its
		// type has InGeUnterstuetzung; a missing order also fails the check.
		if( !db.Auftraege.Any(a => a.ID == auftragId && a.Typ.InGeUnterstuetzung) ) {
			Msg.Show("InGe-Online", "Der Auftrag ist kein Integrationskurs", "Die BAMF-Kursdaten werden bei dem aktuellen Auftragstyp nicht unterstützt. Falls Sie die BAMF-Kursdaten dennoch nutzen wollen, bedarf es einer Änderung des Auftragstyps.");
			base.ClosePage(false);
			return true;
		}

		ViewModel.Initialize(Argument);
		return true;
	}
	protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close) {
		return null;
	}


	protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded) {

	}


	protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, System.Exception Exception, bool Canceled) {

		return true;
	}


	protected override bool SaveData(bool cancel, bool closing = false) {
		while( true ) {
			ViewModel.ClearBusy();
			try {
				ViewModel.ClearBusy();
				return true;
			} catch( System.Exception ex ) {
				ViewModel.ClearBusy();
				// Retry falls to the default case and runs the loop again; Ignore reports success
				// and Cancel reports failure to the caller.
				switch( Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.CancelRetryIgnore, MsgIcons.Error, MsgResult.Cancel, ex) ) {
				case MsgResult.Ignore:
					return true;
				case MsgResult.Cancel:
					return false;
				default:
					continue;
				}
			}
		}
	}

}
