// Stand-in for DevExpress.Mvvm (namespace DevExpress.Mvvm), not served here. The base classes that
// view models inherit do the small real work their callers rely on: BindableBase stores property
// values and raises PropertyChanged, the commands execute their delegates, the Messenger delivers a
// message to its subscribers and the ServiceContainer hands out registered services.
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Expression = System.Linq.Expressions.Expression;

namespace DevExpress.Mvvm
{
    public abstract partial class BindableBase : INotifyPropertyChanged
    {
        readonly Dictionary<string, object> propertyBag = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        public static string GetPropertyName<T>(Expression<Func<T>> expression)
        {
            Expression body = expression.Body;
            if (body is UnaryExpression unary)
                body = unary.Operand;
            // A body that is not a member access fails here with InvalidCastException. The library
            // rejects such an expression with an ArgumentException instead.
            return ((MemberExpression)body).Member.Name;
        }

        protected T GetProperty<T>(Expression<Func<T>> expression) => GetValue<T>(GetPropertyName(expression));

        protected bool SetProperty<T>(Expression<Func<T>> expression, T value) => SetValue(value, (Action)null, GetPropertyName(expression));
        protected bool SetProperty<T>(Expression<Func<T>> expression, T value, Action changedCallback) => SetValue(value, changedCallback, GetPropertyName(expression));
        protected bool SetProperty<T>(Expression<Func<T>> expression, T value, Action<T> changedCallback)
        {
            T oldValue = GetProperty(expression);
            return SetValue(value, () => changedCallback?.Invoke(oldValue), GetPropertyName(expression));
        }

        protected bool SetProperty<T>(ref T storage, T value, string propertyName) => SetProperty(ref storage, value, propertyName, null);
        protected bool SetProperty<T>(ref T storage, T value, string propertyName, Action changedCallback)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            changedCallback?.Invoke();
            return true;
        }
        protected bool SetProperty<T>(ref T storage, T value, Expression<Func<T>> expression) => SetProperty(ref storage, value, GetPropertyName(expression), null);
        protected bool SetProperty<T>(ref T storage, T value, Expression<Func<T>> expression, Action changedCallback) => SetProperty(ref storage, value, GetPropertyName(expression), changedCallback);

        protected T GetValue<T>([CallerMemberName] string propertyName = null)
        {
            lock (propertyBag)
                return propertyBag.TryGetValue(propertyName, out object value) ? (T)value : default;
        }

