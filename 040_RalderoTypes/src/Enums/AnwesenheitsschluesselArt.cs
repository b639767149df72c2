namespace Raldero.Types.Enums;

/// <summary>
/// Kind of attendance key list an order's end and whereabouts reasons are taken from
/// (AuftraegeKonfig.BeendigungsgründeType, VerbleibsgründeType).
/// </summary>
public enum AnwesenheitsschluesselArt
{
    Beendigung = 0
}
