/*
 * Holds the list of cameras for a view. InitializeDeviceList enumerates the devices on a worker
 * thread and wraps each one in a CameraDevice. It then publishes the array, sets HasDevice and
 * selects the first entry when there is one. CameraDevice pairs a CameraDeviceBase built from the
 * device info with the device name for binding, and disposing it disposes that base object.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using DevExpress.Mvvm;

using DevExpress.Data.Camera;
using DevExpress.Xpf.Editors;

namespace Raldero.Components.Imaging
{
    public class CameraControlViewModel : ViewModelBase
    {
        public CameraControlViewModel() : base()
        {
        }

        /// <summary>
        /// Data has no setter, so this constructor is the only place that stores the given object.
        /// </summary>
        public CameraControlViewModel(object? OriginalDataContext) : this()
        {
            Data = OriginalDataContext;
        }

        #region Properties
        public object? Data { get; }

        public IEnumerable<CameraDevice>? Devices { get => GetProperty(() => Devices); set => SetProperty(() => Devices, value); }
        public bool HasDevice { get => GetProperty(() => HasDevice); set => SetProperty(() => HasDevice, value); }
        public CameraDevice? SelectedDevice { get => GetProperty(() => SelectedDevice); set => SetProperty(() => SelectedDevice, value); }
        #endregion

        #region Functions
        /// <summary>
        /// Because this is async void, callers cannot await it or catch its exceptions. The
        /// property assignments after the await run on the captured context when one exists.
        /// </summary>
        internal async void InitializeDeviceList()
        {
            // ToArray forces the enumeration inside Task.Run, so both the device query and the
            // CameraDevice construction run off the calling thread.
            CameraDevice[] devices = await Task.Run(() => DeviceHelper.GetDevices().Select(d => new CameraDevice(d)).ToArray());

            Devices = devices;
            HasDevice = Devices.Any();

            // With zero devices, SelectedDevice keeps whatever value it had before; it is not
            // cleared.
            if (HasDevice)
            {
                SelectedDevice = Devices.First();
            }
        }
        #endregion
    }

    public class CameraDevice : ViewModelBase, IDisposable
    {
        public CameraDevice(CameraDeviceInfo Device) : base()
        {
            this.Device = new CameraDeviceBase(Device);
            Name = Device.Name;
        }

        public CameraDeviceBase Device { get; }
        public string Name { get => GetProperty(() => Name); private set => SetProperty(() => Name, value); }

        private void UpdateData()
        {
            RaisePropertiesChanged(nameof(Name), nameof(Device));
        }

        /// <summary>
        /// Disposes the wrapped CameraDeviceBase through its IDisposable implementation.
        /// </summary>
        public void Dispose()
        {
            ((IDisposable)Device).Dispose();
        }
    }
}
