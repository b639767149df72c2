namespace Priletra.life.Types.TvE;

/// <summary>
/// Section types (Abschnittstypen) by their database ID.
/// </summary>
public enum AbschnittstypID { }

/// <summary>
/// One addendum of a TvE: the section types it applies to and its residence-permit code.
/// </summary>
public class TveAddendum
{
    public AbschnittstypID[] UsesMnTypes { get; set; } = [];
    public string Aufenthaltsgenehmigung { get; set; }
}

public class TveModel
{
    public TveAddendum[] TveAddendums { get; set; }
}

/// <summary>
/// The TvE in force; null while none is loaded.
/// </summary>
public static class TvE
{
    public static TveModel CurrentTve { get; set; }
}
