/*
 * Builds the print context for a deletion protocol of persons. It loads the selected persons and
 * their participation records in two read-only queries, groups the records by person ID in memory
 * into protocol entries, and then adds print variables and a navigation tree. That tree names each
 * nested level for the report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.Managers.Data.Abstractions;
using Priletra.life.Managers.Data.Application.PrintContextPayloads;
using Priletra.life.Managers.Data.Models;
using Priletra.life.Managers.Data.Models.PrintModels;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using static Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider;
using Raldero.Types.Enums;

namespace Priletra.life.Managers.Data.Application.PrintContextCreators;

public class PersonDeletePrintContextCreator : PrintContextCreatorBase<PersonIdsPayload>
{
    public override async Task<PrintContext> CreatePrintContextAsync(PersonIdsPayload input)
    {
        var ids = input.Ids;

        // Both queries use this context, and it is disposed when the method returns, after the
        // results have been materialised into arrays.
        await using var context = ConnectionManager.NewDataContext(nameof(CreatePrintContextAsync));

        // IDs that match no person produce no entry, so the protocol can hold fewer entries than
        // input.Ids.
        var rawPersonen = await context.PersonenBase
            .AsNoTracking()
            .Where(x => ids.Contains(x.ID))
            .Select(x => new
            {
                x.ID,
                x.Geburtsdatum,
                Name = x.Name.Nachname,
                Vorname = x.Name.Vorname,
                RVNummer = x.Infos.Rentenversicherungsnummer,
                SVNummer = x.Infos.SVNr,
                x.TechDaten
            }).ToArrayAsync();

        // The HasValue filter comes first, so the null-forgiving TeilnehmerID!.Value in the
        // Contains check and in the projection is only read on rows that have a participant.
        var rawTeilnahmen = await context.Teilnahmeverlauf
            .AsNoTracking()
            .Where(x => x.TeilnehmerID.HasValue)
            .Where(x => ids.Contains(x.TeilnehmerID!.Value))
            .Select(r => new
            {
                AuftragId = r.AuftragID,
                AuftragName = r.Auftrag.Anzeigename ?? "",
                ZBis = r.Zeitraum.Bis,
                ZVon = r.Zeitraum.Von,
                FBis = r.FoerderZeitraum.Bis,
                FVon = r.FoerderZeitraum.Von,
                Status = r.Status,
                Id = r.ID,
                r.TechDaten,
                PId = r.TeilnehmerID!.Value
            }).ToArrayAsync();

        // The join runs in memory. For each person, only records whose PId equals the person's ID
        // are attached, and a person without records gets an empty array. A missing AuftragId
        // becomes AuftragNo 0, and the raw status is cast to Teilnahmestatus.
        var protocol = new ProtocolModel<PrintModelEntryWith<PersonModel, PersonenTeilnahme>>
        {
            Entries = rawPersonen.Select(x => PrintModelEntryWith<PersonModel, PersonenTeilnahme>.Create(new PersonModel
            {
                Id = x.ID,
                Geburtsdatum =  x.Geburtsdatum,
                Name =  x.Name,
                Vorname = x.Vorname,
                RVNummer = x.RVNummer,
                SVNummer = x.SVNummer,
                TechDaten = x.TechDaten
            }, rawTeilnahmen.Where(r => r.PId == x.ID).Select(r => new PersonenTeilnahme
            {
                AuftragNo = r.AuftragId ?? 0,
                AusstiegsDatum = r.ZBis,
                EinstiegsDatum = r.ZVon,
                FoerderBeginn = r.FVon,
                FoerderEnde = r.FBis,
                Status = (Teilnahmestatus)r.Status,
                TeilnahmenNo = r.Id,
                PersonId = r.PId,
                Name = r.AuftragName,
            }).ToArray())).ToArray()
        };

        // Export is the inverse of IsDesign, so a design request builds the context without
        // export.
        return new PrintContext
        {
            Data = protocol,
            Document = PrintDocument.Loeschprotokoll,
            Export = !input.IsDesign,
            NavigationProperties = GetNavigationProperties(input),
            OneTimeDefinitionRequest = false,
            Preview = false,
            PrintSubId = (int?)PrintSubIds.PersonDelete,
            PrintVariables = GetPrintVariables(input),
            Title = "Löschprotokoll",
        };
    }

    public override Dictionary<string, object> GetPrintVariables(PersonIdsPayload input)
    {
        // DateTime.Now is local time, taken when these variables are built. The initiator comes
        // from the current user's acronym.
        return new Dictionary<string, object>
        {
            { "DateTime", DateTime.Now},
            { "Initiator", MainModule.ActUser.Acronym},
            { "Reason", input.Reason},
            { "Titel", "Löschprotokoll"},
            { "TypeDateTimeText", "Gelöscht am:"},
            { "TypeInitiatorText", "Gelöscht durch:"},
            { "TypeReasonText:", "Löschgrund:"},
        };
    }

    public override NavigationProperties GetNavigationProperties(PersonIdsPayload input)
    {
        // The tree mirrors the data shape. The root Protokoll has Entries, labelled Personen, and
        // each entry's Item is a Person. Each entry then has its own nested Entries, labelled
        // Teilnahmen, whose Item is a Teilnahme.
        var nav = new NavigationProperties("Protokoll");
        var personenNav = nav.Add("Entries", "Personen");
        personenNav.Add("Item", "Person");
        var subNav = personenNav.Add("Entries", "Teilnahmen");
        subNav.Add("Item", "Teilnahme");
        return nav;
    }
}
