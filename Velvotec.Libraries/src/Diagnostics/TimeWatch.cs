namespace Velvotec.Libraries.Diagnostics
{
    /// <summary>
    /// A stopwatch of the library: System.Diagnostics.Stopwatch with the elapsed time also in
    /// seconds. Start, Stop, Reset and ElapsedMilliseconds are the Stopwatch's own.
    /// </summary>
    public class TimeWatch : System.Diagnostics.Stopwatch
    {
        public double ElapsedSeconds
        {
            get { return Elapsed.TotalSeconds; }
        }
    }
}
