/*
 * View model for standard InGe course data that exposes the entity's nullable int columns Kursart,
 * Kursabschnitt, BamfZulassungsstatus and Kursausprägung as enums. Reading casts each value in
 * before the base class copies the shared fields. Writing casts each value back and assigns only
 * the values that differ, then lets the base class write its part.
 */
using Priletra.life.data.EntityClasses;
using Raldero.bamf.inge;
using Raldero.Types.Enums;
namespace Priletra.life.Content.Auftrag.InGe.ViewModels;
public class AuftragInGeDatenViewModel : AuftragInGeDatenViewModelBase {
	public AuftragInGeDatenViewModel(AuftraegeInGeDaten originalItem) : base(originalItem) {

	}



	public BamfKursarten? Kursart {
		get { return GetValue<BamfKursarten?>(nameof(Kursart)); }
		set { SetValue(value, nameof(Kursart)); }
	}
	public BamfKursabschnitte? Kursabschnitt {
		get { return GetValue<BamfKursabschnitte?>(nameof(Kursabschnitt)); }
		set { SetValue(value, nameof(Kursabschnitt)); }
	}
	public BamfZulassungsstatus? BamfZulassungsstatus {
		get { return GetValue<BamfZulassungsstatus?>(nameof(BamfZulassungsstatus)); }
		set { SetValue(value, nameof(BamfZulassungsstatus)); }
	}
	public InGeKursform? Kursausprägung {
		get { return GetValue<InGeKursform?>(nameof(Kursausprägung)); }
		set { SetValue(value, nameof(Kursausprägung)); }
	}
	public override void ReadValues(AuftraegeInGeDaten item) {
		// A null item leaves every property, including the base ones, at its previous value,
		// because base.ReadValues is skipped as well.
		if( item == null )
			return;

		Kursart = (BamfKursarten?)item.Kursart;
		Kursabschnitt = (BamfKursabschnitte?)item.Kursabschnitt;
		BamfZulassungsstatus = (BamfZulassungsstatus?)item.BamfZulassungsstatus;
		Kursausprägung = (InGeKursform?)item.Kursausprägung;

		base.ReadValues(item);
	}
	public override void WriteValues(AuftraegeInGeDaten item) {

		// The enum and the column are compared as int?; for example, a Kursart that casts to 2
		// against a stored 2 assigns nothing.
		if( !Equals((int?)Kursart, item.Kursart) )
			item.Kursart = (int?)Kursart;
		if( !Equals((int?)Kursabschnitt, item.Kursabschnitt) )
			item.Kursabschnitt = (int?)Kursabschnitt;
		if( !Equals((int?)BamfZulassungsstatus, item.BamfZulassungsstatus) )
			item.BamfZulassungsstatus = (int?)BamfZulassungsstatus;
		if( !Equals((int?)Kursausprägung, item.Kursausprägung) )
			item.Kursausprägung = (int?)Kursausprägung;

		base.WriteValues(item);
	}

	public override bool SupportsTechDaten => false;
}
