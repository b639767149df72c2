/*
 * Base for item view models that send the ADD, DELETE and EDIT command parameters to delegates
 * supplied by the owner, passing themselves typed as TViewModel. It also reports whether the item
 * or its Handlungsbedarf differs from the original.
 */
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life;

public abstract class MedDatItemViewModelBase<TEntity, TViewModel> : EntryBaseDataItemViewModel<TEntity>
    where TEntity : EntryBase
    where TViewModel : ViewModelBase
{
    public delegate void OnAddRequested(
        TViewModel item);

    public delegate void OnDeleteRequested(
        TViewModel item);

    public delegate void OnEditRequested(
        TViewModel item);

    internal OnAddRequested? OnAddRequestedHandler;
    internal OnDeleteRequested? OnDeleteRequestedHandler;
    internal OnEditRequested? OnEditRequestedHandler;

    public RelayCommand<string>? ActionCommand
    {
        get => GetValue<RelayCommand<string>>(nameof(ActionCommand));
        set => SetValue(value, nameof(ActionCommand));
    }

    /// <summary>
    /// Decides for each parameter whether the command can run; derived classes define it.
    /// </summary>
    protected abstract bool ActionCommandCanExecute(string Parameter);

    protected virtual void ActionCommandExecuted(string Parameter)
    {
        switch (Parameter)
        {
            case "ADD":
            {
                // The cast goes through object because this cannot convert to a type parameter
                // directly. It throws if the runtime type is not TViewModel, and a null handler
                // throws here. Any other parameter does nothing.
                OnAddRequestedHandler!((TViewModel)(object)this);
                break;
            }
            case "DELETE":
            {
                OnDeleteRequestedHandler!((TViewModel)(object)this);
                break;
            }
            case "EDIT":
            {
                OnEditRequestedHandler!((TViewModel)(object)this);
                break;
            }
        }
    }

    /// <summary>
    /// The three delegates are stored without checks. The command is bound to ActionCommandExecuted
    /// and ActionCommandCanExecute.
    /// </summary>
    protected MedDatItemViewModelBase(TEntity Item, EntryCategories[] Categories, ZuständigkeitModel[] Responsibilities, OnAddRequested OnAddRequestedDelegate,
        OnEditRequested OnEditRequestedDelegate, OnDeleteRequested OnDeleteRequestedDelegate) : base(Item, Categories, Responsibilities, false, false)
    {
        OnAddRequestedHandler = OnAddRequestedDelegate;
        OnEditRequestedHandler = OnEditRequestedDelegate;
        OnDeleteRequestedHandler = OnDeleteRequestedDelegate;

        //Commands
        ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
    }

    protected virtual void SetDefaultVisibilities()
    {
    }

    public bool HandlungsbedarfHasChanges()
    {
        // Compares five fields with object.Equals and returns at the first difference.
        // OriginalItem and its Handlungsbedarf must not be null here.
        if (!Equals(Handlungsbedarf.Bezeichnung, OriginalHandlungsbedarf!.Bezeichnung)) return true;
        if (!Equals(Handlungsbedarf.Datum, OriginalHandlungsbedarf.Datum)) return true;
        if (!Equals(Handlungsbedarf.Status, OriginalHandlungsbedarf.Status)) return true;
        if (!Equals(Handlungsbedarf.ZustaendigkeitArt, OriginalHandlungsbedarf.ZustaendigkeitArt)) return true;
        if (!Equals(Handlungsbedarf.ZustaendigkeitUser, OriginalHandlungsbedarf.ZustaendigkeitUser)) return true;

        return false;
    }

    /// <summary>
    ///     Original Item aus den Kategorien
    /// </summary>
    protected HandlungsbedarfType? OriginalHandlungsbedarf => OriginalItem?.Handlungsbedarf;

    /// <summary>
    ///     überprüft ob änderungen vorliegen
    /// </summary>
    public bool CheckHasChanges()
    {
        // If HasChanges is already true, the Handlungsbedarf fields are not compared.
        return HasChanges || HandlungsbedarfHasChanges();
    }
}
