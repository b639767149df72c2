/*
 * Flattens a person, either a database entity or an editing view model, into strings, dates and
 * child print models for printing. Both constructors copy the name parts in several preformatted
 * orders, the birth data, the age and a short gender name, then turn nationalities and reference
 * numbers into child print models. The entity constructor also builds the addresses and picks the
 * main and correspondence address. Each constructor ends with ApplyReferenznummern, which reads
 * the finished Referenznummern array and spreads its values onto named properties of a
 * PersonRefnrPrintModel.
 */
using System;
using System.Linq;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.life.Content.Stammdaten.ViewModels.Items;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;

namespace Priletra.life.Printing.PrintModels;

public class PersonPrintModel : PrintModelBase
{
    public PersonPrintModel(PersonenBase person)
    {
        // A null entity skips the scalar fields, which keep their defaults, but the collections
        // below still end up as empty arrays rather than null.
        if (person is not null)
        {
            Id = person.ID;
            NachnameVorname = person.Name.ToString(NameType.NameFormat.NachnameVorname);
            VornameNachname = person.Name.ToString(NameType.NameFormat.VornameNachname);
            AnredeNachname = person.Name.ToString(NameType.NameFormat.AnredeNachname);
            Name_Anrede = person.Name.Anrede;
            Name_Titel = person.Name.Titel;
            Name_Vorname = person.Name.Vorname;
            Name_Nachname = person.Name.Nachname;
            Geburtsdatum = person.Geburtsdatum;
            Geburtsort = person.Geburtsort;
            Geburtsname = person.Geburtsname;
            Alter = person.Alter();
            // Geschlecht stays null when the person has no gender; otherwise the stored value is
            // cast to the Geschlecht enum and its short name is printed.
            if (person.Geschlecht.HasValue)
                Geschlecht = EnumHelper<Geschlecht>.GetShortName((Geschlecht)person.Geschlecht);
        }

        // Built even for a null person, so Name is never null after this constructor.
        Name = new NameTypePrintModel(person?.Name);
        // The null-conditional chain yields null for a null person, which ?? turns into an empty
        // array; entries marked as deleted in TechDaten are left out.
        Staatsangehörigkeiten = person?.Staatsangehörigkeiten
            .Where(x => x.TechDaten.Geloescht == false)
            .Select(x => new StaatsangehoerigkeitPrintModel(x))
            .ToArray() ?? [];
        Adressen = person?.Adressen
            .Where(x => x.TechDaten.Geloescht == false)
            .Select(x => new AdressePrintModel(x))
            .ToArray() ?? [];
        // Must follow the Adressen assignment; takes the first flagged address, or null when none
        // is flagged.
        HA = Adressen.FirstOrDefault(x => x.IstHauptanschrift);
        KA = Adressen.FirstOrDefault(x => x.IstKorrespondenzanschrift);
        Referenznummern = person?.Referenznummern
            .Where(x => x.TechDaten.Geloescht == false)
            .Select(x => new ReferenznummerPrintModel(x))
            .ToArray() ?? [];
        ApplyReferenznummern();
    }

    public PersonPrintModel(PersonenBaseViewModel person)
    {
        // Unlike the entity constructor, a null view model leaves every member at its default,
        // including the arrays and Referenznummer.
        if (person == null)
            return;

        Id = person.ID;
        NachnameVorname = person.Name.ToString(NameType.NameFormat.NachnameVorname);
        VornameNachname = person.Name.ToString(NameType.NameFormat.VornameNachname);
        AnredeNachname = person.Name.ToString(NameType.NameFormat.AnredeNachname);
        Name_Anrede = person.Name.Anrede;
        Name_Titel = person.Name.Titel;
        Name_Vorname = person.Name.Vorname;
        Name_Nachname = person.Name.Nachname;
        Geburtsdatum = person.Geburtsdatum;
        Geburtsort = person.Geburtsort;
        Geburtsname = person.Geburtsname;
        // Age is computed from the current time and the birth date through the static helper on
        // PersonenBase.
        Alter = PersonenBase.Alter(DateTime.Now, person.Geburtsdatum);
        if (person.Geschlecht.HasValue)
            Geschlecht = EnumHelper<Geschlecht>.GetShortName((Geschlecht)person.Geschlecht);

        // View-model collections are copied as they are, with no deletion filter.
        Staatsangehörigkeiten = person.Staatsangehörigkeiten
            .Select(x => new StaatsangehoerigkeitPrintModel(x))
            .ToArray();

        Referenznummern = person.Referenznummern
            .Select(x => new ReferenznummerPrintModel(x))
            .ToArray();

        ApplyReferenznummern();
    }

    public NameTypePrintModel Name { get; set; }

    public int? Alter { get; set; }

    public string Geschlecht { get; set; }

    public string AnredeNachname { get; set; }

    public string VornameNachname { get; set; }

    public int Id { get; private set; }

    public string Name_Anrede { get; private set; }

    public string Name_Titel { get; private set; }

    public string Name_Vorname { get; private set; }

    public string Name_Nachname { get; private set; }

    public string NachnameVorname { get; private set; }

    public string Geburtsname { get; private set; }

    public DateTime? Geburtsdatum { get; private set; }

    public string Geburtsort { get; private set; }

    public StaatsangehoerigkeitPrintModel[] Staatsangehörigkeiten { get; private set; }

    public AdressePrintModel[] Adressen { get; private set; }

    public AdressePrintModel HA { get; private set; }

    public AdressePrintModel KA { get; private set; }

    public ReferenznummerPrintModel[] Referenznummern { get; private set; }

    public PersonRefnrPrintModel Referenznummer { get; private set; }

    /// <summary>
    /// Fills Referenznummer by reflection. For each reference number kind flagged IstPerson, it
    /// looks up this person's number of that kind and writes its value to the property named by the
    /// kind's Kurzname after AsVariableName. SingleOrDefault throws if the person has two numbers
    /// of one kind. A kind whose converted name matches no property is skipped because prop is
    /// null. Referenznummern must be set before this runs.
    /// </summary>
    private void ApplyReferenznummern()
    {
        Referenznummer = new PersonRefnrPrintModel();
        var values = Enumerations.Listings.ReferenzNrArten
            .Where(x => x.IstPerson)
            .ToArray();
        for (var i = 0; i < values.Length; i++)
        {
            var art = values[i];
            var refnr = Referenznummern.SingleOrDefault(x => x.ArtId == art.ID);
            if (refnr != null)
            {
                var prop = Referenznummer.GetType().GetProperty(art.Kurzname.AsVariableName());
                prop?.SetValue(Referenznummer, refnr.Wert, null);
            }
        }
    }
}
