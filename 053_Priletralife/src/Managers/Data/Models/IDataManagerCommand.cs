namespace Priletra.life.Managers.Data.Models;

/// <summary>A data manager command without a result; <see cref="DataManagerCommandService"/> hands it to the handler registered for its type.</summary>
public interface IDataManagerCommand
{
}

/// <summary>A data manager command whose handler returns a <typeparamref name="TResult"/>.</summary>
public interface IDataManagerCommand<TResult>
{
}
