/*
 * Checks the static Helper methods and the reason models of Priletra.emaw.Core: the pick lists of
 * end reasons (Beendigung) and whereabouts reasons (Verbleib), the validity notes of single
 * reasons, the short-code round trip, event-name checks and appointment naming. Each test calls
 * Helper or a model constructor directly and compares the result with fixed values, so the tests
 * share no state and need no call order.
 */
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw218;

namespace BackEnd.Tests.Part037;

public class HelperTests
{
    [Fact]
    public void ReasonPickLists_ListEveryReasonWithItsCodeAndValidityToday()
    {
        var Beendigung = Helper.GetBeendigungsgründe();
        var Verbleib = Helper.GetVerbleibsgründe();

        // Equal counts show that each list has as many entries as its enum has members.
        Assert.Equal(Enum.GetValues<BeendigungTypUserFriendly>().Length, Beendigung.Count);
        Assert.Equal(Enum.GetValues<VerbleibTypUserFriendly>().Length, Verbleib.Count);
        var Regulaer = Beendigung.Single(x => x.Type == BeendigungTypUserFriendly.regulaer);
        // The tuple compares all four fields in one assert: a reason that is valid today has
        // IsObsolete false and a null ObsoleteNote.
        Assert.Equal(("regulär", "01", false, null), (Regulaer.Bezeichnung, Regulaer.Kürzel, Regulaer.IsObsolete, Regulaer.ObsoleteNote));
        Assert.Equal("nur für BerEB und MAT07", Verbleib.Single(x => x.Type == VerbleibTypUserFriendly.allgemeinbildendeSchule).Note);
    }

    /// <summary>
    /// One case is a reason that is still valid and has no note. The other is a reason whose
    /// validity has ended, and its note gives the end of that period.
    /// </summary>
    [Theory]
    [InlineData(BeendigungTypUserFriendly.vorzeitigAusbildungausserbetrieblich, false, null)]
    [InlineData(BeendigungTypUserFriendly.vorzeitigInsolvenzdesTraegers, true, "gültig bis zum 17.08.2015")]
    public void Beendigungsgrund_IsObsoleteOutsideItsValidityPeriod(BeendigungTypUserFriendly Type, bool Obsolete, string Note)
    {
        var Model = new BeendigungsgrundModel(Type);

        Assert.Equal((Obsolete, Note), (Model.IsObsolete, Model.ObsoleteNote));
    }

    /// <summary>
    /// For whereabouts reasons, the note of an obsolete entry gives both the validity period and
    /// the reason that replaces it.
    /// </summary>
    [Theory]
    [InlineData(VerbleibTypUserFriendly.ArbeitMiniJob, false, null)]
    [InlineData(VerbleibTypUserFriendly.ArbeitMiniJob450Euro, true, "Gültig: 17.08.2015 - 16.07.2023; Ersatz: Minijob")]
    public void Verbleibsgrund_IsObsoleteOutsideItsValidityPeriod(VerbleibTypUserFriendly Type, bool Obsolete, string Note)
    {
        var Model = new VerbleibsgrundModel(Type);

        Assert.Equal((Obsolete, Note), (Model.IsObsolete, Model.ObsoleteNote));
    }

    [Fact]
    public void Verbleibsgrund_CodeFindsItsOwnReason()
    {
        var Model = new VerbleibsgrundModel(VerbleibTypUserFriendly.WechselderMassnahmeaufgrundVertragsende);

        // Round trip: EnumHelper.GetFromShortName must turn the Kürzel the model reports back into
        // the same enum member.
        Assert.Equal(Model.Type, Raldero.Infrastructure.EnumHelper<VerbleibTypUserFriendly>.GetFromShortName(Model.Kürzel));
    }

    [Fact]
    public void ReasonModels_MapToTheSchemaReasonOfTheSameName()
    {
        // For every entry, TypeText must equal the name of OriginalType, so the user-friendly
        // reasons and the schema reasons match by name.
        Assert.All(Helper.GetBeendigungsgründe(), x => Assert.Equal(x.TypeText, x.OriginalType.ToString()));
        Assert.All(Helper.GetVerbleibsgründe(), x => Assert.Equal(x.TypeText, x.OriginalType.ToString()));
    }

    /// <summary>
    /// The cases show that AnmeldungREHA and AGHAnmeldung count as registrations. AnmeldungKontakt
    /// counts only when IncludeAnmeldungKontakt is true, and Eintritt does not count even with the
    /// flag set.
    /// </summary>
    [Theory]
    [InlineData("AnmeldungREHA", false, true)]
    [InlineData("AGHAnmeldung", false, true)]
    [InlineData("AnmeldungKontakt", false, false)]
    [InlineData("AnmeldungKontakt", true, true)]
    [InlineData("Eintritt", true, false)]
    public void IsAnmeldung_KnowsRegistrationEvents(string EreignisArt, bool IncludeAnmeldungKontakt, bool Expected)
    {
        Assert.Equal(Expected, Helper.IsAnmeldung(EreignisArt, IncludeAnmeldungKontakt));
    }

    [Fact]
    public void EreignisName_IsTheEventNameOfTheClass()
    {
        // In both cases the expected name is the class name without its trailing "Typ".
        Assert.Equal("AnmeldungABH", Helper.EreignisName<AnmeldungABHTyp>());
        Assert.Equal("AnwesenheitMonat", Helper.EreignisName<AnwesenheitMonatTyp>());
    }

    /// <summary>
    /// The expected values show that a given name sets the result, with "Anwesenheit" extended to
    /// "Anwesenheit - Praesenz". Without a name, StdID 2 gives "Anwesenheit - Praesenz", a null
    /// StdID or 17 gives "kein Termin", and 5 gives null.
    /// </summary>
    [Theory]
    [InlineData("Anwesenheit", 5, "Anwesenheit - Praesenz")]
    [InlineData(null, 2, "Anwesenheit - Praesenz")]
    [InlineData(null, null, "kein Termin")]
    [InlineData(null, 17, "kein Termin")]
    [InlineData(null, 5, null)]
    [InlineData("Eintritt", 2, "Eintritt")]
    public void GetEmawName_NamesAppointmentsByKind(string Name, int? StdID, string Expected)
    {
        Assert.Equal(Expected, Helper.GetEmawName(Name, StdID));
    }
}
