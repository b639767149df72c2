namespace Raldero.Components.BaseClasses
{
  /// <summary>
  /// The list view model under the name 053's view models use (Raldero.Components.BaseClasses);
  /// the class itself is 061's Raldero.Infrastructure.BaseClasses.ListDataItemsViewModel.
  /// </summary>
  public abstract class ListDataItemsViewModel<T> : Raldero.Infrastructure.BaseClasses.ListDataItemsViewModel<T>
  {
  }
}
