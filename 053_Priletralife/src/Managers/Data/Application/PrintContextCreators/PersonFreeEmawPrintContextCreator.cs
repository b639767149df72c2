/*
 * Builds the print context for an EMAW release protocol covering the given persons. Three
 * no-tracking queries on one data context read the persons, their non-deleted EMAW records, and
 * the events that share those records' CoSachIDs. The results are then nested as person → EMAW
 * entries → events. The navigation tree from GetNavigationProperties mirrors that nesting, and
 * GetPrintVariables supplies the header texts; both are passed into the returned context.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Data.Abstractions;
using Priletra.life.Managers.Data.Application.PrintContextPayloads;
using Priletra.life.Managers.Data.Models.PrintModels;
using Priletra.life.Managers.Data.Models.PrintModels.Teilnahmen;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using System.Linq;

namespace Priletra.life.Managers.Data.Application.PrintContextCreators;

public class PersonFreeEmawPrintContextCreator : PrintContextCreatorBase<FreeEmawPersonsPayload>
{
	public override async Task<PrintContext> CreatePrintContextAsync(FreeEmawPersonsPayload input)
	{
		Ereignisse[] b;
		await using var db = ConnectionManager.NewDataContext();
		var ids = input.Ids;

		var t = db.PersonenBase
			.AsNoTracking()
			.Include(x => x.Infos)
			.Where(x => ids.Contains(x.ID));

		// Keyed by ID so the person lookup below is a dictionary hit; every id in input.Ids must
		// match a loaded person, or the indexer throws KeyNotFoundException.
		var itemsById = await t.ToDictionaryAsync(x => x.ID);

		// Records are ordered newest first by ID; the later Where keeps this order, so each
		// person's EMAW entries print newest first.
		var emawDaten = await db.TeilnehmerEmawDaten
			.AsNoTracking()
			.Include(x => x.Registrierung)
			.Where(x => ids.Contains(x.Registrierung.TeilnehmerID.Value) && x.Registrierung.TechDaten.Geloescht == false)
			.OrderByDescending(x => x.ID)
			.ToArrayAsync();

		var cosachIds = emawDaten.Where(x => x.Kundendaten.CoSachID.HasValue)
								 .Select(x => x.Kundendaten.CoSachID!.Value)
								 .Distinct()
								 .ToHashSet();

		// One query fetches the events for all collected CoSachIDs; the null test keeps out events
		// whose customer has no CoSachID.
		b = await db.Ereignisse
			.AsNoTracking()
			.Where(x => x.Kunde.CoSachID != null
				&& cosachIds.Contains(x.Kunde.CoSachID.Value))
			.ToArrayAsync();
		var ereignisseAsModel = MapEreignisseToModel(b);

		// A record without a CoSachID gets 0 here. Each record is paired with every event whose
		// CoSachId equals its own, so one event can appear under several records that share a
		// CoSachID.
		var emawDatenAsModel = emawDaten
				.Select(x => new EmawDataModel
				{
					TnId = x.Registrierung.TeilnehmerID,
					Id = x.ID,
					CoSachId = x.Kundendaten.CoSachID.GetValueOrDefault(),
					BANummer = x.Kundendaten.Arbeitsamtsnummer,
					TRF = x.Traeger.Traegernummer.ToStringExtended(),
					MRF = x.Massnahme.Massnahmenummer.ToStringExtended(),
					SendMessageText = input.DeleteSend ? " - gesendete Nachrichten wurden gelöscht" : "",
				}).Select(x => PrintModelEntryWith<EmawDataModel, PrintModelEntry<EreignisDataModel>>.Create(x, ereignisseAsModel.Where(y => y.Item.CoSachId == x.CoSachId).ToArray()))
				.ToArray();

		// One entry is made per element of ids, in input order, so a repeated id yields a repeated
		// person; EMAW entries attach by matching TnId to the person id.
		var personsAsModel = ids.Select(id => new PersonModel
		{
			Id = id,
			Name = itemsById[id].Name.Nachname,
			Geburtsdatum = itemsById[id].Geburtsdatum,
			RVNummer = itemsById[id].Infos.Rentenversicherungsnummer,
			SVNummer = itemsById[id].Infos.SVNr,
			Vorname = itemsById[id].Name.Vorname,
		}).Select(x => PrintModelEntryWith<PersonModel, PrintModelEntryWith<EmawDataModel, PrintModelEntry<EreignisDataModel>>>.Create(x,
			emawDatenAsModel.Where(e => e.Item.TnId == x.Id).ToArray()
		)).ToArray();

		var data = new DeletionProtocol<PrintModelEntryWith<PersonModel, PrintModelEntryWith<EmawDataModel, PrintModelEntry<EreignisDataModel>>>>()
		{
			Entries = personsAsModel,
		};

		// Export is switched off when the payload asks for design mode.
		return new PrintContext
		{
			Data = data,
			Document = PrintDocument.Teilnehmerprotokolle,
			NavigationProperties = GetNavigationProperties(input),
			OneTimeDefinitionRequest = false,
			Preview = false,
			PrintSubId = (int)PrintSubIds.PersonEMAWFree,
			PrintVariables = GetPrintVariables(input),
			Title = "EMAW-Freigabeprotokoll",
			Export = !input.IsDesign
		};
	}
	public override EntityDataProvider.NavigationProperties GetNavigationProperties(FreeEmawPersonsPayload input)
	{
		// Each Entries/Item pair names one nesting level of the data: persons, then their EMAW
		// records, then their events.
		var root = new EntityDataProvider.NavigationProperties("Protokoll", "");

		var entries = root.Add("Entries", "Einträge");
		entries.Add("Item", "Person");

		var emaw = entries.Add("Entries", "EMAW-Daten");

		emaw.Add("Item", "Eintrag");

		var events = emaw.Add("Entries", "Ereignisse");
		events.Add("Item", "Eintrag");

		return root;
	}
	public override Dictionary<string, object> GetPrintVariables(FreeEmawPersonsPayload input)
	{
		return new()
		{
			{ "DateTime", DateTime.Now },
			{ "Initiator", MainModule.ActUser.Acronym },
			{ "Reason", "reason" },
			{ "Titel", "title" },
			{ "TypeDateTimeText", "Freigegeben am:" },
			{ "TypeInitiatorText", "Freigegeben durch:" },
			{ "TypeReasonText:", "Freigabegrund:" },
		};
	}
	private static PrintModelEntry<EreignisDataModel>[] MapEreignisseToModel(IEnumerable<Ereignisse> rawData)
	{
		// Each raw event becomes a model and is then wrapped as a print entry.
		var entries = rawData.Select(EreignisDataModel.FromEntity)
							 .Select(PrintModelEntry<EreignisDataModel>.Create)
							 .ToArray();

		return entries;
	}
}
