/*
 * Flat, init-only view of an Ereignisse entity, built by FromEntity.
 */
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Managers.Data;

public class EreignisDataModel
{
    public Guid Id { get; init; }
    public DateTime Datum { get; init; }
    public string Ereignis { get; init; }
    public string? EreignisArt { get; init; }
    public Guid CoSachId  { get; init; }

    /// <summary>
    /// Needs x.Kunde loaded with a non-null CoSachID or the conversion throws; Status is shown by
    /// its EreignisStatus name, or as the plain number if that value is undefined.
    /// </summary>
    public static EreignisDataModel FromEntity(Ereignisse x)
    {
        return new EreignisDataModel
        {
            Id = x.EreignisID,
            CoSachId = x.Kunde.CoSachID!.Value,
            Datum = x.EreignisDatum,
            Ereignis = ((EreignisStatus)x.Status).ToString(),
            EreignisArt = x.EreignisArt
        };
    }
}
