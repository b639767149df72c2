/*
 * Holds one named fine-tuning category for its parent FineTuneViewModel and wraps each
 * MessagesModel in a MessagesViewModel inside an observable collection.
 */
using DevExpress.Mvvm;
using Raldero.ai.core.Managers;
using Raldero.ai.core.Models.FineTuning;
using System.Collections.ObjectModel;

namespace Raldero.ai.Desktop.ViewModels.FineTuning;

public class CategoryViewModel :  Components.UI.ViewModelBase
{
    public CategoryViewModel(FineTuneViewModel parent)
    {
        Parent = parent;
        // Starts with an empty collection, so Messages is not null; the second constructor
        // replaces it with the wrapped messages.
        Messages = [];
        
    }  

    public CategoryViewModel(FineTuneViewModel parent, string category, MessagesModel[] messages) : this(parent)
    {
        Category = category;
        Messages = new (messages.Select(m => new MessagesViewModel(m)).ToArray());
    }

    public FineTuneViewModel Parent { get; }
    public string Category { get => GetValue<string>(); set => SetValue(value); }

    public ObservableCollection<MessagesViewModel> Messages { get => GetValue<ObservableCollection<MessagesViewModel>>(); set => SetValue(value); }
    protected override bool ChangeTrackingEnabled => false;
}
