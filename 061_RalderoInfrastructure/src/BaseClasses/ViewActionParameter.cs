/*
 * Pairs a navigation parameter with a callback. NavigatedTo in NavigationAwareDataViewModelBase
 * unwraps it, keeping the parameter and storing the callback for ExecuteLoadCompletedCallback.
 */
using Raldero.Infrastructure.Core;

using System;

namespace Raldero.Infrastructure.BaseClasses
{
    public class ViewActionParameter
    {
        public ViewActionParameter(Action<NavigationAwareDataViewModelBase> action, object navigationTargetParameter)
        {
            this.Action = action;
            this.NavigationTargetParameter = navigationTargetParameter;
        }

        public Action<NavigationAwareDataViewModelBase> Action { get; set; }
        public object NavigationTargetParameter { get; set; }

    }
}
