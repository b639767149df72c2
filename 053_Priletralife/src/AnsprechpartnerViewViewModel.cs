/*
 * Lists the contact persons of the parent view model, passing the base a name and a selector for
 * AnsprechpartnerMerkmale. Items is null when there is no parent.
 */
#region Using Directives

using System.Collections.ObjectModel;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;

#endregion

namespace Priletra.life;

public class AnsprechpartnerViewViewModel : KontakteViewViewModelBase<AnsprechpartnerDataModel>
{
    public AnsprechpartnerViewViewModel() : base("Ansprechpartner", x => x.AnsprechpartnerMerkmale) { }

    public override ObservableCollection<AnsprechpartnerDataModel>? Items => ParentViewModel?.Ansprechpartner;
}
