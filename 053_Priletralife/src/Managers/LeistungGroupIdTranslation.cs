/*
 * Immutable record pairing a TnvId with source and target group ids; instances compare by value.
 */
namespace Priletra.life.Managers
{
    public sealed record LeistungGroupIdTranslation(int TnvId, int SourceGroupId, int TargetGroupId);
}
