/*
 * Immutable once built: the constructor stores both counts as given, so any values, even a current
 * count above the target, reach handlers unchanged.
 */
using System;

namespace Velvotec.Libraries.Threading
{
    /// <summary>
    /// Carries the target and current counts of a progress change.
    /// </summary>
    public class ProgressingEventArgs : EventArgs
    {
        private readonly int _targetCount;
        private readonly int _currentCount;

        /// <summary>
        /// Target comes first: (10, 3) gives TargetCount 10 and CurrentCount 3.
        /// </summary>
        public ProgressingEventArgs(int aTargetCount, int aCurrentCount)
        {
            _targetCount = aTargetCount;
            _currentCount = aCurrentCount;
        }

        public int TargetCount
        {
            get { return _targetCount; }
        }

        public int CurrentCount
        {
            get { return _currentCount; }
        }
    }
}
