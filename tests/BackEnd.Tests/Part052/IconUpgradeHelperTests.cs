using Raldero.Images;

namespace BackEnd.Tests.Part052;

public class IconUpgradeHelperTests
{
    // An old key maps to its new key in one lookup (as Icon/IconHelper look it up); a chained
    // target is not followed, and keys are matched case-sensitively with their umlauts.
    [Theory]
    [InlineData("TnRefresh", "button-refresh-green")]
    [InlineData("LehrpläneIcon", "delivery-list")]
    [InlineData("UserLock", "user-padlock")]
    [InlineData("user-padlock", "protection-user-group-green")]
    [InlineData("tnrefresh", null)]
    [InlineData("save", null)]
    public void OldKeyMapsToNewKey(string oldKey, string? expected)
    {
        IconUpgradeHelper.OldToNewIconResourceKeys.TryGetValue(oldKey, out var newKey);

        Assert.Equal(expected, newKey);
    }
}
