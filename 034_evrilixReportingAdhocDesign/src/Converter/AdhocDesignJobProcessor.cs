/*
 * Runs report jobs (preview images, project conversion and color scheme lookup) one at a time on a
 * single background thread that owns one ListLabel instance. Each public method checks the global
 * cancellation token, starts that thread on first use, adds a job to a bounded queue and blocks on
 * the job's wait handle until the loop signals it. The loop stores either results or an Error on
 * the job, and the calling thread turns errors into AdhocExpressionErrorsException or
 * WrappedException. Timeouts and disposal are enforced from the progress callback, which aborts
 * printing. Dispose cancels the token, which ends the loop, and the loop then fails any jobs still
 * queued.
 */
using evrilix.Reporting.AdhocDesign.ObjectModel;
using evrilix.Reporting.AdhocDesign.Properties;
using evrilix.Reporting.AdhocDesign.Utils;
using evrilix.Reporting.DataProviders;
using System;
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;

namespace evrilix.Reporting.AdhocDesign.Converter
{
    /// <summary>
    /// Callers talk to one ListLabel only through this queue, so all ListLabel work happens on the
    /// loop thread while callers wait.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class AdhocDesignJobProcessor : IAdhocDesignJobProcessor, IDisposable
    {
        private readonly AdhocProcessorOptions _options;
        /// <summary>
        /// Bounded to 10 jobs in the constructor, so Add blocks a caller while 10 jobs are already
        /// waiting.
        /// </summary>
        private readonly BlockingCollection<AdhocProcessorJob> _adhocJobs;
        private readonly object _jobLoopStarterLock = new object();
        /// <summary>
        /// Created at most once, under _jobLoopStarterLock.
        /// </summary>
        private Thread _jobLoopThread;
        private readonly CancellationTokenSource _globalCancelTokenSource;
        private readonly IDataProvider _dataprovider;
        /// <summary>
        /// Deadline for the running job; null means no limit.
        /// </summary>
        private DateTime? _currentExecutionLimit;
        /// <summary>
        /// Set by the progress callback when it aborts printing, either because the deadline passed
        /// or because disposal was requested; read after the abort to choose the error message.
        /// </summary>
        private bool _hasReachedTimeout;
        /// <summary>
        /// Written by the loop thread and read by CancelCurrentJob from other threads; null between
        /// jobs.
        /// </summary>
        private AdhocProcessorJob _currentJob;

        public AdhocDesignJobProcessor(IDataProvider dataProvider, AdhocProcessorOptions options)
        {
            _dataprovider = dataProvider;
            _globalCancelTokenSource = new CancellationTokenSource();
            // Capacity 10; see _adhocJobs.
            _adhocJobs = new BlockingCollection<AdhocProcessorJob>(10);
            _options = options;
        }

        /// <summary>
        /// The lock makes concurrent first calls start exactly one thread. IsBackground lets the
        /// process exit even if the loop is still blocked in Take.
        /// </summary>
        private void EnsureJobLoopIsRunning()
        {
            lock (_jobLoopStarterLock)
            {
                if (_jobLoopThread == null)
                {
                    _jobLoopThread = new Thread(JobLoop) { IsBackground = true };
                    _jobLoopThread.Start();
                }
            }
        }

        /// <summary>
        /// Does nothing when no job is running.
        /// </summary>
        public void CancelCurrentJob() => _currentJob?.TryCancel();

        #region IAdhocDesignJobProcessor Members

        /// <summary>
        /// Blocks until the loop has run the job. Expression errors are checked first, so they win
        /// over a general Error.
        /// </summary>
        public void CreatePreviewImage(string llProjectFile, LlProject llProjectType, string outputFile, CreatePreviewImageOptions options)
        {
            // Throws OperationCanceledException once Dispose has cancelled the token.
            _globalCancelTokenSource.Token.ThrowIfCancellationRequested();
            EnsureJobLoopIsRunning();
            var job = new CreatePreviewImageJob(llProjectFile, llProjectType, outputFile, options);
            _adhocJobs.Add(job);
            // Released by the loop's finally block, or by the drain after the loop ends, so the
            // wait ends even when the job fails.
            job.WaitHandle.WaitOne();
            if (job.ExpressionErrors.Count > 0)
            {
                throw new AdhocExpressionErrorsException(job.ExpressionErrors);
            }
            if (job.Error != null)
                throw new WrappedException(job.Error);
        }

        /// <summary>
        /// Same queue-and-wait sequence as CreatePreviewImage; ConverterResult is returned only
        /// when no error was recorded.
        /// </summary>
        public AdhocConverterResult ConvertAdhocProject(AdhocProject project, string outputFile, ProjectConverterContext context)
        {
            _globalCancelTokenSource.Token.ThrowIfCancellationRequested();
            EnsureJobLoopIsRunning();
            var job = new ConvertToLlProjectJob(project, outputFile, context);
            _adhocJobs.Add(job);
            job.WaitHandle.WaitOne();
            if (job.ExpressionErrors.Count > 0)
            {
                throw new AdhocExpressionErrorsException(job.ExpressionErrors);
            }
            if (job.Error != null)
                throw new WrappedException(job.Error);

            return job.ConverterResult;
        }

        /// <summary>
        /// No expression errors are checked here; only Error is turned into an exception.
        /// </summary>
        public Tuple<string[], string[], string[]> GetColorSchemes()
        {
            _globalCancelTokenSource.Token.ThrowIfCancellationRequested();
            EnsureJobLoopIsRunning();
            var job = new GetColorSchemesJob();
            _adhocJobs.Add(job);
            job.WaitHandle.WaitOne();
            if (job.Error != null)
                throw new WrappedException(job.Error);

            return job.Result;
        }
        #endregion

        private void JobLoop()
        {
            if (_options.Language != null)
            {
                // Set before ListLabel is created because its language is derived from the
                // thread's UI culture.
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture = _options.Language;
            }
            CancellationToken cancellationToken = _globalCancelTokenSource.Token;
            Exception loopError = null;
            try
            {
                // When the configured logger equals LoggingHelper.LlCoreDebugOutputLogger,
                // ListLabel gets null instead.
                ILlLogger logger = _options.Logger == LoggingHelper.LlCoreDebugOutputLogger ? null : _options.Logger;
                using (var l = new ListLabel(AdhocDesignerLocalization.GetLlLanguageFromCulture(Thread.CurrentThread.CurrentUICulture), logger))
                {
                    l.LicensingInfo = _options.LicenseInfo;
                    l.UseTableSchemaForDesignMode = true;
                    l.DataSource = _dataprovider;

                    // Runs once, before the first job, on the loop thread.
                    _options.ConfigureListLabel?.Invoke(l);

                    l.NotifyProgress += Ll_NotifyProgress;
                    while (true)
                    {
                        // Blocks until a job arrives and throws OperationCanceledException once
                        // the token is cancelled, which leaves the loop.
                        _currentJob = _adhocJobs.Take(_globalCancelTokenSource.Token);
                        cancellationToken.ThrowIfCancellationRequested();
                        try
                        {
                            // Reset for each job so a previous job's deadline or abort flag does
                            // not carry over.
                            _currentExecutionLimit = null;
                            _hasReachedTimeout = false;

                            // Only ExportingJobBase jobs can have a limit, and a Timeout of zero
                            // means none. Example: a 30 s Timeout starting at 10:00:00 gives a
                            // limit of 10:00:30.
                            if (_currentJob is ExportingJobBase job && job.Timeout != TimeSpan.Zero)
                            {
                                _currentExecutionLimit = DateTime.Now + job.Timeout;
                            }
                            try
                            {
                                _currentJob.Execute(l);
                            }
                            catch (LL_User_Aborted_Exception)
                            {
                                // The flag is also set when disposal triggered the abort, so that
                                // case also gets the timeout message.
                                if (_hasReachedTimeout)
                                    _currentJob.Error = new AdhocJobCanceledException(Resources.Error_GeneralTimeout);
                                else
                                    _currentJob.Error = new AdhocJobCanceledException(Resources.Error_CanceledByUser);
                            }
                            catch (Exception ex)
                            {
                                logger?.Error(LogCategory.Other, "Exception in ListLabelSession-JobLoop: " + ex.ToString());
                                _currentJob.Error = ex;
                            }
                        }
                        finally
                        {
                            // Runs even when the job throws, so the waiting caller is always
                            // released.
                            _currentJob.WaitHandle.Set();
                            _currentJob = null;
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // expected when session object is disposed
            }
            catch (Exception ex)
            {
                // Kept so that queued jobs receive the real cause instead of a plain cancellation.
                loopError = ex;
            }
            finally
            {
                // Fails every job still queued so that no caller stays blocked on WaitOne.
                while (_adhocJobs.TryTake(out var job))
                {
                    job.Error = loopError ?? new OperationCanceledException();
                    job.WaitHandle.Set();
                }
                _adhocJobs.Dispose();
            }
        }

        /// <summary>
        /// Runs on each progress notification from ListLabel. It aborts printing once when the
        /// deadline has passed or disposal was requested, and skips any later notifications.
        /// </summary>
        private void Ll_NotifyProgress(object sender, NotifyProgressEventArgs e)
        {
            if (_hasReachedTimeout) return;

            if (((_currentExecutionLimit.HasValue && _currentExecutionLimit.Value < DateTime.Now) || _globalCancelTokenSource.Token.IsCancellationRequested))
            {
                (sender as ListLabel).Core.LlPrintAbort();
                _hasReachedTimeout = true;
            }
        }

        #region IDisposable Members

        private bool disposedValue = false;

        /// <summary>
        /// Cancelling first wakes Take so the thread can finish, and Join waits for that before the
        /// queue and the token source are disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _globalCancelTokenSource.Cancel();
                    _jobLoopThread?.Join();
                    _currentJob?.Dispose();
                    _adhocJobs?.Dispose();
                    _globalCancelTokenSource?.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

    /// <summary>
    /// Settings read by the loop thread when it creates its ListLabel.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class AdhocProcessorOptions
    {
        public string LicenseInfo { get; set; }

        public ILlLogger Logger { get; set; }

        /// <summary>
        /// Optional hook that receives the ListLabel after the licensing info, table schema flag
        /// and data source have been set.
        /// </summary>
        public Action<ListLabel> ConfigureListLabel { get; set; }

        /// <summary>
        /// When null, the loop thread keeps its default culture.
        /// </summary>
        public CultureInfo Language { get; set; }
    }
}
