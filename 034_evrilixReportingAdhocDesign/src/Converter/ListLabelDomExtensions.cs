using evrilix.Reporting.Dom;

namespace evrilix.Reporting.AdhocDesign.Converter;

internal static class ListLabelDomExtensions
{
    /// <summary>
    /// Both overloads change the field in place and return it so calls can be chained.
    /// </summary>
    public static TableFieldText WithDefaults(this TableFieldText field)
    {
        field.Wrapping.Line = "1";
        field.Wrapping.Force = "True"; // force that height of the textfield is still as big as without wrapping
        return field;
    }

    public static TableFieldDrawing WithDefaults(this TableFieldDrawing field)
    {
        field.Height = "0";
        return field;
    }
}
