/*
 * Turns a batch edit of Teilnahme rows into a print context for the batch edit protocol.
 * CreatePrintContextAsync groups the flat item rows by person, wraps each row as a Teilnahme with
 * its old value, derives the new value as text and nests the Teilnahmen under their person.
 * GetNavigationProperties describes that two-level nesting for the report, and GetPrintVariables
 * supplies the header values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Managers.Data.Abstractions;
using Priletra.life.Managers.Data.Application.PrintContextPayloads;
using Priletra.life.Managers.Data.Models;
using Priletra.life.Managers.Data.Models.PrintModels;
using Raldero.Types.Enums;
using Priletra.life.Managers.Data.Models.PrintModels.Teilnahmen;
using Raldero.Reporting.DataProviders.EntityDataProvider;

namespace Priletra.life.Managers.Data.Application.PrintContextCreators
{
    public class BatchEditTeilnahmenContextCreator : PrintContextCreatorBase<TeilnahmeBatchEditPayload>
    {
        public override Task<PrintContext> CreatePrintContextAsync(TeilnahmeBatchEditPayload input)
        {
            ArgumentNullException.ThrowIfNull(input.Property, "Property");
            ArgumentNullException.ThrowIfNull(input.Items, "Items");

            // One PersonModel per PersonId, built from the first row of each person and keyed by
            // Id for the lookup when the model is built.
            var tns = input.Items.DistinctBy(x => x.PersonId).Select(p => new PersonModel()
            {
                Geburtsdatum = p.Geburtsdatum,
                Id = p.PersonId,
                Name = p.Nachname,
                Vorname = p.Vorname,
                RVNummer = p.RVNummer,
                SVNummer = p.SVNummer
            }).ToDictionary(x => x.Id);

            // Each row becomes one Teilnahme entry, with no DistinctBy, so rows that repeat a
            // TeilnahmeId stay separate entries. ToArray runs GetOldValue on every row here,
            // before the property kind is checked below.
            var nachTeilnahmen = input.Items.GroupBy(x => x.PersonId).ToDictionary(p => p.Key, x => x
                .Select(p => new BatchEditWrapper<PersonenTeilnahme>(new PersonenTeilnahme()
                {
                    AuftragNo = p.AuftragId,
                    TeilnahmenNo = p.TeilnahmeId,
                    Status = p.Status,
                    Name = p.Projekt,
                    FoerderEnde = p.FoerderZeitraum.Bis,
                    FoerderBeginn = p.FoerderZeitraum.Von,
                    EinstiegsDatum = p.Eintrittsdatum,
                    AusstiegsDatum = p.Ausstiegsdatum,
                }, input.Property.GetOldValue<DataManagerRowEntry>(p))).ToArray());

            // Only date and documentation status edits can be printed, and any other kind throws a
            // plain Exception rather than yielding a null value.
            var value = input.Property switch
            {
                DateTimeEditableProperty example => example.Value.ToString(),
                DokumentationsStatusEditableProperty example => example.Value.ToString(),
                _ => throw new System.Exception("Unbekannter Datentyp erkannt."),
            };

            // Each group key is a PersonId from the same Items, so the tns lookup always finds the
            // person. Example: rows (A, Teilnahme 1), (A, 2) and (B, 3) yield A with two wrapped
            // Teilnahmen and B with one.
            var model = new BatchEditProtocol<PrintModelEntryWith<PersonModel, BatchEditWrapper<PersonenTeilnahme>>>(value, input.Property.Name,
                 nachTeilnahmen.Select(kvp => PrintModelEntryWith<PersonModel, BatchEditWrapper<PersonenTeilnahme>>.Create(tns[kvp.Key], kvp.Value)).ToArray());
            // Export is set only outside design mode, and PrintSubId differs from the one used by
            // the Abschnitte variant of this protocol.
            return Task.FromResult(new PrintContext()
            {
                Data = model,
                Document = PrintDocument.BatchEdit,
                Export = !input.IsDesign,
                NavigationProperties = GetNavigationProperties(input),
                PrintVariables = GetPrintVariables(input),
                OneTimeDefinitionRequest = false,
                Preview = false,
                PrintSubId = 5,
                Title = "Stapelverarbeitungsprotokoll"
            });
        }

        public override EntityDataProvider.NavigationProperties GetNavigationProperties
            (TeilnahmeBatchEditPayload input)
        {
            // A two-level path tree: Protokoll, then Entries named Personen with each person's
            // Item, then Entries named Teilnahmen with each Teilnahme's Item, in the order of the
            // model above.
            EntityDataProvider.NavigationProperties result = new EntityDataProvider.NavigationProperties("Protokoll", "");
            EntityDataProvider.NavigationProperties personen = result.Add("Entries", "Personen");
            personen.Add("Item", "Person");
            EntityDataProvider.NavigationProperties feilnahmen = personen.Add("Entries", "Teilnahmen");
            feilnahmen.Add("Item", "Teilnahme");
            return result;
        }

        /// <summary>
        /// DateTime is the moment the variables are built. Initiator and Reason come from the
        /// current user and the payload, and the other entries are fixed labels.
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
