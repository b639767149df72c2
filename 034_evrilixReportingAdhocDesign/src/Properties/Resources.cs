using System.Globalization;
using evrilix.Reporting.AdhocDesign.ObjectModel;

namespace evrilix.Reporting.AdhocDesign.Properties
{
    /// <summary>
    /// Gap: the component's resource texts (its resources are not in the part), in English. Page number
    /// templates take the page as {0} and the total pages as {1}.
    /// </summary>
    internal static class Resources
    {
        internal static string Error_CanceledByUser => "The job was canceled by the user.";
        internal static string Error_GeneralTimeout => "The job was canceled because it took too long.";
        internal static string Error_ReportParameterMissing => "The report needs a value for a report parameter.";
        internal static string General_EmptyProject => "Choose the data to show in this report.";
        internal static string General_Filter_From => "from";
        internal static string General_Filter_Until => "until";
        internal static string General_Year => "Year";
        internal static string General_Quarter => "Quarter";
        internal static string General_Month => "Month";
        internal static string General_OtherValues => "Other";
        internal static string General_PageNumberFormat_1_Slash_X => "{0}/{1}";
        internal static string General_PageNumberFormat_N => "{0}";
        internal static string General_PageNumberFormat_Page1 => "Page {0}";
        internal static string General_PageNumberFormat_Page1_Of_X => "Page {0} of {1}";
    }

    /// <summary>Gap: the designer's language helpers: the engine language of a culture and the names of the aggregates.</summary>
    internal static class AdhocDesignerLocalization
    {
        internal static LlLanguage GetLlLanguageFromCulture(CultureInfo culture) => culture?.TwoLetterISOLanguageName switch
        {
            "de" => LlLanguage.German,
            "en" => LlLanguage.English,
            _ => LlLanguage.Default,
        };

        internal static string GetAggregateFunctionName(AggregateFunctions function) => function switch
        {
            AggregateFunctions.Avg => "Average",
            AggregateFunctions.Maximum => "Maximum",
            AggregateFunctions.Minimum => "Minimum",
            AggregateFunctions.StdDeviation => "Standard deviation",
            _ => function.ToString(),
        };
    }
}
