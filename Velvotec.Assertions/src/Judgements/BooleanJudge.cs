/*
 * Judges a single bool: IsTrue and IsFalse return the outcome and, on failure, report the expected
 * value through OnFailedInfoChanged using CreateExpectedMessage.
 */
namespace Velvotec.Assertions.Judgements {
  /// <summary>
  /// 真偽値の精査を担当するクラスです。
  /// </summary>
  public class BooleanJudge : ObjectJudge {
    private bool _targetBoolean;
    /// <summary>
    /// BooleanJudge クラスのインスタンスを初期化します。
    /// </summary>
    /// <param name="aTargetBoolean">判定対象の真偽値。</param>
    public BooleanJudge ( bool aTargetBoolean ) : this( aTargetBoolean ,string.Empty ) {}
    /// <summary>
    /// BooleanJudge クラスのインスタンスを初期化します。
    /// </summary>
    /// <param name="aTargetBoolean">判定対象の真偽値。</param>
    /// <param name="aTargetName">判定対象の名前。</param>
    public BooleanJudge ( bool aTargetBoolean ,string aTargetName ) : base( aTargetBoolean ,aTargetName ) {
      _targetBoolean = aTargetBoolean;
    }
    /// <summary>
    /// Gives the base a null target and leaves _targetBoolean false; both checks look at IsNull
    /// before the value.
    /// </summary>
    internal BooleanJudge ( string aTargetName ) : base( null ,aTargetName ) {}
    
    /// <summary>
    /// 真であるならば真を返します。
    /// </summary>
    public bool IsTrue {
      get {
        if ( IsNull || ! TargetBoolean ) {
          OnFailedInfoChanged( CreateExpectedMessage( true ) );
          return false;
        }
        
        return true;
      }
    }
    /// <summary>
    /// 偽であるならば真を返します。
    /// </summary>
    public bool IsFalse {
      get {
        // A null target fails this check as well as IsTrue, so the two properties are not
        // complements in that case.
        if ( IsNull || TargetBoolean ) {
          OnFailedInfoChanged( CreateExpectedMessage( false ) );
          return false;
        }
        
        return true;
      }
    }
    /// <summary>
    /// 判定対象の真偽値。
    /// </summary>
    protected bool TargetBoolean {
      get {
        return _targetBoolean;
      }
    }
  }
}
