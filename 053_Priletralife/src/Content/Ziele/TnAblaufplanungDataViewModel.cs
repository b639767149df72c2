/*
 * Holds the planning-step list for one participant's schedule and turns menu actions into
 * controller calls, merging the controller's results into Items. The owning
 * TnAblaufplanungViewModel builds it once per order type and calls LoadData. It passes itself as
 * Parent, which receives busy messages and change notices. Add, duplicate and delete update Items
 * in place, while updating templates reloads the whole list. The tag list lives on the controller
 * and is only forwarded here.
 */
using Raldero.Infrastructure.BaseClasses;

using Priletra.life.Content.Doku.Ziele.Controller;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Ziele;

public class TnAblaufplanungDataViewModel : ListDataItemsViewModel<PlanungsschrittViewModel>, ISupportsTagsList
{
    public TnAblaufplanungDataViewModel(TnAblaufplanungViewModel parent, TnAblaufplanungDataController controller)
    {
        Parent = parent;
        Controller = controller;

        // Runs last, so the grid settings follow the parent's Auftragstyp, which the parent
        // assigns before it constructs this object.
        EvaluateGridSettings(parent.Auftragstyp);
    }

    private readonly TnAblaufplanungViewModel Parent;

    internal readonly TnAblaufplanungDataController Controller;

    /// <summary>Copies the selected entries to other participants (the controller asks which).</summary>
    internal void StartCopyToTn() => Controller.StartCopyToTnAsync(SelectedItems.ToArray(), null);

    public string GridSettingsName
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public int ThemaGroupIndex
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    public bool IsLuvColumnVisible
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    #region Add

    internal async void StartAdd()
    {
        var item = await Controller.StartAddAsync();

        // A null result from the controller adds nothing to the list.
        if (item is not null)
            Items.Add(item);
    }

    internal async void StartAddByAblaufplan()
    {
        var items = await Controller.StartAddByAblaufplanAsync();

        foreach (var item in items)
            Items.Add(item);
    }

    #endregion

    #region Duplicate

    internal async void StartDuplicate()
    {
        // Duplicating reuses the add path, passing the selected step and true; a non-null result
        // is appended like a newly added step.
        var item = await Controller.StartAddAsync(SelectedItem, true);

        if (item is not null)
            Items.Add(item);
    }

    #endregion

    #region Edit

    internal void StartEdit()
    {
        Controller.StartEditAsync(SelectedItem);
    }

    #endregion

    #region Delete

    internal async void StartDelete()
    {
        // Items are removed one at a time as the controller yields them, so the list shrinks while
        // deletion is still running.
        await foreach (var item in Controller.StartDeleteAsync(SelectedItems.ToArray()))
            Items.Remove(item);
    }

    #endregion

    public override async void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage? data)
    {
        Parent.SetBusy("Ablaufplanung wird abgerufen...");

        try
        {
            var items = await Controller.LoadDataAsync(data);

            // Replaces the whole collection rather than merging, then clears the selection, which
            // would otherwise point at a step from the old list.
            Items = [.. items];

            SelectedItem = null;

            // Raised on the parent because its AvailableTags forwards to this object's controller,
            // whose tags may have changed with the load.
            Parent.Changed(nameof(AvailableTags));
        }
        finally
        {
            // Clears the busy state even when the controller throws.
            Parent.ClearBusy();
        }
    }

    private void EvaluateGridSettings(Raldero.Types.Enums.Auftragstyp auftragstyp)
    {
        // Each order type gets its own settings name, e.g. AsaFlexNeu yields
        // AblaufplanungGridSettingsAsaFlexNeu, so grid layouts are kept apart per type.
        GridSettingsName = $"AblaufplanungGridSettings{auftragstyp}";

        switch (auftragstyp)
        {
            case Raldero.Types.Enums.Auftragstyp.AsaFlexNeu:
            case Raldero.Types.Enums.Auftragstyp.AsaFlexVorphaseNeu:
            case Raldero.Types.Enums.Auftragstyp.StartklarNeu:
                ThemaGroupIndex = 0;
                IsLuvColumnVisible = true;
                break;

            // Every other type gets no Thema grouping (-1) and hides the Luv column.
            default:
                ThemaGroupIndex = -1;
                IsLuvColumnVisible = false;
                break;
        }
    }

    internal void StartUpdateTemplates()
    {
        // Hands StartLoadData to the controller as a callback, so the list reloads with a null
        // load message after the templates are updated.
        Controller.StartUpdateTemplates(StartLoadData);
    }

    private void StartLoadData()
    {
        LoadData(null);
    }

    public override bool LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage? data)
    {
        return true;
    }

    public override bool SaveDataRequested(Raldero.Infrastructure.Messages.SaveEventMessage? data)
    {
        return true;
    }

    public override bool SaveData(Raldero.Infrastructure.Messages.SaveEventMessage? data)
    {
        // Saving only flags ZieleKompetenzenPage for reload and reports success; no planning steps
        // are written in this method.
        BasePage.MustReload(typeof(Priletra.life.Ziele.ZieleKompetenzenPage));

        return true;
    }

    public CategoryDisplayViewModel[] AvailableTags
    {
        get => Controller.AvailableTags;

        set => Controller.AvailableTags = value;
    }
}
