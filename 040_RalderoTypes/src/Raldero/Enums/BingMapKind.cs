/*
 * Map display kinds, implicitly numbered Road 0, Area 1 and Hybrid 2.
 */
namespace Raldero.Enums
{
    public enum BingMapKind
    {
        Road,
        Area,
        Hybrid
    } ;
}
