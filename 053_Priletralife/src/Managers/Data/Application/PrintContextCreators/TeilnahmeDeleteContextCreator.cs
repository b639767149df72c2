/*
 * Builds the print context for a deletion protocol of participation records. The selected
 * Teilnahmeverlauf rows are loaded by id and grouped per participant, and each group becomes one
 * person entry holding that person's participations. The navigation properties describe this
 * nested Entries/Item shape to the report, and the print variables supply the header texts,
 * current time, user acronym and deletion reason.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.Managers.Data.Abstractions;
using Priletra.life.Managers.Data.Application.PrintContextPayloads;
using Priletra.life.Managers.Data.Models.PrintModels;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using static Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider;
namespace Priletra.life.Managers.Data.Application.PrintContextCreators;

public class TeilnahmeDeleteContextCreator : PrintContextCreatorBase<IdsPayload>
{
    public override async Task<PrintContext> CreatePrintContextAsync(IdsPayload input)
    {
        // The context is created per call and disposed asynchronously when the method returns.
        await using var ctx = ConnectionManager.NewDataContext();
        // Rows are grouped by participant, and the person fields are read from the first row of
        // each group, since every row in a group points to the same participant. For example, ids
        // {5,6,9}, where 5 and 9 belong to participant 12, yield two entries, the first holding
        // two participations. Ids that match no row simply drop out. A null AuftragID becomes 0.
        var printData = (await ctx.Teilnahmeverlauf.AsNoTracking()
          .Where(x => input.Ids.Contains(x.ID)).GroupBy(x => x.TeilnehmerID.Value)
          .Select(tnv => new
          {
              Person = new PersonModel()
              {
                  Geburtsdatum = tnv.FirstOrDefault().Teilnehmer.Geburtsdatum,
                  Id = tnv.Key,
                  Name = tnv.FirstOrDefault().Teilnehmer.Name.Nachname,
                  Vorname = tnv.FirstOrDefault().Teilnehmer.Name.Vorname,
                  RVNummer = tnv.FirstOrDefault().Teilnehmer.Infos.Rentenversicherungsnummer,
                  SVNummer = tnv.FirstOrDefault().Teilnehmer.Infos.SVNr,
                  TechDaten = tnv.FirstOrDefault().Teilnehmer.TechDaten,

              },
              Teilnahmen = tnv.Select(tnvv => new PersonenTeilnahme()
              {
                  AuftragNo = tnvv.AuftragID ?? 0,
                  AusstiegsDatum = tnvv.Zeitraum.Bis,
                  EinstiegsDatum = tnvv.Zeitraum.Von,
                  FoerderBeginn = tnvv.FoerderZeitraum.Von,
                  FoerderEnde = tnvv.FoerderZeitraum.Bis,
                  Name = tnvv.Auftrag.Anzeigename,
                  Status = (Raldero.Types.Enums.Teilnahmestatus?)tnvv.Status,
                  TechDaten = tnvv.TechDaten
              })
          }).ToArrayAsync()).Select(r=> PrintModelEntryWith<PersonModel, PersonenTeilnahme>.Create(r.Person, r.Teilnahmen.ToArray()));
        // The Select above is deferred, so ToArray here runs the Create mapping once.
        var data = new ProtocolModel<PrintModelEntryWith<PersonModel, PersonenTeilnahme>>
        {
            Entries = printData.ToArray()
        };
        // Export is disabled while the report is being designed.
        return new PrintContext()
        {
            Data = data,
            Document = Raldero.Types.Enums.PrintDocument.Sublist,
            Export = !input.IsDesign,
            NavigationProperties = GetNavigationProperties(input),
            OneTimeDefinitionRequest = false,
            Preview = false,
            PrintSubId = 3,
            PrintVariables = GetPrintVariables(input),
            Title = "Löschprotokoll"
        };
    }

    public override NavigationProperties GetNavigationProperties(IdsPayload input)
    {
        var navigationProperties = new NavigationProperties("Protokoll", "");
        // These paths mirror ProtocolModel: each protocol entry has an Item (the person) and its
        // own Entries (the participations).
        var personen = navigationProperties.Add("Entries", "Personen");
        personen.Add("Item", "Person");
        personen.Add("Entries", "Teilnahmen").Add("Item", "Teilnahme");
        return navigationProperties;
    }
    /// <summary>
    /// DateTime.Now is taken when the variables are built, not when the records are deleted.
    /// </summary>
    public override Dictionary<string, object> GetPrintVariables(IdsPayload input)
      => new Dictionary<string, object>
      {
        { "DateTime", DateTime.Now },
        { "Initiator", MainModule.ActUser.Acronym },
        { "Reason", input.Reason },
        { "Titel", "Löschprotokoll"},
        { "TypeDateTimeText", "Gelöscht am:" },
        { "TypeInitiatorText", "Gelöscht durch:" },
        { "TypeReasonText:", "Löschgrund:" },

      };
}
