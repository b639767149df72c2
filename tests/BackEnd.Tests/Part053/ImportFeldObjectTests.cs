using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Import;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Import of a table into contacts: a column's target (FeldObject.SetField) writes the cell's
/// value into the record and reports whether it changed anything.
/// </summary>
public class ImportFeldObjectTests
{
    // The constructor of the view-model base (004) sets up its busy indicator on WPF's dispatcher, which this machine
    // lacks; the column objects are made without running constructors (their own are empty), so the list of grid
    // properties that a target's setter raises, set by a field initialiser, is filled here.
    private static T Column<T>() where T : FeldObject
    {
        var column = (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
        typeof(T).GetField("TableBoundProperties", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(column, Array.Empty<string>());
        return column;
    }

    [Fact]
    public void A_contacts_new_first_name_is_taken_when_the_surname_is_unchanged()
    {
        var column = Column<KontaktFeldObject>();
        column.Zielart = KontaktFeldObject.FeldZielArt.Kontakt;
        column.Ziel = KontaktFeldObject.FeldZielKontakt.NachnameVorname;
        var kontakt = new Kontakte { Name = new NameType { Nachname = "Müller", Vorname = "Hans" } };

        Assert.True(column.SetField(null, kontakt, "Müller, Anna"));
        Assert.Equal("Müller", kontakt.Name.Nachname);
        Assert.Equal("Anna", kontakt.Name.Vorname);
    }

    // The entity import (ImportZuordnung.ConvertValue) turns a column's text into the mapped property's type; its
    // constructor needs a target property, and ConvertValue reads none of it.
    [Fact]
    public void An_integer_column_text_mapped_to_an_int_property_gives_the_number()
    {
        var mapping = (Priletra.life.ImportZuordnung<int>)RuntimeHelpers.GetUninitializedObject(typeof(Priletra.life.ImportZuordnung<int>));

        Assert.Equal((object)42, mapping.ConvertValue("42"));
    }

    [Fact]
    public void A_float_column_reads_a_dot_or_a_comma_as_decimal_separator_as_double_columns_do()
    {
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var mapping = (Priletra.life.ImportZuordnung<float>)RuntimeHelpers.GetUninitializedObject(typeof(Priletra.life.ImportZuordnung<float>));

            Assert.Equal((object)1.5f, mapping.ConvertValue("1.5"));
            Assert.Equal((object)1.5f, mapping.ConvertValue("1,5"));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}
