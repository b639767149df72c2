/*
 * Lists event kinds with fixed integer codes, grouped as data session, telephone, session
 * lifecycle and participant events.
 */
namespace Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels
{
    /// <summary>
    /// Values are explicit, so reordering members does not change the integer each name maps to.
    /// </summary>
    public enum EventClass
    {
        Information = 0,
        DataSessionStart = 1,
        DataSessionEnd = 2,
        DataParticipantJoined = 3,
        DataParticipantLeft = 4,
        TelephoneMutedOn = 5,
        TelephoneMutedOff = 6,
        TelephoneDeafOn = 7,
        TelephoneDeafOff = 8,
        TelephoneOn = 9,
        TelephoneOff = 10,
        SessionCreated = 11,
        SessionUpdated = 12,
        SessionDeleted = 13,
        SessionTerminated = 14,
        ParticipantCreated = 15,
        ParticipantUpdated = 16,
        ParticipantDeleted = 17,
        ParticipantTerminated = 18,
        ParticipantShowing = 19,
        ParticipantControlling = 20,
        ParticipantJoined = 21,
    }
}
