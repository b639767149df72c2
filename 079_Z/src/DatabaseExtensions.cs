/*
 * Starts a transaction on the database, passing an isolation level only when the caller supplies
 * one.
 */
using System.Data;
using System.Data.Entity;

// ReSharper disable once InconsistentNaming
public static class DatabaseExtensions
{
    /// <summary>
    /// A null isolation calls the parameterless BeginTransaction; otherwise the unwrapped value is
    /// passed to the other overload.
    /// </summary>
    internal static DbContextTransaction BeginIsolatedTransaction(this Database @this, IsolationLevel? isolation) => isolation == null
        ? @this.BeginTransaction()
        : @this.BeginTransaction(isolation.Value);
}
