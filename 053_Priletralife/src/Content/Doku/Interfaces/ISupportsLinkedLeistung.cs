/*
 * Extends a documentation entry so a Leistung can be linked to it. The entry names its
 * Leistungsquelle, a read-only flag and display text. It can prepare a Leistungen entity or its
 * view model for adding or editing. ISupportsLoadLeistungen adds flags for requesting and tracking
 * the loading of linked Leistungen.
 */
using Raldero.Types.Enums;
using Priletra.life.Classes.Packages.Leistung;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.Content.ViewModels;
using Priletra.life.Content.ViewModels.Types;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Interfaces;

public interface ISupportsLinkedLeistung : IDokuDataItem, Priletra.life.data.EntityClasses.ISupportTechDaten, ISupportsTeilnahmeverlaufId
{
    LeistungserfassungQuellen Leistungsquelle { get; }
    bool LeistungIsReadOnly { get; set; }
    string? LinkedLeistungDisplayText { get; set; }
    void PrepareLeistung(Leistungen item, bool isAdd);
    void PrepareLeistungVm(LeistungBaseViewModel item, bool isAdd);
}

public interface ISupportsLoadLeistungen
{
    LeistungserfassungQuellen Leistungsquelle { get; }
    bool LoadLinkedLeistungen { get; set; }
    bool IsLinkedLeistungenLoaded { get; set; }
}
