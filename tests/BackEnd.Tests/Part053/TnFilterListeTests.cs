using Priletra.life;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The participant and case lists (TnFilterListe): the filter panel stores the chosen filter as a number
/// (TeilnehmerFilter: 1 my participants, 2 all, 3 location/order, 4 occupation, 5 legal framework,
/// 6 migration, 7 rehabilitation, 100 deleted); the list casts it to the person type's filter kind and its
/// query switches on the panel's names of the kinds. The list itself stands on a view model that needs
/// WindowsBase, so its query does not run here.
/// </summary>
public class TnFilterListeTests
{
    [Theory]
    [InlineData(1, FilterModeTn.MeineTeilnehmer_01, FilterModeFl.MeineFälle_01)]
    [InlineData(2, FilterModeTn.Alle_02, FilterModeFl.Alle_02)]
    [InlineData(3, FilterModeTn.MeineMassnahmen_03, FilterModeFl.MeineMassnahmen_03)]
    [InlineData(4, FilterModeTn.NachAusbildungsberuf_04, null)]
    [InlineData(5, FilterModeTn.NachRechtskreis_05, null)]
    [InlineData(6, FilterModeTn.NachMigrationshintergrund_06, null)]
    [InlineData(7, FilterModeTn.NachReha_07, null)]
    [InlineData(100, FilterModeTn.Abwesend_100, FilterModeFl.Abwesend_100)]
    public void A_stored_filter_number_is_the_filter_kind_the_list_query_switches_on(int Stored, FilterModeTn Tn, FilterModeFl? Fall)
    {
        var participants = new TnFilterListe.FilterSettings { FilterMode = (FilterModeTn)Stored };
        var cases = new TnFilterListe.FilterSettings { FilterMode = (FilterModeFl)Stored };

        Assert.Equal((PersonenFilterMode.Teilnehmer, (object)Tn), (participants.Modus, participants.FilterMode));
        Assert.Equal(PersonenFilterMode.Fälle, cases.Modus);
        if (Fall != null)
            Assert.Equal(Fall, cases.FilterMode as FilterModeFl?);
    }
}
