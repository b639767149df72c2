/*
 * Sorts group view models into eight print lists, each ordered by Bezeichnung: four scopes
 * (global, Mandant, Auftrag, Standort), each split into assigned and remaining groups. The outer
 * constructor builds every list once. Each list keeps the groups whose flag matches its scope,
 * then tests their IDs against the assignments' KategorieID and the dynamic groups' ID. It then
 * maps each group to the inner print model. A group flagged for several scopes appears in each
 * matching list.
 */
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.Gruppenzuordnung.ViewModels.Items;

namespace Priletra.life.Content.Gruppenzuordnung.Models.Printing;


public class TnGruppenPrintModel : IContainsUnassignedTnGroups<TnGruppePrintModel>
{
    public TnGruppenPrintModel(IEnumerable<TnGruppeViewModel> tnGroups, TeilnehmerfilterReg[] assignments, IEnumerable<DynGruppen> dynGroups)
    {
        // Remaining lists take only non-dynamic groups that no assignment row names by
        // KategorieID; for example, a global group with ID 7 and no row with KategorieID 7 lands
        // here.
        GlobalGroupsRest = tnGroups.Where(x => !x.IsDynamic && x.IsGlobal && !assignments.Any(z => z.KategorieID == x.ID))
            .OrderBy(x => x.Bezeichnung)
            .Select(x => new TnGruppePrintModel(x))
            .ToList();
        MandantGroupsRest = tnGroups.Where(x => !x.IsDynamic && x.IsMandant && !assignments.Any(z => z.KategorieID == x.ID))
            .OrderBy(x => x.Bezeichnung)
            .Select(x => new TnGruppePrintModel(x)).ToList();
        AuftragGroupsRest = tnGroups.Where(x => !x.IsDynamic && x.IsAuftrag && !assignments.Any(z => z.KategorieID == x.ID))
            .OrderBy(x => x.Bezeichnung)
            .Select(x => new TnGruppePrintModel(x)).ToList();
        StandortGroupsRest = tnGroups.Where(x => !x.IsDynamic && x.IsStandort && !assignments.Any(z => z.KategorieID == x.ID))
            .OrderBy(x => x.Bezeichnung)
            .Select(x => new TnGruppePrintModel(x)).ToList();
        // Assigned lists take groups of the scope whether dynamic or not, if their ID appears
        // among the dynamic groups or the assignments; a global group with ID 7 and a row with
        // KategorieID 7 lands here.
        GlobalGroups = tnGroups.Where(x => x.IsGlobal && (dynGroups.Any(d => d.ID == x.ID) || assignments.Any(z => z.KategorieID == x.ID)))
            .OrderBy(x => x.Bezeichnung)
            .Select(x => new TnGruppePrintModel(x)).ToList();
        MandantGroups = tnGroups.Where(x => x.IsMandant && (dynGroups.Any(d => d.ID == x.ID) || assignments.Any(z => z.KategorieID == x.ID)))
            .OrderBy(x => x.Bezeichnung)
            .Select(x => new TnGruppePrintModel(x)).ToList();
        AuftragGroups = tnGroups.Where(x => x.IsAuftrag && (dynGroups.Any(d => d.ID == x.ID) || assignments.Any(z => z.KategorieID == x.ID)))
            .OrderBy(x => x.Bezeichnung)
            .Select(x => new TnGruppePrintModel(x)).ToList();
        StandortGroups = tnGroups.Where(x => x.IsStandort && (dynGroups.Any(d => d.ID == x.ID) || assignments.Any(z => z.KategorieID == x.ID)))
            .OrderBy(x => x.Bezeichnung)
            .Select(x => new TnGruppePrintModel(x)).ToList();
    }

    

    public List<TnGruppePrintModel> GlobalGroups { get; set; }
    public List<TnGruppePrintModel> MandantGroups { get; set; }
    public List<TnGruppePrintModel> AuftragGroups { get; set; }
    public List<TnGruppePrintModel> StandortGroups { get; set; }

    public IList<TnGruppePrintModel> GlobalGroupsRest { get; set; }
    public IList<TnGruppePrintModel> MandantGroupsRest { get; set; }
    public IList<TnGruppePrintModel> AuftragGroupsRest { get; set; }
    public IList<TnGruppePrintModel> StandortGroupsRest { get; set; }
}

/// <summary>
/// A print row that copies only the group's Bezeichnung from the view model when it is built.
/// </summary>
public class TnGruppePrintModel
{
    public TnGruppePrintModel(TnGruppeViewModel item)
    {
        Bezeichnung = item.Bezeichnung;
    }

    public string Bezeichnung { get; private set; }
}
