/*
 * Carries a snapshot for handlers of a count-changed event: the AsynchronousProcessor it concerns
 * plus its waiting, working and completed counts, checked once in the constructor and then exposed
 * through read-only properties.
 */
using System;

namespace Velvotec.Libraries.Threading
{
    public class ProcessingCountChangedEventArgs:EventArgs
    {
        /// <summary>
        /// Readonly, so the values a handler sees cannot change after construction.
        /// </summary>
        readonly int _completedProcesserCount;
        readonly AsynchronousProcessor _processor;
        readonly int _waitingProcesserCount;
        readonly int _workingProcesserCount;

        public ProcessingCountChangedEventArgs(AsynchronousProcessor aProcessor, int aWaitingProcesserCount, int aWorkingProcesserCount, int aCompletedProcesserCount)
        {
            // Rejecting null here means Processor never returns null.
            if(aProcessor==null)
            {
                throw new ArgumentNullException("aProcessor");
            }

            // For an int, <= -1 means negative: zero is allowed, so (p, 0, 3, 5) passes while (p,
            // -1, 0, 0) throws.
            if(aWaitingProcesserCount<=-1)
            {
                // The parameter name is reused as the exception message.
                throw new ArgumentOutOfRangeException("aWaitingProcesserCount", "aWaitingProcesserCount");
            }

            if (aWorkingProcesserCount <= -1)
            {
                throw new ArgumentOutOfRangeException("aWorkingProcesserCount", "aWorkingProcesserCount");
            }

            if (aCompletedProcesserCount <= -1)
            {
                throw new ArgumentOutOfRangeException("aCompletedProcesserCount", "aCompletedProcesserCount");
            }

            _processor = aProcessor;
            _waitingProcesserCount = aWaitingProcesserCount;
            _workingProcesserCount = aWorkingProcesserCount;
            _completedProcesserCount = aCompletedProcesserCount;
        }

        public AsynchronousProcessor Processor
        {
            get { return _processor; }
        }

        public int WaitingProcesserCount
        {
            get { return _waitingProcesserCount; }
        }

        public int WorkingProcesserCount
        {
            get { return _workingProcesserCount; }
        }

        public int CompletedProcesserCount
        {
            get { return _completedProcesserCount; }
        }
    }
}
