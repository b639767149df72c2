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
}
