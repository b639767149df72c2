using Raldero.Infrastructure.Extensions;
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using Raldero.Components.Extensions;
using Raldero.Components.Threading;
using Raldero.Infrastructure.Interfaces;
using Raldero.Types.Attributes;

using NLog;
using System.Xml.Serialization;

namespace Raldero.Components.UI {
    /// <summary>
    /// This class and its DevExpress base are both named ViewModelBase. A distinct XML type name
    /// keeps XmlSerializer from seeing two types under the same name.
    /// </summary>
    [XmlType(TypeName = "UiViewModelBase")]
    public abstract class ViewModelBase : DevExpress.Mvvm.ViewModelBase, ISupportLoadingDecorator {
        /// <summary>
        /// Delays showing the busy indicator, so short operations can finish before it ever
        /// appears.
        /// </summary>
        private readonly DelayedProcess<object> SetBusyProcess;
        private bool IsBusyCancelled;
        private bool hasChanges;

        /// <summary>
        /// When false, the change handler returns at once, and AnyPropertyChanged,
        /// AllPropertiesChanged, ResetChangeTracker and AddToChangeTracking throw
        /// InvalidOperationException.
        /// </summary>
        protected abstract bool ChangeTrackingEnabled { get; }

        #region Properties
        [XmlIgnore]
        [DontShowInReport]
        [Browsable(false)]
        [ChangeTrackerExclude]
        public static ILogger Log => NLog.LogManager.GetLogger("ViewModel");

        [XmlIgnore]
        public readonly HashSet<string> ChangedProperties = new();

        [XmlIgnore]
        public readonly HashSet<INotifyPropertyChanged> ChangeTrackedObjects = new();
        #endregion Properties

        /// <summary>
        /// The constructor hands the value current at that moment to the delayed process. SetBusy
        /// reads the field again on every call, so later changes affect later calls.
        /// </summary>
        protected int DefaultDelay = 500;

        protected ViewModelBase() {
            // Own changes go through the same handler as changes of dependent objects; the sender
            // tells them apart.
            PropertyChanged += OnPropertyChanged;

            // BusyContent is always applied. IsBusy stays false while the cancel flag from
            // ClearBusy is still raised, and the flag is lowered here for the next run.
            SetBusyProcess = new(ProcessExecutionMode.Dispatcher, (NewBusyContent) => {
                BusyContent = NewBusyContent;
                IsBusy = !IsBusyCancelled;
                IsBusyCancelled = false;
            }, DefaultDelay, int.MaxValue, false, DispatcherPriority.Normal);
        }

        #region DefaultMessenger und Help für die abgeleiteten Klassen
        [XmlIgnore]
        [DontShowInReport]
        [Browsable(false)]
        [ChangeTrackerExclude]
        public IMessenger DefaultMessenger => Messenger.Default;
        #endregion 

        [DebuggerStepThrough]
        public void Changed(string PropertyName) {
            RaisePropertyChanged(PropertyName);
        }

        [DebuggerStepThrough]
        public void Changed(params string[] PropertyNames) {
            PropertyNames.ForEach(Changed);
        }

        /// <summary>Raises the change of the property read in the expression, e.g. () => Status.</summary>
        public void Changed<TProperty>(System.Linq.Expressions.Expression<Func<TProperty>> Property) {
            var body = Property.Body is System.Linq.Expressions.UnaryExpression u ? u.Operand : Property.Body;
            Changed(((System.Linq.Expressions.MemberExpression)body).Member.Name);
        }

        protected T GetValue<T>(Expression<Func<T>> Property) => GetProperty(Property);

        /// <summary>The stored value of the named property, untyped (callers cast it).</summary>
        protected object GetValue(string PropertyName) => GetValue<object>(PropertyName);

        #region Changetracking
        /// <summary>
        /// Returns true if anything within this object was changed since the last reset cycle
        /// </summary>
        [XmlIgnore]
        [DontShowInReport]
        [Browsable(false)]
        [ChangeTrackerExclude]
        public virtual bool HasChanges {
            get => hasChanges;
            set => hasChanges = value;
        }

        /// <summary>
        /// Records a change only for public instance properties that have a setter and are not
        /// marked ChangeTrackerExclude, on this model or on a dependent object.
        /// </summary>
        public virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
            //abort if changetracking is turned off
            if (!ChangeTrackingEnabled) {
                return;
            }

            //are we currently handling events for a dependent object?
            var isDependent = sender != this;

            //get dependent object or self
            ViewModelBase DependentObject = isDependent ? sender as ViewModelBase : this;

            //get dependent object INPC or self
            var DependentObjectINPC = isDependent ? sender as INotifyPropertyChanged : this;

