/*
 * Generic check contract: IsValid tests a value of T, and ErrorMessage supplies the text paired
 * with a failed check.
 */
namespace Priletra.life.Content.Seltania.Vorgänge.Validator;

public interface ICondition<T>
{
	bool IsValid(T value);
	string ErrorMessage { get; }
}
