using System.Collections.ObjectModel;
using Priletra.life;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The entry and exit list (MaßnahmeEinstiegAusstiegPage) shows each row's reference number of the chosen kind; the
/// kinds offered (Nummern) pick the commission number kind as default. The page itself needs WPF.
/// </summary>
public class MassnahmeEinAusstiegTests
{
    [Fact]
    public void Kinds_without_the_commission_number_leave_the_listed_rows_their_own_kind()
    {
        var vm = FinanzenReisekostenTests.ViewModel<MaßnahmeEinstiegAusstiegPageViewModel>();
        var row = new MaEinAusteigType { CurrentRefNrArt = RefNrArten.KundenNr };
        vm.Entries = new ObservableCollection<MaEinAusteigType> { row };

        vm.Nummern = new List<Referenznummerarten> { new Referenznummerarten { EnumID = (int)RefNrArten.KundenNr } };

        Assert.Null(vm.RefNrArt);
        Assert.Equal(RefNrArten.KundenNr, row.CurrentRefNrArt);
    }
}