            //replace with changed object if non-null
            INotifyPropertyChanged ChangedObject = DependentObject ?? DependentObjectINPC;
            if (ChangedObject == null) {
                return;
            }

            // A dependent view model with its own tracking off is ignored unless it was added
            // explicitly. A null PropertyName, which means all properties changed, records
            // nothing.
            if ((!ChangeTrackedObjects.Contains(DependentObject) && DependentObject != null && !DependentObject.ChangeTrackingEnabled)
                || e.PropertyName == null) {
                return;
            }

            //the out of box GetProperty function of typedescriptor always returned DeclaredOnly Props
            //Performance-Warnung, so nutzen wir hier .NET reflection
            var Prop = ChangedObject.GetType().GetProperty(e.PropertyName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
            if (Prop == null) {
                //if the prop is not found, it might be from an interface.
                Prop = ChangedObject.GetType().GetProperty(e.PropertyName, BindingFlags.Instance | BindingFlags.Public);
                if (Prop == null) {
                    return;
                }
            }

            // Properties without any setter, such as IsBusyVisibility, never count as changes.
            if (Prop.SetMethod == null) {
                return;
            }

            //is this marked as not tracked?
            if (Prop.GetCustomAttributes(false).Any(a => (a is ChangeTrackerExcludeAttribute))) {
                return;
            }

            HasChanges = true;

            // Example: Title on this model records "Title", while Name on a dependent Address
            // object records "Address.Name". Repeats collapse in the set.
            var ChangedProperty = isDependent ? $"{ChangedObject.GetType().Name}.{e.PropertyName}" : e.PropertyName;
            ChangedProperties.Add(ChangedProperty);
        }

        /// <summary>
        /// Tests if any of the specified properties was changed
        /// </summary>
        /// <param name="PropertyNames"></param>
        /// <returns></returns>
        public bool AnyPropertyChanged(params string[] PropertyNames) {
            if (!ChangeTrackingEnabled) {
                throw new InvalidOperationException("Change tracking is not enabled on this model");
            }
            // With no names given, the result is false.
            return PropertyNames.Any(ChangedProperties.Contains);
        }

        /// <summary>
        /// Tests if all of the specified properties were changed
        /// </summary>
        /// <param name="PropertyNames"></param>
        /// <returns></returns>
        public bool AllPropertiesChanged(params string[] PropertyNames) {
            if (!ChangeTrackingEnabled) {
                throw new InvalidOperationException("Change tracking is not enabled on this model");
            }
            // With no names given, the result is true.
            return PropertyNames.All(ChangedProperties.Contains);
        }

        [DebuggerStepThrough]
        protected override bool SetPropertyCore<T>(string propertyName, T value, out T oldValue) {
            try {
                var result = base.SetPropertyCore(propertyName, value, out oldValue);
                if (result) {
                    if (oldValue is INotifyPropertyChanged oldNotifyPropertyChanged) {
                        oldNotifyPropertyChanged.PropertyChanged -= OnPropertyChanged;
                    }

                    if (value is INotifyPropertyChanged newNotifyPropertyChanged) {
                        newNotifyPropertyChanged.PropertyChanged += OnPropertyChanged;
                    }
                }
                return result;
            } catch (NullReferenceException e) {
                Console.WriteLine(e);
            } catch (Exception) { throw; }

            oldValue = value;
            return false;
        }

        /// <summary>
        /// Clears the recorded names and HasChanges and detaches the handler from every object in
        /// ChangeTrackedObjects. Subscriptions that SetPropertyCore made on property values are
        /// kept.
        /// </summary>
        public void ResetChangeTracker() {
            if (!ChangeTrackingEnabled) {
                throw new InvalidOperationException("Change tracking is not enabled on this model");
            }
            ChangedProperties.Clear();
            foreach (var DependentObject in ChangeTrackedObjects) {
                if (DependentObject != null) {
                    DependentObject.PropertyChanged -= OnPropertyChanged;
                }
            }
            ChangeTrackedObjects.Clear();
            HasChanges = false;
        }

        /// <summary>
        /// Used for tracking changes within an object that lives outside this viewmodel
        /// </summary>
        /// <param name="obj"></param>
        public void AddToChangeTracking(INotifyPropertyChanged obj) {
            if (!ChangeTrackingEnabled) {
                throw new InvalidOperationException("Change tracking is not enabled on this model");
            }

            // Repeated calls with the same object subscribe only once. A null argument throws
            // NullReferenceException when subscribing.
            if (!ChangeTrackedObjects.Contains(obj)) {
                obj.PropertyChanged += OnPropertyChanged;
                ChangeTrackedObjects.Add(obj);
            }
        }
        #endregion Changetracking

