/*
 * Empty abstract base from which DateTimeRangeType and VersionType derive.
 */
namespace ServiceDatabase.ValueTypeClasses;

public abstract class CommonValueTypeBase
{
}
