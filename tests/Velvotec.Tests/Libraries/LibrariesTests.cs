/*
 * Exercises Velvotec.Libraries with one test per job, each against real files.
 * TemporaryFolderTests makes a fresh, uniquely named Folder before every test and deletes it with
 * its contents afterwards. Its Write helper puts a text file there in a given encoding and returns
 * the path. Tests that change process-wide state, such as the current directory or Drive's static
 * events and scan, put it back in a finally block, so later tests see it as before.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using NUnit.Framework;
using Velvotec.Libraries;
using Velvotec.Libraries.CodeDom;
using Velvotec.Libraries.Collections;
using Velvotec.Libraries.Data;
using Velvotec.Libraries.Environments;
using Velvotec.Libraries.IO;
using Velvotec.Libraries.Mathematics;
using Velvotec.Libraries.Media;
using Velvotec.Libraries.Runtimes.Serialization;
using Velvotec.Libraries.Table;
using Velvotec.Libraries.Text;
using Velvotec.Libraries.Threading;
using Velvotec.Libraries.Tree;
using Directory = Velvotec.Libraries.IO.Directory;
using File = Velvotec.Libraries.IO.File;
using FileInfo = System.IO.FileInfo;
using Path = System.IO.Path;
using EncodingProvider = Velvotec.Libraries.Text.EncodingProvider;

namespace Velvotec.Tests.Libraries
{
    /// <summary>
    /// A temporary folder of its own for each test. Paths are joined with "\" by the library, so
    /// the tests run with MONO_IOMAP=all.
    /// </summary>
    public abstract class TemporaryFolderTests
    {
        protected string Folder;

        [SetUp]
        public void CreateFolder()
        {
            // A GUID in the name keeps folders of other runs from colliding.
            Folder = Path.Combine(Path.GetTempPath(), "velvotec-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(Folder);
        }

        [TearDown]
        public void DeleteFolder()
        {
            // The delete is recursive, so whatever the test left inside goes with the folder.
            System.IO.Directory.Delete(Folder, true);
        }

        /// <summary>
        /// Writes aText to Folder/aName. anEncoding decides the bytes and whether a byte order mark
        /// comes first.
        /// </summary>
        protected string Write(string aName, string aText, Encoding anEncoding)
        {
            string path = Path.Combine(Folder, aName);
            System.IO.File.WriteAllText(path, aText, anEncoding);
            return path;
        }
    }

    /// <summary>
    /// One test a job of Velvotec.Libraries.
    /// </summary>
    [TestFixture]
    public class LibrariesTests : TemporaryFolderTests
    {
        [Test]
        public void FileAndDirectoryOperations()
        {
            var sub = new Directory(Path.Combine(Folder, "sub"));
            sub.Create();
            var file = new File(Path.Combine(sub.FullName, "a.txt"));
            file.Create();
            file.Text = "hello";
            Assert.AreEqual("hello", file.Text);
            // A new file's text is UTF-8 with its byte order mark.
            Assert.AreEqual("86c56c004b157e0e2b43d9561bada3b5", file.GetMD5());

            // Setting Extension renames the file on disk to a.log. NameOnly is the name without
            // its extension.
            file.Extension = "log";
            Assert.AreEqual("a", file.NameOnly);
            // CopyTo takes a destination folder and returns the copy, Folder/a.log, with the same
            // text.
            var copy = (File)file.CopyTo(Folder);
            Assert.AreEqual("hello", copy.Text);
            // b.log is first renamed inside sub, then moved into the folder named moved, which did
            // not exist before.
            file.Name = "b.log";
            file.MoveTo(Path.Combine(Folder, "moved"));
            Assert.IsTrue(System.IO.File.Exists(Path.Combine(Folder, "moved", "b.log")));

            var top = new Directory(Folder);
            // Only direct children are listed, so sub appears even though it is now empty.
            // AllSubFiles goes down into moved and finds b.log.
            CollectionAssert.AreEquivalent(new[] { "a.log", "moved", "sub" }, top.SubElements.Select(anElement => anElement.Name));
            Assert.IsTrue(top.SubElements.Find(anElement => anElement.Name == "moved").IsDirectory);
            CollectionAssert.AreEquivalent(new[] { "a.log", "b.log" }, top.AllSubFiles.Select(aFile => aFile.Name));
            // The shortcut is saved beside the copy as a.lnk. Read back through the Shortcut
            // conversion, its target is the copy.
            Shortcut link = copy.CreateShortcut();
            link.Arguments = "/auto";
            link.Save();
            Assert.AreEqual(copy.FullName, ((Shortcut)new File(Path.Combine(Folder, "a.lnk"))).TargetFile.FullName);
            // A File converts from a path string, and it equals and hashes like another File with
            // the same path.
            Assert.AreEqual(copy, (File)copy.FullName);
            Assert.AreEqual(copy.GetHashCode(), new File(copy.FullName).GetHashCode());
            // a.log exists, so the first free name inserts ( 1 ) before the extension.
            Assert.AreEqual(Path.Combine(Folder, "a ( 1 ).log"), File.GetUniquePath(copy.FullName));
            Assert.AreEqual(Folder, (string)top);
        }

        /// <summary>
        /// Gives the key size a default of 1. A store without a saved file starts with it, and
        /// RestoreAll goes back to it.
        /// </summary>
        private class DefaultSettings : RestorableDictionary<string>
        {
            public DefaultSettings(FileInfo aFileInfo) : base(aFileInfo) { }

            protected override System.Collections.Generic.Dictionary<string, object> DefaultDictionary
            {
                get { return new System.Collections.Generic.Dictionary<string, object> { { "size", 1 } }; }
            }
        }

        [Test]
        public void SettingsStoreSaveAndLoad()
        {
            var fileInfo = new FileInfo(Path.Combine(Folder, "setting.dat"));
            var store = new StoragebleDictionary<string>(fileInfo);
            // List here is the library's own collection. This file spells out
            // System.Collections.Generic in full wherever it means that one.
            store["extensions"] = new List<string>(new[] { "jpg", "avi" });
            store["location"] = new Point(3, 4);
            // A File with a relative path must still equal the original after the save and load.
            store["alarm"] = new File("alarm.wav");
            store.Save();

            var loaded = new StoragebleDictionary<string>(fileInfo);
            CollectionAssert.AreEqual(new[] { "jpg", "avi" }, (List<string>)loaded["extensions"]);
            Assert.AreEqual(new Point(3, 4), loaded["location"]);
            Assert.AreEqual(store["alarm"], loaded["alarm"]);

            // defaults.dat does not exist yet, so the value comes from DefaultDictionary.
            var defaults = new DefaultSettings(new FileInfo(Path.Combine(Folder, "defaults.dat")));
            Assert.AreEqual(1, defaults["size"]);
            defaults["size"] = 2;
            defaults.Save();
            var restored = new DefaultSettings(new FileInfo(Path.Combine(Folder, "defaults.dat")));
            Assert.AreEqual(2, restored["size"]);
            // RestoreAll drops the saved 2 in favour of the default 1.
            restored.RestoreAll();
            Assert.AreEqual(1, restored["size"]);
        }

        [Test]
        public void ListRaisesItsEventsOnEveryChange()
        {
            var list = new List<string>();
            var log = new System.Collections.Generic.List<string>();
            list.ItemInserted += (sender, e) => log.Add("+" + e.Item);
            list.ItemRemoved += (sender, e) => log.Add("-" + e.Item);
            list.Add("a");
            list.Insert(0, "b");
            // Setting an index replaces the item: a is reported removed before c is reported
            // inserted.
            list[1] = "c";
            list.Remove("b");
            list.Add("d");
            list.RemoveAt(0);
            list.Clear();
            // The list goes [a], [b, a], [b, c], [c], [c, d], [d], [], and Clear reports the one
            // remaining item, d.
            CollectionAssert.AreEqual(new[] { "+a", "+b", "-a", "+c", "-b", "+d", "-c", "-d" }, log);

            // With events off, Add still works but raises nothing, so the log stays at 8.
            list.IsEnabledEvent = false;
            list.Add("x");
            Assert.AreEqual(8, log.Count);
        }

        [Test]
        public void TextTools()
        {
            var line = new TextLineModel("abc");
            line.Add('d');
            Assert.AreEqual("abcd", line.Text);
            line.Text = "xy";
            Assert.AreEqual(2, line.Count);

            // Unlike a whole-text match, this predicator finds a*c inside xABCx and ignores case.
            Assert.IsTrue(new WildCardPredicator("a*c").IsMatch("xABCx"));
            // ? stands for exactly one character, and getting from a to d in abcd takes two.
            Assert.IsFalse(new WildCardPredicator("a?d").IsMatch("abcd"));
            var google = new GoogleSearchSyntaxPredicator("apple -banana");
            Assert.IsTrue(google.IsMatch("apple pie"));
            Assert.IsFalse(google.IsMatch("apple banana"));
            var either = new GoogleSearchSyntaxPredicator("apple OR cherry");
            Assert.IsTrue(either.IsMatch("cherry pie"));
            // sherry holds all of cherry except its first letter, so a match here would mean only
            // part of the operand was compared.
            Assert.IsFalse(either.IsMatch("sherry"), "the whole right operand");

            var tokenizer = new StringTokenizer("a b c");
            Assert.AreEqual(3, tokenizer.Count);
            Assert.AreEqual("b", tokenizer[1]);
            var selector = new TextSelector("<a>1</a>");
            // The tags are not in the text, and after the move IsContains must not find 1 even
            // though the text holds it.
            selector.MovePositionByKeyword("<b>", "</b>");
            Assert.IsFalse(selector.IsContains("1"));
            var visitor = new CharacterVisitor("abc def");
            // MoveTo stops on the space: CurrentText starts at the space and CurrentBackText holds
            // what came before it.
            visitor.MoveTo(' ');
            Assert.AreEqual(" def", visitor.CurrentText);
            Assert.AreEqual("abc", visitor.CurrentBackText);

            var document = new System.Xml.XmlDocument();
            document.LoadXml("<a><b>1</b></a>");
            Assert.AreEqual("<b>1</b>", new XmlNodeStringCreator().Create(document.DocumentElement.FirstChild));
        }

        [Test]
        public void TreeModelBuildsSortsFindsAndCopies()
        {
            var model = new TreeModel<string>();
            var inserted = new System.Collections.Generic.List<string>();
            model.ElementInserted += (sender, e) => inserted.Add(e.Element.FullPath);
            var root = new TreeElement<string>("root");
            model.Add(root);
            root.Add(new TreeElement<string>("b"));
            root.Add(new TreeElement<string>("a", TreeElementKind.File));
            root.ChildElements["b"].Add(new TreeElement<string>("c"));
            // Insert events arrive in the order the elements were added, and FullPath joins the
            // names with /.
            CollectionAssert.AreEqual(new[] { "root", "root/b", "root/a", "root/b/c" }, inserted);
            // Enumeration is depth first, so c follows its parent b before b's sibling a is
            // reached.
            CollectionAssert.AreEqual(new[] { "root", "root/b", "root/b/c", "root/a" }, model.Select(anElement => anElement.FullPath));
            Assert.AreEqual("root/b/c", model.FindAll("*/c").Single().FullPath);

            model.SortAll();
            CollectionAssert.AreEqual(new[] { "root/a", "root/b" }, root.ChildElements.Select(anElement => anElement.FullPath));
            // A link to c goes under root, which with root, a, b and c makes 5 structure elements.
            root.Add(root.ChildElements["b"].ChildElements["c"].CreateLinkElement());
            Assert.AreEqual(5, model.StructureElementCount);

            // The clone must print the same as the model, with each child indented four spaces on
            // its own line. It must also keep the link's kind at root/c.
            var copy = (TreeModel<string>)model.Clone();
            Assert.AreEqual(model.ToString(), copy.ToString());
            StringAssert.Contains("root" + Environment.NewLine + "    a", copy.ToString());
            Assert.AreEqual(TreeElementKind.Link, copy.Find(anElement => anElement.FullPath == "root/c").Kind);

            // The root node holds three nodes (a, b and the link), and its Tag is the root element
            // itself.
            var view = model.CreateTreeView();
            Assert.AreEqual(3, view.Nodes[0].Nodes.Count);
            Assert.AreSame(root, view.Nodes[0].Tag);
        }

        [Test]
        public void TableModelReadsAndWritesTheSameCells()
        {
            // The first row and the first column hold names, so the cells form a 2 by 2 table.
            var table = new TableModel<string>(new[,] { { "", "c1", "c2" }, { "r1", "a", "b" }, { "r2", "c", "d" } });
            Assert.AreEqual(new Size(2, 2), table.Size);
            // Indexing is column, then row: [1, 0] is column c2, row r1, value b, which sits at
            // the right end of the top row.
            var cell = table[1, 0];
            Assert.AreEqual("b", cell.Value);
            Assert.AreEqual("c2", cell.Column.Name);
            Assert.AreEqual("r1", cell.Row.Name);
            Assert.AreEqual("a", cell.LeftSell.Value);
            Assert.AreEqual("d", cell.LowerSell.Value);
            Assert.IsTrue(cell.IsRightEnd && cell.IsUpper);

            // Assigning a cell puts its value b at column 0, row 1. The indexer and GetValueOf
            // both read it back there.
            table[0, 1] = cell;
            Assert.AreEqual("b", table[0, 1].Value);
            Assert.AreEqual("b", table.GetValueOf(0, 1));
        }

        [Test]
        public void ProcessorPoolRunsQueuedActions()
        {
            // A pool of 2 gets three processors. The countdown is set only after three Completed
            // events, and the 10 s wait keeps a hang from stalling the run.
            var pool = new AsynchronousProcessorPool(2);
            var done = new CountdownEvent(3);
            var processors = Enumerable.Range(1, 3).Select(aNumber => new AsynchronousProcessor(aNumber, anArgument =>
            {
                // A target of 2 with 1 done gives 1 / 2 = 50 %, which CompletedPercentage shows.
                // The result is the argument times 10.
                anArgument.ProgressTargetCount = 2;
                anArgument.ProgressCurrentCount = 1;
                anArgument.ResultObject = (int)anArgument.ArgumentObject * 10;
            })).ToArray();
            foreach (var processor in processors)
            {
                processor.Completed += (sender, e) => done.Signal();
                pool.Queue(processor);
            }
            Assert.IsTrue(done.Wait(10000));
            CollectionAssert.AreEqual(new[] { 10, 20, 30 }, processors.Select(aProcessor => aProcessor.ResultObject));
            Assert.AreEqual(50, processors[0].CompletedPercentage);

            var again = new AsynchronousProcessor(1, anArgument => anArgument.ResultObject = anArgument.ArgumentObject);
            var ran = new ManualResetEventSlim();
            again.Completed += (sender, e) => ran.Set();
            // Setting ArgumentObject after construction replaces the 1, so Start, run without a
            // pool, must yield 2.
            again.ArgumentObject = 2;
            again.Start();
            Assert.IsTrue(ran.Wait(10000));
            Assert.AreEqual(2, again.ResultObject);
        }

        [Test]
        public void CryptorsRoundTrip()
        {
            Assert.AreEqual("日本語 text", Velvotec.Libraries.Cryptography.Cryptor.Decrypt(Velvotec.Libraries.Cryptography.Cryptor.Encrypt("日本語 text")));
            string encrypted = Velvotec.Libraries.Data.Cryptor.Encrypt("abc");
            Assert.AreNotEqual("abc", encrypted);
            Assert.AreEqual("abc", Velvotec.Libraries.Data.Cryptor.Decrypt(encrypted));
        }

        [Test]
        public void ActivatorStaysUnactivatedWithAWrongKey()
        {
            // Activate.dat is read from the current directory, so the test points it at Folder.
            // Because that setting is process-wide, finally puts it back.
            string currentDirectory = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = Folder;
                // The file holds a mail line and a key line that is not accepted. The check must
                // leave the state unactivated and the mail address empty.
                Write("Activate.dat", "user@example.com\r\nAAAAAAAAAAAAAAAAAAAAAA==\r\n", Encoding.UTF8);
                Velvotec.Libraries.Cryptography.Activations.Activator.CheckActivateDatFile();
                Assert.IsFalse(Velvotec.Libraries.Cryptography.Activations.Activator.IsActivated);
                Assert.AreEqual("", Velvotec.Libraries.Cryptography.Activations.Activator.MailAddress);
            }
            finally
            {
                Environment.CurrentDirectory = currentDirectory;
            }
        }

        [Test]
        public void MersenneTwisterIsDeterminedBySeed()
        {
            // The same seed must give the same five draws below 1000, and a different seed a
            // different sequence.
            Func<int, int[]> draw = aSeed => { var random = new MersenneTwisterRandom(aSeed); return Enumerable.Range(0, 5).Select(i => random.Next(1000)).ToArray(); };
            CollectionAssert.AreEqual(draw(42), draw(42));
            CollectionAssert.AreNotEqual(draw(42), draw(43));
        }

        [Test]
        public void EncodingIsDetected()
        {
            string japanese = "これは日本語のテキストです。文字コードを判定します。";
            // Shift_JIS text is written with no byte order mark, so code page 932 must be inferred
            // from the bytes alone. File.Text must then decode the text with it.
            string shiftJis = Write("sjis.txt", japanese, Encoding.GetEncoding(932));
            Assert.AreEqual(932, EncodingProvider.GetEncoding(new FileInfo(shiftJis)).CodePage);
            Assert.AreEqual(japanese, new File(shiftJis).Text);
            // Encoding.UTF8 writes a byte order mark before the text.
            Assert.AreEqual(65001, EncodingProvider.GetEncoding(new FileInfo(Write("utf8.txt", japanese, Encoding.UTF8))).CodePage);
        }

        [Test]
        public void SerializationToFiles()
        {
            File binary = new Point(1, 2).SerializeToTemporaryFileByBinary();
            Assert.AreEqual(new Point(1, 2), binary.Deserialize());
            // The file is deleted here because the teardown removes only Folder.
            binary.Delete();

            string soap = Path.Combine(Folder, "point.xml");
            new Point(3, 4).SerializeBySoap(soap);
            // The SOAP output is read back as an XmlDocument and rebuilt into an equal Point.
            Assert.AreEqual(new Point(3, 4), XmlSerializeUtility.CreateInstanceFromSoapXml(new File(soap).CreateXmlDocument()));
        }

        [Test]
        public void InternetShortCutUrl()
        {
            var shortcut = new InternetShortCut(Write("site.url", "[InternetShortcut]\r\nURL=http://a.example/\r\n", Encoding.ASCII));
            Assert.AreEqual("http://a.example/", shortcut.Url);
            shortcut.Url = "http://b.example/";
            Assert.AreEqual("http://b.example/", new InternetShortCut(shortcut.FullName).Url);
            shortcut.Url = "http://c.example/";
            shortcut.Url = "http://d.example/";
            // After two more sets the file still has two lines, so the URL line is replaced rather
            // than added to.
            Assert.AreEqual(new[] { "[InternetShortcut]", "URL=http://d.example/" }, System.IO.File.ReadAllLines(shortcut.FullName));
        }

        /// <summary>
        /// A loop-mounted image (where this machine lets one be made) raises Inserted, and Removed
        /// with its own mount point once unmounted.
        /// </summary>
        [Test]
        public void DriveNamesTheRemovedDrive()
        {
            string image = Path.Combine(Folder, "card.img"), mountPoint = Path.Combine(Folder, "card");
            System.IO.Directory.CreateDirectory(mountPoint);
            // The image is 8 << 20 = 8,388,608 bytes, which mkfs.ext4 formats for the loop mount.
            System.IO.File.WriteAllBytes(image, new byte[8 << 20]);
            Func<string, string, bool> run = (aCommand, anArguments) =>
            {
                var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(aCommand, anArguments) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
                process.WaitForExit();
                return process.ExitCode == 0;
            };
            string inserted = null, removed = null;
            EventHandler<DriveEventArgs> onInserted = (_, anArgument) => inserted = anArgument.DriveInfo.Name;
            EventHandler<DriveEventArgs> onRemoved = (_, anArgument) => removed = anArgument.DriveInfo.Name;
            // Drive's interval, events and scan are static, so the handlers are removed and the
            // scan stopped in finally. A 100 ms interval keeps the waits short.
            Drive.ScanIntervalMillsecond = 100;
            Drive.Inserted += onInserted;
            Drive.Removed += onRemoved;
            Drive.StartScanForEvent();
            try
            {
                // Gives the scan time to see the drives already present before the mount.
                Thread.Sleep(500);
                // If either command fails, the test is ignored. Assert.Ignore throws, so finally
                // still stops the scan.
                if (!run("mkfs.ext4", "-q \"" + image + "\"") || !run("mount", "-o loop \"" + image + "\" \"" + mountPoint + "\""))
                    Assert.Ignore("no loop mount here");
                // Polls for up to 50 × 100 ms = 5 s for each event.
                for (int i = 0; i < 50 && inserted == null; i++) Thread.Sleep(100);
                run("umount", "\"" + mountPoint + "\"");
                for (int i = 0; i < 50 && removed == null; i++) Thread.Sleep(100);
            }
            finally
            {
                Drive.StopScanForEvent();
                Drive.Inserted -= onInserted;
                Drive.Removed -= onRemoved;
            }
            Assert.AreEqual(mountPoint, inserted);
            Assert.AreEqual(mountPoint, removed);
        }

        [Test]
        public void CSharpSourceIsCompiled()
        {
            // The type exists only in the compiled assembly, so it is created by name and called
            // through reflection.
            var assembly = new CSharpCodeCompiler().Compile("public class Answer { public int Get() { return 42; } }");
            var answer = assembly.CreateInstance("Answer");
            Assert.AreEqual(42, answer.GetType().GetMethod("Get").Invoke(answer, null));
        }

        [Test]
        public void TimeCountsAndSoundPlays()
        {
            double start = Time.MillisecondsCount;
            Thread.Sleep(50);
            // Sleep is inexact, so 40 to 1000 ms is accepted for a 50 ms sleep.
            Assert.That(Time.MillisecondsCount - start, Is.InRange(40d, 1000d));

            // A 8 kHz, 8-bit mono WAV of 0.1 s.
            byte[] header = new byte[44];
            Encoding.ASCII.GetBytes("RIFF").CopyTo(header, 0);
            // The RIFF size is the file length minus 8: the 36 header bytes after this field plus
            // 800 data bytes.
            BitConverter.GetBytes(36 + 800).CopyTo(header, 4);
            Encoding.ASCII.GetBytes("WAVEfmt ").CopyTo(header, 8);
            // The fmt chunk is 16 bytes: format 1 (PCM), 1 channel, 8000 samples/s and 8000
            // bytes/s (8000 × 1 byte). Block align is 1 and each sample is 8 bits.
            BitConverter.GetBytes(16).CopyTo(header, 16);
            BitConverter.GetBytes((short)1).CopyTo(header, 20);
            BitConverter.GetBytes((short)1).CopyTo(header, 22);
            BitConverter.GetBytes(8000).CopyTo(header, 24);
            BitConverter.GetBytes(8000).CopyTo(header, 28);
            BitConverter.GetBytes((short)1).CopyTo(header, 32);
            BitConverter.GetBytes((short)8).CopyTo(header, 34);
            Encoding.ASCII.GetBytes("data").CopyTo(header, 36);
            // 800 data bytes at 8000 bytes/s last 0.1 s.
            BitConverter.GetBytes(800).CopyTo(header, 40);
            string wave = Path.Combine(Folder, "a.wav");
            System.IO.File.WriteAllBytes(wave, header.Concat(new byte[800]).ToArray());
            start = Time.MillisecondsCount;
            // Play must block until the sound ends, so at least 90 of its 100 ms must pass.
            new Sound(new FileInfo(wave)).Play();
            Assert.That(Time.MillisecondsCount - start, Is.GreaterThanOrEqualTo(90d));
        }
    }
}
