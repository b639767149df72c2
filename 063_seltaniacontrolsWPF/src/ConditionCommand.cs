using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace seltania.controlsWPF
{
    /// <summary>
    /// A command that can run while all of its conditions hold. Conditions report changes
    /// through CanExecuteHasChanged; ObservingSyncObj is the object their observers watch.
    /// </summary>
    public class ConditionCommand : ICommand, IDisposable
    {
        private readonly Action<object> ExecuteMethod;
        private readonly object ObservingSyncObj;
        private readonly List<ConditionBase> Conditions = new();

        public ConditionCommand(Action<object> ExecuteMethod, object ObservingSyncObj = null)
        {
            this.ExecuteMethod = ExecuteMethod;
            this.ObservingSyncObj = ObservingSyncObj;
        }

        public ConditionCommand AddCondition(ConditionBase Condition)
        {
            Conditions.Add(Condition);
            Condition.SetParent(this, ObservingSyncObj);
            CanExecuteHasChanged();
            return this;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => Conditions.All(c => c.GetResult(parameter));

        public void Execute(object parameter) => ExecuteMethod(parameter);

        public void CanExecuteHasChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        public void Dispose()
        {
            foreach (var c in Conditions)
                c.Dispose();
            Conditions.Clear();
        }
    }

    /// <summary>
    /// One condition of a <see cref="ConditionCommand"/>. Result is the value without a command
    /// parameter, Results the values per parameter; Inverse flips the outcome.
    /// </summary>
    public abstract class ConditionBase : IDisposable
    {
        protected readonly bool Inverse;
        protected ConditionCommand Parent;
        protected bool Result;
        protected readonly Dictionary<object, bool> Results = new();
        /// <summary>True while a result is asked for again without cached values.</summary>
        public bool ForceCheck;

        protected ConditionBase(bool Inverse = false)
        {
            this.Inverse = Inverse;
        }

        internal virtual void SetParent(ConditionCommand Parent, object ObservingSyncObj = null)
        {
            this.Parent = Parent;
        }

        /// <summary>True when Value equals Expected (false then with Inverse).</summary>
        protected bool CheckResult<T>(T Value, T Expected) => EqualityComparer<T>.Default.Equals(Value, Expected) != Inverse;

        protected abstract bool GetResultIntern(object Parameter);

        internal bool GetResult(object Parameter, bool Force = false)
        {
            ForceCheck = Force;
            var Value = GetResultIntern(Parameter);
            lock (Results)
            {
                if (Parameter == null)
                    Result = Value;
                else
                    Results[Parameter] = Value;
            }
            return Value;
        }

        protected virtual void SubDispose() { }

        public void Dispose()
        {
            SubDispose();
            Parent = null;
        }
    }

    /// <summary>
    /// A condition computed by a function of the source and the command parameter.
    /// </summary>
    public class BooleanCondition<T> : ConditionBase
    {
        private readonly T Source;
        private readonly Func<T, object, bool> Function;

        public BooleanCondition(T Source, Func<T, object, bool> Function, bool Inverse = false)
            : base(Inverse)
        {
            this.Source = Source;
            this.Function = Function;
        }

        protected override bool GetResultIntern(object Parameter) => Function(Source, Parameter) != Inverse;
    }
}
