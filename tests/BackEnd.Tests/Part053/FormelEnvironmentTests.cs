using evrilix.Reporting;
using Priletra.life.FormelEnvironment;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The formula functions every FormelEnvironment declares (EnvironmentBase.DeclareFunctions): over a participant's
/// attendance, handed on under the variable's name as FormelClass fills it, they count days and hours by attendance
/// key and period.
/// </summary>
public class FormelEnvironmentTests
{
    private const string Anwesenheit = "Teilnehmer.Anwesenheitsdaten";

    private static object Call(string Function, params object[] Parameters)
    {
        var environment = new EmptyEnvironment();
        environment.Variabledata[Anwesenheit] = new FormelAnwesenheit[]
        {
            new() { Symbol = "A", Datum = new DateTime(2026, 1, 31), AwMinuten = 480 },
            new() { Symbol = "K", Datum = new DateTime(2026, 2, 3), FehlMinuten = 60 },
            new() { Symbol = "K", Datum = new DateTime(2026, 2, 28, 10, 0, 0), FehlMinuten = 30 },
            new() { Symbol = "E", Datum = new DateTime(2026, 3, 1), FehlMinuten = 120 },
        };
        var engine = new ListLabel();
        environment.DeclareFunctions(engine);
        return engine.DesignerFunctions[Function].Evaluate(Parameters);
    }

    [Fact]
    public void A_formula_function_counts_the_participants_days_of_one_key()
    {
        Assert.Equal(2, Call("TageGesamt", Anwesenheit, "K"));
    }

    // keys are split at spaces, none given counts every entry, a blank list none; a month runs from its first day up to
    // the next month's; hours are minutes / 60
    [Theory]
    [InlineData("TageGesamt", 3.0, "K  E")]
    [InlineData("TageGesamt", 4.0, null)]
    [InlineData("TageGesamt", 0.0, " ")]
    [InlineData("TageMonat", 2.0, null, "2026-02-15")]
    [InlineData("FehlStundenMonat", 1.5, "K E", "2026-02-01")]
    [InlineData("AwStundenGesamt", 8.0, "A")]
    [InlineData("FehlStundenGesamt", 3.5, null)]
    public void Days_and_hours_follow_the_keys_and_the_month(string Function, double Expected, string Keys, string Month = null)
    {
        object[] arguments = Month == null ? [Anwesenheit, Keys] : [Anwesenheit, DateTime.Parse(Month), Keys];

        Assert.Equal(Expected, Convert.ToDouble(Call(Function, arguments)));
    }

    [Fact]
    public void A_variable_that_holds_no_attendance_counts_nothing()
    {
        Assert.Equal(0, Call("TageGesamt", "Teilnehmer.Name"));
    }
}
