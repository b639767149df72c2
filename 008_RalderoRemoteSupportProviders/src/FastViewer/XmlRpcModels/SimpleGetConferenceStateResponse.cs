/*
 * Adds the conference state as a raw integer at order 3.
 */
namespace Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels
{
    public class SimpleGetConferenceStateResponse : ResponseBase
    {
        [XmlRpc(3)]
        public int conferenceState { get; set; }
    }
}
