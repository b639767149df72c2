/*
 * Narrows the group's untyped Children array to TChildren[]; setting through the untyped view
 * casts, so a wrongly typed array throws.
 */
namespace Priletra.life.Content.Doku.Leistungserfassung {
	public interface ILeistungsgruppe<TChildren> : ILeistungsgruppe where TChildren : LeistungBaseViewModel {
		LeistungBaseViewModel[] ILeistungsgruppe.Children { get => Children; set => Children = (TChildren[]) value; }

		new TChildren[] Children { get; set; }
	}
}
