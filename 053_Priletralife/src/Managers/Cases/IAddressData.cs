/*
 * Contract for an address record: int id, optional country and state ids, a display name, address,
 * communication and validity values, main and correspondence flags, and TechDaten.
 */
using DevExpress.Mvvm;
using Raldero.Model.Cases;
using Raldero.Types.Annotations;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Managers.Cases
{
   public interface IAddressData
    {
        int Id { get; set; }
        int? LandId { get; set; }
        int? BundeslandId { get; set; }
        string DisplayName { get; set; }
        AdressenType Anschrift { get; set; }
        KommunikationType Kommunikation { get; set; }
        ZeitraumType Gültigkeit { get; set; }
        bool IstHauptanschrift { get; set; }
        bool IstKorrespondenzanschrift { get; set; }
        TechDatenType TechDaten { get; set; }
    }
}
