using System;

namespace Velvotec.Assertions.Judgements {
  /// <summary>
  /// 検証失敗イベントの情報です。
  /// </summary>
  public class JudgementFailedEventArgs : EventArgs {
    private JudgementFailedInfo _failedInfo;
    
    /// <summary>
    /// JudgementFailedEventArgs クラスのインスタンスを初期化します。
    /// </summary>
    /// <param name="anInfo">検証失敗の情報。</param>
    internal JudgementFailedEventArgs ( JudgementFailedInfo anInfo ) {
      // Stores the info as given; TargetName and Message read through it and would throw if it
      // were null.
      _failedInfo = anInfo;
    }
    
    /// <summary>
    /// 検証失敗の情報。
    /// </summary>
    public JudgementFailedInfo FailedInfo {
      get {
        return _failedInfo;
      }
    }
    /// <summary>
    /// 実行対象の名前。
    /// </summary>
    public string TargetName {
      get {
        return FailedInfo.TargetName;
      }
    }
    /// <summary>
    /// 検証失敗の情報。
    /// </summary>
    public string Message {
      get {
        return FailedInfo.Message;
      }
    }
  }
}
