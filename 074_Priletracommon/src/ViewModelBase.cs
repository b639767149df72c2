/*
 * Base view model for WPF bindings that raises PropertyChanged, tracks a busy state with a message
 * and a progress range, and reports validation errors from data annotation attributes through
 * IDataErrorInfo. Every setter routes through Changed and then RaisePropertyChanged. Setters also
 * announce the computed properties that depend on them, such as IsNotBusy, BusyVisibility and
 * BusyProgressVisible. SetBusy and ClearBusy toggle IsBusy and can optionally swap the
 * application-wide mouse cursor. Subclasses release their own state by overriding SubDispose,
 * which Dispose runs at most once.
 */
using Raldero.Infrastructure.Extensions;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Xml.Serialization;
using Uitype = Priletra.common;

namespace Priletra.common
{
    [DefaultProperty("DisplayName")]
    [XmlType("OldSchrottViewModelBase")]
    public class ViewModelBase : INotifyPropertyChanged, IDisposable, IDataErrorInfo
    {
        private bool _IsBusy = false;
        private string _BusyContent;
        /// <summary>
        /// Starts at 0 like the minimum, so BusyProgressVisible is false until a maximum above the
        /// minimum is set.
        /// </summary>
        private double _BusyMaxProgress;
        private double _BusyMinProgress = 0;
        private double _BusyProgress = 0;
        private object _UserStateObject = null;
        /// <summary>
        /// Set by Dispose(bool) so that SubDispose is not run again on later Dispose calls.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Override point for derived classes; it is called only from Dispose(bool) when disposing
        /// is true.
        /// </summary>
        protected virtual void SubDispose()
        {
            _UserStateObject = null;
        }
        /// <summary>
        /// Busystate ist nicht darzustellen!
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [Uitype.DontShowInReport]
        public bool IsBusy
        {
            get { return _IsBusy; }
            // IsNotBusy and BusyVisibility have no setters of their own, so their change
            // notifications are raised here.
            set { _IsBusy = value; Changed("IsBusy"); Changed("IsNotBusy"); Changed("BusyVisibility"); }

        }
        /// <summary>
        /// Busystate ist nicht darzustellen!
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [Uitype.DontShowInReport]
        public bool IsNotBusy
        {
            get { return !IsBusy; }

        }
        /// <summary>
        /// Busystate ist nicht darzustellen!
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [Uitype.DontShowInReport]
        public System.Windows.Visibility BusyVisibility
        {
            get { return _IsBusy.ToVisibility(); }

        }

        /// <summary>
        /// BusyContent ist nicht darzustellen!
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [Uitype.DontShowInReport]
        public string BusyContent
        {
            get { return _BusyContent; }
            set { _BusyContent = value; Changed("BusyContent"); }

        }
        /// <summary>
        /// BusyMaxProgress ist nicht darzustellen!
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [Uitype.DontShowInReport]
        public double BusyMaxProgress
        {
            get { return _BusyMaxProgress; }
            set
            {
                _BusyMaxProgress = value;
                // Lowering the maximum below the current progress resets progress to the lower of
                // min and the new max, not to the max itself. Example: min 0, progress 80, max set
                // to 50 gives progress Math.Min(0, 50) = 0.
                if (_BusyMaxProgress < BusyProgress)
                {
                    BusyProgress = Math.Min(_BusyMinProgress, BusyMaxProgress);
                }
                Changed("BusyMaxProgress");
                Changed("BusyProgressVisible");
            }

        }
        /// <summary>
        /// BusyMinProgress ist nicht darzustellen!
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [Uitype.DontShowInReport]
        public double BusyMinProgress
        {
            get { return _BusyMinProgress; }
            set
            {
                _BusyMinProgress = value;
                // Raising the minimum above the current progress moves progress up to it. Example:
                // progress 5, min set to 10 gives progress 10.
                if (_BusyMinProgress > BusyProgress)
                {
                    BusyProgress = _BusyMinProgress;
                }
                Changed("BusyMinProgress");
                Changed("BusyProgressVisible");
            }

        }
        /// <summary>
        /// BusyProgress ist nicht darzustellen!
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [Uitype.DontShowInReport]
        public double BusyProgress
        {
            get { return _BusyProgress; }
            // No clamping happens here; only the Min and Max setters adjust progress.
            set { _BusyProgress = value; Changed("BusyProgress"); }
        }
        /// <summary>
        /// Busystate ist nicht darzustellen!
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [Uitype.DontShowInReport]
        public bool BusyProgressVisible
        {
            // Example: min 0 and max 100 gives true, while min 0 and max 0 (the initial state)
            // gives false.
            get { return BusyMaxProgress > BusyMinProgress; }

        }
        /// <summary>
        /// UserStateObject ist nicht darzustellen!
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [Uitype.DontShowInReport]
        public object UserStateObject
        {
            get { return _UserStateObject; }
            set { _UserStateObject = value; Changed("UserStateObject"); }
        }

