// Stand-in for Android.OS.AsyncTask and Android.OS.AsyncTask<TParams, TProgress, TResult> of
// Mono.Android: Execute runs OnPreExecute, DoInBackground and OnPostExecute one after the other
// on the caller's thread, so the task is done when Execute returns.

namespace Android.OS
{
    public enum AsyncTaskStatus
    {
        Pending = 0,
        Running = 1,
        Finished = 2
    }

    public abstract class AsyncTask : Java.Lang.Object
    {
        private AsyncTaskStatus _status;

        protected AsyncTask()
        {
        }

        public AsyncTaskStatus GetStatus()
        {
            return _status;
        }

        protected abstract Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params);

        protected virtual void OnPreExecute()
        {
        }

        protected virtual void OnPostExecute(Java.Lang.Object result)
        {
        }

        /// <summary>
        /// A task runs once; executing it again is an IllegalStateException, as on Android.
        /// </summary>
        public AsyncTask Execute(params Java.Lang.Object[] @params)
        {
            EnsurePending(ref _status);
            OnPreExecute();
            var result = DoInBackground(@params ?? new Java.Lang.Object[0]);
            // This stub sets Finished before OnPostExecute, so GetStatus called inside it gives
            // Finished; Android sets it only after onPostExecute returns, so the same call gives
            // Running there.
            _status = AsyncTaskStatus.Finished;
            OnPostExecute(result);
            return this;
        }

        internal static void EnsurePending(ref AsyncTaskStatus status)
        {
            if (status == AsyncTaskStatus.Running)
                throw new Java.Lang.IllegalStateException("Cannot execute task: the task is already running.");
            if (status == AsyncTaskStatus.Finished)
                throw new Java.Lang.IllegalStateException("Cannot execute task: the task has already been executed (a task can be executed only once)");
            status = AsyncTaskStatus.Running;
        }
    }

    public abstract class AsyncTask<TParams, TProgress, TResult> : Java.Lang.Object
    {
        private AsyncTaskStatus _status;

        protected AsyncTask()
        {
        }

        public AsyncTaskStatus GetStatus()
        {
            return _status;
        }

        protected abstract TResult RunInBackground(params TParams[] @params);

        protected virtual void OnPreExecute()
        {
        }

        protected virtual void OnPostExecute(TResult result)
        {
        }

        public AsyncTask<TParams, TProgress, TResult> Execute(params TParams[] @params)
        {
            AsyncTask.EnsurePending(ref _status);
            OnPreExecute();
            var result = RunInBackground(@params ?? new TParams[0]);
            // As in the other class, this stub sets Finished before OnPostExecute, unlike Android.
            _status = AsyncTaskStatus.Finished;
            OnPostExecute(result);
            return this;
        }
    }
}
