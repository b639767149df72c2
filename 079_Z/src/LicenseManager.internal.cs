/*
 * Decides whether a database exception counts as transient. Only exceptions that
 * CoreExtensions.IsSqlServerException accepts can qualify. For those, the server error number is
 * read and checked against a fixed list, unless a delegate is set.
 */
using Z.BulkOperations;

internal static class DbExceptionExtensions
{
    public static bool IsTransient(this System.Data.Common.DbException exception)
    {
        bool isTransientError = false;

        if (Z.BulkOperations.Internal.CoreExtensions.IsSqlServerException(exception))
        {
            int errorNumber = Z.BulkOperations.Internal.CoreExtensions.GetSqlServerErrorNumber(exception);

            {
                // When BulkOperationManager.TmpIsTransientError is set, its answer is returned as
                // is and the list below is skipped.
                if (Z.BulkOperations.BulkOperationManager.TmpIsTransientError != null)
                {
                    isTransientError = Z.BulkOperations.BulkOperationManager.TmpIsTransientError(exception, errorNumber);
                    return isTransientError;
                }
            }

            if (errorNumber == 10929 || // ErrorNumber.WorkerThreadLimit
                errorNumber == 40501 || // ErrorNumber.Busy
                errorNumber == 10928 || // ErrorNumber.MaxConcurrentRequestsPerWorkerThreadReached
                errorNumber == 40197 || // ErrorNumber.WebTransientError
                errorNumber == 40613 ||
                errorNumber == 4060 || // ErrorNumber.CouldntOpenDatabase
                errorNumber == 40197 || // ErrorNumber.WebTransientError
                errorNumber == 40501 || // ErrorNumber.Busy
                errorNumber == 10928 || // ErrorNumber.MaxConcurrentRequestsPerWorkerThreadReached
                errorNumber == 10929 || // ErrorNumber.WorkerThreadLimit
                errorNumber == 40613
                )
            {
                isTransientError = true;
            }
        }

        // Any other exception, or a number outside the list, gives false.
        return isTransientError;
    }
}