        protected bool SetValue<T>(T value, [CallerMemberName] string propertyName = null) => SetValue(value, (Action)null, propertyName);
        protected bool SetValue<T>(T value, Action changedCallback, [CallerMemberName] string propertyName = null)
        {
            if (!SetPropertyCore(propertyName, value, out T _))
                return false;
            RaisePropertyChanged(propertyName);
            changedCallback?.Invoke();
            return true;
        }
        /// <summary>Stores the value; true when it differs from the stored one. Raises nothing.</summary>
        protected virtual bool SetPropertyCore<T>(string propertyName, T value, out T oldValue)
        {
            lock (propertyBag)
            {
                oldValue = propertyBag.TryGetValue(propertyName, out object old) ? (T)old : default;
                if (EqualityComparer<T>.Default.Equals(oldValue, value))
                    return false;
                propertyBag[propertyName] = value;
                return true;
            }
        }
        protected bool SetValue<T>(T value, Action<T> changedCallback, [CallerMemberName] string propertyName = null)
        {
            T oldValue = GetValue<T>(propertyName);
            return SetValue(value, () => changedCallback?.Invoke(oldValue), propertyName);
        }
        protected bool SetValue<T>(ref T storage, T value, [CallerMemberName] string propertyName = null) => SetProperty(ref storage, value, propertyName, null);
        protected bool SetValue<T>(ref T storage, T value, Action changedCallback, [CallerMemberName] string propertyName = null) => SetProperty(ref storage, value, propertyName, changedCallback);

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        protected void RaisePropertyChanged<T>(Expression<Func<T>> expression) => RaisePropertyChanged(GetPropertyName(expression));
        protected void RaisePropertiesChanged(params string[] propertyNames)
        {
            foreach (string name in propertyNames)
                RaisePropertyChanged(name);
        }
        protected void RaisePropertiesChanged<T>(Expression<Func<T>> expression) => RaisePropertyChanged(GetPropertyName(expression));
        protected void RaisePropertiesChanged<T1, T2>(Expression<Func<T1>> expression1, Expression<Func<T2>> expression2) =>
            RaisePropertiesChanged(GetPropertyName(expression1), GetPropertyName(expression2));
        protected void RaisePropertiesChanged<T1, T2, T3>(Expression<Func<T1>> expression1, Expression<Func<T2>> expression2, Expression<Func<T3>> expression3) =>
            RaisePropertiesChanged(GetPropertyName(expression1), GetPropertyName(expression2), GetPropertyName(expression3));
        protected void RaisePropertiesChanged<T1, T2, T3, T4>(Expression<Func<T1>> expression1, Expression<Func<T2>> expression2, Expression<Func<T3>> expression3, Expression<Func<T4>> expression4) =>
            RaisePropertiesChanged(GetPropertyName(expression1), GetPropertyName(expression2), GetPropertyName(expression3), GetPropertyName(expression4));
        protected void RaisePropertiesChanged<T1, T2, T3, T4, T5>(Expression<Func<T1>> expression1, Expression<Func<T2>> expression2, Expression<Func<T3>> expression3, Expression<Func<T4>> expression4, Expression<Func<T5>> expression5) =>
            RaisePropertiesChanged(GetPropertyName(expression1), GetPropertyName(expression2), GetPropertyName(expression3), GetPropertyName(expression4), GetPropertyName(expression5));
    }

    public partial interface ISupportParentViewModel
    {
        object ParentViewModel { get; set; }
    }

    public partial interface ISupportParameter
    {
        object Parameter { get; set; }
    }

    public partial interface ISupportServices
    {
        IServiceContainer ServiceContainer { get; }
    }

    public partial interface ISupportState<T>
    {
        T SaveState();
        void RestoreState(T state);
    }

    public abstract partial class ViewModelBase : BindableBase, ISupportParentViewModel, ISupportServices, ISupportParameter
    {
        static bool? isInDesignMode;
        IServiceContainer serviceContainer;
        object parentViewModel;
        object parameter;

        public static bool IsInDesignMode
        {
            get
            {
                isInDesignMode ??= (bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue;
                return isInDesignMode.Value;
            }
        }

        protected IServiceContainer ServiceContainer => serviceContainer ??= new ServiceContainer(this);
        IServiceContainer ISupportServices.ServiceContainer => ServiceContainer;

        protected object ParentViewModel
        {
            get => parentViewModel;
            set
            {
                if (parentViewModel == value) return;
                parentViewModel = value;
                OnParentViewModelChanged(value);
            }
        }
        object ISupportParentViewModel.ParentViewModel { get => ParentViewModel; set => ParentViewModel = value; }

        protected object Parameter
        {
            get => parameter;
            set
            {
                if (Equals(parameter, value)) return;
                parameter = value;
                OnParameterChanged(value);
            }
        }
        object ISupportParameter.Parameter { get => Parameter; set => Parameter = value; }

        protected virtual void OnParentViewModelChanged(object parentViewModel) { }
        protected virtual void OnParameterChanged(object parameter) { }
        /// <summary>
        /// Nothing in this stub ever calls this hook or OnInitializeInRuntime, because
        /// ViewModelBase declares no constructor. The library's ViewModelBase constructor calls one
        /// of the two, depending on IsInDesignMode.
        /// </summary>
        protected virtual void OnInitializeInDesignMode() { }
        protected virtual void OnInitializeInRuntime() { }

        protected virtual T GetService<T>() where T : class => ServiceContainer.GetService<T>();
        protected virtual T GetService<T>(string key) where T : class => ServiceContainer.GetService<T>(key);
        protected virtual T GetService<T>(ServiceSearchMode searchMode) where T : class => ServiceContainer.GetService<T>(searchMode);
    }

    public enum ServiceSearchMode { PreferLocal, LocalOnly, PreferParents }

    public partial interface IServiceContainer
    {
        void Clear();
        void RegisterService(object service, bool yieldToParent = false);
        void RegisterService(string key, object service, bool yieldToParent = false);
        void UnregisterService(object service);
        T GetService<T>(ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class;
        T GetService<T>(string key, ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class;
        object GetService(Type type, string key, ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal);
    }

    /// <summary>Holds services by type and key; a miss asks the owner's parent view model.</summary>
    public partial class ServiceContainer : IServiceContainer
    {
        public static IServiceContainer Default { get; set; } = new ServiceContainer(null);

        readonly object owner;
        readonly List<(string Key, object Service)> services = new List<(string, object)>();

        public ServiceContainer(object owner) { this.owner = owner; }

        IServiceContainer ParentContainer =>
            ((owner as ISupportParentViewModel)?.ParentViewModel as ISupportServices)?.ServiceContainer
            ?? (this == Default ? null : Default);

        public void Clear() => services.Clear();
        public void RegisterService(object service, bool yieldToParent = false) => RegisterService(null, service, yieldToParent);
        /// <summary>
        /// yieldToParent is ignored here, so a local service always wins under PreferLocal. In the
        /// library, registering with yieldToParent set to true lets a parent container's matching
        /// service be found first.
        /// </summary>
        public void RegisterService(string key, object service, bool yieldToParent = false)
        {
            services.RemoveAll(x => x.Key == key && x.Service.GetType() == service.GetType());
            services.Add((key, service));
        }
        public void UnregisterService(object service) => services.RemoveAll(x => x.Service == service);

        public T GetService<T>(ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class => (T)GetService(typeof(T), null, searchMode);
        public T GetService<T>(string key, ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class => (T)GetService(typeof(T), key, searchMode);

        public object GetService(Type type, string key, ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal)
        {
            object local = services.LastOrDefault(x => (key == null || x.Key == key) && type.IsInstanceOfType(x.Service)).Service;
            if (searchMode == ServiceSearchMode.LocalOnly)
                return local;
            object parent = ParentContainer?.GetService(type, key, searchMode);
            return searchMode == ServiceSearchMode.PreferParents ? parent ?? local : local ?? parent;
        }
    }

    public static partial class ServiceContainerExtensions
    {
        public static T GetRequiredService<T>(this IServiceContainer container) where T : class =>
            container.GetService<T>() ?? throw new InvalidOperationException($"Service {typeof(T).Name} is not found.");
    }

    #region Commands

    public partial interface IDelegateCommand : ICommand
    {
        void RaiseCanExecuteChanged();
    }

    public partial interface IAsyncCommand : IDelegateCommand
    {
        bool IsExecuting { get; }
        bool ShouldCancel { get; }
        CancellationTokenSource CancellationTokenSource { get; }
        ICommand CancelCommand { get; }
        Task ExecuteAsync(object parameter);
    }

    public abstract partial class CommandBase<T> : IDelegateCommand
    {
        readonly bool? useCommandManager;
        EventHandler canExecuteChanged;

        protected CommandBase(bool? useCommandManager = null) { this.useCommandManager = useCommandManager; }

        public event EventHandler CanExecuteChanged
        {
            add
            {
                if (useCommandManager ?? true) CommandManager.RequerySuggested += value;
                canExecuteChanged += value;
            }
            remove
            {
                if (useCommandManager ?? true) CommandManager.RequerySuggested -= value;
                canExecuteChanged -= value;
            }
        }

        public abstract bool CanExecute(T parameter);
        public abstract void Execute(T parameter);

        public void RaiseCanExecuteChanged()
        {
            if (useCommandManager ?? true)
                CommandManager.InvalidateRequerySuggested();
            else
                canExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        protected static T ConvertParameter(object parameter)
        {
            if (parameter == null) return default;
            if (parameter is T t) return t;
            Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (target.IsEnum) return (T)Enum.Parse(target, parameter.ToString());
            return (T)System.Convert.ChangeType(parameter, target, System.Globalization.CultureInfo.InvariantCulture);
        }

        bool ICommand.CanExecute(object parameter) => CanExecute(ConvertParameter(parameter));
        void ICommand.Execute(object parameter) => Execute(ConvertParameter(parameter));
    }

    public abstract partial class DelegateCommandBase<T> : CommandBase<T>
    {
        protected Action<T> executeMethod;
        protected Func<T, bool> canExecuteMethod;

        protected DelegateCommandBase(Action<T> executeMethod, bool? useCommandManager = null)
            : this(executeMethod, null, useCommandManager) { }
        protected DelegateCommandBase(Action<T> executeMethod, Func<T, bool> canExecuteMethod, bool? useCommandManager = null)
            : base(useCommandManager)
        {
            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        public override bool CanExecute(T parameter) => canExecuteMethod == null || canExecuteMethod(parameter);
        public override void Execute(T parameter)
        {
            if (CanExecute(parameter))
                executeMethod?.Invoke(parameter);
        }
    }

    public partial class DelegateCommand<T> : DelegateCommandBase<T>, ICommand<T>
    {
        public DelegateCommand(Action<T> executeMethod) : base(executeMethod, null, null) { }
        public DelegateCommand(Action<T> executeMethod, bool useCommandManager) : base(executeMethod, null, useCommandManager) { }
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod, bool? useCommandManager = null) : base(executeMethod, canExecuteMethod, useCommandManager) { }
    }

    public partial class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action executeMethod) : base(_ => executeMethod(), null, null) { }
        public DelegateCommand(Action executeMethod, bool useCommandManager) : base(_ => executeMethod(), null, useCommandManager) { }
        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod, bool? useCommandManager = null)
            : base(_ => executeMethod(), canExecuteMethod == null ? null : _ => canExecuteMethod(), useCommandManager) { }

        public void Execute() => Execute(null);
        public bool CanExecute() => CanExecute(null);
    }

    public partial class AsyncCommand<T> : CommandBase<T>, IAsyncCommand, INotifyPropertyChanged
    {
        readonly Func<T, Task> executeMethod;
        readonly Func<T, bool> canExecuteMethod;
        bool isExecuting;

        public AsyncCommand(Func<T, Task> executeMethod) : this(executeMethod, null, null) { }
        public AsyncCommand(Func<T, Task> executeMethod, bool useCommandManager) : this(executeMethod, null, useCommandManager) { }
        public AsyncCommand(Func<T, Task> executeMethod, Func<T, bool> canExecuteMethod, bool? useCommandManager = null) : base(useCommandManager)
        {
            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
            CancelCommand = new DelegateCommand(() => CancellationTokenSource?.Cancel(), () => IsExecuting);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public bool AllowMultipleExecution { get; set; }
        public bool IsExecuting
        {
            get => isExecuting;
            private set { isExecuting = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsExecuting))); RaiseCanExecuteChanged(); }
        }
        public bool ShouldCancel => CancellationTokenSource?.IsCancellationRequested ?? false;
        public bool IsCancellationRequested => ShouldCancel;
        public CancellationTokenSource CancellationTokenSource { get; private set; }
        public ICommand CancelCommand { get; }

        public override bool CanExecute(T parameter) => (AllowMultipleExecution || !IsExecuting) && (canExecuteMethod == null || canExecuteMethod(parameter));
        public override void Execute(T parameter) => _ = ExecuteAsync(parameter);

        public async Task ExecuteAsync(T parameter)
        {
            if (!CanExecute(parameter)) return;
            CancellationTokenSource = new CancellationTokenSource();
            IsExecuting = true;
            try { await executeMethod(parameter); }
            finally { IsExecuting = false; }
        }
        Task IAsyncCommand.ExecuteAsync(object parameter) => ExecuteAsync(ConvertParameter(parameter));
    }

    public partial class AsyncCommand : AsyncCommand<object>
    {
        public AsyncCommand(Func<Task> executeMethod) : base(_ => executeMethod(), null, null) { }
        public AsyncCommand(Func<Task> executeMethod, bool useCommandManager) : base(_ => executeMethod(), null, useCommandManager) { }
        public AsyncCommand(Func<Task> executeMethod, Func<bool> canExecuteMethod, bool? useCommandManager = null)
            : base(_ => executeMethod(), canExecuteMethod == null ? null : _ => canExecuteMethod(), useCommandManager) { }
        public Task ExecuteAsync() => ExecuteAsync(null);
    }

    #endregion

    #region Messenger

    public partial interface IMessenger
    {
        void Register<TMessage>(object recipient, object token, bool receiveInheritedMessages, Action<TMessage> action);
        void Send<TMessage>(TMessage message, Type messageTargetType, object token);
        void Unregister(object recipient);
        void Unregister<TMessage>(object recipient, object token, Action<TMessage> action);
    }

    /// <summary>Delivers each sent message to the actions registered for its type (and token).</summary>
    public partial class Messenger : IMessenger
    {
        static IMessenger defaultMessenger;
        public static IMessenger Default
        {
            get => defaultMessenger ??= new Messenger();
            set => defaultMessenger = value;
        }

        sealed class Subscription
        {
            public WeakReference Recipient;
            public object Token;
            public bool ReceiveInherited;
            public Type MessageType;
            public Delegate Action;
        }

        readonly List<Subscription> subscriptions = new List<Subscription>();

        public Messenger() { }
        /// <summary>
        /// The flag is ignored, and every operation locks the subscription list anyway. The
        /// library's messenger uses this argument to decide whether to synchronize access.
        /// </summary>
        public Messenger(bool isMultiThreadSafe) { }

        public void Register<TMessage>(object recipient, object token, bool receiveInheritedMessages, Action<TMessage> action)
        {
            lock (subscriptions)
                subscriptions.Add(new Subscription
                {
                    Recipient = new WeakReference(recipient),
                    Token = token,
                    ReceiveInherited = receiveInheritedMessages,
                    MessageType = typeof(TMessage),
                    Action = action
                });
        }

        public void Send<TMessage>(TMessage message, Type messageTargetType, object token)
        {
            Subscription[] targets;
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => !s.Recipient.IsAlive);
                Type sentType = message?.GetType() ?? typeof(TMessage);
                targets = subscriptions.Where(s =>
                        (s.MessageType == typeof(TMessage) || s.MessageType == sentType || (s.ReceiveInherited && s.MessageType.IsAssignableFrom(sentType)))
                        && Equals(s.Token, token)
                        && (messageTargetType == null || messageTargetType.IsInstanceOfType(s.Recipient.Target)))
                    .ToArray();
            }
            foreach (Subscription s in targets)
                s.Action.DynamicInvoke(message);
        }

        public void Unregister(object recipient)
        {
            lock (subscriptions)
                subscriptions.RemoveAll(s => !s.Recipient.IsAlive || s.Recipient.Target == recipient);
        }

        public void Unregister<TMessage>(object recipient, object token, Action<TMessage> action)
        {
            lock (subscriptions)
                subscriptions.RemoveAll(s => s.Recipient.Target == recipient && s.MessageType == typeof(TMessage)
                    && (token == null || Equals(s.Token, token)) && (action == null || Equals(s.Action, action)));
        }
    }

    public static partial class MessengerExtensions
    {
        public static void Register<TMessage>(this IMessenger messenger, object recipient, Action<TMessage> action) =>
            messenger.Register(recipient, null, false, action);
        public static void Register<TMessage>(this IMessenger messenger, object recipient, bool receiveInheritedMessagesToo, Action<TMessage> action) =>
            messenger.Register(recipient, null, receiveInheritedMessagesToo, action);
        public static void Register<TMessage>(this IMessenger messenger, object recipient, object token, Action<TMessage> action) =>
            messenger.Register(recipient, token, false, action);
        public static void Send<TMessage>(this IMessenger messenger, TMessage message) => messenger.Send(message, null, null);
        public static void Send<TMessage>(this IMessenger messenger, TMessage message, object token) => messenger.Send(message, null, token);
        public static void Send<TMessage, TTarget>(this IMessenger messenger, TMessage message) => messenger.Send(message, typeof(TTarget), null);
        public static void Unregister<TMessage>(this IMessenger messenger, object recipient) => messenger.Unregister<TMessage>(recipient, null, null);
        public static void Unregister<TMessage>(this IMessenger messenger, object recipient, Action<TMessage> action) => messenger.Unregister(recipient, null, action);
        public static void Unregister<TMessage>(this IMessenger messenger, object recipient, object token) => messenger.Unregister<TMessage>(recipient, token, null);
    }

    #endregion
}
