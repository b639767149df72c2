/*
 * Describes one participant, a person through PID or a company through FID, with gender and
 * relationships. It resolves, for each relationship, the other party's name and the label that
 * fits this participant's viewpoint. A null PID means the participant is a company, and both
 * methods branch on that first.
 */
using Priletra.life.Content.Stammdaten.ViewModels.Items;
using Priletra.life.data.ValueTypeClasses;
using System.Collections.Generic;
namespace Priletra.life.Content.Stammdaten;

public class FallBeziehungDbData
{
    public int? PID { get; set; }
    public int? FID { get; set; }
    public NameType Person { get; set; }
    public string Firma { get; set; }
    public int? Geschlecht { get; set; }
    public IEnumerable<BeziehungsbezeichnungViewModel> Beziehungen { get; set; }

    /// <summary>
    /// If this participant is side 1 (the matching company when PID is null, or the matching
    /// person), side 2's name is returned, otherwise side 1's. A person name is preferred whenever
    /// that side's person id is set.
    /// </summary>
    public string GetParticipantName(BeziehungsbezeichnungViewModel bez)
        => (PID == null && bez.Firma1ID != null && bez.Firma1ID == FID) || bez.Person1ID != null && bez.Person1ID == PID
        ? bez.Person2ID != null ? bez.Person2Name.ToString() : bez.Firma2Name
        : bez.Person1ID != null ? bez.Person1Name.ToString() : bez.Firma1Name;

    public string GetBezeichnung(BeziehungsbezeichnungViewModel bez)
    {
        // Companies only get male labels: partner 2's when the company is side 1 and that label
        // exists, otherwise partner 1's.
        if (PID == null)
            return bez.Firma1ID != null && bez.Firma1ID == FID && !string.IsNullOrEmpty(bez.BezeichnungPartner2Männlich) ? bez.BezeichnungPartner2Männlich : bez.BezeichnungPartner1Männlich;
        // Female labels are considered only for a known, non-zero Geschlecht and only when a
        // suitable female label exists. Example: this person is side 1, Geschlecht 2,
        // BezeichnungPartner2Weiblich "Tochter" returns "Tochter".
        if (Geschlecht != null && Geschlecht != 0 && (bez.Person1ID == PID || !string.IsNullOrEmpty(bez.BezeichnungPartner1Weiblich)) && (bez.Person1ID != PID || !string.IsNullOrEmpty(bez.BezeichnungPartner2Weiblich) || string.IsNullOrEmpty(bez.BezeichnungPartner2Männlich) && !string.IsNullOrEmpty(bez.BezeichnungPartner1Weiblich)))
            return bez.Person1ID != PID || string.IsNullOrEmpty(bez.BezeichnungPartner2Weiblich) ? bez.BezeichnungPartner1Weiblich : bez.BezeichnungPartner2Weiblich;
        // Male fallback: a side-1 person gets partner 2's male label if present, everyone else
        // partner 1's.
        return bez.Person1ID == PID && !string.IsNullOrEmpty(bez.BezeichnungPartner2Männlich) ? bez.BezeichnungPartner2Männlich : bez.BezeichnungPartner1Männlich;
    }
}
