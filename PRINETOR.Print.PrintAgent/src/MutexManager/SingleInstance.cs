using System.Threading;

namespace PRINETOR.Print.MutexManager
{
    /// <summary>
    /// Keeps the agent to one instance through a named mutex held while it runs.
    /// </summary>
    public static class SingleInstance
    {
        private const string MutexName = "PRINETOR.Print.PrintAgent.SingleInstance";
        private static Mutex mutex;

        /// <summary>
        /// False when another instance already holds the mutex.
        /// </summary>
        public static bool Start()
        {
            var candidate = new Mutex(true, MutexName, out var createdNew);
            if (!createdNew)
            {
                candidate.Dispose();
                return false;
            }
            mutex = candidate;
            return true;
        }

        public static void Stop()
        {
            if (mutex == null) return;
            mutex.ReleaseMutex();
            mutex.Dispose();
            mutex = null;
        }
    }
}
