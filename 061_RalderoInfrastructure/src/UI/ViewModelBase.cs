using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Threading;
using Raldero.Infrastructure.Extensions;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Core.Native;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;

namespace Raldero.Infrastructure.UI
{
    /// <summary>
    /// Represents a view model (i.e. data) for the user interface.
    /// </summary>
    [XmlType(TypeName = "UiViewModelBase")]
    public abstract class ViewModelBase : DevExpress.Mvvm.ViewModelBase, ISupportLoadingDecorator
    {
        /// <summary>
        /// Keys are this instance's property names, or "TypeName.Property" for a nested object,
        /// e.g. a child of type Address raising Street gives "Address.Street".
        /// </summary>
        private readonly HashSet<string> ChangedProperties = new HashSet<string>();

        /// <summary>
        /// The constructor reads this before any derived constructor runs, so changing it there
        /// affects only the SetBusy calls that pass it.
        /// </summary>
        protected int DefaultDelay = 500;

        private readonly DelayedProcess<object> SetBusyProcess;
        private bool IsBusyCancelled;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelBase" /> class.
        /// </summary>
        protected ViewModelBase()
        {
            PropertyChanged += OnPropertyChanged;

            // The action sets the content first, then shows busy unless ClearBusy ran after
            // SetBusy(string). It clears the flag so the next run is not suppressed.
            SetBusyProcess = new DelayedProcess<object>(
                mode: ProcessExecutionMode.Dispatcher,
                action: NewBusyContent =>
                {
                    this.BusyContent = NewBusyContent;
                    this.IsBusy = !this.IsBusyCancelled;
                    this.IsBusyCancelled = false;
                },
                delay: DefaultDelay);
        }

        [System.Diagnostics.DebuggerStepThrough]
        public void Changed([System.Runtime.CompilerServices.CallerMemberName] string PropertyName = null)
        {
            this.RaisePropertyChanged(PropertyName);
        }

        /// <summary>Raises the change of the property read in the expression, e.g. () => Status.</summary>
        public void Changed<TProperty>(System.Linq.Expressions.Expression<Func<TProperty>> Property)
        {
            var body = Property.Body is System.Linq.Expressions.UnaryExpression u ? u.Operand : Property.Body;
            Changed(((System.Linq.Expressions.MemberExpression)body).Member.Name);
        }

        private bool hasChanges = false;

        /// <summary>
        /// A value indicating that the contents of this
        /// instance has changed since the last reset.
        /// </summary>
        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool HasChanges
        {
            get { return this.hasChanges; }
            set { this.hasChanges = value; }
        }

        /// <summary>
        /// Subscribed to this instance's own PropertyChanged and to nested values. Every
        /// notification counts, including IsBusy, IsBusyVisibility and BusyContent.
        /// </summary>
        public virtual void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.HasChanges = true;
            string key = sender != this ? sender.GetType().Name + "." + e.PropertyName : e.PropertyName;

            if (!this.ChangedProperties.Contains(key))
            {
                this.ChangedProperties.Add(key);
            }
        }

        /// <summary>
        /// An empty argument list returns false. Names must use the key format of
        /// ChangedProperties.
        /// </summary>
        public bool AnyPropertyChanged(params string[] PropertyNames)
        {
            return PropertyNames.Any(x => this.ChangedProperties.Contains(x));
        }

        /// <summary>
        /// An empty argument list returns true.
        /// </summary>
        public bool AllPropertiesChanged(params string[] PropertyNames)
        {
            return PropertyNames.All(x => this.ChangedProperties.Contains(x));
        }

        /// <summary>
        /// When a property value is replaced, the handler moves from the old value to the new one.
        /// A replaced child then no longer marks this instance changed, and the new child does.
        /// </summary>
        protected override bool SetPropertyCore<T>(string propertyName, T value, out T oldValue)
        {
            bool changed = base.SetPropertyCore(propertyName, value, out oldValue);

            if (changed)
            {
                if (oldValue is System.ComponentModel.INotifyPropertyChanged _oldValue)
                {
                    _oldValue.PropertyChanged -= this.OnPropertyChanged;
                }

                if (value is System.ComponentModel.INotifyPropertyChanged _newValue)
                {
                    _newValue.PropertyChanged += this.OnPropertyChanged;
                }
            }

            return changed;
        }

