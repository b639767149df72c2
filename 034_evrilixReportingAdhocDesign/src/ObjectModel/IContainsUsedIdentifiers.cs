/*
 * Declares a contract for gathering the identifiers an object uses into a list.
 */
namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
    internal interface IContainsUsedIdentifiers
    {
        void ExtractUsedIdentifiers(IUsedIdentifierList result);
    }
}
