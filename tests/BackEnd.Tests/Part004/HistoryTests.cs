using Raldero.Components.HistoryControl;

namespace BackEnd.Tests.Part004;

// The history view lists an entity's saved versions, newest first, and shows what changed between
// the selected versions and the version that followed them.
public class HistoryTests
{
    public class Address { public string Street { get; set; } }
    public class Customer { public string Name { get; set; } public Address TechDaten { get; set; } }

    [Fact]
    public void EntityWithoutTrackedNestedValue_StillGivesAHistoryEntry()
    {
        var entry = new HistoryEntryViewModel(new DateTime(2024, 1, 1), "Kunde", new Customer { Name = "Anna" });

        Assert.Contains(entry.Properties, p => p.Name == "TechDatenStreet" && p.Value == null);
        Assert.Contains(entry.Properties, p => p.Name == "Name" && p.Value == "Anna");
    }
}
