/*
 * Specialises the Tätigkeiten data controller for an overview in either Personen or Kontakt mode.
 * The mode, fixed at construction, adjusts the edit view models produced by the base class and
 * prefills new items.
 */
using System;
using System.Threading.Tasks;

using Priletra.life.Content.Doku.Praktika.Models;
using Priletra.life.Content.Doku.Praktika.ViewModels;
using Raldero.Types.Enums;

using Raldero.Infrastructure;
using Raldero.Types.SortFilter;
using Raldero.Infrastructure.Logging;
using Ql.DataAccess.Federation;
using DevExpress.Mvvm;
using System.Windows;
using Microsoft.Extensions.Logging;

namespace Priletra.life.Content.Doku.Praktika.Controller {
	public class TätigkeitenOverviewDataController : TätigkeitenDataController {

		/// <summary>
		/// Set once by the constructor and only read afterwards.
		/// </summary>
		private TätigkeitenOverviewMode OverviewMode { get; set; }

		public TätigkeitenOverviewDataController(TätigkeitenOverviewMode overviewMode, Func<IDialogService> getDialogAction)
			: base(null, getDialogAction) {

			OverviewMode = overviewMode;
		}

		/// <summary>
		/// Personen: participation picker shown, editable only for unsaved items (Id 0). Kontakt:
		/// participation picker editable, contact picker locked. Other modes keep the base
		/// settings.
		/// </summary>
		internal override async Task<TätigkeitEditViewModel?> CreateEditItem(TätigkeitViewModel item) {
			var result = await base.CreateEditItem(item);

			if (OverviewMode is TätigkeitenOverviewMode.Personen) {
				result.ShowTnvSelection = true;
				result.IsTnvSelectionEnabled = item.Id == 0;
			}
			else if (OverviewMode is TätigkeitenOverviewMode.Kontakt) {
				result.ShowTnvSelection = true;
				result.IsTnvSelectionEnabled = true;
				result.IsContactSelectionEnabled = false;
			}

			return result;
		}

		internal override async Task<TätigkeitViewModel> CreateNewItemAsync(TätigkeitViewModel? template, object? parameter = null) {
			var result = await base.CreateNewItemAsync(template, parameter);

			// Prefilling runs only without a template; copied items keep their template values.
			// Personen uses the active registration's ID if one exists; Kontakt uses
			// CurrentContactId.
			if (template == null) {
				if (OverviewMode is TätigkeitenOverviewMode.Personen) {
					if (MainModule.TeilnehmerOperations.HasActiveRegistration) {
						result.TeilnahmeverlaufId = MainModule.TeilnehmerOperations
							.GetActiveRegistration().ID;
					}
				}
				else if (OverviewMode is TätigkeitenOverviewMode.Kontakt) {
					result.BetriebId = this.CurrentContactId;

				}
			}

			return result;
		}
	}
}
