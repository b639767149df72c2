/*
 * Checks that two funding-body numbers, one of them with an extra trailing part, count as the same
 * value, and that a rejected new text leaves a measure number's text and running number as they
 * were.
 */
using Priletra.emaw.data.ValueTypeClasses;

namespace BackEnd.Tests.Part041;

public class ReferenceNumberTests
{
    [Fact]
    public void Equal_funding_body_numbers_are_one_in_a_collection()
    {
        var numbers = new[] { new TRF("123/45/1"), new TRF("123/45/1/03") };
        Assert.Single(numbers.Distinct());
        Assert.Contains(new TRF("123/45/1"), numbers);
    }

    [Fact]
    public void A_rejected_measure_number_leaves_the_text_as_it_was()
    {
        var mrf = new MRF("123/4567/24");
        Assert.Throws<ArgumentException>(() => mrf.Text = "12/x");
        Assert.Equal(("123/4567/24", 4567), (mrf.Text, mrf.LfdNr));
    }
}
