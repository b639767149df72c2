/*
 * Marks a dynamic grid column as ReferenceNumber (0) or Property (1).
 */
namespace Priletra.life
{
    public enum DynamicGridColumnTypes
    {
        ReferenceNumber,
        Property
    }
}
