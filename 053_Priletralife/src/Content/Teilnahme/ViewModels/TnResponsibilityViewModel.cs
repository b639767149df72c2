/*
 * Wraps a TeilnehmerZustaendigkeiten entity as a responsibility entry and adds its
 * TeilnahmeverlaufID to the fields the base class handles; ReadValues copies it in after the base
 * read, and WriteValues copies it back after the base write.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Cases;
using Priletra.life.Managers.Responsibilities;

namespace Priletra.life.Content.Teilnahme.ViewModels;

public class TnResponsibilityViewModel : ResponsibilityEntryViewModelBase<TeilnehmerZustaendigkeiten>
{
    public TnResponsibilityViewModel(TeilnehmerZustaendigkeiten item, ResponsibilityTypeViewModel? type, IAddressableData? linkedResponsibility) : base(item, type, linkedResponsibility)
    {
    }

    /// <summary>
    /// Builds an entry with no responsibility type and no linked responsibility.
    /// </summary>
    public TnResponsibilityViewModel(TeilnehmerZustaendigkeiten item) : this(item, null, null)
    {
    }

    public int TeilnahmeverlaufId
    {
        get => GetValue<int>(nameof(TeilnahmeverlaufId));
        set => SetValue(value, nameof(TeilnahmeverlaufId));
    }

    public override void ReadValues(TeilnehmerZustaendigkeiten item)
    {
        base.ReadValues(item);
        TeilnahmeverlaufId = item.TeilnahmeverlaufID;
    }

    public override void WriteValues(TeilnehmerZustaendigkeiten item)
    {
        base.WriteValues(item);
        // Assigns only when the value differs, so an unchanged id leaves the entity property
        // untouched.
        if (!Equals(item.TeilnahmeverlaufID, TeilnahmeverlaufId))
        {
            item.TeilnahmeverlaufID = TeilnahmeverlaufId;
        }
    }
}
