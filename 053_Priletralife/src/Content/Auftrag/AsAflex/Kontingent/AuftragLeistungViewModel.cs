/*
 * Models a service entry inside an AsA-flex order. It gives fixed titles to the products that the
 * order names in its four Asa product fields and falls back to the base text for any other
 * product. It also flags the entry when its product is missing or not in a given chargeable list.
 */
using Raldero.Components.Interfaces.AttachmentItem;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

public class AuftragLeistungViewModel : LeistungBaseViewModel
{
    /// <summary>
    /// Must be set before ProductDisplayText is read, because GetProductDisplayText dereferences it
    /// without a null check.
    /// </summary>
    internal OrderViewModel Order;

    public AuftragLeistungViewModel()
    {
    }

    public AuftragLeistungViewModel(Leistungen OriginalItem, LeistungParameters Parameters) : base(OriginalItem, Parameters)
    {
    }

    public override string ProductDisplayText => GetProductDisplayText();


    private string GetProductDisplayText()
    {
        // The checks run in order and the first match wins. If two order fields hold the same id,
        // the earlier title is used.
        if (Order.AsaProductBekanntheitsgradId == ProduktId)
        {
            return "Regionale Erhöhung des Bekanntheitsgrades der Maßnahme und Steigerung der Inanspruchnahme";
        }
        else if (Order.AsaProductNetzwerkarbeitId == ProduktId)
        {
            return "Netzwerkarbeit";
        }
        else if (Order.AsaProductAkquiseId == ProduktId)
        {
            return "Unterstützung bei der Akquise";
        }
        else if (Order.AsaProductSprechstundenangeboteId == ProduktId)
        {
            return "Sprechstundenangebote";
        }

        return base.ProductDisplayText;
    }

    internal void SetIsChargeable(int[] chargeableProductIds)
    {
        // With ProduktId 7 and chargeable ids [3, 7], the flag becomes false. A null ProduktId
        // always sets it to true.
        HasIncorrectProduct = !ProduktId.HasValue || !chargeableProductIds.Contains(ProduktId.Value);
    }

    /// <summary>
    /// Overridden with an empty body, so a product change triggers nothing here.
    /// </summary>
    internal override void OnProduktIdChanged()
    {
    }
}
