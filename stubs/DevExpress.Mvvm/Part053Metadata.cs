// Stand-in for DevExpress.Mvvm's fluent metadata of POCO view models (DevExpress.Mvvm.DataAnnotations),
// not served here. Plain and compile-only: a view model's BuildMetadata names the methods that get
// no command.
using System;
using System.Linq.Expressions;

namespace DevExpress.Mvvm.DataAnnotations
{
    public class MetadataBuilder<T>
    {
        public CommandMethodMetadataBuilder<T> CommandFromMethod(Expression<Action<T>> methodExpression) => new CommandMethodMetadataBuilder<T>();
    }

    public class CommandMethodMetadataBuilder<T>
    {
        public bool CreatesCommand { get; private set; } = true;
        public CommandMethodMetadataBuilder<T> DoNotCreateCommand()
        {
            CreatesCommand = false;
            return this;
        }
    }
}
