/*
 * Hooks a ControlListView's GotFocus event so that ProvideVirtualFocus runs each time the view
 * receives focus.
 */
using System;
using Velvotec.Libraries.UI.Lists;
using Velvotec.Assertions;

namespace Velvotec.Libraries.UI
{
    public class VirtualFocusProvider
    {
        #region Fields

        private readonly ControlListView _view = null;

        #endregion

        #region Initialize

        public VirtualFocusProvider(ControlListView aView)
        {
            // The view is needed at once to subscribe to its GotFocus event, so null is rejected
            // first.
            if (aView == null) throw new ArgumentNullException("aView");
            _view = aView;
            _view.GotFocus += (e, p) => ProvideVirtualFocus();
        }

        #endregion

        #region Property

        private ControlListView View
        {
            get { return _view; }
        }

        #endregion

        #region Privates

        private void ProvideVirtualFocus()
        {
        }

        #endregion
    }
}
