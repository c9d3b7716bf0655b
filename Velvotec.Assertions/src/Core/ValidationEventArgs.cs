using System;
using System.ComponentModel;

namespace Velvotec.Assertions.Core
{
    /// <summary>
    /// Event argument for validation
    /// </summary>
    /// <typeparam name="TItem">Type of a validation item</typeparam>
    public class ValidationEventArgs<TItem> : CancelEventArgs
    {

        /// <summary>
        /// Construction of ValidationEventArgs
        /// </summary>
        public ValidationEventArgs(TItem anInputingItem)
        {
            // Cancel is inherited from CancelEventArgs and starts false.
            _inputingItem = anInputingItem;
        }


        /// <summary>
        /// Gets input item.
        /// </summary>
        public TItem InputingItem
        {
            get { return _inputingItem; }
        }


        /// <summary>
        /// Gets and sets message for validation
        /// </summary>
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Defaults to empty rather than null, so Message can be read without a null check.
        /// </summary>
        private string _message = string.Empty;
        private TItem _inputingItem = default(TItem);

    }
}
