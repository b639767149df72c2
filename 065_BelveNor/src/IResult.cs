/*
 * Reduces a result object to a single boolean through GetBoolValue.
 */
namespace BelveNor;

public interface IResult
{
	bool GetBoolValue();
}
