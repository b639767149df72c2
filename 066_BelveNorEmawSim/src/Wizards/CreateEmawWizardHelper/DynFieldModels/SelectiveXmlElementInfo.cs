/*
 * An XmlElementInfo whose presence depends on a selector value, tested by CheckFunc with an XML
 * path and the selector's ValueViewModel. The three static functions are the stock tests for a
 * type choice, a boolean presence flag and a repeat count.
 */
using System;
using System.Linq;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.ViewModels;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper.DynFieldModels;

public class SelectiveXmlElementInfo(
        ColumnType Typ,
        string Name,
        string Path,
        FieldInfo Value,
        Func<string, ValueViewModel, bool> CheckFunc,
        SelectiveXmlElementInfo Selector = null,
        bool Optional = false)
    : XmlElementInfo(Typ,
                     Name,
                     Path,
                     Value,
                     Selector,
                     Optional)
{
    public Func<string, ValueViewModel, bool> CheckFunc { get; } = CheckFunc;

    public int MinOccurs;

    public int MaxOccurs;
    // ReSharper disable once InconsistentNaming
    // ReSharper disable UnreachableSwitchArmDueToIntegerAnalysis
    public static Func<string, ValueViewModel, bool> TypeXmlCheckFunction = (path, vm) => vm.CheckSelected() && path.StartsWith($"{vm.Path}{'{'}{(vm.Value?
                                                                                                                                      .ToString() ??
                                                                                                                                  "").Split('}')
                                                                                                                               .Last()
                                                                                                                               .Replace("-", "_")}}}/");

    /// <summary>
    /// Requires a selected selector whose value is boolean true; the path is ignored.
    /// </summary>
    public static Func<string, ValueViewModel, bool> HasXmlCheckFunction = (_, vm) => vm.CheckSelected() && (bool?)vm.Value == true;

    public static Func<string, ValueViewModel, bool> CountXmlCheckFunction = (path, vm) =>
    {
        if (vm.CheckSelected())
        {
            // The offset just past the slash before the last "Anzahl" in the selector's path is
            // applied to the tested path. The text from there up to the next ']' is read as the
            // element's number. With value 3, numbers 1 to 3 pass and 4 fails.
            var idx = vm.Path.LastIndexOf("/Anzahl", StringComparison.Ordinal) + 1;
            var SelectedIdx = int.Parse(path[idx..path.IndexOf("]", idx, StringComparison.Ordinal)]);
            return SelectedIdx <= Convert.ToInt32(vm.Value);
        }

        return false;
    };
    // ReSharper restore UnreachableSwitchArmDueToIntegerAnalysis
}
