namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
    /// <summary>Gap: translations of original names into display names, per LCID (0 for all languages).</summary>
    public interface ITranslationList
    {
        void Add(string originalName, string displayName);
        void Add(string originalName, string displayName, int lcid);
    }

    /// <summary>Gap: the translation lists of a designer session.</summary>
    public interface ILocalizationDictionary
    {
        ITranslationList Tables { get; }
        ITranslationList Identifiers { get; }
        ITranslationList Relations { get; }
        ITranslationList SortOrders { get; }
        ITranslationList StaticTexts { get; }
    }
}
