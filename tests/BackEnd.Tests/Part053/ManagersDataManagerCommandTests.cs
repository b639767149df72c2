using Priletra.life.Managers.Data;
using Priletra.life.Managers.Data.Models;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>The data manager hands each command to the handler registered for its type.</summary>
public class ManagersDataManagerCommandTests
{
    private record UnregisteredCommand : IDataManagerCommand;

    [Fact]
    public async Task A_command_without_a_handler_is_refused()
    {
        var ex = await Assert.ThrowsAsync<KeyNotFoundException>(() => DataManagerCommandService.Instance.Value.ExecuteAsync(new UnregisteredCommand()));

        Assert.Contains(nameof(UnregisteredCommand), ex.Message);
    }
}