        #region MVVM

        #region IDataErrorInfo
        [Browsable(false)]
        [XmlIgnore]
        string IDataErrorInfo.this[string columnName] => GetErrorText(this, columnName);
        [Browsable(false)]
        [XmlIgnore]
        public string Error => "";

        string GetErrorText(object OwnerObject, string Propertyname)
        {
            // A blank name, or a name with no matching member, yields null, meaning no error.
            if (string.IsNullOrWhiteSpace(Propertyname)) { return null; }
            var info = OwnerObject.GetType().GetMember(Propertyname)?.FirstOrDefault();
            if (info == null) { return null; }
            // The value is read from this instance, even though the type is taken from
            // OwnerObject.
            object Value = OwnerObject.GetType().GetProperty(Propertyname).GetValue(this);
            // Keeps only attributes whose validation fails, since GetValidationResult returns null
            // when the value is valid.
            var AttributList = info.GetCustomAttributes(false).OfType<ValidationAttribute>().Where(x => x.GetValidationResult(Value, new ValidationContext(this)) != null);
            // Failing messages are joined one per line; if every attribute passes, the result is
            // an empty string.
            return string.Join(Environment.NewLine,
                                       AttributList.Where(x => !string.IsNullOrWhiteSpace(x?.ErrorMessage))
                                                   .Select(x => x.ErrorMessage));
        }
        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies listeners that a property value has changed.
        /// </summary>
        /// <param name="Propertyname">Name of the property used to notify listeners.</param>
        [System.ComponentModel.Localizable(false)]
        public void Changed(string Propertyname, bool VerifyName = true)
        {
            RaisePropertyChanged(Propertyname);
        }
        [System.Diagnostics.DebuggerStepThrough()]
        public void RaisePropertyChanged(string Propertyname)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Propertyname));
        }
        #endregion



        /// <summary>
        /// BusyContent is set before IsBusy, so listeners reacting to the busy flag already see the
        /// new message.
        /// </summary>
        public void SetBusy(string BusyContent, bool SetMouseWaitCursor = false)
        {
            if (SetMouseWaitCursor)
            {
                // Mouse.OverrideCursor applies to the whole application, not just this view model,
                // and stays until a ClearBusy(true) call or another reset.
                Mouse.OverrideCursor = Cursors.Wait;
            }
            this.BusyContent = BusyContent;
            IsBusy = true;
        }
        public void ClearBusy(bool ClearMouseWaitCursor = false)
        {
            if (ClearMouseWaitCursor)
            {
                Mouse.OverrideCursor = null;
            }
            IsBusy = false;
        }
        #region IDisposable
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    SubDispose();
                }
            }
            // The flag is set even when disposing is false, so a later Dispose(true) will skip
            // SubDispose.
            disposedValue = true;
        }
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        #endregion

        [Browsable(false)]
        [XmlIgnore]
        [Uitype.DontShowInReport]
        public virtual string DisplayName { get; set; } = "NoNameModel";
        #endregion

        /// <summary>
        /// Raises a change for every readable public property, including the busy ones, so bindings
        /// re-read all values.
        /// </summary>
        public virtual void Refresh()
        {
            foreach (var Info in this.GetType().GetProperties().Where(x => x.CanRead))
            {
                Changed(Info.Name, false);
            }
        }
        [Obsolete()]
        public virtual void Refresh(bool RefreshEntityObjects)
        {
            foreach (var Info in this.GetType().GetProperties().Where(x => x.CanRead))
            {
                Changed(Info.Name, false);
            }
        }

        /// <summary>
        /// Because of Conditional, calls to this method are removed by the compiler unless DEBUG is
        /// defined.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        [System.Diagnostics.DebuggerStepThrough()]
        public void VerifyPropertyName(string propertyName)
        {
            if (this.GetType().GetProperty(propertyName) == null)
            {
                _ = "Invalid property name: " + propertyName;
            }
        }
    }
}
