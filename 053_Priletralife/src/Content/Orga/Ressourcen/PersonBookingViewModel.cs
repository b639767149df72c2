/*
 * Supplies the subclass settings for bookings tied to the active participant. It offers the None
 * and TeilnehmerverwaltungPerson source types and opens the edit dialog in PersonTab mode. New
 * bookings get their link modes from the active person. Bookings are loaded for the person's id,
 * and for the active registration's id when one exists.
 */
using System.Collections.Generic;
using System.Linq;
using Raldero.Types.Enums;
using Priletra.life.Content.Orga.Ressourcen.ViewModels;
using Priletra.life.Content.Ressourcen;

namespace Priletra.life.Content.Orga.Ressourcen;

public class PersonBookingViewModel : BookingViewModelBase
{
    public PersonBookingViewModel(ResourceBookingPageViewModel parent) : base(parent)
    {
        this.sourceTypes = [ResourceAssignmentSourceType.None, ResourceAssignmentSourceType.TeilnehmerverwaltungPerson];
    }

    private ResourceAssignmentSourceType[] sourceTypes;
    private int personId;
    private int? tnvId;

    public override ResourceAssignmentSourceType[] SourceTypes => this.sourceTypes;
    
    public override ResourceAssignmentSourceType InitialSourceType => ResourceAssignmentSourceType.None;

    public override ResourceAssignmentEditViewMode EditViewMode => ResourceAssignmentEditViewMode.PersonTab;

    internal override void PrepareEditViewModel(AssignmentEditViewModel item, bool hasTemplate)
    {
        var person = MainModule.TeilnehmerOperations.Active;

        // The link modes are built from the active person, their active registration and their
        // current mandate memberships.
        item.ApplyLinkModes(person.Data, MainModule.TeilnehmerOperations.GetActiveRegistration(), person.AktuelleMandantMitgliedschaften, hasTemplate);
        // Only a brand-new booking without a template is forced to the last link mode. Edited
        // bookings and duplicates keep their source type.
        if (item.Data.Id == 0 && !hasTemplate)
        {
            // Für neue Buchungen ist das Ziel "TeilnehmerverwaltungPerson" festgelegt.
            // "Mitgliedschaft" gibt es nur, wenn eine andere Buchung als Vorlage übernommen wurde.
            item.SourceType = item.LinkModes.Last().Value;
        }
    }

    internal override (ResourceAssignmentSourceType, int[])[] GetSourceIds()
    {
        // Both ids are refreshed from the active participant on every load, so switching persons
        // changes which bookings are fetched.
        this.personId = MainModule.TeilnehmerOperations.Active.ID;
        this.tnvId = MainModule.TeilnehmerOperations.GetActiveRegistration()?.ID;

        // The person's id is always queried under None. The registration id is added only when an
        // active registration exists, giving one or two tuples.
        var sourceIds = new List<(ResourceAssignmentSourceType, int[])>
        {
            (ResourceAssignmentSourceType.None, [this.personId])
        };
        if (this.tnvId.HasValue)
        {
            sourceIds.Add((ResourceAssignmentSourceType.TeilnehmerverwaltungPerson, [this.tnvId.Value]));
        }
        return sourceIds.ToArray();
    }
}
