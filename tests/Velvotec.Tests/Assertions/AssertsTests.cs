/*
 * Exercises the assertion library through three entry points. Asserts.That and ThatList return
 * checkers that throw AssertionFailedException when a check fails. Judges.That answers the same
 * questions as booleans. The ForArgument providers throw ArgumentException instead. Each failing
 * case goes through Fails, which returns the failure message so a test can look for more text in
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using NUnit.Framework;
using Velvotec.Assertions;

namespace Velvotec.Tests.Assertions
{
    /// <summary>
    /// One passing and one failing check a family; a failure is an AssertionFailedException whose
    /// message names the target (and the member checked).
    /// </summary>
    [TestFixture]
    public class AssertsTests
    {
        /// <summary>
        /// Assert.Throws fails the test when the check passes or throws another exception type. The
        /// exact text "target   : ", spacing included, must come before the name, so a change in
        /// the message layout breaks every failing case here.
        /// </summary>
        internal static string Fails(TestDelegate aCheck, string aTargetName)
        {
            var e = Assert.Throws<AssertionFailedException>(aCheck);
            StringAssert.Contains("target   : " + aTargetName, e.Message);
            return e.Message;
        }

        [Test]
        public void ObjectAndString()
        {
            Asserts.That((object)null, "obj").IsNull();
            Asserts.That("abc", "text").Length.Is(3);
            Fails(() => Asserts.That((object)null, "obj").IsNotNull(), "obj");
            StringAssert.Contains("contains", Fails(() => Asserts.That("abc", "text").Contains("z"), "text"));
        }

        [Test]
        public void NumberAndDateTime()
        {
            Asserts.That(5, "n").IsInThe(1, 10);
            StringAssert.Contains("7", Fails(() => Asserts.That(5, "n").IsGreaterThan(7), "n"));
            var day = new DateTime(2020, 1, 2);
            Asserts.That(day, "day").Day.Is(2);
            Fails(() => Asserts.That(day, "day").IsNot(day), "day");
            // The thread culture is switched to one that writes 1.5 as 1,5, and the finally block
            // restores it. The integer check must still fail under that formatting, and later
            // tests keep the original culture.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Fails(() => Asserts.That(1.5, "n").IsInteger(), "n");
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Test]
        public void ListAndArray()
        {
            Asserts.That(new[] { 1, 2, 3 }, "array").Contains(2);
            Asserts.That(new int[2, 2], "array").Rank.IsTwo();
            Asserts.That((IList)new List<string> { "a" }, "list").Count.Is(1);
            Asserts.ThatList(new ArrayList { "a", "b" }, "list").IsEquivalentTo(new[] { "b", "a" });
            // 5 is not among 1, 2, 3, so the check fails; its message must carry the fragment "[ 2
            // ] 3", which fits index 2 of the array holding 3.
            StringAssert.Contains("[ 2 ] 3", Fails(() => Asserts.That(new[] { 1, 2, 3 }, "array").Contains(5), "array"));
            Fails(() => Asserts.ThatList(new List<int> { 1, 1 }, "list").ItemsUnique(), "list");
        }

        [Test]
        public void SizePointRectangle()
        {
            Asserts.That(new Size(2, 3), "size").WidthAndHeightIsGreaterThanZero();
            // A member checker extends the target name with the member, so the message names
            // size.Height rather than size.
            Fails(() => Asserts.That(new Size(2, 3), "size").Height.Is(5), "size.Height");
            Asserts.That(new Point(1, 2), "point").IsContainedInThe(new Rectangle(0, 0, 5, 5));
            // X is 0, which is not greater than zero, so the failure names point.X even though Y
            // (2) would pass.
            Fails(() => Asserts.That(new Point(0, 2), "point").XAndYIsGreaterThanZero(), "point.X");
            Asserts.That(new Rectangle(0, 0, 4, 4), "rect").Contains(new Point(1, 1));
            Fails(() => Asserts.That(new RectangleF(0, 0, 4, 4), "rect").IntersectsWithNot(new RectangleF(1, 1, 1, 1)), "rect");
        }

        [Test]
        public void TypeAndFileSystemInfo()
        {
            Asserts.That(typeof(List<int>), "type").IsInheritedOrEqualTo(typeof(IList));
            Fails(() => Asserts.That(typeof(List<int>), "type").IsValueType(), "type");
            Assert.IsFalse(Judges.That(typeof(IList)).IsNotReferenceType);

            // GetTempFileName creates an empty file with the .tmp extension, and the finally block
            // removes it even when a check fails.
            string path = Path.GetTempFileName();
            try
            {
                Asserts.That(new FileInfo(path), "file").Exists();
                Asserts.That(new FileInfo(path), "file").Extension.Is(".tmp");
                Fails(() => Asserts.That(new FileInfo(path + ".none"), "file").Exists(), "file");
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Test]
        public void ColorAndBitmap()
        {
            Asserts.That(Color.FromArgb(255, 0, 0), "color").Is("r");
            Fails(() => Asserts.That(Color.Red, "color").B.Is(255), "color.B");

            // Columns 0 and 1 are red and columns 2 and 3 blue in both rows. The letter map below
            // writes this as one row per line and one letter per pixel.
            using (var bitmap = new Bitmap(4, 2))
            {
                for (int x = 0; x < 4; x++)
                    for (int y = 0; y < 2; y++)
                        bitmap.SetPixel(x, y, x < 2 ? Color.Red : Color.Blue);

                Asserts.That(bitmap, "bitmap").IsEquivalentTo("r r b b\nr r b b");
                Asserts.That(bitmap, "bitmap").IsEquivalentToRelativeLineMap(new[] { Color.Red, Color.Blue });
                Asserts.That(bitmap, "bitmap").TopRight.Is(Color.Blue);
                // The map "b r" does not match, and the failure message shows the bitmap's own
                // map, whose rows read "r r b b".
                StringAssert.Contains("r r b b", Fails(() => Asserts.That(bitmap, "bitmap").IsEquivalentToRelativeMap("b r"), "bitmap"));
                // The top right pixel is blue, so the corner check fails and the target becomes
                // bitmap.TopRight.
                Fails(() => Asserts.That(bitmap, "bitmap").CornerIs(Color.Red), "bitmap.TopRight");
            }
        }

        [Test]
        public void ForArgumentThrowsArgumentException()
        {
            foreach (var provider in new[] { Asserts.ForArgument, Expects.ForArgument })
            {
                provider.That("x", "anArgument").HasCharacter();
                // A null argument gives ArgumentException rather than AssertionFailedException,
                // and its ParamName is the target name passed to That.
                var e = Assert.Throws<ArgumentException>(() => provider.That((string)null, "anArgument").InstanceIsCreated());
                Assert.AreEqual("anArgument", e.ParamName);
            }
            Fails(() => Expects.That(false, "flag"), "flag");
        }

        [Test]
        public void JudgesAnswer()
        {
            Assert.IsTrue(Judges.That(5).IsGreaterThan(3));
            Assert.IsFalse(Judges.That("abc").StartsWith("b"));
            Assert.IsTrue(Judges.That(new[] { 1, 2 }).Rank.IsOne);
            Assert.IsFalse(Judges.That(Color.Red).IsTransparent);
        }

        [Test]
        public void EnvironmentWithoutVisualStudio()
        {
            // Run without a debugger attached, the judge answers false and the assertion fails
            // with Environment as its target.
            Assert.IsFalse(Judges.ThatEnvironment().IsDebugging);
            Fails(() => Asserts.ThatEnvironment().IsDebugging(), "Environment");
        }

        [Test]
        public void FailThrows()
        {
            var e = Assert.Throws<AssertionProhibitedCodeAreaException>(() => Asserts.Fail());
            StringAssert.Contains(ExceptionMessageProvider.UnSupportedCodeAreaMessage, e.Message);
        }
    }
}
