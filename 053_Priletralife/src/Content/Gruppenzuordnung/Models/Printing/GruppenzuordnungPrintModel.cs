/*
 * Collects the data for a printed group-assignment sheet. Groups, assignments and dynamic groups
 * go straight on to a TnGruppenPrintModel, while the feature list is kept as given. Both
 * properties are set only in the constructor.
 */
using Priletra.life.Content.Stammdaten;
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;
using Priletra.life.Content.Gruppenzuordnung.ViewModels.Items;

namespace Priletra.life.Content.Gruppenzuordnung.Models.Printing;

public class GruppenzuordnungPrintModel
{
    public GruppenzuordnungPrintModel(
        IEnumerable<TnGruppeViewModel> groups,
        IEnumerable<FFeld> merkmale,
        TeilnehmerfilterReg[] assignments,
        IEnumerable<DynGruppen> dynGroups)
    {
        Gruppen = new TnGruppenPrintModel(groups, assignments, dynGroups);

        // Only the sequence reference is stored and nothing is enumerated here, so a lazy query
        // runs again each time Merkmale is read.
        Merkmale = merkmale;
    }

    public TnGruppenPrintModel Gruppen { get; private set; }
    public IEnumerable<FFeld> Merkmale { get; private set; }
}
