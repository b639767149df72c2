/*
 * Drives a LevelCounter through increments, direct sets and resets, then reads back its array,
 * slices and depth. It also builds an UnsupportedElement from an Aspose.Cells combo box placed on
 * a worksheet and reads the values the box takes from its input range.
 */
using Priletra.life.Content.Library.Templates;
using Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Template library: the nesting counters a Word template's repeated sections are numbered by, and
/// the choices an Excel combo box reads from its input range.
/// </summary>
public class ContentLibraryTemplateDocsTests
{
    [Fact]
    public void A_deeper_level_is_filled_with_zeros_and_a_slice_keeps_the_levels_up_to_the_given_one()
    {
        var level = new LevelCounter();
        level.Increment(0);
        level.Increment(0);

        // After two increments level 0 holds 2. Incrementing level 2 grows the counter to three
        // levels, fills level 1 with 0 and returns the new value 1.
        Assert.Equal(1, level.Increment(2));
        Assert.Equal(new[] { 2, 0, 1 }, level.ToArray());
        Assert.Equal(new[] { 2, 0 }, level.Slice(1));
        // A slice past the depth returns all existing levels and does not pad with zeros.
        Assert.Equal(new[] { 2, 0, 1 }, level.Slice(5));
    }

    [Fact]
    public void Resetting_a_level_keeps_the_deeper_ones_and_reading_past_the_depth_gives_zero()
    {
        var level = new LevelCounter();
        level[1] = 4;
        level.Increment(2);

        // Reset(1) turns 4 into 0 and leaves level 2 at 1. Reset(7), past the depth, neither
        // throws nor grows the counter, so Depth stays 3.
        level.Reset(1);
        level.Reset(7);

        Assert.Equal(new[] { 0, 0, 1 }, level.ToArray());
        Assert.Equal(0, level[9]);
        Assert.Equal(3, level.Depth);
    }

    [Fact]
    public void A_combo_box_reads_its_choices_from_an_input_range_that_lies_in_a_row()
    {
        var sheet = new Aspose.Cells.Workbook().Worksheets[0];
        sheet.Cells["B1"].PutValue("rot");
        sheet.Cells["C1"].PutValue("grün");
        sheet.Cells["D1"].PutValue("blau");

        // The box sits at row 2, column 1, away from B1:D1. Its choices are read from those cells
        // in column order.
        var element = new UnsupportedElement(new Aspose.Cells.Drawing.ComboBox { Name = "Farbe", InputRange = "B1:D1", UpperLeftRow = 2, UpperLeftColumn = 1 }, sheet);

        Assert.Equal(new[] { "rot", "grün", "blau" }, element.InputElements);
    }
}
