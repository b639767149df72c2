using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace BackEnd.Tests.Part051;

public class AdressenNameTests
{
    [Fact]
    public void An_address_is_named_by_its_kind_through_the_entity_base()
    {
        // a plain address (a trip's start or destination, a venue): its display name with postcode and town
        CommonEntityBase venue = new AdressenBase { Anzeigename = "Stadthalle", Anschrift = new AdressenType { Plz = "12345", Ort = "Berlin" } };
        Assert.Equal("Stadthalle (12345 Berlin )", venue.ToName());

        // a person's address held as an address (as the trip and letter views hold it) gives its person's name
        AdressenBase home = new PersonenAdressen { Anzeigename = "Wohnort", Name = new NameType { Vorname = "Anna", Nachname = "Meyer" } };
        Assert.Equal("Meyer, Anna", home.ToName(NameType.NameFormat.NachnameVorname));
    }
}
