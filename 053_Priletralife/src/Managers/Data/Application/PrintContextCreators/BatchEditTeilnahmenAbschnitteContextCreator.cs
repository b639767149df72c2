/*
 * Turns a batch edit of Abschnitt rows into a print context for the batch edit protocol.
 * CreatePrintContextAsync first derives the new value as text. It then builds three lookups from
 * the same flat item rows: persons by PersonId, their Teilnahmen by PersonId, and wrapped
 * Abschnitte by TeilnahmeId. It nests these as person, then Teilnahme, then Abschnitt.
 * GetNavigationProperties describes that three-level nesting for the report, and GetPrintVariables
 * supplies the header values.
 */
using Raldero.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Priletra.life.Managers.Data.Abstractions;
using Priletra.life.Managers.Data.Application.PrintContextPayloads;
using Priletra.life.Managers.Data.Models;
using Priletra.life.Managers.Data.Models.PrintModels;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Managers.Data.Models.PrintModels.Teilnahmen;
using Raldero.Reporting.DataProviders.EntityDataProvider;

namespace Priletra.life.Managers.Data.Application.PrintContextCreators
{
    public class BatchEditTeilnahmenAbschnitteContextCreator : PrintContextCreatorBase<TeilnahmeBatchEditPayload>
    {
        public override Task<PrintContext> CreatePrintContextAsync(TeilnahmeBatchEditPayload input)
        {
            // Both are dereferenced below, so a missing Property or Items stops the build before
            // any row is read.
            ArgumentNullException.ThrowIfNull(input.Property, "Property");
            ArgumentNullException.ThrowIfNull(input.Items, "Items");

            // Only two property kinds yield a value: a status edit prints its ValueName and a date
            // edit its Value via ToString. Any other kind maps to null, and the check below then
            // throws ArgumentNullException.
            var value = input.Property switch
            {
                AbschnittStatusEditableProperty status => status.ValueName,
                DateTimeEditableProperty dateTime => dateTime.Value.ToString(),
                _ => null,
            };
            ArgumentNullException.ThrowIfNull(value, "value");

            // One PersonModel per PersonId. DistinctBy keeps the first row of each person, so the
            // person fields of later rows for that person are ignored, and ToDictionary cannot
            // meet a duplicate key.
            var tns = input.Items.DistinctBy(x => x.PersonId).Select(p => new PersonModel()
            {
                Geburtsdatum = p.Geburtsdatum,
                Id = p.PersonId,
                Name = p.Nachname,
                Vorname = p.Vorname,
                RVNummer = p.RVNummer,
                SVNummer = p.SVNummer
            }).ToDictionary(x => x.Id);

            // Per person, one PersonenTeilnahme per TeilnahmeId, taken from the first matching
            // row. Several rows of one Teilnahme, one per Abschnitt below, would otherwise repeat
            // it.
            var teilnahmenByTnId = input.Items.GroupBy(x => x.PersonId).ToDictionary(p => p.Key, x => x
                .DistinctBy(p => p.TeilnahmeId)
                .Select(p => new PersonenTeilnahme()
                {
                    AuftragNo = p.AuftragId,
                    PersonId = x.Key,
                    TeilnahmenNo = p.TeilnahmeId,
                    Status = p.Status,
                    Name = p.Projekt,
                    FoerderEnde = p.FoerderZeitraum.Bis,
                    FoerderBeginn = p.FoerderZeitraum.Von,
                    EinstiegsDatum = p.Eintrittsdatum,
                    AusstiegsDatum = p.Ausstiegsdatum,
                }).ToArray());

            // Every row becomes one Abschnitt entry, grouped by TeilnahmeId alone and paired with
            // the old value that Property reads from that row. The real period is filled from the
            // same AbschnittsZeitraum as the planned one, and both stay null when that period is
            // null. Example: rows (A, Teilnahme 1, Abschnitt x), (A, 1, y) and (B, 2, z) give key
            // 1 with two entries and key 2 with one.
            var abschnitteByTnvId = input.Items.GroupBy(x => x.TeilnahmeId).ToDictionary(x => x.Key, x => x
                .Select(p => new BatchEditWrapper<AbschnittEintrag>(new AbschnittEintrag()
                {
                    Id = p.AbschnittId,
                    Bezeichnung = p.Abschnittsbezeichnung,
                    AbschnittZeitraumVon = p.AbschnittsZeitraum?.Von,
                    AbschnittZeitraumBis = p.AbschnittsZeitraum?.Bis,
                    AbschnittRealZeitraumVon = p.AbschnittsZeitraum?.Von,
                    AbschnittRealZeitraumBis = p.AbschnittsZeitraum?.Bis,
                    Status = p.AbschnittsStatus.GetAttribute<DisplayAttribute>().Name,
                }, input.Property.GetOldValue<DataManagerRowEntry>(p))).ToArray());

            // Walks the persons in dictionary order and looks up their Teilnahmen and each
            // Teilnahme's Abschnitte. Every key comes from the same Items, so no lookup misses.
            // With the example above, A holds Teilnahme 1 with x and y, and B holds Teilnahme 2
            // with z.
            var model = new BatchEditProtocol<PrintModelEntryWith<PersonModel, PrintModelEntryWith<PersonenTeilnahme, BatchEditWrapper<AbschnittEintrag>>>>(value, input.Property.Name,
                 tns.Select(kvp => PrintModelEntryWith<PersonModel, PrintModelEntryWith<PersonenTeilnahme, BatchEditWrapper<AbschnittEintrag>>>.Create(kvp.Value,
                     teilnahmenByTnId[kvp.Key].Select(t => PrintModelEntryWith<PersonenTeilnahme, BatchEditWrapper<AbschnittEintrag>>.Create(t, abschnitteByTnvId[t.TeilnahmenNo])).ToArray())).ToArray());
            // Export is set only outside design mode. The navigation properties and print
            // variables come from the two overrides below.
            return Task.FromResult(new PrintContext()
            {
                Data = model,
                Document = PrintDocument.BatchEdit,
                Export = !input.IsDesign,
                NavigationProperties = GetNavigationProperties(input),
                PrintVariables = GetPrintVariables(input),
                OneTimeDefinitionRequest = false,
                Preview = false,
                PrintSubId = 8,
                Title = "Stapelverarbeitungsprotokoll"
            });
        }

