/*
 * Reacts to changes of Festsetzung.StateAnsehen. For the switch, delete and throw command states
 * it awaits the matching operation and then sets the state back to View, so each command is
 * handled once.
 */
using System.Runtime.Caching;
using Priletra.life.Images;
using Priletra.life.Infrastructure.Interfaces.DI;
using Priletra.life.Infrastructure.Shared;
using Priletra.life.Infrastructure.ViewModelImports.Organizations;
using Priletra.life.Infrastructure.ViewModels;
using Priletra.life.Infrastructure.ViewModels.Calendar;
using Priletra.life.Infrastructure.ViewModels.Finance;
using Priletra.life.Infrastructure.ViewModels.Job;
using Priletra.life.Infrastructure.ViewModels.Organizations;
using Priletra.life.Infrastructure.ViewModels.Schedule;
using Priletra.life.Infrastructure.ViewModels.Schedule.Project;
using Priletra.life.Infrastructure.ViewModels.Schedule.UserMeeting;
using Priletra.life.Managers.Interfaces;
using static Priletra.life.Resources.Strings;
using Priletra.life.Types;
using Priletra.OData;
using Teilnahme = Priletra.life.Infrastructure.ViewModels.Organizations.Teilnahme;

namespace Priletra.life.Managers;

public partial class TeilnahmeManager : Raldero.Infrastructure.Interfaces.DI.ITnManager
{
    private async void StateAnsehen_ChangedAsync(object? sender, EventArgs e)
    {
        // Any state other than the three command states falls through the switch and is ignored.
        switch (Festsetzung.StateAnsehen)
        {
            case ViewModelSaveState.SwitchTN:
                await SwitchTnAktiv();
                // The reset comes only after the awaited operation finishes. If this assignment
                // raises the change event again, View matches no case and the handler returns
                // without acting.
                Festsetzung.StateAnsehen = ViewModelSaveState.View;
                break;
            case ViewModelSaveState.DeleteTN:
                await FestsetzungDeleteAsync();
                Festsetzung.StateAnsehen = ViewModelSaveState.View;
                break;
            case ViewModelSaveState.Throw:
                await FestsetzungThrowAsync();
                Festsetzung.StateAnsehen = ViewModelSaveState.View;
                break;
        }
    }
}
