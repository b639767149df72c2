/*
 * Checks that reading shared logins finds none when no program shares any.
 */
using Raldero.InterCom.Client;

namespace BackEnd.Tests.Part061;

public class InterComTests
{
    [Fact]
    public void SharedLogins_WithNoProgramRunning_AreNone()
    {
        Assert.Empty(LoginShare.GetAllLogins("Mandanten", 3));
    }
}
