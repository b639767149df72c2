/*
 * Rebuilds a measure page's participant list and event outbox, and derives a participation's
 * CoSach status from its event names. LadeTeilnehmerAsync gets participants either from the cached
 * participant pool, reloading them on a worker task and querying the EMAW database, or from the
 * page's current participants. It then refills the shared Teilnehmer, PostausgangEreignisse and
 * MassnahmeEreignisse collections, merges back participation data already marked as sent, and
 * restores the earlier selection. vm2dyn maps the first value set of a participant's first data
 * entry to a new participation view model. Many steps check IsDisposed and stop once the page is
 * disposed.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static Priletra.life.Security.Common.Interfaces.IRole;
using BelveNor.EmawSim.Enumerationen;
using System.Threading.Tasks;
using DevExpress.Mvvm.Native;
using BelveNor.EmawSim.Views;
using BelveNor.EmawSim.PageParameter;
using BelveNor.Services.PageNavigatorModule.Page;
using Priletra.Resources;

namespace BelveNor.EmawSim.ViewModels {

	public partial class MassnahmePageViewModel : PageViewModelBase<MassnahmePageView, MassnahmeParameter> {

		/// <summary>
		/// Nothing is loaded after disposal. The selection is saved and restored only on the
		/// PreCacheDb path; otherwise LastId, LastDataId and LastEreignisId stay null.
		/// </summary>
		private async Task LadeTeilnehmerAsync(bool deleteRemote, bool reload) {

			if (IsDisposed)
				return;

			// Parameter is read once here, so the KeepNew flags used after the awaited task come
			// from this same object.
			var parameter = Parameter;

			List<TeilnehmerViewModel> TeilnehmerList;
			EmawEreignisViewModel[] EreignisseOhneQuittung = null;
			EmawEreignisViewModel[] Ereignisse = null;

			int? LastId = null;
			Guid? LastDataId = null;
			Guid? LastEreignisId = null;

			if (PreCacheDb) {


				// Distinct ids ensure each participant of this measure is queued once, even if the
				// pool holds several entries for it.
				var TeilnehmerIds = Basisdiagnose.AlleTeilnehmer.Where(x => x.MassnahmenID == Parameter.Massnahme.Id).Select(x => x.Id).Distinct().ToArray();


				// The client cache is cleared only on an explicit reload, so the loads below do
				// not reuse cached results.
				if (reload)
					DyClient.ClearCache();

				LastId = SelectedTn?.Id;
				LastDataId = SelectedTn?.SelectedData?.Daten.Kundendaten.CoSachID;
				LastEreignisId = SelectedEreignis?.EreignisCoSachId;

				// Only pool entries whose plan is this measure's Daten are queued; ids without
				// such an entry are dropped.
				var needLoad = new List<TraegerEmawSimStart>(TeilnehmerIds.Length);

				foreach (var id in TeilnehmerIds) {
					var st = Basisdiagnose.AlleTeilnehmer.FirstOrDefault(x => x.Id == id && x.Massnahmenplan == Parameter.Massnahme.Daten);

					if (st == null)
						continue;

					needLoad.Add(st);
				}

				// TeilnehmerList is built index for index with needLoad; the worker loop relies on
				// this to replace entry i with the reloaded participant i.
				TeilnehmerList = new List<TeilnehmerViewModel>(needLoad.Count);

				for (int i = 0; i < needLoad.Count; i++) {
					if (IsDisposed)
						break;

					var st = needLoad[i];
					TeilnehmerList.Add(new TeilnehmerViewModel(this, st));
				}

				// The synchronous lambda runs off the UI thread, and the await resumes only after
				// the whole lambda has finished.
				await Task.Factory.StartNew(() => {

					if (IsDisposed)
						return;

					using (var db = new Priletra.emaw.Core.Model.Databases.emaw03_1008004.EmawEntities()) {
						// The selected participant is looked up again in the database; if it is
						// gone, LastId is cleared so the later restore does not select it.
						var Teilnehmer = SelectedTn?.Tn.TeilnehmerEmawStart;

						if (Teilnehmer == null)
							LastId = null;
						else if (Teilnehmer.Id > 0) {
							var dbTeilnehmer = db.EmawSimStart.Include(nameof(EmawSimStart.MassnahmenplanEmaw.BandhistorieEmaw)).AsNoTracking().FirstOrDefault(x => x.Id == Teilnehmer.Id);

							Teilnehmer = dbTeilnehmer?.TeilnehmerEmawStart;

							if (Teilnehmer == null)
								LastId = null;
						}

						// The remembered data entry is kept only if the participant still has data
						// with that CoSach id.
						if (Teilnehmer != null) {
							var data = Teilnehmer.Daten.FirstOrDefault(x => x.Kundendaten.CoSachID == LastDataId);

							if (data == null)
								LastDataId = null;
						}


						// These are the measure's events that have no CoSach id yet; they go into
						// MassnahmeEreignisse.
						Ereignisse = db.EmawEreignisse.Include(nameof(EmawEreignis.MassnahmenplanEmaw.BandhistorieEmaw)).AsNoTracking().Where(x => x.ProviderMassnahmeId == Parameter.Massnahme.RemoteParsedId && !x.EreignisCoSachId.HasValue).Select(x => x.TmpID).ToArray();
						// These events either have no CoSach id or have one whose sync-transfer
						// time is still null; they refill the outbox.
						EreignisseOhneQuittung = db.EmawEreignisse.Include(nameof(EmawEreignis.MassnahmenplanEmaw.BandhistorieEmaw)).AsNoTracking().Where(x => x.ProviderMassnahmeId == Parameter.Massnahme.RemoteParsedId && (!x.EreignisCoSachId.HasValue || x.CoSachEmawEreignis.SyncUebertragenAm == null)).Select(x => x.TmpID).ToArray().Select(x => new EmawEreignisViewModel(x)).ToArray();
					}


					Log.Debug("Lade CoSach-Ereignisse...", "OnLoadingAsync", PathHelper.Massnahme);

					if (IsDisposed)
						return;

					for (int i = 0; i < needLoad.Count; i++) {
						// Each entry is fetched from the pool again, because the pool may have
						// changed since the list was built.
						needLoad[i] = Basisdiagnose.AlleTeilnehmer.FirstOrDefault(x => x.Id == needLoad[i].Id && x.Massnahmenplan == Parameter.Massnahme.Daten);

						if (needLoad[i] == null)
							continue;

						needLoad[i].Load(0);

						if (IsDisposed)
							return;

						// A participant without start data keeps the view model created before the
						// task.
						if (needLoad[i].TeilnehmerEmawStart == null)
							continue;

						TeilnehmerList[i] = new TeilnehmerViewModel(this, needLoad[i]);

						// The participation with the latest SortDate is the only one allowed to
						// close the controller node below.
						var TeilnAnfrage = TeilnehmerList[i].Tn.EmawTeilnahmeDaten.OrderByDescending(x => x.SortDate).FirstOrDefault();

						foreach (var teilnahme in TeilnehmerList[i].Tn.EmawTeilnahmeDaten) {
							if (IsDisposed)
								return;

							// A missing registration is taken from the registration responses
							// whose event CoSach id matches this participation's CoSach id.
							if (teilnahme.CoSachAnmeldung == null) {
								teilnahme.CoSachAnmeldung = TeilnehmerList[i].Tn.TeilnahmeEmawAnmeldungRueckmeldung?.Where(x => x.Ereignis.EreignisCoSachId == teilnahme.Daten.Kundendaten.CoSachID).Select(y => new Ereignis(y.Ereignis)).FirstOrDefault();

								Log.Debug($"Setze CoSach-Anmedung, {TeilnehmerList[i].LangName} {teilnahme.Daten.Kundendaten.ToString()}", "OnLoadingAsync", PathHelper.Massnahme);
							}

							// A deletion state on the newest participation moves the controller to
							// Done, but only when its status is still below Done.
							if (teilnahme.TeilnehmerEmawDaten.LocalWert == ParticipationStateWert.LoeschungGAD && TeilnAnfrage == teilnahme) {
								var ctrStatus = Parameter.Massnahme.MassnahmeLokal.Controller.Status;

								if (ctrStatus < ProcessState.Done)
									Parameter.Massnahme.MassnahmeLokal.Controller.BeendeKnotenStatus(ProcessState.Done);
							}


							// The first stored event whose remote value differs from the current
							// local state is deleted. The lock keeps the event list from being
							// read while another thread changes it.
							var s = teilnahme.TeilnehmerEmawDaten.LocalWert.ToDyn();
							Ereignis? zuLoeschendesEreignis;
							lock (teilnahme) {
								zuLoeschendesEreignis = teilnahme.Ereignisse.Where(x => x.ToRemoteWert != s).FirstOrDefault();
							}

							if (zuLoeschendesEreignis != null)
								DelEreigEmaw(zuLoeschendesEreignis);

							if (IsDisposed)
								return;

						}

						UpdateAnmeldenEreignisAsync(TeilnehmerList[i].Tn);
					}

				});

			} else {
				// Without the cache, the existing participant view models are reloaded in place
				// and reused.
				TeilnehmerList = Teilnehmer.ToList();

				foreach (var vm in TeilnehmerList) {
					vm.Load(0);
				}

				using (var db = new Priletra.emaw.Core.Model.Databases.emaw03_1008004.EmawEntities()) {
					Ereignisse = db.EmawEreignisse.AsNoTracking().Where(x => x.ProviderMassnahmeId == Parameter.Massnahme.RemoteParsedId && !x.EreignisCoSachId.HasValue).Select(x => x.TmpID).ToArray();
					EreignisseOhneQuittung = db.EmawEreignisse.AsNoTracking().Where(x => x.ProviderMassnahmeId == Parameter.Massnahme.RemoteParsedId && (!x.EreignisCoSachId.HasValue || x.CoSachEmawEreignis.SyncUebertragenAm == null)).Select(x => x.TmpID).ToArray().Select(x => new EmawEreignisViewModel(x)).ToArray();
				}
			}

			if (IsDisposed)
				return;

			Log.Debug("Lade Synchron...", "OnLoadingAsync");

			// Sent participation data is captured from the old participants before Teilnehmer is
			// cleared. ENeedEreignisAmeldung is the subset that has no events yet.
			var EAmeldung = Teilnehmer.SelectMany(tn => tn.Daten).Where(x => x.SvGesendet).ToArray();
			var ENeedEreignisAmeldung = EAmeldung.Where(tn => tn.Ereignisse.Count == 0).ToArray();

			Teilnehmer.Clear();

			lock (PostausgangEreignisse) {
				// Acknowledgement flag and error text are saved per CoSach id before the outbox is
				// rebuilt and copied back onto the reloaded events below; events without a CoSach
				// id are skipped and the first event per CoSach id is kept.
				var ereigCoSachStates = PostausgangEreignisse.Where(x => x.EreignisCoSachId.HasValue).GroupBy(x => x.EreignisCoSachId.Value).ToDictionary(g => g.Key, g => (SetQuittung: g.First().SetQuittung, ErrorText: g.First().ErrorText));

				// With KeepNewEreignisse, only filled events that are not being sent, need no
				// acknowledgement and have no text input are removed. Events still in use survive
				// the rebuild.
				if (parameter.KeepNewEreignisse) {
					foreach (var x in PostausgangEreignisse.Where(x => x.NotEmpty && !x.InSendung && !x.NeedQuittung && x.TextInput.Count == 0).ToArray())
						PostausgangEreignisse.Remove(x);

					foreach (var x in MassnahmeEreignisse.Where(x => x.NotEmpty && !x.InSendung && !x.NeedQuittung && x.TextInput.Count == 0).ToArray())
						MassnahmeEreignisse.Remove(x);
				} else {
					PostausgangEreignisse.Clear();
					MassnahmeEreignisse.Clear();
				}

				PostausgangEreignisse.AddRange(EreignisseOhneQuittung);

				// Es gab ein Problem ber Ereignisse im PostausgangEreignisse mit dem selben UpdateDst. in dem einen wurde eine CoSachId zugewiesen und den anderen nicht,
				// so dass der eine der andere Zeitnah änderen konnte. Dieser Code ändert dies wieder.
				foreach (var e in PostausgangEreignisse) {
					if (e.EreignisCoSachId != null && ereigCoSachStates.ContainsKey(e.EreignisCoSachId.Value)) {
						e.SetQuittung = ereigCoSachStates[e.EreignisCoSachId.Value].SetQuittung;
						e.ErrorText = ereigCoSachStates[e.EreignisCoSachId.Value].ErrorText;
					}
				}
			}

			// Ereignisse is null only if the worker returned early on disposal. In that case the
			// IsDisposed check above has already left the method.
			MassnahmeEreignisse.AddRange(Ereignisse);

			Teilnehmer.AddRange(TeilnehmerList);

			// Without KeepNewTn, only sent data without events is merged back. With it, all sent
			// data is merged.
			foreach (var tn in !parameter.KeepNewTn ? ENeedEreignisAmeldung : EAmeldung) {
				// A reset can happen only when KeepNewTn is set and KeepNewEreignisse is not.
				// Example: sent data with two events goes back to Erstellt with an empty event
				// list, while sent data with no events is left unchanged.
				if (!parameter.KeepNewEreignisse && !ENeedEreignisAmeldung.Contains(tn)) {
					tn.SvGesendet = false;
					tn.CoSachStatus = CoSachStatus.Erstellt;
					tn.Ereignisse.Clear();
				}

				// Data from a participant with a positive id goes first into the reloaded
				// participant with the same id, unless that participant already holds the same
				// CoSach id.
				if (tn.Tn.Id > 0) {
					var changeTn = Teilnehmer.FirstOrDefault(t => t.Id == tn.Tn.Id);

					if (changeTn != null) {
						if (!changeTn.Daten.All(d => d.Daten.Kundendaten.CoSachID != tn.Daten.Kundendaten.CoSachID))
							continue;

						changeTn.Daten.Insert(0, tn);

						continue;
					}
				}

				// Other data is merged only if no participant has its CoSach id. It goes to a
				// participant that shares any CoSach id with its owner; otherwise the old owner is
				// added as a separate participant.
				var tnNeed = !Teilnehmer.Any(t => t.Daten.Any(d => d.Daten.Kundendaten.CoSachID == tn.Daten.Kundendaten.CoSachID));

				if (tnNeed) {
					var findTn = Teilnehmer.FirstOrDefault(t => t.Daten.Any(d1 => tn.Tn.Daten.Any(d2 => d1.Daten.Kundendaten.CoSachID == d2.Daten.Kundendaten.CoSachID)));

					if (findTn != null) {
						findTn.Daten.Insert(0, tn);
					} else {
						Teilnehmer.Add(tn.Tn);
					}

				}
			}

			if (LastId.HasValue) {
				SelectedTn = Teilnehmer.FirstOrDefault(tn => tn.Id == LastId.Value);

				if (SelectedTn != null && LastDataId.HasValue) {
					SelectedTn.SelectedData = SelectedTn.Daten.FirstOrDefault(tn => tn.Daten.Kundendaten.CoSachID == LastDataId.Value);

					var Id = LastEreignisId;

					// The saved event is looked for in the participant's data only when it is not
					// among the measure-level events. If the data has no event list yet, the id is
					// stored for later selection.
					if (SelectedTn.SelectedData != null && Id.HasValue && MassnahmeEreignisse.All(e => e.EreignisCoSachId != Id)) {
						if (SelectedTn.SelectedData.Ereignisse != null)
							SelectedEreignis = SelectedTn.SelectedData.Ereignisse.FirstOrDefault(e => e.EreignisCoSachId == Id);
						else
							SelectedTn.SelectedData.SelectEreignisId = Id;

						// Id is a copy of LastEreignisId, so this always clears it and prevents
						// the measure-level selection below.
						if (Id == LastEreignisId)
							LastEreignisId = null;
					}
				}
			}


			// The measure-level event is selected later through the UI dispatcher.
			if (LastEreignisId.HasValue) {
				Application.Current.Dispatcher.BeginInvoke(() => {
					SelectedEreignis = MassnahmeEreignisse.FirstOrDefault(e => e.EreignisCoSachId == LastEreignisId);
				});
			}

			RaisePossibleEreignisseChange();

			Log.Debug("Lade Synchron done...", "OnLoadingAsync");
		}

		/// <summary>
		/// Throws if the view model has no data entry or the first entry has no value set, because
		/// First() is used on both.
		/// </summary>
		private EmawTeilnahmeViewModel vm2dyn(TeilnehmerViewModel vm) {
			var valuse = vm.Daten.First().KundenValueSets.First();

			var Ereignisse = valuse.ereignisse;

			// Distinct remote event names are used for the name checks, while the raw list keeps
			// IDs and RefIDs for the confirmation check.
			var ereignisse = Ereignisse.Select(x => x.ToRemoteWert).Distinct().ToArray();
			EmawTeilnahmeViewModel r;

			var (Massnahme, Ziel, Zeitraum, Status) = valuse.teilnehmerDaten;

			r = new EmawTeilnahmeViewModel(vm, Massnahme, Parameter.Massnahme, Ziel, Zeitraum, (Raldero.Types.Enums.TeilnahmestatusBase)Status.Value, valuse.data) { SvGesendet = ereignisse.Contains("SVAnmeldung") };

			// Only the first matching branch sets the status. Example: names {AnmeldungKontakt,
			// Eintritt} give Abschluss, because Eintritt is tested before the registration names.
			if (ereignisse.Contains("AGHMitteilungLoeschungTeilnehmer")) {
				r.CoSachStatus = Enumerationen.CoSachStatus.Geloescht;
			} else if (Ereignisse.Any(e => e.ToRemoteWert == "AGHBestaetigung" && e.RefID != null && Ereignisse.Any(e2 => e.RefID.Value == e2.ID && (e2.ToRemoteWert == "AGHAbsageTraeger" || e2.ToRemoteWert == "AGHNichtantrittVonTraeger")))) {
				r.CoSachStatus = Enumerationen.CoSachStatus.Abbruch;
			} else if (ereignisse.Contains("Nichtantritt") || ereignisse.Contains("AGHAbsageTraeger")) {
				r.CoSachStatus = Enumerationen.CoSachStatus.Unterbrechung;
			} else if (ereignisse.Contains("RueckmeldungKontakt") && Status != 4 && Status != 0) {
				r.CoSachStatus = Enumerationen.CoSachStatus.Unterbrechung;
			} else if (ereignisse.Any(e => e.StartsWith("Austritt")) || ereignisse.Contains("AGHAustrittVorzeitigVonJC") || ereignisse.Contains("AGHAbsageAA") || ereignisse.Contains("AGHBestaetigungAustritt")) {
				r.CoSachStatus = Enumerationen.CoSachStatus.Abbruch;
			} else if (ereignisse.Contains("Eintritt") || ereignisse.Contains("AGHZusageAA")) {
				r.CoSachStatus = Enumerationen.CoSachStatus.Abschluss;
			} else if (ereignisse.Any(e => e.StartsWith("Anmeldung") && e != "AnmeldungKontakt") || ereignisse.Contains("AGHZusageTraeger")) {
				r.CoSachStatus = Enumerationen.CoSachStatus.Vermittlung;
			} else if (ereignisse.Contains("AnmeldungKontakt") || ereignisse.Contains("AGHAnmeldung")) {
				r.CoSachStatus = Enumerationen.CoSachStatus.Anmeldung;
			} else {
				r.CoSachStatus = Enumerationen.CoSachStatus.Erstellt;
			}

			r.AghProgramm = valuse.teilnehmerDaten.agHProgramm;
			// Missing weekly hours and travel costs are filled with random values from
			// TeilnehmerViewModel.
			r.AghWochenstunden = (decimal?)valuse.teilnehmerDaten.agHWochenstunden ?? TeilnehmerViewModel.Random_AGHStunden();

			// Both null and 0 fall back to the page's MnAghMae value. Example: agHMae null gives
			// GetValueOrDefault 0, so MnAghMae.Value is used.
			r.AghMae = valuse.teilnehmerDaten.agHMae.GetValueOrDefault() == 0.0M ? Parameter.MnAghMae.Value : valuse.teilnehmerDaten.agHMae.GetValueOrDefault();
			r.AghFahrkosten = (decimal)(valuse.teilnehmerDaten.agHFahrkosten ?? TeilnehmerViewModel.Random_AGHFahrkosten());

			return r;
		}
	}
}
