namespace Velvotec.Libraries.UI.Services.Setting {
  /// <summary>
  /// Handler signature receiving only the SettingProcessKind, with no sender argument.
  /// </summary>
  public delegate void SettingEventHandler(SettingProcessKind aProcessKind);
}
