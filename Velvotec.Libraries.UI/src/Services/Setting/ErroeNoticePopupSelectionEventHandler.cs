namespace Velvotec.Libraries.UI.Services.Setting {
  /// <summary>
  /// Handler signature taking the sender and an ErrorNoticePopupEventArgs, returning nothing.
  /// </summary>
  public delegate void ErrorNoticePopupSelectionEventHandler(object aSender, ErrorNoticePopupEventArgs anEventArgument);
}
