/*
 * Checks two parts of the Outlook sync: how a label id maps to and from Outlook's
 * semicolon-separated category text, and how ReferenceCountingDictionary counts repeated adds of
 * one key. Both label tests first reset the static Labels list, so the cases share one known
 * label, id 2 named Kurs.
 */
using Priletra.OutlookSync.Synchronisierung;
using Priletra.OutlookSync.Synchronisierung.Helper;

namespace BackEnd.Tests.Part029;

public class SyncRulesTests
{
    [Theory]
    [InlineData("Privat", 2, "Privat; Kurs")]
    [InlineData("privat; kurs", 2, "privat; kurs")]
    [InlineData("Privat", null, "Privat")]
    [InlineData("Privat", 0, "Privat")]
    public void Label_is_appended_to_the_Outlook_categories_once(string categories, int? label, string expected)
    {
        // Labels is static and shared by every case, so it is cleared and refilled before each run
        // to keep earlier entries out.
        OutlookKonto.Labels.Clear();
        OutlookKonto.Labels.Add(new OutlookKonto.LabelModel { ID = 2, Bezeichnung = "Kurs" });

        // Trace: Privat with label 2 becomes Privat; Kurs. privat; kurs already holds the label in
        // another case, so it comes back unchanged. A null label or an id with no entry, such as
        // 0, leaves the categories as given.
        Assert.Equal(expected, OutlookKonto.GetCategoriesForOutlook(categories, label));
    }

    [Theory]
    [InlineData("Privat; KURS", 2)]
    [InlineData("Privat", null)]
    [InlineData("", null)]
    public void Outlook_category_names_a_label_ignoring_case(string categories, int? expected)
    {
        OutlookKonto.Labels.Clear();
        OutlookKonto.Labels.Add(new OutlookKonto.LabelModel { ID = 2, Bezeichnung = "Kurs" });

        // KURS matches the label Kurs regardless of case and gives id 2. No matching category, or
        // an empty string, gives null.
        Assert.Equal(expected, OutlookKonto.GetQlLabelId(categories));
    }

    [Fact]
    public void Semaphore_entries_stay_until_every_pair_has_removed_them()
    {
        // A second Add of the same key must not call its factory, which would throw, but it must
        // raise a count. Each Remove lowers that count. Only the last Remove drops the entry, and
        // a Remove on an absent key returns false.
        var semaphores = new ReferenceCountingDictionary<string, SemaphoreSlim>();
        var first = new SemaphoreSlim(1, 1);
        semaphores.Add("Kalender", () => first);
        semaphores.Add("Kalender", () => throw new InvalidOperationException("built twice"));

        Assert.True(semaphores.Remove("Kalender"));
        Assert.Same(first, semaphores["Kalender"]);
        Assert.True(semaphores.Remove("Kalender"));
        Assert.False(semaphores.ContainsKey("Kalender"));
        Assert.False(semaphores.Remove("Kalender"));
    }
}
