/*
 * Offers static That overloads that turn a value into a judge object whose properties answer
 * checks about it, as in Judges.That(text).IsSingleLine. All calls go through one JudgeProvider,
 * which Provider creates on first use and reuses afterwards. Each overload only forwards its
 * argument to the provider's matching method. C# picks the overload from the argument's
 * compile-time type, so a string reaches That(string) rather than That(object), and an array
 * reaches That(Array) rather than That(IEnumerable).
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;

using Velvotec.Assertions.Constraints;
using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions {
	/// <summary>
	/// <p>Main entrance of this library. see "How to use".</p>
	/// </summary>
  /// <example>public void TestXXX(){
  ///   var aActual = DoSomethingAndGetActual();
  ///   Judges.That(aActual).IsNotNull();
  /// }</example>
	public static class Judges {

    #region field, constructor

    /// <summary>
    /// Stays null until Provider first runs; nothing else assigns it.
    /// </summary>
    private static JudgeProvider _judgesProvider;
    #endregion

    #region property

    private static JudgeProvider Provider{
      get{
        if(_judgesProvider == null) {
          // Created with CreateForNotAllowFailedEvent, and every overload below shares this one
          // provider.
          _judgesProvider = JudgeProvider.CreateForNotAllowFailedEvent();
        }
        return _judgesProvider;
      }
    }
    #endregion

    #region method

    /// <summary>
    /// Unlike the other overloads, this returns a plain bool from the provider rather than a judge.
    /// </summary>
    public static bool That(bool aTargetBoolean) {
      return Provider.That(aTargetBoolean);
    }

    /// <summary>
    /// Receives values whose static type matches no narrower overload, such as enums or values
    /// typed as object; a bare null literal matches several reference overloads and does not
    /// compile without a cast.
    /// </summary>
    public static ObjectJudge That(object aTargetObject) {
      return Provider.That(aTargetObject);
    }

    public static CharJudge That(char aTargetChar) {
      return Provider.That(aTargetChar);
    }

    public static StringJudge That(string aTargetString) {
      return Provider.That(aTargetString);
    }

    /// <summary>
    /// Each integral and floating overload from here to decimal yields a NumberJudge, so all
    /// numeric kinds share one judge type.
    /// </summary>
    public static NumberJudge That(byte aTargetNumber) {
      return Provider.That(aTargetNumber);
    }

    public static NumberJudge That(sbyte aTargetNumber) {
      return Provider.That(aTargetNumber);
    }

    public static NumberJudge That(short aTargetNumber) {
      return Provider.That(aTargetNumber);
    }

    public static NumberJudge That(int aTargetNumber) {
      return Provider.That(aTargetNumber);
    }

    public static NumberJudge That(long aTargetNumber) {
      return Provider.That(aTargetNumber);
    }

    public static NumberJudge That(ushort aTargetNumber) {
      return Provider.That(aTargetNumber);
    }

    public static NumberJudge That(uint aTargetNumber) {
      return Provider.That(aTargetNumber);
    }

    public static NumberJudge That(ulong aTargetNumber) {
      return Provider.That(aTargetNumber);
    }

    public static NumberJudge That(float aTargetNumber) {
      return Provider.That(aTargetNumber);
    }

    public static NumberJudge That(double aTargetNumber) {
      return Provider.That(aTargetNumber);
    }

    public static NumberJudge That(decimal aTargetNumber) {
      return Provider.That(aTargetNumber);
    }

    public static DateTimeJudge That(DateTime aTargetDateTime) {
      return Provider.That(aTargetDateTime);
    }

    public static TypeJudge That(Type aTargetType) {
      return Provider.That(aTargetType);
    }

    public static ListJudge That(IEnumerable aTargetList) {
      return Provider.That(aTargetList);
    }

    public static ArrayJudge That(Array aTargetType) {
      return Provider.That(aTargetType);
    }

    public static FileSystemInfoJudge That(FileSystemInfo aTargetInfo) {
      return Provider.That(aTargetInfo);
    }

    public static PointJudge That(Point aTargetPoint) {
      return Provider.That(aTargetPoint);
    }

    public static PointJudge That(PointF aTargetPoint) {
      return Provider.That(aTargetPoint);
    }

    public static SizeJudge That(Size aTargetSize) {
      return Provider.That(aTargetSize);
    }

    public static SizeJudge That(SizeF aTargetSize) {
      return Provider.That(aTargetSize);
    }

    public static RectangleJudge That(Rectangle aTargetRectangle) {
      return Provider.That(aTargetRectangle);
    }

    public static RectangleJudge That(RectangleF aTargetRectangle) {
      return Provider.That(aTargetRectangle);
    }

    public static ColorJudge That(Color aTargetColor) {
      return Provider.That(aTargetColor);
    }

    public static BitmapJudge That(Bitmap aTargetBitmap) {
      return Provider.That(aTargetBitmap);
    }

    /// <summary>
    /// Takes object, so a value typed only as object can still be judged as a list through the
    /// provider's ThatList.
    /// </summary>
    public static ListJudge ThatList(object aTargetListObject) {
      return Provider.ThatList(aTargetListObject);
    }

    /// <summary>
    /// Takes no target; the provider builds the EnvironmentInfoJudge itself.
    /// </summary>
    public static EnvironmentInfoJudge ThatEnvironment() {
      return Provider.ThatEnvironment();
    }
    #endregion
  }
}
