/*
 * Builds a read-only service-group view model that stands for a quota of an order. The first
 * constructor builds an in-memory Leistungen record from the quota and passes it to ReadValues; if
 * the parameters carry a product, that product supplies the title and is applied first. The second
 * constructor wraps an existing record through the base. Every edit-related override turns editing
 * off.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class AsaFlexLeistungAuftragKontingentViewModel : AsaFlexLeistungGroupViewModel
{
	public AsaFlexLeistungAuftragKontingentViewModel(Auftrag.Stammdaten.KontingentViewModel Kontingent, LeistungOrderOverviewParameters Parameters)
	{
		string Title;

		// A product given in the parameters wins for the title; without one, the quota's Grund is
		// used.
		if (Parameters.Product is not null)
		{
			Title = Parameters.Product.Bezeichnung;
			ApplyProduct(Parameters.Product);
		}
		else
		{
			Title = Kontingent.Grund;
		}

		// The ID is the quota id negated, so quota 17 becomes ID -17, while QuelleID keeps 17.
		// LbrAnzahl is the negated converted quantity as text: 5 becomes "-5". AuftragId.Value
		// throws if the quota has no order.
		var Model = new Priletra.life.data.EntityClasses.Leistungen
		{
			ID = Kontingent.Id * -1,
			AuftragID = Kontingent.AuftragId.Value,
			Art = (int)Raldero.Types.Enums.Leistungsart.Kontingent,
			LbrAnzahl = (Kontingent.GetConvertedQuantity() * -1).ToString(),
			Quelle = (int)Raldero.Types.Enums.LeistungserfassungQuellen.Kontingent,
			QuelleID = Kontingent.Id,
			Bezeichnung = Title,
			Zeitraum = Kontingent.Zeitraum,
			ProduktId = Kontingent.ProduktId,
			Dauer = new() { Einheit = (int?)ConvertEinheit(Kontingent.AnzahlEinheit), Wert = 1 },
		};

		ApplyParameters(Parameters);

		OriginalItem = Model;
		// OriginalItem is assigned before ReadValues, so the stored original and the values read
		// are the same synthesized record.
		ReadValues(Model);
	}

	public AsaFlexLeistungAuftragKontingentViewModel(Leistungen OrignialItem, LeistungParameters Settings) : base(OrignialItem, Settings)
	{
	}

	public override string ReadOnlyReason
		=> "Diese Leistungsgruppe ist schreibgeschützt, da diese einem Kontingent im zugrundeliegenden Auftrags entspricht. Ändern Sie das Kontingent im entsprechenden Auftrag um die Werte anzupassen.";

	public override bool IsEnabled
		=> false;

	public override bool IsSourceTypeReadOnly
		=> true;

	public override bool CanEdit => false;
}
