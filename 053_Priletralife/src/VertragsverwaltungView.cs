using Raldero.Components;
using Raldero.Components.UI;
using Priletra.life.Images;

using System;
using System.Collections.Generic;
using System.Linq;


namespace Priletra.life {

	/// <summary>
	/// View model for the contract page; the full list lives privately and views bind to the
	/// filtered VerträgeInView projection.
	/// </summary>
	public class VerträgePageViewModel : ViewModelBase {

		public System.Collections.ObjectModel.ObservableCollection<VertragViewModel> SelectedItems { get; private set; } = [];
		private readonly System.Collections.Generic.List<VertragViewModel> Verträge = [];
		public System.Collections.ObjectModel.ObservableCollection<FilterFeldColumn> Merkmale { get; private set; } = [];

		public CleverReachViewModel<Pages.Verträge_und_Support.Vertragsverwaltung.CrRecieverModel> CleverReachVM { get; set; } = new();

		private bool _ShowExpiredVerträge;
		public bool ShowExpiredVerträge {
			get => _ShowExpiredVerträge;
			set {
				_ShowExpiredVerträge = value;
				// VerträgeInView depends on this flag, so its change must be announced too.
				Changed(nameof(VerträgeInView));
				Changed(nameof(ShowExpiredVerträge));
			}
		}
		/// <summary>
		/// Builds a new list on every read, so views see additions only after a Changed
		/// notification. Contracts with no end date never expire; one ending exactly now still
		/// counts as current.
		/// </summary>
		public List<VertragViewModel> VerträgeInView
			=> ShowExpiredVerträge ? Verträge.ToList() : Verträge.Where(x => x.Vertragszeitraum.Bis == null || x.Vertragszeitraum.Bis.Value >= DateTime.Now).ToList();

		private VertragViewModel _SelectedEntry;
		public VertragViewModel SelectedEntry {
			get => _SelectedEntry;
			set {
				_SelectedEntry = value;
				Changed(nameof(SelectedEntry));
			}
		}

		public void ClearVerträge() {
			Verträge.Clear();
			Changed(nameof(VerträgeInView));
		}

		public void AddVertrag(VertragViewModel Entry) {
			Verträge.Add(Entry);
			Changed(nameof(VerträgeInView));
		}

		/// <summary>
		/// One notification for the whole batch instead of one per contract.
		/// </summary>
		public void AddVerträge(IEnumerable<VertragViewModel> Entrys) {
			Verträge.AddRange(Entrys);
			Changed(nameof(VerträgeInView));


		}

		public void RemoveVertrag(VertragViewModel Entry) {
			Verträge.Remove(Entry);
			Changed(nameof(VerträgeInView));
		}

		protected override bool ChangeTrackingEnabled => false;
	}

	public static class VerträgeCleverReach {
		/// <summary>
		/// The contracts' info-mail contacts as the mailing's recipients (name, address and mail of
		/// the contact, customer and contract number); contracts without an info mail are left out.
		/// </summary>
		public static System.Threading.Tasks.Task LoadReceiverAsync(this CleverReachViewModel<Pages.Verträge_und_Support.Vertragsverwaltung.CrRecieverModel> CleverReach, IEnumerable<VertragViewModel> Verträge) {
			CleverReach.ReceiverSource = Verträge.Where(v => !string.IsNullOrWhiteSpace(v.InfoMail)).Select(v => new Pages.Verträge_und_Support.Vertragsverwaltung.CrRecieverModel {
				EmailAddress = v.InfoMail, Salutation = v.InfoName?.Anrede, Title = v.InfoName?.Titel, Firstname = v.InfoName?.Vorname, Lastname = v.InfoName?.Nachname,
				Zip = v.InfoAdresse?.Plz, City = v.InfoAdresse?.Ort, Company = v.KundeAnzeigename, Kundennummer = v.Kundennummer, VNr = v.VertragsNrV,
			}).ToArray();
			return System.Threading.Tasks.Task.CompletedTask;
		}
	}
}
