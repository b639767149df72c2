using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Priletra.life;
using Priletra.life.data.EntityClasses;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The person pane lists the participant's registrations after the wizard's start item; a registration documented
/// for another one (DokuID) stands right after it. The pane's view models are made without their constructors,
/// which need WindowsBase.
/// </summary>
public class TnInfoPaneTests
{
    private static CurrentInfoPaneRegistrationViewModel Reg(int? ID, int? DokuID = null)
    {
        var reg = (CurrentInfoPaneRegistrationViewModel)RuntimeHelpers.GetUninitializedObject(typeof(CurrentInfoPaneRegistrationViewModel));
        reg.DbEntry = ID == null ? null : new Teilnahmeverlauf { ID = ID.Value, DokuID = DokuID };
        return reg;
    }

    [Fact]
    public void A_registration_documented_for_the_last_one_moves_right_after_it()
    {
        var pane = (CurrentPersonInfoPaneViewModel)RuntimeHelpers.GetUninitializedObject(typeof(CurrentPersonInfoPaneViewModel));
        pane.Registrations = new ObservableCollection<CurrentInfoPaneRegistrationViewModel> { Reg(null), Reg(5, DokuID: 3), Reg(4), Reg(3) };

        pane.ReorderRegistrationsByDokuID();

        Assert.Equal([0, 4, 3, 5], pane.Registrations.Select(x => x.ID));
    }
}