        /// <summary>
        /// Clears both the recorded keys and HasChanges. Later notifications start a new record.
        /// </summary>
        public void ResetChanges()
        {
            this.ChangedProperties.Clear();
            this.HasChanges = false;
        }

        #region Loading Decorator Events

        /// <summary>
        /// Gets or sets a value indicating whether this instance is busy.
        /// </summary>
        /// <value><c>true</c> if this instance is busy; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool IsBusy
        {
            get { return GetValue<bool>(); }
            set
            {
                // The callback raises IsBusyVisibility so bindings to it follow IsBusy.
                this.SetValue<bool>(value,
                    () => this.RaisePropertyChanged("IsBusyVisibility"),
                    nameof(IsBusy));
            }
        }

        /// <summary>
        /// Gets the visibility that corresponds to <see cref="IsBusy" />.
        /// </summary>
        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public Visibility IsBusyVisibility
        {
            get { return this.IsBusy.ToVisibility(); }
        }

        /// <summary>
        /// Gets or sets the busy content.
        /// </summary>
        /// <value>The busy content.</value>
        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public object BusyContent
        {
            get { return GetValue<object>(); }
            set { SetValue<object>(value); }
        }

        [Command(false)]
        public void ClearBusy()
        {
            // Set before cancelling so that an action already queued on the dispatcher does not
            // show busy again.
            this.IsBusyCancelled = true;
            this.SetBusyProcess.Cancel();
            this.IsBusy = false;
            this.BusyContent = null;
        }

        [Command(false)]
        public void SetBusy(string Text)
        {
            SetBusy(Text, false);
        }

        [Command(false)]
        public void SetBusy(string Text, bool ImmediateStart)
        {
            // Resets the flag so an earlier ClearBusy does not suppress this request.
            this.IsBusyCancelled = false;
            // ImmediateStart uses delay 0. Otherwise DefaultDelay is read at call time.
            this.SetBusyProcess.StartWith(
                startParameter: Text,
                delay: (ImmediateStart ? 0 : DefaultDelay));
        }

        [Command(false)]
        public void SetBusy(object BusyContent)
        {
            SetBusy(BusyContent, false);
        }

        [Command(false)]
        public void SetBusy(object BusyContent, bool ImmediateStart)
        {
            // Like SetBusy(string), this resets the flag so an earlier ClearBusy does not suppress it.
            this.IsBusyCancelled = false;
            this.SetBusyProcess.StartWith(
                startParameter: BusyContent,
                delay: (ImmediateStart ? 0 : DefaultDelay));
        }

        #endregion

        #region Dialog Service

        /// <summary>
        /// Gets the dialog service.
        /// </summary>
        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public IDialogService DialogService
        {
            get { return GetService<IDialogService>(); }
        }

        /// <summary>
        /// Gets the dialog service with the specified Key.
        /// </summary>
        /// <param name="Key">The registration key for the Dialog Service</param>
        /// <returns>A reference to the <c>IDialogService</c> associated with the supplied registration key.</returns>
        public IDialogService GetDialogService(string Key)
        {
            return GetService<IDialogService>(Key);
        }

        #endregion

    }

    [XmlType(TypeName = "UiViewModelBaseOf")]
    public abstract class ViewModelBase<T> : ViewModelBase
    {
        public void Changed(string Propertyname)
        {
            base.Changed(Propertyname);
        }

        [System.ComponentModel.Localizable(false)]
        public void Changed(
            System.Linq.Expressions.Expression<Func<T, object>> Expression,
            bool Verify = true)
        {
            // Raises when the body reads a property on the parameter, either converted, as when a
            // value-type property is boxed to object, e.g. x => x.Count, or directly, as for a
            // reference-type property. Any other shape raises nothing.
            if (Expression.Body is System.Linq.Expressions.UnaryExpression exp && exp.Operand is System.Linq.Expressions.MemberExpression m && m.Expression is System.Linq.Expressions.ParameterExpression && m.Member is System.Reflection.PropertyInfo)
            {
                base.Changed(m.Member.Name);
            }
            else if (Expression.Body is System.Linq.Expressions.MemberExpression me && me.Expression is System.Linq.Expressions.ParameterExpression && me.Member is System.Reflection.PropertyInfo)
            {
                base.Changed(me.Member.Name);
            }
        }
    }
}
