/*
 * Models one content mapping of a template. It holds a cell range or element reference, a content
 * type with raw and resolved content, an optional condition formula, alignment, and a process mode
 * with separator. Change callbacks keep the text in CellRange and the spreadsheet range in
 * Selection in step. OnlyActiveSheet decides whether references carry the sheet name. For
 * unsupported elements CellRange holds a braced descriptor instead, parsed lazily into name, type
 * and reference. Members marked XmlIgnore are derived or runtime values that XML serialization
 * leaves out.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml.Serialization;
using DevExpress.Spreadsheet;
using DevExpress.Xpf.Editors;
using Priletra.life.Content.Library.Vorlagenverwaltung;
using Priletra.life.Identity;
using Raldero.Components.BaseClasses;
using Raldero.Components.Extensions;
using Raldero.Components.SpreadsheetControl;
using Raldero.Components.Tokens;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Tokens;

namespace Priletra.life.Content.Library.Templates;

public class TemplateContentViewModel : ViewModelBase
{
    protected override bool ChangeTrackingEnabled => false;

    public TemplateContentViewModel()
    {
        // Defaults to references without the sheet name. The OnlyActiveSheetChanged callback has
        // nothing to reformat yet, because CellRange is still null.
        OnlyActiveSheet = true;
    }

    public TemplateContentViewModel(TemplateContentViewModel origin) : this()
    {
        // Copies the public instance properties of origin onto the new instance after the default
        // constructor has run, so origin's OnlyActiveSheet replaces the default.
        origin.CopyProperties(
            this,
            null,
            BindingFlags.Public | BindingFlags.Instance
        );
    }

    /// <summary>
    /// Falls back from Content to CellRange and then to an empty string, so ToString never returns
    /// null.
    /// </summary>
    public override string ToString() => Content ?? CellRange ?? "";

    public int Order
    {
        get { return GetValue<int>(); }
        set { SetValue(value); }
    }

    public string CellRange
    {
        get { return GetValue<string>(); }
        set { SetValue(value, OnCellRangeChanged); }
    }

    /// <summary>
    /// For an unsupported element, a new CellRange clears the parsed descriptor, so the
    /// Unsupported* getters parse it again. Otherwise a Selection whose formatted reference no
    /// longer equals CellRange is dropped. When the change came from SelectionChanged the two
    /// strings match and the Selection is kept, so the two callbacks do not reset each other.
    /// </summary>
    private void OnCellRangeChanged()
    {
        if (ContentType == ContentTypes.UnsupportedElement)
        {
            IsUnsupportedElementResolved = false;
        }
        else if (GetRangeStringFromSelection(Selection, OnlyActiveSheet) != CellRange)
        {
            Selection = null;
        }
    }

    /// <summary>
    /// Aufgelöste Zellreferenz
    /// </summary>
    [XmlIgnore]
    public string[] CellRanges => CellRange?.Split(';').Select(i => i.Trim()).ToArray();

    /// <summary>
    /// Erste aufgelöste Zellreferenz (kann null sein)
    /// </summary>
    [XmlIgnore]
    public string FirstCellRange => ContentType != ContentTypes.UnsupportedElement
        ? CellRanges?.FirstOrDefault()
        : UnsupportedElementReference;

    /// <summary>
    /// Typ des Eintrags
    /// </summary>
    public ContentTypes ContentType
    {
        get { return GetValue<ContentTypes>(); }
        // Every type change updates the dependent flags through ContentTypeChanged.
        set { SetValue(value, ContentTypeChanged); }
    }

    /// <summary>
    /// Wert der Zelle oder der Eigenschaft <see cref="ContentType"/>.
    /// Wichtig ist, dass dabei die Token nicht aufgelöst werden, da sonst einige Mechanismen kaputt gehen.
    /// Lassen Sie aus diesem Grund die Token unaufgelöst.
    /// </summary>
    public string Content
    {
        get { return GetValue<string>(); }
        set { base.SetValue(value); }
    }

    /// <summary>
    /// Auflösung der Zelle oder der Eigenschaft <see cref="Content"/>, wobei die Token auf Basis der Datenherkunft aufgelöst werden.
    /// </summary>
    public string ContentResolved
    {
        get { return GetValue<string>(); }
        set { base.SetValue(value); }
    }

    /// <summary>
    /// Gibt an ob Wert <see cref="Content"/> vorhanden (also nicht <see langword="null" />, leer oder kein whitespace) ist.
    /// </summary>
    [XmlIgnore]
    public bool HasContent => !string.IsNullOrWhiteSpace(Content);

    /// <summary>
    /// Formel, die eine Informationswahr und zur Laufzeit erfüllt sein muss.
    /// </summary>
    public string ConditionFormula
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Formelauflösung der <see cref="ConditionFormula"/>.
    /// </summary>
    public string ConditionFormulaResolved
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Formel der <see cref="ConditionFormula"/> ist vorhanden
    /// </summary>
    [XmlIgnore]
    public bool HasConditionFormula => !string.IsNullOrWhiteSpace(ConditionFormula);

    public bool OnlyActiveSheet
    {
        get { return GetValue<bool>(); }
        set { SetValue(value, OnlyActiveSheetChanged); }
    }

    public HorizontalAlignments HorizontalAlignment
    {
        get { return GetValue<HorizontalAlignments>(); }
        set { SetValue(value); }
    }

    public VerticalAlignments VerticalAlignment
    {
        get { return GetValue<VerticalAlignments>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Runtime spreadsheet range, left out of XML; assigning it rewrites CellRange through
    /// SelectionChanged.
    /// </summary>
    [XmlIgnore]
    public CellRange Selection
    {
        get { return GetValue<CellRange>(); }
        set
        {
            SetValue(value, SelectionChanged);
        }
    }

    [XmlIgnore]
    public TemplateViewModel ParentViewModel { get; set; }

    /// <summary>
    /// Parses CellRange again against the worksheet of the current Selection, so an existing
    /// Selection is needed to know the sheet. The new Selection flows back into CellRange through
    /// SelectionChanged, in the format set by OnlyActiveSheet.
    /// </summary>
    public void UpdateSelection()
    {
        if (Selection is null)
        {
            return;
        }

        if (ContentType == ContentTypes.UnsupportedElement)
        {
            return;
        }

        try
        {
            var worksheet = Selection.Worksheet;
            Selection = worksheet.Range.Parse(CellRange);
        }
        catch (Exception)
        {
            // A CellRange that fails to parse is ignored, and the previous Selection stays in
            // place.
            return;
        }
    }

    private void SelectionChanged()
    {
        if (Selection is null)
        {
            return;
        }

        if (ContentType == ContentTypes.UnsupportedElement)
        {
            return;
        }

        // Writes the A1 form back. For example, a selection B2:C4 becomes "B2:C4" when
        // OnlyActiveSheet is true, and is prefixed with its sheet name when it is false.
        CellRange = GetRangeStringFromSelection(Selection, OnlyActiveSheet);
    }

    /// <summary>
    /// A null selection gives null, which OnCellRangeChanged then compares with CellRange.
    /// </summary>
    public static string GetRangeStringFromSelection(CellRange Selection, bool OnlyActiveSheet)
    {
        return Selection switch
        {
            null => null,
            _ when OnlyActiveSheet => Selection.GetReferenceA1(),
            _ => Selection.GetReferenceA1(ReferenceElement.IncludeSheetName)
        };
    }

    public void OnlyActiveSheetChanged()
    {
        if (ContentType == ContentTypes.UnsupportedElement)
        {
            return;
        }
        if (string.IsNullOrEmpty(CellRange))
        {
            return;
        }

        // Only runs when the parent's editor hosts a SpreadsheetControl. The reformatted range
        // goes into the EditValue of the cell-range editor, not directly into CellRange.
        if (ParentViewModel?.View?.EditorControl?.Content is SpreadsheetControl control)
        {
            var range = control.Document.Range.Parse(CellRange);

            var formattedRange = OnlyActiveSheet ?
                range.GetReferenceA1() :
                range.GetReferenceA1(ReferenceElement.IncludeSheetName);

            ((DevExpress.Xpf.Editors.ButtonEdit)ParentViewModel.View.ViewModel.CellRangeUiElement).EditValue = formattedRange;
        }
    }

    public void ContentTypeChanged()
    {
        RaisePropertyChanged(nameof(IsContentEnabled));
        RaisePropertyChanged(nameof(ProcessModeVisibility));
        RaisePropertyChanged(nameof(IsProcessModeVisible));
        // Separator visibility depends on IsProcessModeVisible, which depends on the type, so the
        // separator notifications are raised here as well.
        ProcessModeChanged();
    }

    /// <summary>
    /// The three table markers have fixed content written by GenerateContent, so their content
    /// cannot be edited.
    /// </summary>
    public bool IsContentEnabled => ContentType switch
    {
        ContentTypes.TnTableStart => false,
        ContentTypes.TnTablePause => false,
        ContentTypes.TnTableEnd => false,
        _ => true,
    };

    /// <summary>
    /// Cache for the parsed descriptor, cleared by OnCellRangeChanged when CellRange changes for an
    /// unsupported element.
    /// </summary>
    private bool IsUnsupportedElementResolved;
    private string _UnsupportedElementName;
    private string _UnsupportedElementType;
    private string _UnsupportedElementReference;

    private void ResolveUnsupportedElement()
    {
        if (IsUnsupportedElementResolved)
        {
            return;
        }

        if (ContentType != ContentTypes.UnsupportedElement)
        {
            return;
        }

        // A null CellRange leaves the cache unresolved, so the next access tries again.
        if (CellRange is null)
        {
            return;
        }

        // Descriptor form is {Type:Name} or {Type:Name:Ref}. For example "{Chart:Sales:Sheet1!A1}"
        // gives Type "Chart", Name "Sales" and Ref "Sheet1!A1". The first match anywhere in
        // CellRange is used.
        var regex = new Regex(@"\{(?<Type>[^:}]*)\:(?<Name>[^:}]*)(\:(?<Ref>[^}]*))?\}");
        var match = regex.Match(CellRange);
        _UnsupportedElementName = match.Groups["Name"]?.Value;
        _UnsupportedElementType = match.Groups["Type"]?.Value;
        // Groups of a failed match, or an absent optional part, have an empty Value. The fields
        // then become empty strings, and the cache is still marked resolved.
        _UnsupportedElementReference = match.Groups["Ref"]?.Value;
        IsUnsupportedElementResolved = true;
    }

    [XmlIgnore]
    public string UnsupportedElementName
    {
        get
        {
            ResolveUnsupportedElement();
            return _UnsupportedElementName;
        }
    }

    [XmlIgnore]
    public string UnsupportedElementType
    {
        get
        {
            ResolveUnsupportedElement();
            return _UnsupportedElementType;
        }
    }

    [XmlIgnore]
    public string UnsupportedElementReference
    {
        get
        {
            ResolveUnsupportedElement();
            return _UnsupportedElementReference;
        }
    }

    /// <summary>
    /// True for a sheet-qualified reference such as "Sheet1!A1"; false for "A1" or a null
    /// CellRange.
    /// </summary>
    public bool HasDefinedTable
    {
        get
        {
            return CellRange?.Contains("!") ?? false;
        }
    }

    public string PdfReference
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public string PdfName
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public string WordReference
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    public string WordName
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Writes the fixed marker token into the content editor for the three table types and keeps
    /// the current value for all other types; a null editor is ignored.
    /// </summary>
    internal static void GenerateContent(ContentTypes ContentType, BaseEdit ContentUiElement)
    {
        if (ContentUiElement is null)
        {
            return;
        }
        ContentUiElement.EditValue = ContentType switch
        {
            ContentTypes.TnTableStart => "#TnTabelle.Beginn",
            ContentTypes.TnTablePause => "#TnTabelle.Pause",
            ContentTypes.TnTableEnd => "#TnTabelle.Ende",
            _ => ContentUiElement.EditValue,
        };
    }

    [XmlIgnore]
    public bool IsProcessModeVisible
    {
        // Every ContentTypes value must be listed here. An unlisted one throws
        // ArgumentOutOfRangeException, which also reaches ProcessModeVisibility and
        // IsProcessSeparatorVisible.
        get { return ContentType switch
        {
            ContentTypes.CheckField => true,
            ContentTypes.Comment => true,
            ContentTypes.Default => true,
            ContentTypes.Text => true,
            ContentTypes.MergeField => true,
            ContentTypes.DocVariable => true,
            ContentTypes.UnsupportedElement => true,
            ContentTypes.TextField => true,
            ContentTypes.Formula => false,
            ContentTypes.FormulaResult => false,
            ContentTypes.Foreground => false,
            ContentTypes.Background => false,
            ContentTypes.TnTableStart => false,
            ContentTypes.TnTablePause => false,
            ContentTypes.TnTableEnd => false,
            ContentTypes.DateField => false,
            ContentTypes.OptionsField => false,
            ContentTypes.BarcodeField => false,
            ContentTypes.ImageField => false,
            ContentTypes.DropdownField => false,
            ContentTypes.ListField => false,
            ContentTypes.Table => false,
            _ => throw new ArgumentOutOfRangeException(),
        }; }
    }

    [XmlIgnore]
    public Visibility ProcessModeVisibility => IsProcessModeVisible.ToVisibility();

    /// <summary>
    /// XmlSerializer omits ProcessMode when it equals this default.
    /// </summary>
    [System.ComponentModel.DefaultValueAttribute(ContentProcessMode.Default)]
    public ContentProcessMode ProcessMode
    {
        get { return GetValue<ContentProcessMode>(); }
        set { SetValue(value, ProcessModeChanged); }
    }

    [System.ComponentModel.DefaultValueAttribute(", ")]
    public string ProcessSeparator
    {
        // An unset or null value reads as ", ", matching the DefaultValue attribute; an empty
        // string stays empty.
        get { return GetValue<string?>() ?? ", "; }
        set { SetValue(value); }
    }

    private void ProcessModeChanged()
    {
        Changed(nameof(ProcessSeparatorVisibility));
        Changed(nameof(IsProcessSeparatorVisible));
    }

    [XmlIgnore]
    public bool IsProcessSeparatorVisible
    {
        get
        {
            // Visible only when the type supports a process mode and the mode is Append or
            // Prepend. For example, Formula with Append stays hidden.
            var visible = IsProcessModeVisible;
            if (visible)
            {
                visible = ProcessMode switch
                {
                    ContentProcessMode.Append => true,
                    ContentProcessMode.Prepend => true,
                    _ => false
                };
            }
            return visible;
        }
    }

    [XmlIgnore]
    public Visibility ProcessSeparatorVisibility => IsProcessSeparatorVisible.ToVisibility();
}
