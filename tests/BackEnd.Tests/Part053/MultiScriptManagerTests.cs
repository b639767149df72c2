using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Priletra.life;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The multi-database script manager: the loaded script is read once per run, so a second run
/// over the same databases reads the same script again (its view model base needs WPF, so the
/// script is set on an uninitialized view model).
/// </summary>
public class MultiScriptManagerTests
{
    [Fact]
    public void A_loaded_script_is_read_again_on_a_second_run()
    {
        var viewModel = RuntimeHelpers.GetUninitializedObject(typeof(MultiScriptManagerViewModel));
        typeof(MultiScriptManagerViewModel).GetField("_Script", BindingFlags.NonPublic | BindingFlags.Instance)!
            .SetValue(viewModel, new MemoryStream(Encoding.UTF8.GetBytes("UPDATE Einstellungen SET Wert = 1")));
        var read = typeof(MultiScriptManagerViewModel).GetMethod("ScriptAsString", BindingFlags.NonPublic | BindingFlags.Instance)!;

        Assert.Equal("UPDATE Einstellungen SET Wert = 1", read.Invoke(viewModel, null));
        Assert.Equal("UPDATE Einstellungen SET Wert = 1", read.Invoke(viewModel, null));
    }
}
