/*
 * Supplies a filter handler for a CollectionViewSource over enum member entries: when the source
 * requests live filtering, only enum members that carry IsInLbrSchemaAttributeAttribute are kept.
 */
using DevExpress.Utils.Filtering;
using Priletra.Navigator;
using Priletra.life.Enumerations;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Data;

namespace Priletra.life.Content.Personen.WeitereInfos.Views;

/// <summary>
/// Interaktionslogik für KrankenkasseControl.xaml
/// </summary>
public partial class KrankenkasseControl : UserControl
{
  public KrankenkasseControl()
  {
    InitializeComponent();
  }

  private void RvTrägerCollectionViewSource_Filter(object sender, System.Windows.Data.FilterEventArgs e)
  {
    CollectionViewSource Source = (CollectionViewSource)sender;
    // Throws if the item is not an EnumMemberInfo or its Id is not an enum value.
    Raldero.Components.Miscellaneous.EnumMemberInfo Item = (Raldero.Components.Miscellaneous.EnumMemberInfo)e.Item;
    // Example: with IsLiveFilteringRequested false, every item is accepted; with it true, a member
    // without the attribute is rejected.
    e.Accepted = !Source.IsLiveFilteringRequested || ((Enum)Item.Id).GetEnumAttribute<IsInLbrSchemaAttributeAttribute>() != null;
  }
}
