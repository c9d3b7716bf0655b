/*
 * Checks single behaviours of Judges and Asserts: date bounds, ordering, Size signs, interface
 * inheritance, message indentation, exponent-form numbers and whole-text wildcards. Judges calls
 * return a bool for NUnit to compare, while Asserts calls throw when the condition fails.
 */
using System;
using System.Collections;
using System.Drawing;
using NUnit.Framework;
using Velvotec.Assertions;

namespace Velvotec.Tests.Assertions
{
    /// <summary>
    /// The slips mended in 001: each case failed or threw before.
    /// </summary>
    [TestFixture]
    public class SlipTests
    {
        /// <summary>
        /// Day 1 equals start and day 3 equals end, so only the inclusive check holds. IsInThe gets
        /// end before start and must still be true.
        /// </summary>
        [TestCase(1, false, true)]
        [TestCase(3, false, true)]
        public void DuringIsExclusiveAndInTheInclusive(int aDay, bool isDuring, bool isInThe)
        {
            var start = new DateTime(2020, 1, 1);
            var end = new DateTime(2020, 1, 3);
            var day = new DateTime(2020, 1, aDay);
            Assert.AreEqual(isDuring, Judges.That(day).IsDuring(start, end));
            Assert.AreEqual(isInThe, Judges.That(day).IsInThe(end, start));
        }

        [Test]
        public void FrontIsBeforeAndBackIsAfter()
        {
            var early = new DateTime(2020, 1, 1);
            var late = new DateTime(2020, 1, 2);
            Asserts.That(early, "early").IsFront(late);
            Asserts.That(late, "late").IsBack(early);
            AssertsTests.Fails(() => Asserts.That(late, "late").IsFront(early), "late");
        }

        [TestCase(-1, -2, true)]
        public void NotGreaterThanMinusAndContainsNegative(int aWidth, int aHeight, bool expected)
        {
            // With -1 and -2 both sides are below zero, so IsNotGreaterThanMinus and
            // ContainsNegative must both be true.
            Assert.AreEqual(expected, Judges.That(new Size(aWidth, aHeight)).WidthAndHeight.IsNotGreaterThanMinus);
            Assert.AreEqual(expected, Judges.That(new Size(aWidth, aHeight)).WidthAndHeight.ContainsNegative);
        }

        [Test]
        public void InterfaceInheritance()
        {
            // IList only extends ICollection as an interface, so interface inheritance must count
            // as inheritance.
            Assert.IsTrue(Judges.That(typeof(IList)).IsInheritedOrEqualTo(typeof(ICollection)));
            Assert.IsTrue(Judges.That(typeof(IList)).IsNotInheritedOrEqualTo(typeof(string)));
        }

        [Test]
        public void IndentsEveryLineBreak()
        {
            var e = Assert.Throws<AssertionProhibitedCodeAreaException>(() => Asserts.Fail("a\rb\nc\r\nd"));
            // Each of \r, \n and \r\n starts a line indented by four spaces. \r\n counts as one
            // break, so no empty indented line appears between c and d.
            StringAssert.Contains("    a\r    b\n    c\r\n    d", e.Message);
        }

        /// <summary>
        /// Both values are positive and print in exponent form, so IsNegative must fail and still
        /// build its message.
        /// </summary>
        [TestCase(1E-07)]
        [TestCase(1E+20)]
        public void ExponentDoubleInMessage(double aNumber)
        {
            AssertsTests.Fails(() => Asserts.That(aNumber, "d").IsNegative(), "d");
        }

        /// <summary>
        /// The match must span the whole text, so a trailing .bak or def makes it false.
        /// </summary>
        [TestCase("a.txt", "*.txt", true)]
        [TestCase("a.txt.bak", "*.txt", false)]
        [TestCase("abcdef", "abc", false)]
        public void WildCardMatchesWholeText(string aText, string aPattern, bool expected)
        {
            Assert.AreEqual(expected, Judges.That(aText).Matches(aPattern));
        }
    }
}
