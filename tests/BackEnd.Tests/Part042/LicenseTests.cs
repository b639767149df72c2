using Priletra.cash.fints;

namespace BackEnd.Tests.Part042;

public class LicenseTests
{
    [Fact]
    public void The_banking_library_refuses_the_licence_token()
    {
        // MainModule catches this and tells that online banking is not available.
        var refused = Assert.Throws<InvalidOperationException>(Helper.SetLicense);
        Assert.Contains("licence token is not valid", refused.Message);
    }
}
