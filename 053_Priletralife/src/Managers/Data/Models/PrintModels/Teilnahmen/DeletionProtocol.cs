/*
 * Builds print models for a deletion protocol by regrouping flat data-manager rows into one entry
 * per person that lists that person's participations.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Managers.Data.Models.PrintModels.Teilnahmen
{
    public class DeletionProtocol
    {
        /// <summary>
        /// Rows are grouped by PersonId. Each person's details come from the first row of the
        /// group, and every row in the group becomes one TeilnahmenEintrag with its AuftragId and
        /// Projekt. Example: three rows, two for person 5 and one for person 8, give two entries
        /// holding two and one participations.
        /// </summary>
        public static DeletionProtocol<PrintModelEntryWith<PersonModel, TeilnahmenEintrag>> ToDocumentDeletionProtocol(params DataManagerRowEntry[] data)
        {
            var entries = data.GroupBy(x => x.PersonId).Select(person => PrintModelEntryWith<PersonModel, TeilnahmenEintrag>.Create(new PersonModel
            {
                Geburtsdatum = person.First().Geburtsdatum,
                Id = person.First().PersonId,
                Name = person.First().Nachname,
                Vorname = person.First().Vorname,
                RVNummer = person.First().RVNummer,
                SVNummer = person.First().SVNummer,
            }, person.Select(teilnahme => new TeilnahmenEintrag
            {
                Id = teilnahme.AuftragId,
                Bezeichnung = teilnahme.Projekt
            }).ToArray())).ToList();

            // Entries is exposed through a read-only wrapper around the list.
            return new DeletionProtocol<PrintModelEntryWith<PersonModel, TeilnahmenEintrag>> { Entries = entries.AsReadOnly() };
        }
    }

    public class DeletionProtocol<T>
    {
        public IReadOnlyList<T> Entries { get; init; }
    }

    public class PrintEditModelEntry<T> : PrintModelEntry<T>
    {
        public string OldValue { get; set; }

        /// <summary>
        /// Hides the base Create with a variant that also stores the previous value; a null item
        /// throws ArgumentNullException, while oldValue may be null.
        /// </summary>
        public static new PrintEditModelEntry<T> Create(T item, string oldValue)
        {
            var obj = new PrintEditModelEntry<T>
            {
                Item = item ?? throw new ArgumentNullException(nameof(item)),
                OldValue = oldValue
            };
            return obj;
        }
    }

    public class TeilnahmenEintrag
    {
        public int Id { get; set; }
        public string Bezeichnung { get; set; }
    }
}
