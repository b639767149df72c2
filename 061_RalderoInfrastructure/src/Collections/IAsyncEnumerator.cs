/*
 * Adds an awaitable MoveNextAsync to the synchronous enumerator members it inherits.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace Raldero.Infrastructure.Collections
{
    public interface IAsyncEnumerator<T> : IEnumerator<T>, IDisposable
    {
        Task<bool> MoveNextAsync();
    }

}
