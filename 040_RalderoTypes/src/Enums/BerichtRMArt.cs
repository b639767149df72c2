/*
 * Approval outcome. No member is 0, so a default value names neither outcome.
 */
namespace Raldero.Types.Enums;

public enum BerichtRMArt
{
    Zugestimmt = 1,
    Abgelehnt = 2
}
