/*
 * Reads the ListLabel colour schemes through DesignHelper. Result stays null until Execute has
 * run.
 */
using System;
using evrilix.Reporting.AdhocDesign.Designs;

namespace evrilix.Reporting.AdhocDesign.Converter;

internal class GetColorSchemesJob : AdhocProcessorJob
{
    public Tuple<string[], string[], string[]> Result { get; private set; }

    public override void Execute(ListLabel ll)
    {
        this.Result = DesignHelper.GetLlColorSchemes(ll.Core);
    }
}
