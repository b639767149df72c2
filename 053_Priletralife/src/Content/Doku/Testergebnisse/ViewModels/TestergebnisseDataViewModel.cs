/*
 * Keeps the list of test-result rows for one view and passes each user action to the controller.
 * It then applies the outcome to Items. Added rows are appended, rows the controller reports as
 * deleted are removed, and a load replaces the whole collection. Tags are stored on the
 * controller, not here.
 */
using Raldero.Infrastructure.BaseClasses;

namespace Priletra.life.Content.Doku.Testergebnisse.ViewModels;

public partial class TestergebnisseDataViewModel : ListDataItemsViewModel<TestergebnisViewModel>, ISupportsTagsList {

    internal readonly Controller.TestergebnisseDataController Controller;

    /// <summary>Copies the selected entries to other participants (the controller asks which).</summary>
    internal void StartCopyToTn() => Controller.StartCopyToTnAsync(SelectedItems.ToArray(), null);

    public TestergebnisseDataViewModel(Controller.TestergebnisseDataController controller) {
        Controller = controller;
    }

    #region Base Implementations

    /// <summary>
    /// The method is async void, so callers cannot await it. The row appears only once the
    /// controller returns a non-null item, and a null result leaves Items unchanged.
    /// </summary>
    internal async void StartAdd(TestergebnisViewModel? template = null) {
        var item = await Controller.StartAddAsync(template);

        if (item != null) {
            Items.Add(item);
        }
    }

    /// <summary>
    /// Duplication is an add that uses the current selection as its template.
    /// </summary>
    internal void StartDuplicate() {
        StartAdd(SelectedItem);
    }

    public void StartCopyToVe() {

        Controller.StartCopyToVe(SelectedItem);
    }

    internal void StartEdit() {
        Controller.StartEditAsync(SelectedItem);
    }

    /// <summary>
    /// Each item is removed as soon as the controller yields it, so a delete that stops partway
    /// still removes the items already confirmed.
    /// </summary>
    internal async void StartDelete() {
        await foreach (var removeItem in Controller.StartDeleteAsync(SelectedItems.ToArray()))
            Items.Remove(removeItem);
    }

    /// <summary>
    /// Items is replaced rather than cleared, and the message's callback runs only after the new
    /// collection is in place.
    /// </summary>
    public override async void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage loadMessage) {
        var values = await Controller.LoadDataAsync(loadMessage);
        Items = new(values);

        loadMessage.Callback();
    }

    public override bool LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage data) => true;

    public override bool SaveDataRequested(Raldero.Infrastructure.Messages.SaveEventMessage data) => true;

    public override bool SaveData(Raldero.Infrastructure.Messages.SaveEventMessage data) => true;

    #endregion

    #region ISupportsTagsList Implementation

    public Priletra.life.CategoryDisplayViewModel[] AvailableTags {
        get => Controller.AvailableTags;
        set => Controller.AvailableTags = value;
    }

    #endregion
}
