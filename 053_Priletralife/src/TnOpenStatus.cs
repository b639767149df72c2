/*
 * Steps of opening a Tn, numbered by position from ToDispose 0 to Completed 10; inserting a member
 * renumbers those after it.
 */
namespace Priletra.life
{
    public enum TnOpenStatus
    {
        ToDispose,
        Disposed,
        Created,
        TnLoaded,
        RegistrationsLoaded,
        EmawDataLoaded,
        ReferenceNumbersLoaded,
        AufträgeLoaded,
        AdressenLoaded,
        PhotoLoaded,
        Completed
    }
}