        #region Busy indicator
        /// <summary>
        /// Indikator anzeigen, daß diese Daten-ViewModel gerade z.B. etwas lädt. (Schreibe diesen Wert nur mit ClearBusy(), SetBusey() ... Funktionen. Den Setter nicht benutzen!)
        /// </summary>
        [XmlIgnore]
        [DontShowInReport]
        [Browsable(false)]
        [ChangeTrackerExclude]
        public bool IsBusy {
            get => GetValue<bool>();
            [Obsolete("Den Setter nicht benutzen. Hierfür sind die Funktionen SetBusy, ResumeBusy und ClearBusy da.")]
            set => SetValue(value, () => {
                RaisePropertyChanged(nameof(IsBusyVisibility));
            });
        }

        [XmlIgnore]
        [Browsable(false)]
        [DontShowInReport]
        public Visibility IsBusyVisibility => IsBusy.ToVisibility();

        /// <summary>
        /// Content, who is shown in the busy indicator.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        [DontShowInReport]
        [ChangeTrackerExclude]
        public object BusyContent {
            get => GetValue<object>();
            set => SetValue(value);
        }

        /// <summary>
        /// Beendet das Busy Busy, identisch mit der Eigenschaft IsBusy = false;
        /// </summary>
        [Command(false)]
        public void ClearBusy() {
            // The flag is raised before Cancel, so a delayed run that is already queued still
            // leaves IsBusy false.
            IsBusyCancelled = true;
            SetBusyProcess.Cancel();
            IsBusy = false;
            BusyContent = null;
        }

        /// <summary>
        /// Mit den Text anzeigen, daß diese Daten-ViewModel gerade z.B. etwas lädt.
        /// </summary>
        /// <param name="Text">Text, welcher anzeigt woran grade gearbeitet wird</param>
        [Command(false)]
        public void SetBusy(string Text) {
            SetBusy(Text, false);
        }

        /// <summary>
        /// Mit den Text anzeigen, daß diese Daten-ViewModel gerade z.B. etwas lädt.
        /// </summary>
        /// <param name="Text">Text, welcher anzeigt woran grade gearbeitet wird</param>
        /// <param name="ImmediateStart">Sofort durchführen ohne ladegnaden Dispatcher</param>
        [Command(false)]
        public void SetBusy(string Text, bool ImmediateStart) {
            // Lowers any cancel flag left by an earlier ClearBusy so that this request can show
            // the indicator.
            IsBusyCancelled = false;
            
            // Example: with DefaultDelay 500, SetBusy("Saving") waits 500 before showing, while
            // SetBusy("Saving", true) uses 0.
            SetBusyProcess.StartWith(Text, ImmediateStart ? 0 : DefaultDelay);
        }
        
        /// <summary>
        /// Mit dem Inhalt anzeigen, daß diese Daten-ViewModel gerade z.B. etwas lädt.
        /// </summary>
        [Command(false)]
        public void SetBusy(object BusyContent) {
            SetBusy(BusyContent, false);
        }

        /// <summary>
        /// Zeigt den Busy Indikator mit dem aktuellen Inhalt erneut an.
        /// </summary>
        [Command(false)]
        public void ResumeBusy() {
            // Reuses the current BusyContent, which is null after ClearBusy.
            SetBusy(BusyContent, false);
        }

        /// <summary>
        /// Mit dem Inhalt anzeigen, daß diese Daten-ViewModel gerade z.B. etwas lädt.
        /// </summary>
        [Command(false)]
        public void SetBusy(object BusyContent, bool ImmediateStart) {
            IsBusyCancelled = false;
            SetBusyProcess.StartWith(BusyContent, ImmediateStart ? 0 : DefaultDelay);
        }
        #endregion Busy indicator

        [XmlIgnore]
        [Browsable(false)]
        [DontShowInReport]
        public IDialogService DialogService => GetService<IDialogService>();

        [DebuggerStepThrough]
        public IDialogService GetDialogService(string Key) {
            // Throws rather than returning null, naming the key and this view model, so a missing
            // registration fails right at the call.
            return GetService<IDialogService>(Key)
                ?? throw new KeyNotFoundException($"Dialog service with key \"{Key}\" not found in view \"{this}\".");
        }

        [Obsolete("Nicht mehr verwenden!")]
        public virtual void Refresh() {
            Log.Debug("Obsolete Refresh ist used!!");

            foreach (var Prop in GetType().GetProperties().Where(x => x.CanRead)) {
                Changed(Prop.Name);
            }
        }
    }
}
