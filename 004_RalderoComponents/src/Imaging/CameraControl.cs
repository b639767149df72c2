/*
 * Subclasses the DevExpress WPF camera editor. Both constructors are empty and DeviceChanged only
 * forwards to the base implementation, so it behaves like the base control.
 */
using DevExpress.Mvvm;

using DevExpress.Data.Camera;
using DevExpress.Xpf.Editors;

namespace Raldero.Components.Imaging
{
    public class CameraControl : DevExpress.Xpf.Editors.CameraControl
    {
        static CameraControl()
        {
        }

        public CameraControl() : base()
        {
        }

        protected override void DeviceChanged(DevExpress.Xpf.Editors.CameraDevice oldValue, DevExpress.Xpf.Editors.CameraDevice newValue)
        {
            base.DeviceChanged(oldValue, newValue);
        }
    }
}
