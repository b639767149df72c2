#nullable enable

using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Leistungserfassung
{
    /// <summary>
    /// One grouping level of the Leistung tree. Quelle says which kind of source QuelleId refers
    /// to, so the two must be set together.
    /// </summary>
    public interface ILeistungsgruppe
    {
        int Id { get; set; }
        /// <summary>
        /// Gruppe.Id, die zu dieser Ebene gehört.
        /// </summary>
        int? GruppeId { get; set; }
        /// <summary>
        /// Gruppe.Produkt, die zu dieser Ebene gehört.
        /// </summary>
        int? ProduktId { get; set; }
        string? Bezeichnung { get; set; }
        /// <summary>
        /// LeistungProdukt, LeistungModul, LeistungUnitBase
        /// </summary>
        LeistungserfassungQuellen? Quelle { get; set; }
        /// <summary>
        /// LeistungProduktIstLOColl.ID, LeistungModulID, BabiId
        /// </summary>
        int? QuelleId { get; set; }
        bool IsSoll { get; set; }
        bool IsExpanded { get; set; }
        /// <summary>
        /// Child rows of this level. RefreshCalculatedProperties is to be called after they change,
        /// so totals shown on the level follow.
        /// </summary>
        LeistungBaseViewModel[] Children { get; set; }

        void RefreshCalculatedProperties();
    }
}
