/*
 * Hosts the attribute editor for a single record whose entity type varies. On load it reads the
 * record's identifiers from the navigation parameter, then picks or reuses a type-specific data
 * view model and has it load the attribute rows. On save it hands the stored identifiers back to
 * that same instance. It also supplies one action-menu entry and print settings chosen from the
 * concrete type of that data view model. LoadData must run before SaveData, because SourceId,
 * SourceSubId and Data are only set there.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.Messages;
using Priletra.life.Printing;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Types.Enums;

namespace Priletra.life.Managers.Attributes;

public class AttributesViewModel : NavigationAwareDataViewModelBase, ISupportsActionMenu, ISupportPrinting
{
    public AttributesViewModel()
    {
    }

    /// <summary>
    /// These identifiers are captured on every load and passed back unchanged on save, so a save
    /// always writes against the record that was loaded last.
    /// </summary>
    private Int32 SourceId;
    private Int32? SourceSubId;

    public AttributesDataViewModelBase Data
    {
        get => GetValue<AttributesDataViewModelBase>();
        private set => SetValue(value);
    }

    public Boolean IsTvReadOnly
    {
        get => GetValue<Boolean>();
        private set => SetValue(value);
    }

    public override async void LoadData(LoadEventMessage data)
    {
        SetBusy("Merkmale werden abgerufen...");

        // This is a direct cast, so a navigation parameter of any other type throws
        // InvalidCastException here.
        var navigationParameter = (AttributesViewParameter)NavigationParameter;

        SourceId = navigationParameter.IdentifierFunction.Invoke();
        // The sub-identifier is optional and stays null when no SubIdentifierFunction is given.
        SourceSubId = navigationParameter.SubIdentifierFunction?.Invoke();
        IsTvReadOnly = navigationParameter.IsTvReadOnly;

        // Data is replaced only when the entity type changes, so moving between records of the
        // same type keeps one instance and simply reloads it.
        if (Data == null || Data.EntityType != navigationParameter.SourceType)
        {
            Data = EvaluateDataViewModel(navigationParameter.SourceType);
        }

        await Data.LoadDataAsync(SourceId, SourceSubId);

        ClearBusy();
    }

    /// <summary>
    /// The match uses only the type's simple Name, and any name not listed here throws
    /// NotImplementedException.
    /// </summary>
    private AttributesDataViewModelBase EvaluateDataViewModel(Type sourceEntityType) => sourceEntityType.Name switch
    {
        "Auftraege" => new OrderAttributesDataViewModel(),
        "PersonenBase" => new PersonAttributesDataViewModel(),
        "Kontakte" => new ContactAttributesDataViewModel(),
        "Teilnahmeverlauf" => new Content.Teilnahme.ViewModels.TnAttributesDataViewModel(),
        "Verträge" => new ContractAttributesDataViewModel(),
        _ => throw new NotImplementedException()
    };

    public override bool LoadDataRequested(LoadEventMessage data) => true;

    public override bool SaveDataRequested(SaveEventMessage data) => true;

    /// <summary>
    /// This returns true without saving when nothing was loaded or nothing changed. Only otherwise
    /// does the data view model's own save run, and its result decides whether the save counts as
    /// successful.
    /// </summary>
    public override bool SaveData(SaveEventMessage data) => Data == null 
        || !Data.HasChangedItems 
        || Data.SaveData(SourceId, SourceSubId);


    #region ActionMenu/ Printing

    #region ISupportsActionMenu Members

    public ActionItemBase[] ActionMenuItems =>
    [
        new ActionItem("Merkmale konfigurieren", "link-arrow-right-2-small", MainCommands.ToolboxCommand, "MERKMALE")
    ];

    public ActionItemBase[] ContextMenuItems => null;
    
    public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }


    #endregion

    #region ISupportPrinting

    public PrintDocument PrintDocument
    {
        // The document is chosen from the runtime type of Data. A contract data view model or a
        // null Data falls to the default arm and throws ArgumentOutOfRangeException.
        get => Data switch
        {
            Content.Teilnahme.ViewModels.TnAttributesDataViewModel => PrintDocument.TnMerkmale,
            ContactAttributesDataViewModel => PrintDocument.KontaktMerkmale,
            OrderAttributesDataViewModel => PrintDocument.AuftragMerkmale,
            PersonAttributesDataViewModel => PrintDocument.PersonMerkmale,
            _ => throw new ArgumentOutOfRangeException()
        };
        // Assigned values are discarded, since the getter always derives the value from Data.
        set {}
    }

    public PrintDataTypes PrintDataType
    {
        // This follows the same mapping as PrintDocument, so the same types reach the throwing
        // default arm.
        get => Data switch
        {
            Content.Teilnahme.ViewModels.TnAttributesDataViewModel => PrintDataTypes.Teilnahme,
            ContactAttributesDataViewModel => PrintDataTypes.Mandant,
            OrderAttributesDataViewModel => PrintDataTypes.Auftrag,
            PersonAttributesDataViewModel => PrintDataTypes.Person,
            _ => throw new ArgumentOutOfRangeException()
        };
        set { }
    }

    public Int32? PrintSubId { get; set; }
    
    public Boolean OneTimeDefinitionRequest { get; set; }

    public Boolean IsExport { get; set; }

    public Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties GetPrintNavigationParameter() => new ("Merkmale", string.Empty);


    /// <summary>
    /// A new, empty dictionary is returned on each call, so no print variables are contributed.
    /// </summary>
    public Dictionary<String, Object> GetPrintVariables() => new();

    /// <summary>
    /// No print data object is supplied, and the awaited result is always null.
    /// </summary>
    public async Task<Object> GetPrintDataAsync() => await Task.FromResult<Object>(null);

    #endregion

    /// <summary>
    /// Auto-master mode is set to variables before both design and printing, so both use the same
    /// mode.
    /// </summary>
    private void PreparePrinting(evrilix.Reporting.ListLabel LL) => LL.AutoMasterMode = evrilix.Reporting.LlAutoMasterMode.AsVariables;

    public void BeforeDesignExecute(Object sender, BeforeDesignEventArgs e) => PreparePrinting(e.ListLabel);

    public Task BeforePrintExecute(Object sender, BeforePrintEventArgs e)
    {
        PreparePrinting(e.ListLabel);
        return Task.CompletedTask;
    }

    public void AfterPrintExecute(Object sender, AfterPrintEventArgs e) {}

    public void PrintFinished(Object sender, EventArgs e) {}

    #endregion
}
