/*
 * Builds the print context for a deletion protocol from a set of section ids. It runs three
 * read-only queries, and each one filters by the keys that the one before it produced: first the
 * sections grouped by Teilnahmeverlauf, then those Teilnahmeverläufe grouped by participant, then
 * the matching persons. It then nests the results in memory as person → Teilnahmen → Abschnitte.
 * The navigation properties describe that same three-level shape to the report, and the print
 * variables supply captions, the reason and the current user's acronym.
 */
using Raldero.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Data.Abstractions;
using Priletra.life.Managers.Data.Application.PrintContextPayloads;
using Priletra.life.Managers.Data.Models;
using Priletra.life.Managers.Data.Models.PrintModels;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;

namespace Priletra.life.Managers.Data.Application.PrintContextCreators
{
  public class AbschnittDeleteContextCreator : PrintContextCreatorBase<IdsPayload>
  {
    public override async Task<PrintContext> CreatePrintContextAsync(IdsPayload input)
    {
      // One context serves all three queries and is disposed when the method finishes.
      // AsNoTracking fits because the rows are only read here.
      await using var db = ConnectionManager.NewDataContext();

      // 1. Rohdaten holen
      var rawAbschnitte = await db.TeilnahmeverlaufsStufen
        .AsNoTracking()
        .Include(x => x.Auftragsstufe)
        .Where(x => input.Ids.Contains(x.ID))
        .GroupBy(x => x.TeilnahmeverlaufID) // Wir gruppieren nach der ID des Teilnahmeverlaufs
        .ToDictionaryAsync(
          x => x.Key, 
          x => x.Select(t => new AbschnittEintrag()
          {
            Status = ((AbschnittStatus)t.Status)
                        .GetAttribute<DisplayAttribute>().Name,
            AbschnittRealZeitraumBis = t.RealerZeitraum.Bis,
            AbschnittRealZeitraumVon = t.RealerZeitraum.Von,
            AbschnittZeitraumBis = t.GeplanterZeitraum.Bis,
            AbschnittZeitraumVon = t.GeplanterZeitraum.Von,
            Bezeichnung = t.Auftragsstufe?.Bezeichnung ?? "",
            Id = t.ID
          })
          .ToArray()
        );

      // These keys are the Teilnahmeverlauf ids that own at least one requested section. For
      // example, sections 10 and 11 under verlauf 3 and section 12 under verlauf 5 give {3, 5}.
      var tnvIds = rawAbschnitte.Keys.ToHashSet();

      // Grouping by participant gives a person with two matching Teilnahmeverläufe a single entry
      // that holds both. TeilnahmenNo keeps the Teilnahmeverlauf id, which is later used as the
      // key for finding its sections.
      var rawTeilnahmen = await db.Teilnahmeverlauf
          .AsNoTracking()
          .Include(x => x.Auftrag)
          .Where(x => tnvIds.Contains(x.ID))
          .GroupBy(x => x.TeilnehmerID.Value)
          .ToDictionaryAsync
          (
            x => x.Key,
            x => x.Select(t => new PersonenTeilnahme()
            {
              AuftragNo          = t.AuftragID.GetValueOrDefault(),
              AusstiegsDatum     = t.Zeitraum.Bis,
              EinstiegsDatum     = t.Zeitraum.Von,
              FoerderBeginn      = t.FoerderZeitraum.Von,
              FoerderEnde        = t.FoerderZeitraum.Bis,
              Name               = t.Auftrag.Anzeigename,
              Status             = (Teilnahmestatus)t.Status,
              TechDaten          = t.TechDaten,
              TeilnahmenNo       = t.ID
            })
            .ToArray()
          );

      // Only persons who have at least one matching Teilnahmeverlauf are fetched below.
      var tnIds = rawTeilnahmen.Keys.ToHashSet();

      // 2. Entitäten nachträglich abfragen
      var rawTns = await db.PersonenBase
        .AsNoTracking()
        .Where(x => tnIds.Contains(x.ID)) // Vorteil: Filtert nur relevante IDs
        .Select(x => new PersonModel
        {
          Geburtsdatum = x.Geburtsdatum,
          Id = x.ID,
          Name = x.Name.Nachname,
          Vorname = x.Name.Vorname,
          RVNummer = x.Infos.Rentenversicherungsnummer,
          SVNummer = x.Infos.SVNr,
          TechDaten = x.TechDaten
        })
        .ToArrayAsync();

      // 3. In-Memory Assemblierung (kein weiterer DB-Zugriff in der Schleife)
      var data = new ProtocolModel<PersonModel, PrintModelEntryWith<PersonenTeilnahme, AbschnittEintrag>>()
      {
        Entries = rawTeilnahmen.Select((e) =>
        {
          var personId = e.Key;
          // This is a linear search over the fetched persons. tn stays null if no person row has
          // this id.
          var tn = rawTns.FirstOrDefault(x => x.Id == personId);
          var teilnahmen = e.Value;

          // Wir greifen direkt auf die fertig geholten Abschnitte zu
          var entries = rawAbschnitte;

          // Each Teilnahme finds its sections by looking up its own id in the section dictionary.
          // GetValueOrDefault yields null instead of throwing when there is no entry.
          var tTeilnahmen = teilnahmen.Select(tnv =>
            PrintModelEntryWith<PersonenTeilnahme, AbschnittEintrag>.Create(tnv, entries.GetValueOrDefault(tnv.TeilnahmenNo))
          ).ToArray();

          return PrintModelEntryWith<PersonModel, PrintModelEntryWith<PersonenTeilnahme, AbschnittEintrag>>.Create(tn, tTeilnahmen);
        }).ToArray()
      };

      // Export is the inverse of IsDesign, so design mode never exports. The restore subclass
      // replaces the title and the sub id of this result.
      return new PrintContext
      {
        Data = data,
        Document = PrintDocument.Teilnehmerliste,
        Export = !input.IsDesign,
        NavigationProperties = GetNavigationProperties(input),
        OneTimeDefinitionRequest = false,
        Preview = false,
        PrintSubId = 6,
        PrintVariables = GetPrintVariables(input),
        Title = "Löschprotokoll"

      };
    }

    public override EntityDataProvider.NavigationProperties GetNavigationProperties(IdsPayload input)
    {
      // The tree mirrors the data nesting. Entries/Item at each level map ProtocolModel to
      // Personen/Person, then Teilnahmen/Teilnahme, then Abschnitte/Abschnitt. Each Add returns
      // the node that the next level hangs from.
      var p = new EntityDataProvider.NavigationProperties("Protokoll","", null);
      var personen = p.Add("Entries", "Personen");
      personen.Add("Item", "Person");
      var teilnahmen = personen.Add("Entries", "Teilnahmen");
      teilnahmen.Add("Item", "Teilnahme");
      teilnahmen
        .Add("Entries", "Abschnitte")
        .Add("Item", "Abschnitt");
      return p;

    }

    /// <summary>
    /// A new dictionary is built on every call, so the restore subclass can overwrite "Titel"
    /// without affecting other calls. DateTime.Now is read at call time, in local time.
    /// </summary>
    public override Dictionary<string, object> GetPrintVariables(IdsPayload input)
    {
     return new Dictionary<string, object>
     {
       {"DateTime", DateTime.Now },
       {"Initiator", MainModule.ActUser.Acronym },
       {"Reason", input.Reason },
       {"Titel", "Löschprotokoll" },
       {"TypeDateTimeText", "Gelöscht am:" },
       {"TypeInitiatorText", "Gelöscht durch:" },
       {"TypeReasonText:", "Löschgrund:" }
     };
    }
  }
}
