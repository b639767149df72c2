/*
 * Disposable tracer whose SetResult takes a value and returns that same type.
 */
using System;

namespace BelveNor.Services;

public interface ITracer : IDisposable
{
	T SetResult<T>(T result);
}
