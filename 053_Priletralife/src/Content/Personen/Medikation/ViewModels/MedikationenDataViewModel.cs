/*
 * List view model for a person's medications. It forwards add, edit, delete and load to
 * MedikationenDataController and mirrors the results in its Items collection. LoadData replaces
 * Items with a sorted copy of what the controller returns and shows a busy message on the parent
 * view model while it runs. The tag list lives in the controller, and this class only passes it
 * through.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Utils.Extensions;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku;
using Priletra.life.Content.Personen.Medikation.Controller;
using Priletra.life.data.EntityClasses;
using Priletra.life.dbLayer.Interfaces.Providers;
using Priletra.life.Main.Shellservices;
using Priletra.life.Services;

namespace Priletra.life.Content.Personen.Medikation.ViewModels;

public class MedikationenDataViewModel : ListDataItemsViewModel<MedikationViewModel>, ISupportsTagsList
{
    readonly MedikationenViewModel Parent;
    internal readonly MedikationenDataController Controller;

    public MedikationenDataViewModel(MedikationenViewModel parent, MedikationenDataController controller)
    {
        this.Parent = parent;
        this.Controller = controller;
    }

    /// <summary>
    /// Being async void, this cannot be awaited by the caller, and a controller exception does not
    /// reach it. A null result leaves Items untouched.
    /// </summary>
    public async void StartAdd()
    {
        var result = await Controller.StartAddAsync();
        if (result != null)
        {
            Items.Add(result);
        }
    }

    public void StartEdit()
    {
        // The returned task is not awaited, so StartEdit returns before editing ends and Items is
        // not touched here.
        Controller.StartEditAsync(SelectedItem);
    }

    public async void StartDelete()
    {
        // Entries leave Items one by one as the controller yields them, so only those it reports
        // are removed. The selection is copied to an array first, so later changes to
        // SelectedItems do not affect the loop.
        await foreach (var item in Controller.StartDeleteAsync(SelectedItems.ToArray()))
        {
            Items.Remove(item);
        }
    }

    public override async void LoadData(LoadEventMessage data)
    {
        Parent.SetBusy("Medikationen werden geladen.");
        try
        {
            var array = await Controller.LoadDataAsync(data);
            // Entries without AbsetzungAm come first, because false sorts before true. Stopped
            // ones follow, most recently stopped first. Ties go by VerordnetAm ascending, then by
            // Medikament. Example: active A, active B (prescribed after A), C stopped on the 3rd
            // and D stopped on the 7th give the order A, B, D, C.
            Items = new(array.OrderBy(x => x.AbsetzungAm.HasValue)
                             .ThenByDescending(x => x.AbsetzungAm)
                             .ThenBy(x => x.VerordnetAm)
                             .ThenBy(x => x.Medikament));

            // The change notice for AvailableTags is raised through the parent, not this object,
            // once the new items are in place.
            Parent.Changed(nameof(AvailableTags));
        }
        finally
        {
            // Running this in finally clears the busy state even when loading throws.
            Parent.ClearBusy();
        }
    }

    /// <summary>
    /// Load and save requests are always accepted. SaveData stores nothing here and simply reports
    /// success.
    /// </summary>
    public override bool LoadDataRequested(LoadEventMessage data) => true;

    public override bool SaveDataRequested(SaveEventMessage data) => true;

    public override bool SaveData(SaveEventMessage data) => true;

    public CategoryDisplayViewModel[] AvailableTags
    {
        get => this.Controller.AvailableTags;
        set => this.Controller.AvailableTags = value;
    }
}
