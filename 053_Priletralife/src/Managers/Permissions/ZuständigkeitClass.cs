namespace Priletra.life.Managers.Permissions;

/// <summary>
/// One responsibility of the signed-in user as the rights guard checks it: what it is linked to
/// (participant, participation, order, ...) and the ids it covers.
/// </summary>
public class ZuständigkeitClass
{
    public int ID { get; set; }
    /// <summary>Id of the responsibility on the server side; null for local ones.</summary>
    public int? InternID { get; set; }
    public PageRightLinkArt LinkArt { get; set; }
    public int LinkID { get; set; }
    public int[] TvIDs { get; set; } = [];
    public int[] PersonenIDs { get; set; } = [];
}

/// <summary>What a responsibility is linked to.</summary>
public enum PageRightLinkArt
{
    tnID,
    tnvID,
    TvID,
    auftragID,
    persID
}
