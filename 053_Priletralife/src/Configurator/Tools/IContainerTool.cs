/*
 * Declares the interfaces configurator tools implement to take part in a custom page. A container
 * reports its child tools, layout, selection and width. It also switches between design and
 * runtime mode. The other interfaces cover exchanging data between a DataTable and typed
 * collections, table columns, view conditions, page references and placeholder tokens.
 */
using System.ComponentModel;
using CategoryAttribute = System.ComponentModel.CategoryAttribute;
using System.Windows;
using System.Xml.Serialization;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using Ql.Bamf.Inge.Models;
using Raldero.Tokens;
using TokenModel = Raldero.Tokens.TokenModel;
using Priletra.life.Configurator.Data;
using Priletra.life.Configurator.Models;

namespace Priletra.life.Configurator.Tools;

/// <summary>
/// HasTools/HasNoTools and IsInDesignMode/IsInRuntimeMode each expose one state both as bool and as
/// Visibility, so views can bind either form. OnSelectionChanged receives the ToolBase whose
/// selection changed.
/// </summary>
public interface IContainerTool
{
    ToolCollection Tools { get; }

    PageLayouts PageLayout { get; }

    object? SelectedTool { get; set; }

    IEnumerable<object> SelectedTools { get; }

    bool HasTools { get; }

    bool HasNoTools { get; }

    Visibility HasToolsVisibility { get; }

    Visibility HasNoToolsVisibility { get; }

    GridLength Width { get; set; }

    double MaxWidth { get; set; }
    bool IsInDesignMode { get; }
    bool IsInRuntimeMode { get; }
    Visibility InDesignModeVisibility { get; }
    Visibility InRuntimeModeVisibility { get; }
    Visibility TopContentBarVisibility { get; }
    HorizontalAlignment HorizontalAlignment { get; set; }

    void ActivateDesignMode();

    void OnSelectionChanged(ToolBase sender);

}


/// <summary>
/// Moves data both ways between a DataTable and a typed collection.
/// ApplyDataTableToSpecificDataCollection reads from the table, and ApplyDataCollectionToDataTable
/// writes the collection back into it.
/// </summary>
public interface IPredefinedLookupTableTool
{
    void ApplyDataTableToSpecificDataCollection(DataTable Data);
    void ApplyDataCollectionToDataTable();
    IEnumerable<ToolBase> PredefinedTools { get; }
}

public interface IPredefinedLookupTableTool<T> : IPredefinedLookupTableTool
{
    System.Collections.ObjectModel.ObservableCollection<T> Data { get; set; }
}

public interface IProvideViewConditionProperty
{
    string InternalFieldName { get; }
    string NormalizedCaption { get; }

    ToolPresentationInfo PresentationInfo { get; }
}


public interface ISupportTable
{
    DataTable Data { get; }

    TableColumnModel[] TableColumns { get; }

    ToolCollection Tools { get; }

    IEnumerable<ToolBase> TableTools { get; }
}
public interface ISupportViewCondition
{
    string? ViewCondition { get; set; }

    bool CanShow { get; }

    bool HasViewCondition { get; }

    string GetViewCondition();
}


public interface ISupportsCustomPageReference
{
    string ID { get; set; }

    object? Value { get; set; }

    [Browsable(false)]
    [XmlIgnore]
    string DisplayReference { get; }

    [Browsable(false)]
    [XmlIgnore]
    string DisplayDuplicateWarning { get; }

    [Browsable(false)]
    [XmlIgnore]
    string DisplayDuplicateException { get; }
}
public interface ISupportsToken
{
    void ResolveTokens();
}

/// <summary>
/// DefaultValue(true) marks true as the default of UseAsToken. CreateToken builds a
/// DynamicPropertyToken with the given Tokenizer; the description says the placeholder takes the
/// internal field name.
/// </summary>
public interface ISupportsTokenTool
{
    string FieldName { get; set; }

    [Category("Auswertung, Formulare und Ausgabe")]
    [DisplayName("Als Platzhalter verfügbar")]
    [Raldero.Tokens.Description("Gibt an, ob dieses Feld als Platzhalter (#Seite) zur Verfügung steht. Der Name des Platzhalters ist der interne Feldname.")]
    [DefaultValue(true)]
    bool UseAsToken { get; set; }

    TokenModel.DynamicPropertyToken CreateToken(Tokenizer Tokenizer);
}
