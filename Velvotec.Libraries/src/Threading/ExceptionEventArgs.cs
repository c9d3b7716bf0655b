using System;

namespace Velvotec.Libraries.Threading
{
    /// <summary>
    /// Carries the exception that an asynchronous action threw.
    /// </summary>
    public class ExceptionEventArgs : EventArgs
    {
        private readonly Exception _exception;

        public ExceptionEventArgs(Exception anException)
        {
            _exception = anException;
        }

        public Exception Exception
        {
            get { return _exception; }
        }
    }
}
