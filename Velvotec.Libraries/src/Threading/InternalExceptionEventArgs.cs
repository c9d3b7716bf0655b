using System;

namespace Velvotec.Libraries.Threading
{
    /// <summary>
    /// Carries the exception of one processor of a pool, with that processor as Sender.
    /// </summary>
    public class InternalExceptionEventArgs : ExceptionEventArgs
    {
        private readonly object _sender;

        public InternalExceptionEventArgs(object aSender, Exception anException)
            : base(anException)
        {
            _sender = aSender;
        }

        public object Sender
        {
            get { return _sender; }
        }
    }
}
