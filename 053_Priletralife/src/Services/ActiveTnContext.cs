using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types;

namespace Priletra.life.Services;

/// <summary>
/// Gap: the active participant's registration as the editors see it (IActiveTnContext), written
/// like ActiveProjektContext from its callers: the registration that MainModule's
/// TeilnehmerOperations holds, its periods, and the section that runs today (else the last one).
/// Empty periods are reported as null.
/// </summary>
public class ActiveTnContext : CallbackServiceBase, Raldero.Infrastructure.Interfaces.DI.IActiveTnContext
{
    public ActiveTnContext()
    {
        MainModule.GlobalEvent += MainModuleGlobalEvent;
    }

    private static Teilnahmeverlauf? Registration => MainModule.TeilnehmerOperations.GetActiveRegistration();

    public bool HasActive => Registration != null;

    public int Id => Registration?.ID ?? 0;

    public IDateRangeEditValue? Förderzeitraum => NullIfEmpty(Registration?.FoerderZeitraum);

    public IDateRangeEditValue? TnZeitraum => NullIfEmpty(Registration?.Zeitraum);

    public IDateRangeEditValue? TnZeitraumGeplant => NullIfEmpty(CurrentSection?.GeplanterZeitraum);

    public IDateRangeEditValue? AktufenveRixbschnittZeitraum => NullIfEmpty(CurrentSection?.RealerZeitraum);

    private static TeilnahmeverlaufsStufen? CurrentSection
    {
        get
        {
            var sections = Registration?.Qualifizierungsstufen?.OrderBy(x => x.RealerZeitraum?.Von).ToList();
            if (sections == null || sections.Count == 0) return null;
            return sections.FirstOrDefault(x => x.RealerZeitraum != null && !x.RealerZeitraum.IsEmpty && x.RealerZeitraum.Contains(DateTime.Today, true)) ?? sections.Last();
        }
    }

    private static IDateRangeEditValue? NullIfEmpty(ZeitraumType? Zeitraum) => Zeitraum == null || Zeitraum.IsEmpty ? null : Zeitraum;

    private void MainModuleGlobalEvent(MainModule.PossibleGlobalEvents eventType, ref bool continueNavigate, object? parameter)
    {
        if (eventType == MainModule.PossibleGlobalEvents.CurrentTeilnehmerChanged)
        {
            RaiseContextChangedCallback();
        }
    }
}
