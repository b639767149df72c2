/*
 * Checks that VersionType's six comparison operators, both against another VersionType and against
 * System.Version, give the answers implied by the expected sign.
 */
using ServiceDatabase.ValueTypeClasses;

namespace BackEnd.Tests.Part010;

public class VersionTypeTests
{
    [Theory]
    [InlineData("1.2", "1.10", -1)]
    [InlineData("1.2", "1.2", 0)]
    [InlineData("2.0.1", "2.0.1", 0)]
    [InlineData("3.1.0.5", "3.1.0.4", 1)]
    public void OperatorsCompareLikeSystemVersion(string left, string right, int sign)
    {
        var a = new VersionType(left);
        var b = new VersionType(right);
        var v = Version.Parse(right);

        // Parts compare as numbers, not text: for 1.2 against 1.10 the minors give 2 < 10, so the
        // sign is -1.
        Assert.Equal([sign == 0, sign != 0, sign < 0, sign > 0, sign <= 0, sign >= 0], new[] { a == b, a != b, a < b, a > b, a <= b, a >= b });
        Assert.Equal([sign == 0, sign != 0, sign < 0, sign > 0, sign <= 0, sign >= 0], new[] { a == v, a != v, a < v, a > v, a <= v, a >= v });
    }

    [Fact]
    public void PartsSetLaterAreComparedWithNullPartsAsZero()
    {
        var version = new VersionType { Major = 2, Minor = 5 };
        // Build and Revision were never set, yet it equals a version with 0 in those parts, so
        // unset parts count as zero.
        Assert.True(version == new Version(2, 5, 0, 0));

        version.Minor = 6;
        Assert.True(version > new VersionType("2.5.9"));
        Assert.True(new VersionType() == new VersionType());
        // A null VersionType equals a null Version but not a non-null one.
        Assert.True((VersionType)null! == (Version)null!);
        Assert.False((VersionType)null! == new Version(1, 0));
    }
}
