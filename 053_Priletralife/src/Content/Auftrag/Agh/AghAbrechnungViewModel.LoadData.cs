/*
 * Loads an AGH billing with its participant entries, checks those entries against each placement's
 * attendance and measure data for the billing month, and lets users edit one or several entries
 * through a dialog. BeginLoadDataAsync fetches everything through LoadDataAsync, builds one
 * AghAbrechnungenTnViewModel per entry, fills entries lacking monthly hours via UpdateTn and, if
 * the client setting asks for it, starts CheckAbrechnung. CheckAbrechnung runs LoadTnData through
 * RedirectToUiDispatcher and passes each result for this billing to AddValidateDiscrepancy.
 * AddValidateDiscrepancy collects these results in AnwesenheitDiscrepancies until there are as
 * many as entries, then shows one warning listing the failing entries. The context stored by
 * BeginLoadDataAsync is reused when that warning triggers UpdateTn, and edits pass through
 * CalcValues before each entry is saved with UpdateItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Components.Content.Personen.Models;
using Priletra.life.Components.Content.Teilnahmen.Models;
using Priletra.life.Components.Content.Teilnahmen.ViewModels;
using Priletra.life.Components.Dialogs;
using Priletra.life.Components.Threading;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Import.Inge;
using Priletra.Navigator;
using Raldero.Components.Dialogs;
using Raldero.Components.GridControl;
using Raldero.Components.Threading;
using Raldero.Infrastructure;
using Raldero.Types;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Auftrag.Agh;

public partial class AghAbrechnungViewModel : SingleDbDataItemViewModel<AghAbrechnungen>
{
    /// <summary>
    /// Called once per checked entry from CheckAbrechnung's callback. LoadTnData empties the list
    /// at the start of each check, so the warning appears once the count of collected helpers
    /// reaches the number of entries; for example, the third helper of a three-entry billing
    /// triggers it.
    /// </summary>
    public void AddValidateDiscrepancy(AghAbrechnungenTnViewModel.AnwesenheitDiscrepancyHelper Entry)
    {
        AnwesenheitDiscrepancies.Add(Entry);
        if (AnwesenheitDiscrepancies.Count == Einträge.Count)
        {
	        // For helpers built by LoadTnData, HasDiscrepancy is true exactly when ErrorState is
	        // not None.
	        var discrepancies = AnwesenheitDiscrepancies.Where(x => x.HasDiscrepancy || x.ErrorState != AghAbrechnungenTnViewModel.AnwesenheitDiscrepancyHelper.ErrorStates.None).ToArray();
	        
            if (discrepancies.Any())
            {
                var message = string.Empty;
                // Groups the failing entries by error state in enum order. Each group adds its
                // state's description, without the trailing period, as a heading, then one "-
                // name" line per participant; the message body uses <br/> and <u> markup.
                foreach (var group in discrepancies.Where(x => x.ErrorState != AghAbrechnungenTnViewModel.AnwesenheitDiscrepancyHelper.ErrorStates.None).OrderBy(x => x.ErrorState).ToArray().GroupBy(x => x.ErrorState, (x) => x))
                {
                    message += EnumHelper<AghAbrechnungenTnViewModel.AnwesenheitDiscrepancyHelper.ErrorStates>.GetDescription(group.Key).TrimEnd('.') + ":<br/>";
                    
                    foreach (var helper in group)
                    {
                        message += "- " + helper.TnName + "<br/>";
                    }
                }
                
                // The collected list is appended under the general hint, and OK is the default
                // result.
                switch (Msg.Show("AGH-Abrechnung", "Widersprüchliche oder fehlerhafte Daten",
			            "Es gibt Widersprüche zwischen der Abrechnung und den erfassten Daten (Anwesenheiten, Maßnahmedaten etc.).<br/>" +
			            "<br/>Prüfen Sie ggfs. die Angaben: 'Std./M', 'MaE/Stunde', 'AW-Tage', 'Urlaub', 'entschuldigt', 'unentschuldigt' und 'Tn-Tage'" +
			            " auf Richtigkeit. Betroffene Werte werden rot hervorgehoben, sofern vorhanden." +
			            "<br/><br/><u>Betroffene Einträge</u><br/>" + ((!string.IsNullOrEmpty(message)) ? message : ""),
			            new MsgCustomButtons(MsgButtons.OKCancel,
			                "Daten aktualisieren", "Ok"),
			            MsgIcons.Warning, MsgResult.OK))
                {
                    case MsgResult.OK :
                        // Refills every entry, not only those without monthly hours, from the
                        // current attendance data, using the context stored by BeginLoadDataAsync;
                        // nothing is saved here.
                        this.UpdateTn(db, false);
                        
                        break;
                }
            }
        }
    }



    /// <summary>
    /// Because this is async void, the caller cannot await it, and exceptions after the first
    /// await, including the ArgumentException below, are raised on the captured synchronization
    /// context instead of being returned. The context is kept for the later UpdateTn call from
    /// AddValidateDiscrepancy.
    /// </summary>
    public async void BeginLoadDataAsync(QlDataContext db)
    {
	    this.db = db;
			    
	    SetBusy("Abrechnung wird abgerufen...");
	    
	    var Data = await LoadDataAsync(db);
	    
	    OriginalItem = Data.AghAbrechnung;
	    
	    ReadValues(OriginalItem);
	    

	    // Two or more matching Merkmal ids stop the load; the join in LoadDataAsync matches
	    // placements against only the first id.
	    if (Data.ZahlungsweiseMerkmalId.Length > 1)
	    {
		    throw new ArgumentException(
			    "Zahlungsweise kann nicht ermittelt werden. Die Zahlungsweise wird dem weiteren Merkmal \"Zahlungsweise\" entnommen. Deshalb " +
			    @"darf nur ein Merkmal mit dem Feldnamen ""Zahlungsweise"" oder ""AGHZahlungsweise"" geben. Momentan ist mehr als ein solches " +
			    "Feld vorhanden. Korrigieren Sie diesen Fehler, bevor Sie fortfahren.");
	    }

	    // With no matching Merkmal, SingleOrDefault on the int array yields 0, so the property
	    // becomes 0 rather than null.
	    ZahlungsweiseMerkmalId = Data.ZahlungsweiseMerkmalId.SingleOrDefault();
	    
	    TnWithMerkmalZw = Data.TnWithMerkmalZw;
	    
	    // Each entry needs exactly one participant model with the same placement id, otherwise
	    // Single throws. The boolean tells whether that model's Id is among the ids with a credit
	    // bank account from GetUeberweisungTnIdsAsync.
	    Einträge = Data.AghAbrechnungenTn.Select(x => 
		    new AghAbrechnungenTnViewModel(
			    false,
			    x,
			    this,
			    Data.LoadedTnIds.Contains(Data.TnModels.Single(t => t.TnvId == x.TeilnahmeverlaufID).Id),
			    Data.TnModels.Single(t => t.TnvId == x.TeilnahmeverlaufID))).ToList();
	    
	    foreach (AghAbrechnungenTnViewModel item in Einträge)
	    {
		    // LoadDataAsync's left join yields a row for each billed placement, with a null
		    // payment type where none is recorded. Single throws where a placement has two
		    // recorded values for the field.
		    if (TnWithMerkmalZw.Any(x => x.TnvId == item.TnData.TnvId))
		    {
			    item.Zahlungsart = TnWithMerkmalZw.Single(x => x.TnvId == item.TnData.TnvId).zw;
		    }
	    }
	    
	    // On the first run only entries still without monthly hours are filled from attendance
	    // data, so figures already stored on the billing stay as they are.
	    this.UpdateTn(db, true);
	    
	    // When the client setting is off, no check runs here.
	    if (App.ClientDbSettings.AutoUpdateAghAbrechnungen)
	    {
		    this.CheckAbrechnung();
	    }
    }
    
    /// <summary>
    /// Überprüft die Anwesenheitsdaten
    /// </summary>
    private void CheckAbrechnung()
    {
	    // The alias is captured by the callback, which runs later on the dispatcher.
	    var TempViewModel = this;
	    SetBusy("Die Abrechnung wird überprüft...");
	    
	    // LoadTnData returns either the helper list or the caught exception as a plain object, so
	    // the callback branches on its runtime type.
	    RedirectToUiDispatcher.Start(LoadTnData,ReturnObj =>
	    {
		    if (ReturnObj is Exception ex)
		    {
			    // The dialog offers Retry or Cancel, defaults to Cancel and shows the exception's
			    // text.
			    switch (Msg.Show(Priletra.life.Resources.Strings.TopError,
				        "Fehler bei der Überprüfung",
				        "Es ist ein Fehler bei der Überprüfung der Abrechnung aufgetreten. " +
				        "Der folgende Fehlertext gibt evtl. Aufschluss über die Fehlerursache:", MsgButtons.RetryCancel,
				        MsgIcons.Error, MsgResult.Cancel, ex))
			    {
				    case MsgResult.Cancel:
					    this.ClearBusy();
					    return;
				    case MsgResult.Retry:
					    // Retry starts a whole new check; the busy indicator stays set until that
					    // run finishes.
					    CheckAbrechnung();
					    break;
			    }
			    
			    return;
		    }
		    
		    

		    // Any result that is not an Exception is taken as LoadTnData's list; the cast throws
		    // for other types.
		    foreach (AghAbrechnungenTnViewModel.AnwesenheitDiscrepancyHelper Helper in  (List<AghAbrechnungenTnViewModel.AnwesenheitDiscrepancyHelper>) ReturnObj)
          {
          	if (Helper.AbrechnungTnID != 0)
	            {
	              // Matches by the stored entry row id; SingleOrDefault throws if two entries
	              // share it.
	              var Entry = TempViewModel.Einträge.Where(x => x.OriginalItem.ID == Helper.AbrechnungTnID).SingleOrDefault();
	              if (Entry == null) break;

	              // Every matched entry receives the values read from attendance data, whether or
	              // not they differ, so they can be set beside the billed values.
	              Entry.DiscrepancyTnStundenMonatlich = Helper.TnStundenMonatlich;
	              Entry.DiscrepancyMaeProStunde = Helper.MaeProStunde;
	              Entry.DiscrepancyAnwesenheitstage = Helper.Anwesenheitstage;
	              Entry.DiscrepancyFehltageEntschuldigt = Helper.FehltageEntschuldigt;
	              Entry.DiscrepancyFehltageUnentschuldigt = Helper.FehltageUnentschuldigt;
	              Entry.DiscrepancyTeilnahmetage = Helper.Teilnahmetage;
	              Entry.DiscrepancyUrlaubstage = Helper.Urlaubstage;
	              Entry.DiscrepancyKalendertage = Helper.Kalendertage;
		      // Only helpers whose entry belongs to this billing count toward
		      // AddValidateDiscrepancy's total.
		      if (TempViewModel.Id == Entry.OriginalItem.AbrechnungID)
	              TempViewModel.AddValidateDiscrepancy(Helper);
				    
	            }

          }
		// Reached after the loop, also when no helper matched an entry.
		this.ClearBusy();
	    },TempViewModel, System.Windows.Threading.DispatcherPriority.Normal);
    }
	
    /// <summary>
    /// Pairs each billed placement id with its recorded payment-type text. "Ja" is stored as "Anm",
    /// and a placement without a value has null.
    /// </summary>
    public (int TnvId, string zw)[] TnWithMerkmalZw { get; set; }
    

    /// <summary>
    /// Id of the single payment-type Merkmal, or 0 when none exists, as set in BeginLoadDataAsync.
    /// </summary>
    public int? ZahlungsweiseMerkmalId { get; set; }
    
    /// <summary>
    /// Runs its queries in sequence on one context: the billing, its entries with models, the
    /// events, the payment-type Merkmal ids, each placement's payment type, and the participants
    /// with a credit account. It returns them as one tuple for BeginLoadDataAsync.
    /// </summary>
    private async Task<(AghAbrechnungen? AghAbrechnung, IEnumerable<AghAbrechnungenTn> AghAbrechnungenTn, AghAbrechnungenEreignisse[], AghTnModel[] TnModels, int[] LoadedTnIds, int[] ZahlungsweiseMerkmalId , (int TnvId, string zw)[] TnWithMerkmalZw)> LoadDataAsync(
	    QlDataContext db)
    {
	    var aghAbrechnung = await GetItemByIdAsync(db);
	    var aghAbrechnungenTnWithModels = await AghAbrechnungenTnModel.QueryByParentAsync(db, aghAbrechnung);
	    var aghAbrechnungenTn = aghAbrechnungenTnWithModels
		    .Select(x => x.entity);

	    var tilemonatAbDates = aghAbrechnungenTnWithModels.ToDictionary(x => x.entity.TeilnahmeverlaufID, x => x.model.Teilnahmezeitraum?.Von);
	    var bisDates = aghAbrechnungenTnWithModels.ToDictionary(x => x.entity.TeilnahmeverlaufID, x => x.model.Teilnahmezeitraum?.Bis);

	    // Ereignisse zu den Teilnehmern laden
	    // The billing's eM@w events (request, rejection, payment notice) come with the billing,
	    // in the order they were recorded.
	    var tilnahmemonatenAghEreignisse = aghAbrechnung?.Ereignisse.OrderBy(x => x.ID).ToArray() ?? [];


	    
	    
	    // The field name is lowercased before Contains, so AghZahlungMerkmalNamen must hold
	    // lowercase names to match. Deleted fields and filters that are not participant filters
	    // are excluded.
	    var aghzahlungsweiseMerkmalId = db.Filterfelder.Where(x => AghZahlungMerkmalNamen.Contains(x.Feldname.ToLower()) && x.IstTeilnehmerfilter && !x.TechDaten.Geloescht).Select(x => x.ID).ToArray();
	    
	    // The outer source is the local entry list, so this is an in-memory left join.
	    // FilterfelderTn rows filtered to the Merkmal ids are read from the database and matched
	    // by placement id and by FilterfeldID against the first Merkmal id, cast to int? to fit
	    // FilterfeldID's type. m2 is the same expression on both sides, so it never separates
	    // rows, and a placement without a value gets one row with zw null.
	    var tnWithMerkmalZw = (from tnModel in aghAbrechnungenTnWithModels
		    join tmm in db.FilterfelderTn.Where(f => aghzahlungsweiseMerkmalId.Contains(f.FilterfeldID ?? 0)) on new { t = tnModel.entity.TeilnahmeverlaufID, m = new
		    {
			    m1 = (int?)aghzahlungsweiseMerkmalId.ElementAtOrDefault(0),
			    m2 = aghzahlungsweiseMerkmalId.ElementAtOrDefault(1)
		    }}  equals new { t = tmm.TeilnahmeverlaufID, m = new
	    {
		    m1 = tmm.FilterfeldID,
		    m2 = aghzahlungsweiseMerkmalId.ElementAtOrDefault(1)
		} } into pgabc from tmm in pgabc.DefaultIfEmpty()
		    select new { id = tnModel.entity.TeilnahmeverlaufID , zw = tmm?.Eintrag}).ToArray();

	    
	    

	    // Translates the stored value "Ja" to "Anm"; any other value, including null, passes
	    // through unchanged.
	    var tnpzws = tnWithMerkmalZw.Select(x =>
	    {
		    if (x.zw == "Ja"
		        ) return (x.id, "Anm");

		    return (x.id, x.zw);
	    });
	    
	    

	    
	    
	    // The participant model ids are passed to GetUeberweisungTnIdsAsync, which matches them
	    // against the bank accounts' PersonID.
	    return (aghAbrechnung, aghAbrechnungenTn, tilnahmemonatenAghEreignisse,
			aghAbrechnungenTnWithModels.Select(x => x.model).ToArray(),
			await GetUeberweisungTnIdsAsync(db, aghAbrechnungenTnWithModels.Select(x => x.model.Id).ToArray()), aghzahlungsweiseMerkmalId, tnpzws.ToArray());
    }

    /// <summary>
    /// The billing with its participant entries and its eM@w events.
    /// </summary>
    private Task<AghAbrechnungen?> GetItemByIdAsync(QlDataContext db) =>
	    db.AghAbrechnungen.Include(x => x.Teilnehmer).Include(x => x.Ereignisse).ThenInclude(x => x.Ereignis)
		    .SingleOrDefaultAsync(x => x.ID == AbrechnungId);

    /// <summary>
    /// Participants paid by transfer: those with a bank account for credits (Gutschriften).
    /// </summary>
    private static Task<int[]> GetUeberweisungTnIdsAsync(QlDataContext db, int[] TnIds) =>
	    db.Bankverbindungen.Where(x => !x.TechDaten.Geloescht && x.PersonID.HasValue && TnIds.Contains(x.PersonID.Value)
	                                   && x.NutzungsartID.HasValue && (x.NutzungsartID.Value & (int)BankverbindungNutzungsart.Gutschriften) > 0)
		    .Select(x => x.PersonID!.Value).Distinct().ToArrayAsync();
	
    
    
    /// <summary>
    /// Editing one entry changes that view model directly. Editing several uses a blank view model
    /// whose Edit flags choose which values are copied to every selected entry. An empty array
    /// fails at First with InvalidOperationException.
    /// </summary>
    public async Task StartEditEintragByDialog(AghAbrechnungenTnViewModel[] Entries)
    {
	    var IsMultiEdit = Entries.Length > 1;
	    var Dlg = this.GetDialogService("PositionEditDialog");
			    
			    var EditEntry =  (IsMultiEdit
                    ? new AghAbrechnungenTnViewModel(true, null, this, null)
                            : Entries.First());
			    
			    
			    if (IsMultiEdit)
			    {
			    	ApplyCommonValues(EditEntry, Entries);
			    }

			    // The loop reopens the dialog after "Korrigieren" or a failed save, keeping what
			    // was entered.
			    while (true)
			    {
				    if (Dlg.ShowDialog([EditOkDialogCommand, EditCancelDialogCommand],
					        IsMultiEdit ? "Abrechnungen bearbeiten" : "Abrechnung bearbeiten", EditEntry) == EditOkDialogCommand)
				    {
					    // The period check always runs for a single entry, and for several entries
					    // only when the period is being changed.
					    if (!IsMultiEdit || EditEntry.EditTeilnahmezeitraum)
					    {
						    // A period reaching into the next month lies outside the billing
						    // period and triggers the warning. Retry reopens the dialog, and any
						    // other answer continues with the save.
						    if (!this.Zeitraum.Contains(EditEntry.Teilnahmezeitraum))
						    {
							    switch (Msg.Show("AGH-Abrechnung", "Fehlerhafter Tn-Zeitraum", $"Der gewählte Teilnahmezeitraum ({EditEntry.Teilnahmezeitraum}) liegt " +
							            $"nicht innerhalb des Abrechnungszeitraums ({Zeitraum})." +
							            $"<br/><br/>" +
							            "Korrigieren Sie die Angaben." +
							            "<br/>Sollten Sie diesen Hinweis ignorieren, kann die Abrechnung beanstandet werden.", new MsgCustomButtons(MsgButtons.RetryCancel, "Korrigieren", "Ignorieren"), MsgIcons.Warning, MsgResult.Retry))
							    {
								    case MsgResult.Retry :
									    continue;
							    }
						    }
					    }

					    if (IsMultiEdit)
					    {
						    foreach (AghAbrechnungenTnViewModel item in Entries)
						    {
							    if (EditEntry.EditStatus) item.Status = EditEntry.Status;
							    // Each entry gets its own ZeitraumType instance instead of sharing
							    // the edit model's.
							    if (EditEntry.EditTeilnahmezeitraum) item.Teilnahmezeitraum = new Priletra.life.data.ValueTypeClasses.ZeitraumType(EditEntry.Teilnahmezeitraum);
							    if (EditEntry.EditProgramm) item.Programm = EditEntry.Programm;
							    if (EditEntry.EditFahrkostenMonatlich) item.FahrkostenMonatlich = EditEntry.FahrkostenMonatlich;
							    if (EditEntry.EditTnStundenMonatlich) item.TnStundenMonatlich = EditEntry.TnStundenMonatlich;
							    if (EditEntry.EditMaeProStunde) item.MaeProStunde = EditEntry.MaeProStunde;
							    if (EditEntry.EditAnwesenheitstage) item.Anwesenheitstage = EditEntry.Anwesenheitstage;
							    if (EditEntry.EditUrlaubstage) item.Urlaubstage = EditEntry.Urlaubstage;
							    if (EditEntry.EditFehltageEntschuldigt) item.FehltageEntschuldigt = EditEntry.FehltageEntschuldigt;
							    if (EditEntry.EditFehltageUnentschuldigt) item.FehltageUnentschuldigt = EditEntry.FehltageUnentschuldigt;
							    if (EditEntry.EditTeilnahmetage) item.Teilnahmetage = EditEntry.Teilnahmetage;
							    if (EditEntry.EditAnerkannteTeilnahmetage) item.AnerkannteTeilnahmetage = EditEntry.AnerkannteTeilnahmetage;
							    if (EditEntry.EditAuszahlungTnT) item.AuszahlungTnT = EditEntry.AuszahlungTnT;
							    if (EditEntry.EditAuszahlungTnStunden) item.AuszahlungTnStunden = EditEntry.AuszahlungTnStunden;
							    if (EditEntry.EditAuszahlungFK) item.AuszahlungFK = EditEntry.AuszahlungFK;
							    if (EditEntry.EditAuszahlungMKP) item.AuszahlungMKP = EditEntry.AuszahlungMKP;
							    if (EditEntry.EditAuszahlungMAE) item.AuszahlungMAE = EditEntry.AuszahlungMAE;
							    if (EditEntry.EditAuszahlungBestätigtAm) item.AuszahlungBestätigtAm = EditEntry.AuszahlungBestätigtAm;
							    if (EditEntry.EditVorabAusgezahlt) item.VorabAusgezahlt = EditEntry.VorabAusgezahlt;
							    if (EditEntry.EditVorabAuszahlungsdatum) item.VorabAuszahlungsdatum = EditEntry.VorabAuszahlungsdatum;
							    // The two payout flags are applied together under one Edit flag.
							    if (EditEntry.EditAuszahlungStatus)
							    {
								    item.IsAuszahlungAuftrag = EditEntry.IsAuszahlungAuftrag;
								    item.IsAuszahlungErledigt = EditEntry.IsAuszahlungErledigt;
							    }
							    

							    // TnTage and the status are recomputed for each entry before it is
							    // saved.
							    CalcValues(item);
							    
							    await UpdateItem(item);
						    }
						    
						    // Once all entries are saved, the billing's status is recomputed and
						    // the billing is saved, and the method returns directly.
						    UpdateStatus();

						    await UpdateItem(this);
						    return;
					    }

					    // For a single entry, a failed save (false) keeps the loop running and
					    // reopens the dialog.
					    CalcValues(EditEntry);
					    
					    if (await UpdateItem(EditEntry))
					    {
							break;
					    }
				    }
				    else
				    {
					    // A single entry was edited in place, so cancelling restores its original
					    // values; the blank multi-edit model is simply dropped.
					    if (!IsMultiEdit)
					    {
						    EditEntry.RestoreOriginalValues();
					    }

					    return;
				    }
			    }
			    
			    
			    
			    // Reached only after a successful single-entry save.
			    GridControlInstancesBehavior.UpdateTotalSummary();

			    UpdateStatus();

			    await UpdateItem(this);
    }
    
    /// <summary>
    /// TnTage is the sum of attendance, excused, unexcused and holiday days, with missing values
    /// counted as 0; for example, 15 + 2 + 1 + 3 = 21. An entry marked Korrekt also gets the
    /// GeprüftMitWerternAusReport flag.
    /// </summary>
    private static void CalcValues(AghAbrechnungenTnViewModel item)
    {
	    item.TnTage = (item.Anwesenheitstage ?? 0) + (item.FehltageEntschuldigt ?? 0) +
	                  (item.FehltageUnentschuldigt ?? 0) + (item.Urlaubstage ?? 0);
	    
	    if (item.Status.HasFlag(AghAbrechnungTnStatus.Korrekt))
		    item.Status |= AghAbrechnungTnStatus.GeprüftMitWerternAusReport;
    }

    /// <summary>
    /// Fills each entry from its placement's attendance and measure data in the billing month:
    /// period, monthly and weekly hours, attendance, holiday and absence days, and the MaE rate and
    /// travel costs where the billing's profile takes them from the participant data; the first run
    /// (IsFirst) only fills entries that have no monthly hours yet.
    /// </summary>
    public void UpdateTn(QlDataContext db, bool IsFirst = false)
    {
	    IsFirstUpdateTn = IsFirst;
	    // On the first run only entries whose TnStundenMonatlich is still null are refreshed; on
	    // later runs every entry is.
	    var entries = Einträge.Where(x => !IsFirst || x.TnStundenMonatlich is null).ToArray();
	    var werte = AghAbrechnungHelper.ReadTnWerte(db, entries.Select(x => x.OriginalItem.TeilnahmeverlaufID).ToArray(), Jahr, Monat);
	    // Entries whose placement has no values for the month keep what they have.
	    foreach (var item in entries.Where(x => werte.ContainsKey(x.OriginalItem.TeilnahmeverlaufID)))
	    {
		    var w = werte[item.OriginalItem.TeilnahmeverlaufID];
		    item.Teilnahmezeitraum = w.Teilnahmezeitraum;
		    item.TnStundenMonatlich = w.TnStundenMonatlich;
		    // A missing weekly figure becomes 0.
		    item.TnStundenWöchentlich = w.TnStundenWöchentlich ?? 0;
		    item.Anwesenheitstage = w.Anwesenheitstage;
		    item.Urlaubstage = w.Urlaubstage;
		    item.FehltageEntschuldigt = w.FehltageEntschuldigt;
		    item.FehltageUnentschuldigt = w.FehltageUnentschuldigt;
		    item.Teilnahmetage = w.Teilnahmetage;
		    // The MaE rate and travel costs are overwritten only when TnMaE or TnFahrkosten return
		    // a value; otherwise the billed amounts remain.
		    if (TnMaE(w) is decimal mae) item.MaeProStunde = mae;
		    if (TnFahrkosten(w) is decimal fk) item.FahrkostenMonatlich = fk;
		    CalcValues(item);
	    }
	    // The changed values are not saved by this method.
	    UpdateStatus();
    }

    /// <summary>
    /// The placement's MaE rate where the billing takes it from the participant data, as the
    /// billing was made: its profile has no MaE product or prefers the participant's rate.
    /// </summary>
    private decimal? TnMaE(AghAbrechnungHelper.TnWerte w) =>
	    w.MaE > 0 && Eigenschaften?.Profile is not { PreferTnDataMaE: false, ProduktMaeId: not null } ? w.MaE : null;

    /// <summary>
    /// The placement's travel costs where the billing's profile has no travel cost product.
    /// </summary>
    private decimal? TnFahrkosten(AghAbrechnungHelper.TnWerte w) => Eigenschaften?.Profile?.ProduktFahrkostenId is null ? w.Fahrkosten : null;

    /// <summary>
    /// Compares each entry with its placement's attendance and measure data in the billing month
    /// (as UpdateTn fills it); runs off the UI thread and returns one helper per entry, or the
    /// exception.
    /// </summary>
    private object LoadTnData(object Parameter)
    {
	    try
	    {
		    // Emptied first so that AddValidateDiscrepancy counts only helpers from this run.
		    AnwesenheitDiscrepancies.Clear();
		    // Uses its own context, which is disposed when the method returns.
		    using var ct = ConnectionManager.NewDataContext("LoadTnData");
		    // The billing month runs from its first to its last day, for example day 1 to day 30
		    // in a 30-day month; DaysInMonth accounts for leap years.
		    var monat = new ZeitraumType(new DateTime(Jahr, Monat, 1), new DateTime(Jahr, Monat, DateTime.DaysInMonth(Jahr, Monat)));
		    var entries = Einträge.ToArray();
		    // Reads the same values UpdateTn uses, so an entry that was just refreshed shows no
		    // difference.
		    var werte = AghAbrechnungHelper.ReadTnWerte(ct, entries.Select(x => x.OriginalItem.TeilnahmeverlaufID).ToArray(), Jahr, Monat);
		    // ToList runs the projection before the context is disposed; entries without values
		    // for the month produce no helper.
		    return entries.Where(x => werte.ContainsKey(x.OriginalItem.TeilnahmeverlaufID)).Select(item =>
		    {
			    var w = werte[item.OriginalItem.TeilnahmeverlaufID];
			    var h = new AghAbrechnungenTnViewModel.AnwesenheitDiscrepancyHelper
			    {
				    AbrechnungTnID = item.OriginalItem.ID, TnName = item.TnData?.NachnameVorname,
				    Abrechnungszeitraum = monat, Teilnahmezeitraum = w.Teilnahmezeitraum, Kalendertage = w.Kalendertage,
				    TnStundenMonatlich = w.TnStundenMonatlich, TnStundenWöchentlich = w.TnStundenWöchentlich ?? 0, MaeProStunde = TnMaE(w) ?? item.MaeProStunde,
				    Anwesenheitstage = w.Anwesenheitstage, FehltageEntschuldigt = w.FehltageEntschuldigt,
				    FehltageUnentschuldigt = w.FehltageUnentschuldigt, Urlaubstage = w.Urlaubstage, Teilnahmetage = w.Teilnahmetage,
			    };
			    // the first value that differs names the entry's error; the period comes first
			    h.ErrorState = w.Kalendertage == 0 ? AghAbrechnungenTnViewModel.AnwesenheitDiscrepancyHelper.ErrorStates.TnZeitraumNull
				    : h.Anwesenheitstage != item.Anwesenheitstage ? AghAbrechnungenTnViewModel.AnwesenheitDiscrepancyHelper.ErrorStates.DiffAnwesenheitstage
				    : h.FehltageEntschuldigt != item.FehltageEntschuldigt ? AghAbrechnungenTnViewModel.AnwesenheitDiscrepancyHelper.ErrorStates.DiffFehltageEntschuldigt
				    : h.FehltageUnentschuldigt != item.FehltageUnentschuldigt ? AghAbrechnungenTnViewModel.AnwesenheitDiscrepancyHelper.ErrorStates.DiffFehltageUnentschuldigt
				    : h.Urlaubstage != item.Urlaubstage ? AghAbrechnungenTnViewModel.AnwesenheitDiscrepancyHelper.ErrorStates.DiffUrlaubstage
				    : h.Teilnahmetage != item.Teilnahmetage ? AghAbrechnungenTnViewModel.AnwesenheitDiscrepancyHelper.ErrorStates.DiffTeilnahmetage
				    : h.TnStundenMonatlich != item.TnStundenMonatlich ? AghAbrechnungenTnViewModel.AnwesenheitDiscrepancyHelper.ErrorStates.DiffTnStundenMonatlich
				    : h.MaeProStunde != item.MaeProStunde ? AghAbrechnungenTnViewModel.AnwesenheitDiscrepancyHelper.ErrorStates.DiffMaeProStunde
				    : AghAbrechnungenTnViewModel.AnwesenheitDiscrepancyHelper.ErrorStates.None;
			    // Only one state is kept per entry. For example, billed Urlaubstage 2 against 3
			    // read, with Teilnahmetage also differing, gives DiffUrlaubstage. Two nulls
			    // compare as equal, while null against a number differs. MaeProStunde falls back
			    // to the entry's own rate when TnMaE gives none, so it cannot differ in that case.
			    h.HasDiscrepancy = h.ErrorState != AghAbrechnungenTnViewModel.AnwesenheitDiscrepancyHelper.ErrorStates.None;
			    return h;
		    }).ToList();
	    }
	    catch (Exception ex)
	    {
		    // The exception is returned, not thrown, and CheckAbrechnung's callback shows it with
		    // Retry and Cancel.
		    return ex;
	    }
    }
}
