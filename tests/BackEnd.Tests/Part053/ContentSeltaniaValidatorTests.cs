/*
 * Builds one validator from an AND of two customer checks and an OR of two contact alternatives.
 * It then checks the error list of a ticket that fails both, and the empty list of tickets that
 * meet either alternative. The same rules run through Validate, which returns the flag together
 * with the errors, and through IsValid.
 */
using Priletra.life.Content.Seltania.Vorgänge.Validator;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Seltania processes: before a ticket is saved its required fields are checked; each missing
/// field is reported on its own, and of two alternatives one must be given.
/// </summary>
public class ContentSeltaniaValidatorTests
{
    private record Ticket(int KundeId, int? AnsprechpartnerId, string Ansprechpartner);

    private static Validator<Ticket> TicketValidator()
    {
        var validator = new Validator<Ticket>();
        // Each condition inside the AND reports its own message. A customer ID of 0 fails both,
        // giving two separate errors.
        validator.AddCondition(new AndCondition<Ticket>(
            new IsTrueCondition<Ticket>(x => x.KundeId != 0, "Kein Kunde."),
            new IsTrueCondition<Ticket>(x => x.KundeId > 0, "Kunde ungültig.")));
        // The OR reports one combined message only when neither alternative holds. Each
        // alternative's text follows an HTML line break and bullet.
        validator.AddCondition(new OrCondition<Ticket>(
            new IsTrueCondition<Ticket>(x => x.AnsprechpartnerId.HasValue, "Ansprechpartner gewählt."),
            new IsTrueCondition<Ticket>(x => !string.IsNullOrWhiteSpace(x.Ansprechpartner), "Hinweis erfasst.")));
        return validator;
    }

    [Fact]
    public void A_ticket_missing_customer_and_contact_gets_each_error_in_order()
    {
        // A note consisting of one space counts as missing, so neither contact alternative is met.
        var (valid, errors) = TicketValidator().Validate(new Ticket(0, null, " "));

        Assert.False(valid);
        Assert.Equal(["Kein Kunde.", "Kunde ungültig.",
            "Mindestens eine Bedingung muss erfüllt sein:<br/>&nbsp;&nbsp;&nbsp;&nbsp;• Ansprechpartner gewählt.<br/>&nbsp;&nbsp;&nbsp;&nbsp;• Hinweis erfasst."], errors);
    }

    [Theory]
    [InlineData(5, 7, null)]
    [InlineData(5, null, "Herr Kurz")]
    public void Either_contact_alternative_makes_a_ticket_with_customer_valid(int KundeId, int? AnsprechpartnerId, string Hinweis)
    {
        var ticket = new Ticket(KundeId, AnsprechpartnerId, Hinweis);

        Assert.True(TicketValidator().IsValid(ticket));
        // A new validator is built for each call, and the error list is empty whenever IsValid is
        // true here.
        Assert.Empty(TicketValidator().Validate(ticket).Errors);
    }
}
