/*
 * Event data for validating one item. It carries that item, a Message that starts empty, and the
 * Cancel flag inherited from CancelEventArgs, which a handler can set to reject the item.
 */
using System;
using System.ComponentModel;

namespace Velvotec.Libraries
{
    public class ValidationEventArgs<TItem> : CancelEventArgs
    {
        #region Fields.
        /// <summary>
        /// Readonly, so the item is fixed by the constructor.
        /// </summary>
        private readonly TItem _inputingItem = default(TItem);
        private string _message = String.Empty;
        #endregion

        #region Constructors.
        public ValidationEventArgs(TItem anInputingItem)
        {
            _inputingItem = anInputingItem;
        }
        #endregion

        #region Properties.
        public TItem InputingItem
        {
            get { return _inputingItem; }
        }
        public String Message
        {
            get { return _message; }
            set { _message = value; }
        }
        #endregion
    }
}
