/*
 * When the Plz editor loses focus and App.Settings.AutoDeterminatePostalCodes is on, the entered
 * Plz is looked up in Listings.Postleitzahlen. A matching entry fills Ort only if Ort is empty.
 * LandId and BundeslandId are then set from the Bundesländer entry whose Name matches that entry's
 * Bundesland. The address view model comes from the DataContext, which may be a collection, a
 * single IAdressenBaseViewModel or an AdressenTypeViewModel.
 */
#region Using Directives
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Managers.Cases;
using Priletra.Resources;
#endregion
namespace Priletra.life.Content.Views
{
public partial class AdressenTypeView : UserControl
{
public AdressenTypeView()
{
InitializeComponent();
}
private void OnPlzEditorLostFocus(object sender, RoutedEventArgs e)
{
if (!App.Settings.AutoDeterminatePostalCodes)
return;
IAdressenBaseViewModel baseViewModel;
switch (DataContext)
{
// For a collection, only the first element is used; an empty collection gives null, and the
// handler stops at the null check below.
case IEnumerable<IAdressenBaseViewModel> viewModels:
baseViewModel = viewModels.FirstOrDefault();
break;
case IAdressenBaseViewModel viewModel:
baseViewModel = viewModel;
break;
case AdressenTypeViewModel typeViewModel:
baseViewModel = typeViewModel.BaseAddress;
break;
default:
return;
}
if (baseViewModel == null)
return;
var currentPostCode = baseViewModel.Anschrift?.Plz;
var currentOrt = baseViewModel.Anschrift?.Ort;
if (string.IsNullOrEmpty(currentPostCode))
return;
// The match ignores case under the current culture; an unknown Plz leaves every field unchanged.
var postCodeModel = Listings.Postleitzahlen.FirstOrDefault(x => string.Equals(x.PLZ, currentPostCode, System.StringComparison.CurrentCultureIgnoreCase));
if (postCodeModel == null)
return;
var bundesland = postCodeModel.Bundesland;
// An Ort the user already entered is kept, while LandId and BundeslandId are overwritten whenever
// a Bundesland is found.
if (string.IsNullOrEmpty(currentOrt))
baseViewModel.Anschrift.Ort = postCodeModel.Ort;
if (bundesland == null)
return;
var bl = Listings.Bundesländer.FirstOrDefault(x => string.Equals(x.Name, bundesland, System.StringComparison.CurrentCultureIgnoreCase));
if (bl == null)
return;
baseViewModel.LandId = bl.LandID;
baseViewModel.BundeslandId = bl.ID;
}
}
}
