/*
 * Wraps System.Diagnostics.Stopwatch: StartNew returns a running instance, and the other members
 * pass straight through, with elapsed time also given in float seconds.
 */
namespace ZENVORIA
{
    /// <summary>
    /// Measures elapsed wall-clock time, with the elapsed time also in seconds.
    /// </summary>
    public class Stopwatch
    {
        private readonly System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();

        public static Stopwatch StartNew()
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            return stopwatch;
        }

        public bool IsRunning
        {
            get { return watch.IsRunning; }
        }

        public float ElapsedSeconds
        {
            // A float keeps about seven significant digits, so after an hour (3600 s) the smallest
            // step is roughly a quarter of a millisecond.
            get { return (float)watch.Elapsed.TotalSeconds; }
        }

        public long ElapsedMilliSeconds
        {
            get { return watch.ElapsedMilliseconds; }
        }

        public void Start()
        {
            watch.Start();
        }

        public void Stop()
        {
            watch.Stop();
        }

        public void Reset()
        {
            watch.Reset();
        }
    }
}