        public override EntityDataProvider.NavigationProperties GetNavigationProperties
            (TeilnahmeBatchEditPayload input)
        {
            // Builds the path tree the report uses to reach the data. Protokoll has Entries named
            // Personen, each person has an Item and Entries named Teilnahmen, and each Teilnahme
            // has an Item and Entries named Abschnitte, in the same order as the nesting of the
            // model built above.
            EntityDataProvider.NavigationProperties result = new EntityDataProvider.NavigationProperties("Protokoll", "");
            EntityDataProvider.NavigationProperties personen = result.Add("Entries", "Personen");
            personen.Add("Item", "Person");
            EntityDataProvider.NavigationProperties teilnahmen = personen.Add("Entries", "Teilnahmen");
            teilnahmen.Add("Item", "Teilnahme");
            EntityDataProvider.NavigationProperties abschnitte = teilnahmen.Add("Entries", "Abschnitte");
            abschnitte.Add("Item", "Abschnitt");
            return result;
        }

        /// <summary>
        /// DateTime is the moment the variables are built, not the moment of the edit. Initiator
        /// comes from the current user's Acronym and Reason from the payload, and the remaining
        /// entries are fixed labels.
        /// </summary>
        public override Dictionary<string, object> GetPrintVariables(TeilnahmeBatchEditPayload input) => new()
        {
            { "DateTime", System.DateTime.Now },
            { "Initiator", MainModule.ActUser.Acronym },
            { "Reason", input.Reason },
            { "Titel", "Stapelverarbeitungsprotokoll" },
            { "TypeDateTimeText", "Geändert am:" },
            { "TypeInitiatorText", "Geändert durch:" },
            { "TypeReasonText:", "Änderungsgrund:" },
        };
    }
}
