/*
 * Reasons attached to a save request. Values are numbered from zero in declaration order, so
 * IsSelfRequest is 4, and inserting a member shifts every value after it.
 */
using Raldero.Infrastructure.Interfaces;

namespace Raldero.Infrastructure.Messages;

public enum SaveReasons
{
    GlobalInteractiveCall,
    GlobalCallForShutdown,
    GlobalCallForChangeClient,
    GlobalCallForChangeDataStock,
    IsSelfRequest,
    AppEvent,
    CommandManually,
    DataChanged,
    Default,
    ExplicitSave,
    FormSelected,
    LeavingViewModel,
    Manual,
    NavigatedAway,
    Navigating,
    PageClosedSave,
    PageSaved,
    Save,
    SavePageData,
    SaveSelectedSubView,
    Saving,
    TabChanged,
    Update,
    UserInput
}
