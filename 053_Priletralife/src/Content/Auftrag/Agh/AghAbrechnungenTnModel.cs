/*
 * Loads the entries of one AGH billing and pairs each entity with a flat participant model built
 * from its placement (Teilnahmeverlauf), the placement's participant and its measure data. The
 * query selects only the needed columns in the database and materializes them with ToArrayAsync.
 * The models are then built in memory.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Auftrag.Agh
{
    /// <summary>
    /// The entries of an AGH billing, each with its participant row read from its placement.
    /// </summary>
    internal static class AghAbrechnungenTnModel
    {
        /// <summary>
        /// Returns an empty array when no entry matches. A null TeilnehmerID becomes Id 0, and a
        /// missing AghBetragMAE or AghWochenstunden becomes 0, so zero values cannot be told apart
        /// from absent ones.
        /// </summary>
        internal static async Task<(AghAbrechnungenTn entity, AghTnModel model)[]> QueryByParentAsync(QlDataContext db, AghAbrechnungen? Abrechnung)
        {
            // A null billing falls back to ID 0, so the query returns only entries stored with
            // AbrechnungID 0 instead of throwing.
            var abrechnungId = Abrechnung?.ID ?? 0;
            // The customer number is the reference number of kind 1 (BA number), as when adding participants.
            var baNrArtId = Priletra.life.Enumerations.Listings.ReferenzNrArten.Single(x => x.EnumID == (int)Raldero.Types.Enums.RefNrArten.BAKundenNr).ID;

            // The filter and projection run in the database. The customer number comes from a
            // subquery that yields null when the participant has no reference number of that kind,
            // and takes the first match when there are several.
            return (await (from x in db.AghAbrechnungenTn
                           where x.AbrechnungID == abrechnungId
                           let tv = x.Teilnahmeverlauf
                           select new
                           {
                               x,
                               tv.TeilnehmerID,
                               tv.Teilnehmer.Name,
                               tv.Teilnehmer.Geburtsdatum,
                               KdNr = tv.Teilnehmer.Referenznummern.Where(r => r.ArtID == baNrArtId).Select(r => r.Wert).FirstOrDefault(),
                               tv.Zeitraum,
                               tv.AuftragID,
                               tv.Maßnahmedaten.AghBetragMAE,
                               tv.Maßnahmedaten.AghWochenstunden
                           }).ToArrayAsync())
                .Select(t => (t.x, new AghTnModel
                {
                    Id = t.TeilnehmerID ?? 0,
                    TnvId = t.x.TeilnahmeverlaufID,
                    Name = t.Name,
                    Geburtsdatum = t.Geburtsdatum,
                    KdNr = t.KdNr,
                    Teilnahmezeitraum = t.Zeitraum,
                    AuftragID = t.AuftragID,
                    BetragMaE = t.AghBetragMAE.GetValueOrDefault(),
                    Wochenstunden = t.AghWochenstunden.GetValueOrDefault()
                }))
                .ToArray();
        }
    }
}
