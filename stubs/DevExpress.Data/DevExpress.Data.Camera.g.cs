// Stand-in for DevExpress.Data (DevExpress.Data.Camera), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Data.Camera
{
    public partial class CameraDeviceBase
    {
        public CameraDeviceBase(CameraDeviceInfo deviceInfo) { }
        public CameraDeviceBase() { }
    }
    public static partial class DeviceHelper
    {
        public static global::System.Collections.Generic.List<CameraDeviceInfo> GetDevices() { return new global::System.Collections.Generic.List<CameraDeviceInfo>(); }
    }
    public partial class CameraDeviceInfo
    {
        public string Name { get; set; }
    }
}
