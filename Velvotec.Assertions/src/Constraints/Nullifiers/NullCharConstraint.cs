/*
 * Gives a char constraint whose checks all return without judging, and whose ByteCount and Code
 * hand back the shared no-op number constraint, so chains built on it run to the end without ever
 * failing.
 */
namespace Velvotec.Assertions.Constraints.Nullifiers {
  public class NullCharConstraint : ICharConstraint {
    
    #region field, constructor

    /// <summary>
    /// One shared object is enough because the class has no fields.
    /// </summary>
    internal static readonly ICharConstraint Instance =
      new NullCharConstraint();
    #endregion

    #region property

    public INumberConstraint ByteCount {
      get { return NullNumberConstraint.Instance; }
    }

    public INumberConstraint Code {
      get { return NullNumberConstraint.Instance; }
    }
    #endregion

    #region method

    public void IsAscii() {
    }

    public void IsAlphabet() {
    }

    public void IsSpace() {
    }

    public void IsOneByte() {
    }

    public void IsTwoByte() {
    }

    public void IsNumber() {
    }

    public void IsTab() {
    }

    public void IsNewLine() {
    }

    public void Is(char anExpectedChar) {
    }

    public void IsNot(char aProhibitedChar) {
    }
    #endregion
  }
}
