using Raldero.Infrastructure.Authorization;

namespace BackEnd.Tests.Part061;

public class AuthorizationTests
{
    // AuthCommand<T> ANDs AuthorizationProvider.Instance.CheckAccess(PermissionObjectName) into
    // CanExecute; the command itself builds on WPF (RelayCommand), so the access check it rests on
    // is what runs here.
    [Theory]
    [InlineData("Orders.Edit", true)]
    [InlineData("orders.edit", true)]
    [InlineData("Orders.Delete", false)]
    [InlineData("", false)]
    [InlineData(null, false)]
    public void AccessCheck_FollowsTheAclOfTheInitializedProvider(string? operation, bool allowed)
    {
        AuthorizationProvider.Initialize<StandardAuthorizationProvider>();
        ((StandardAuthorizationProvider)AuthorizationProvider.Instance).InitializeAcl(new object[] { "Orders.Edit", "Reports.Print" });

        Assert.Equal(allowed, AuthorizationProvider.Instance.CheckAccess(operation));
        Assert.Equal(allowed, AuthorizationProvider.Instance.CheckAccess((object)operation));
    }

}
