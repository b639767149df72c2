/*
 * Holds a read-only record of one resource's reserved, booked and available slots; reserved and
 * booked are doubles, so they can hold fractions.
 */
namespace Priletra.life.Content.Orga.Ressourcen.Models;

internal class ResourceOccupancyInfoModel(int resourceId, double reservedSlots, double bookedSlots, int availableSlots)
{
    public int ResourceId { get; } = resourceId;
    public double ReservedSlots { get; } = reservedSlots;
    public double BookedSlots { get; } = bookedSlots;
    public int AvailableSlots { get; } = availableSlots;
}
