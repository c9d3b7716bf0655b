using System;

namespace Velvotec.Libraries.UI.Services.Setting {
  /// <summary>
  /// エラー通知ポップアップのイベントの情報です。
  /// </summary>
  public class ErrorNoticePopupEventArgs : EventArgs {
  }
}
