/*
 * Checks single behaviours of Velvotec.Libraries on the paths its jobs use: seeding, file text and
 * its encoding, tree and matrix events, assembly loading, percentages and random ordering.
 * TemporaryFolderTests gives each test a fresh Folder and the Write helper, which the file-based
 * tests use.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using NUnit.Framework;
using Velvotec.Libraries;
using Velvotec.Libraries.Mathematics;
using Velvotec.Libraries.Reflections;
using Velvotec.Libraries.Table;
using Velvotec.Libraries.Tree;
using File = Velvotec.Libraries.IO.File;
using FileInfo = System.IO.FileInfo;
using Path = System.IO.Path;
using EncodingProvider = Velvotec.Libraries.Text.EncodingProvider;

namespace Velvotec.Tests.Libraries
{
    /// <summary>
    /// The slips mended in Velvotec.Libraries, each on the path of a job.
    /// </summary>
    [TestFixture]
    public class LibrariesSlipTests : TemporaryFolderTests
    {
        [Test]
        public void MersenneTwisterUsesADoubleSeed()
        {
            // The seeds differ only as doubles, so equal first draws would mean the double seed
            // had no effect.
            Assert.AreNotEqual(new MersenneTwisterRandom(1d).Next(), new MersenneTwisterRandom(2d).Next());
        }

        [Test]
        public void FileTextReadsEveryByteAndUsesTheEncodingSet()
        {
            // A one-byte file without a byte order mark must be read back whole.
            Assert.AreEqual("a", new File(Write("one.txt", "a", new UTF8Encoding(false))).Text);

            var file = new File(Write("set.txt", "abc", new UTF8Encoding(false)));
            // Once TextEncoding is set, writing uses code page 932 with no byte order mark, as the
            // byte comparison shows, and reading decodes with it too.
            file.TextEncoding = EncodingProvider.ShiftJis;
            file.Text = "日本語";
            CollectionAssert.AreEqual(Encoding.GetEncoding(932).GetBytes("日本語"), System.IO.File.ReadAllBytes(file.FullName));
            Assert.AreEqual("日本語", file.Text);
        }

        [Test]
        public void TreeModelRaisesNameChanged()
        {
            var model = new TreeModel<int>();
            string newName = null;
            model.NameChanged += (sender, e) => newName = e.NewValue;
            model.Name = "numbers";
            Assert.AreEqual("numbers", newName);
        }

        [Test]
        public void MatrixVisitorNeighboursAndWrapping()
        {
            // The array has 2 rows of 3, with X as the column and Y as the row. After ToRight the
            // point is (1, 0): left is 1, right is 3 and below is 5. Upper throws because row 0
            // has nothing above it.
            var visitor = new MatrixVisitor<int>(new[,] { { 1, 2, 3 }, { 4, 5, 6 } });
            visitor.ToRight();
            Assert.AreEqual(new[] { 1, 3, 5 }, new[] { visitor.Left, visitor.Right, visitor.Bottom });
            Assert.Throws<InvalidOperationException>(() => { int upper = visitor.Upper; });
            Assert.IsFalse(visitor.IsLowerEnd);
            Point[] changed = null;
            visitor.PointChanged += (sender, anOldPoint, aNewPoint) => changed = new[] { anOldPoint, aNewPoint };
            visitor.ToLower();
            Assert.AreEqual(new[] { new Point(1, 0), new Point(1, 1) }, changed);

            visitor.CanLoopMoving = true;
            // With looping on, X = -1 wraps to the last column, 3 - 1 = 2.
            visitor.X = -1;
            Assert.AreEqual(2, visitor.X);
        }

        [Test]
        public void ReflectUtilityUsesAssemblyFilesAndLoadsOnlyDotNetDlls()
        {
            var assembly = typeof(File).Assembly;
            Assert.AreEqual(assembly.Location, ReflectUtility.GetFileInfo(assembly).FullName);
            Assert.IsNotEmpty(ReflectUtility.GetCurrentAssemblies());

            // The copied library is a managed assembly and native.dll holds plain text. Single()
            // shows that the text file is skipped rather than loaded or thrown on, by both
            // loaders.
            System.IO.File.Copy(assembly.Location, Path.Combine(Folder, "Velvotec.Libraries.dll"));
            Write("native.dll", "not an assembly", Encoding.ASCII);
            var loaded = ReflectUtility.GetAllAssemblies(new System.IO.DirectoryInfo(Folder));
            Assert.AreEqual("Velvotec.Libraries", loaded.Single().GetName().Name);
            Assert.AreEqual("Velvotec.Libraries", ReflectUtility.GetAssemblies(new System.IO.DirectoryInfo(Folder)).Single().GetName().Name);
            // The UI library's own LayoutEngine is abstract; its three engines are made.
            System.IO.File.Copy(typeof(Velvotec.Libraries.UI.ControlUtility).Assembly.Location, Path.Combine(Folder, "Velvotec.Libraries.UI.dll"));
            Assert.AreEqual(3, ReflectUtility.CreateConcreteInstances<System.Windows.Forms.Layout.LayoutEngine>(Folder).Count);
        }

        /// <summary>
        /// The first commit's rules, with JScript's conversion: truncated, 0 for an infinite ratio.
        /// </summary>
        [Test]
        public void PercentageWithoutJScript()
        {
            // Arguments are the whole, then the part. 1 of 3 is 33.3, truncated to 33. 3 of 8 is
            // 37.5, truncated to 37. 15 of 10 is 150 and is not capped.
            Assert.AreEqual(new[] { 33, 66, 37, 0, 100, 100, 150 }, new[] { MathUtility.GetPercentage(3, 1), MathUtility.GetPercentage(3, 2), MathUtility.GetPercentage(8, 3), MathUtility.GetPercentage(0, 5), MathUtility.GetPercentage(0, 0), MathUtility.GetPercentage(5, 5), MathUtility.GetPercentage(10, 15) });
            // The third argument true caps the 150 at 100.
            Assert.AreEqual(100, MathUtility.GetPercentage(10, 15, true));
        }

        [Test]
        public void RandomComparerShuffles()
        {
            var sorted = Enumerable.Range(1, 16).ToArray();
            var orders = Enumerable.Range(0, 10).Select(i =>
            {
                var array = Enumerable.Range(1, 16).ToArray();
                Array.Sort(array, new Velvotec.Libraries.Collections.RandomComparer<int>());
                return array;
            }).ToList();
            // A random comparer may leave an order sorted by chance, so one mixed order among ten
            // sorts is enough. Requiring every sort to be mixed would fail now and then with no
            // change in the code.
            Assert.That(orders.Where(anOrder => !anOrder.SequenceEqual(sorted) && !anOrder.SequenceEqual(Enumerable.Reverse(sorted))), Is.Not.Empty);
        }
    }
}
