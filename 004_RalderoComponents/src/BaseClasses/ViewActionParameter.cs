using System;
using Raldero.Infrastructure.BaseClasses;

namespace Raldero.Components.BaseClasses
{
  /// <summary>
  /// Pairs a call on the target view model with a free parameter handed to the navigation target.
  /// </summary>
  public class ViewActionParameter
  {
    public ViewActionParameter(Action<NavigationAwareDataViewModelBase> action, object navigationTargetParameter)
    {
      this.Action = action;
      this.NavigationTargetParameter = navigationTargetParameter;
    }

    /// <summary>
    /// Delegat für die zugreifende Methode in den ViewModels
    /// </summary>
    public Action<NavigationAwareDataViewModelBase> Action { get; set; }

    /// <summary>
    /// Frei belegbarer Parameter der an die Navigationszielseite übergeben wird.
    /// </summary>
    public Object NavigationTargetParameter { get; set; }

  }
}
