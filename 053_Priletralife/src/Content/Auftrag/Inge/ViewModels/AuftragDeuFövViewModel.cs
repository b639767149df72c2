/*
 * View model for the InGe data of a DeuFöv order. The entity stores Kursart and Kursausprägung as
 * nullable ints, and this class exposes them as DeuFöv enums. ReadValues casts them in and then
 * lets the base class read the shared fields; WriteValues casts them back and then calls the base
 * class.
 */
using Priletra.life.data.EntityClasses;
using Raldero.bamf.inge;
namespace Priletra.life.Content.Auftrag.InGe.ViewModels;

public class AuftragDeuFövViewModel : AuftragInGeDatenViewModelBase {

	public AuftragDeuFövViewModel(AuftraegeInGeDaten originalItem) : base(originalItem) {

	}

	public DeuFövKursarten? Kursart {
		get { return GetValue<DeuFövKursarten?>(nameof(Kursart)); }
		set { SetValue(value, nameof(Kursart)); }
	}
	public DeuFövKursausprägungen? Kursausprägung {
		get { return GetValue<DeuFövKursausprägungen?>(nameof(Kursausprägung)); }
		set { SetValue(value, nameof(Kursausprägung)); }
	}

	public override void ReadValues(AuftraegeInGeDaten item) {
		Kursart = (DeuFövKursarten?)item.Kursart;
		Kursausprägung = (DeuFövKursausprägungen?)item.Kursausprägung;

		base.ReadValues(item);
	}
	public override void WriteValues(AuftraegeInGeDaten item) {
		// The values are compared as int?, so two nulls count as equal and nothing is assigned.
		if( !Equals((int?)Kursart, item.Kursart) )
			item.Kursart = (int?)Kursart;
		if( !Equals((int?)Kursausprägung, item.Kursausprägung) )
			item.Kursausprägung = (int?)Kursausprägung;

		base.WriteValues(item);


	}

	public override bool SupportsTechDaten => false;
}
