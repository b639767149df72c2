/*
 * Maps the integer status in ResponseBase.StatusCode: 0 for success, the 100 range for rejected
 * inputs and license data, 999 for internal failure.
 */
namespace Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels
{
    public enum StatusCode
    {
        NoError = 0,
        UnknownError = 100,
        InvalidStartTime = 101,
        InvalidDuration = 102,
        InvalidSubject = 103,
        InvalidConferenceType = 104,
        InvalidNumberOfParticipants = 105,
        InvalidValue = 106,
        InvalidType = 107,
        InvalidSessionID = 108,
        InvalidUserID = 109,
        InvalidLicenseInfo = 110,
        InternalError = 999,
    }
}
