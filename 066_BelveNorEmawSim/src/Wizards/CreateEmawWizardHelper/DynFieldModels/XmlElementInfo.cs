/*
 * Describes one XML-backed field: its column type, name, path, the FieldInfo holding the value, an
 * optional selector, and editor limits and options. MaxLength, Min and Max start unbounded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Xpf.Editors;
using BelveNor.EmawSim.Enumerationen;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper.DynFieldModels;

public class XmlElementInfo
{
    private FieldDisplay? _Display;

    public Func<IEnumerable<PossibleEreignis>, string[]>
        CreateVorschläge;

    public bool IgnoreSelectedOnSet;

    public SelectiveXmlElementInfo Selector;
    // ReSharper disable once InconsistentNaming
    public FieldInfo ValueContainer;

    public IEnumerable
        Optionen;

    public MaskType MaskTyp;
    public int MaxLength = int.MaxValue;
    public int Min = int.MinValue;
    public int Max = int.MaxValue;

    public ColumnType Typ;

    public bool Optional;
    public string Mask;

    public XmlElementInfo(ColumnType Typ,
                          string Name,
                          string Path,
                          FieldInfo Value,
                          SelectiveXmlElementInfo Selector,
                          bool Optional)
    {
        this.Typ = Typ;
        this.Path = Path;
        this.Name = Name;
        ValueContainer = Value;
        this.Selector = Selector;
        this.Optional = Optional;
    }

    public string Name { get; }

    public string Path { get; }

    /// <summary>
    /// Reads fall back to the container's display. Setting a value equal to the container's clears
    /// the override, so later changes to the container show through.
    /// </summary>
    public FieldDisplay Display
    {
        get => _Display ?? ValueContainer.Display;
        set => _Display = ValueContainer.Display == value
                              ? null
                              : value;
    }
}
