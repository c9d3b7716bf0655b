namespace Velvotec.Libraries.UI.Services.Setting {
  /// <summary>
  /// Setting process steps as distinct powers of two from 1 to 16, with None as 0.
  /// </summary>
  public enum SettingProcessKind {
    None,

    Restore = 1,
    Apply = 2,
    OK = 4,
    Cancel = 8,

    Help = 16,
  }
}
