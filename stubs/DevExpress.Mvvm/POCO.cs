// Stand-in for DevExpress.Mvvm.POCO, not served here. The real library generates a notifying
// subclass at run time; this stand-in creates the instance that the given constructor call makes.
using System.Linq.Expressions;

namespace DevExpress.Mvvm.POCO
{
    public static partial class ViewModelSource
    {
        public static T Create<T>(Expression<Func<T>> constructorExpression) where T : class =>
            constructorExpression.Compile()();
        public static T Create<T>() where T : class, new() => new T();
    }

    /// <summary>What a generated POCO view model adds: raising PropertyChanged for a named property.</summary>
    public interface IPOCOViewModel
    {
        void RaisePropertyChanged(string propertyName);
    }

    /// <summary>Services of a view model that holds a service container (ISupportServices); null otherwise.</summary>
    public static partial class POCOViewModelExtensions
    {
        public static T GetService<T>(this object viewModel) where T : class =>
            (viewModel as ISupportServices)?.ServiceContainer.GetService<T>();
        public static T GetService<T>(this object viewModel, string key) where T : class =>
            (viewModel as ISupportServices)?.ServiceContainer.GetService<T>(key);
    }
}
