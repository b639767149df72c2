/*
 * Exposes whether one license module is licensed, both as a bool and as a WPF Visibility. Each
 * constructed instance subscribes to a private static event. The static CheckLicense() raises that
 * event, and each instance then starts its delayed sub-process, which raises PropertyChanged for
 * Visibility and IsVisible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Raldero.Components.Threading;
using Raldero.Infrastructure.Threading;
using Raldero.connect.core.DataModels;
using System.Windows;
using System.Windows.Threading;

namespace Priletra.life
{
    public class LicensingCheckupType : INotifyPropertyChanged
    {

        private readonly DelayedSubProcess CheckLicenseLater;

        public LicensingCheckupType()
        {
            // DelayedSubProcess receives WaitForPreviousTask and a delay of 80. The action only
            // raises notifications, so bindings re-read IsVisible, which queries Licensing again.
            CheckLicenseLater = new DelayedSubProcess(ProcessExecutionMode.WaitForPreviousTask, () =>
            {
                PropertyChanged?.Invoke(this, new(nameof(Visibility)));
                PropertyChanged?.Invoke(this, new(nameof(IsVisible)));
            }, 80, Priorität: DispatcherPriority.Normal);
            LicenseCheck += CheckLicense;
        }

        public Licensing.Modules License { get; set; }

        /// <summary>
        /// This is evaluated on each read and never cached, so it reflects Licensing at the time of
        /// the read.
        /// </summary>
        public bool IsVisible => Licensing.IsLicensed(License);

        public Visibility Visibility => IsVisible ? Visibility.Visible : Visibility.Collapsed;

        public IEnumerable<LicenseInfoModule> LicensedModules => Licensing.LicensedModules;

        public event PropertyChangedEventHandler PropertyChanged;

        private static event LicenseCheckEventHandler LicenseCheck;

        private delegate void LicenseCheckEventHandler(object sender, EventArgs e);

        private void CheckLicense(object sender, EventArgs e)
        {
            CheckLicenseLater.Start();
        }

        public static void CheckLicense()
        {
            // Sender and event args are both null, and the instance handler ignores them.
            LicenseCheck?.Invoke(null, null);
        }
    }
}
