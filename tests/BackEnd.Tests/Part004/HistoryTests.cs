/*
 * Builds HistoryEntryViewModel instances from a date, an entity name and either an XML snapshot or
 * an object. It then reads the change list HistoryViewModel derives from its selection, and the
 * property list a single entry flattens out of an object.
 */
using Raldero.Components.HistoryControl;

namespace BackEnd.Tests.Part004;

// The history view lists an entity's saved versions, newest first, and shows what changed between
// the selected versions and the version that followed them.
public class HistoryTests
{
    private static HistoryEntryViewModel Version(int month, string name) =>
        new(new DateTime(2024, month, 1), "Kunde", $"<R><D Name=\"{name}\"/></R>");

    [Fact]
    public void SeveralSelectedVersions_ShowChangesUpToTheVersionAfterTheNewest()
    {
        var history = new HistoryViewModel();
        // The resulting order is D, C, B, A. Selecting C and B gives one change, from A, the entry
        // after the last selected one, to C, the first selected one.
        history.ApplyEntityEntry(Version(4, "D"));
        history.HistoryEntries.Add(Version(3, "C"));
        history.HistoryEntries.Add(Version(2, "B"));
        history.HistoryEntries.Add(Version(1, "A"));

        history.SelectedItems.Add(history.HistoryEntries[1]);
        history.SelectedItems.Add(history.HistoryEntries[2]);

        var change = Assert.Single(history.Changes);
        Assert.Equal(("Name", "A", "C"), (change.Property, change.OldValue, change.NewValue));
    }

    public class Address { public string Street { get; set; } }
    public class Customer { public string Name { get; set; } public Address TechDaten { get; set; } }

    [Fact]
    public void EntityWithoutTrackedNestedValue_StillGivesAHistoryEntry()
    {
        // TechDaten is null, yet its nested Street still appears as TechDatenStreet with a null
        // value.
        var entry = new HistoryEntryViewModel(new DateTime(2024, 1, 1), "Kunde", new Customer { Name = "Anna" });

        Assert.Contains(entry.Properties, p => p.Name == "TechDatenStreet" && p.Value == null);
        Assert.Contains(entry.Properties, p => p.Name == "Name" && p.Value == "Anna");
    }
}
