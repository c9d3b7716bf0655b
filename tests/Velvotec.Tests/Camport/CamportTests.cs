/*
 * Tests Camport's startup, settings file, Exif-based file naming, registration dialog and online
 * version check, each in a fresh temporary folder made in SetUp and deleted in TearDown. The
 * startup test runs the whole program through Startup.Main and steers it from a Windows Forms
 * timer. The timer's ticks step through reading the window, forwarding folders over IPC from a
 * second application domain, and closing whatever is open. StartVersionSite starts a local Python
 * HTTP server and routes the process-wide default web proxy to it, so the program's version
 * requests reach it; callers restore the proxy and stop the server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Windows.Forms;
using NUnit.Framework;
using Velvotec.Applications.Camport;
using Velvotec.Applications.Camport.Data;
using Velvotec.Applications.Camport.UI;
using Velvotec.Libraries.Cryptography.Activations;
using Velvotec.Libraries.Runtimes.Remoting;
using Velvotec.Libraries.UI.Services;
using Directory = Velvotec.Libraries.IO.Directory;
using File = Velvotec.Libraries.IO.File;

namespace Velvotec.Tests.Camport
{
    /// <summary>
    /// One test a job of Camport, run in this process under Xvfb with MONO_IOMAP=all (the program
    /// joins paths with "\"). No licence key is made: registration is tried with wrong input only.
    /// </summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class CamportTests
    {
        private string _folder;

        [SetUp]
        public void CreateFolder()
        {
            _folder = Path.Combine(Path.GetTempPath(), "camport-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(_folder);
        }

        [TearDown]
        public void DeleteFolder()
        {
            System.IO.Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Camport.exe /debugging /resetsettings folder, with the site offering a newer version: the
        /// saved settings are reset and the folder (with its DCIM) is the source also in the
        /// settings. Folders sent over IPC, as second starts send them, replace it: one during the
        /// offer, before the window exists, and one after a lease poll; the last is saved on close.
        /// </summary>
        [Test]
        public void StartupAppliesSwitchesAndTakesForwardedFolder()
        {
            // Settings are saved beforehand in the program's own folder with a destination of
            // saved. /resetsettings must discard them, so the destination shown later is the
            // default My Pictures folder instead.
            var applicationDirectory = new Directory(Path.GetDirectoryName(Manager.FilePath));
            var saved = new CamportSettingData(applicationDirectory);
            saved.DestinationFolderPath = "saved";
            saved.EnabledAutoFindFolderPath = false;
            saved.Save();
            // The expected source is built with a backslash because the program appends DCIM that
            // way, while forwarded uses Path.Combine and is expected back exactly as sent.
            System.IO.Directory.CreateDirectory(Path.Combine(_folder, "DCIM"));
            string card = _folder + @"\DCIM", early = Path.Combine(_folder, "early"), forwarded = Path.Combine(_folder, "DCIM");
            string shownSource = null, settingSource = null, shownDestination = null, earlyReceived = null, received = null;
            // step moves from 0 to 3 through the stages below, and ticks counts every tick to
            // bound the waits. Step 2 stops waiting after tick 50; from tick 60 open forms are
            // closed, and after tick 80 the main form too.
            int step = 0, ticks = 0;
            Action<string> forward = delegate(string aFolder)
            {
                // A second start sends from its own process; here from an application domain of its own.
                var secondStart = AppDomain.CreateDomain("second start", null, AppDomain.CurrentDomain.SetupInformation);
                secondStart.SetData("folder", aFolder);
                // DoCallBack runs the static SendFolder in the new domain. A static method has no
                // target object to carry across, and the folder travels as the domain data set
                // just above.
                secondStart.DoCallBack(SendFolder);
            };

            // A Windows Forms timer ticks on the UI thread every 200 ms, so its handler runs
            // inside the message loops of both Main and the offer dialog.
            var timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                var mainForm = Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f.Visible);
                var offer = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !(f is MainForm));
                ticks++;
                if (step == 0 && offer != null)
                {
                    // Read while the offer is open: by then the text box and the setting must
                    // already hold the card folder's DCIM.
                    shownSource = Manager.MainForm.SourceFolderTextBox.Text;
                    settingSource = Manager.Settings.SourceFolderPath;
                    // Forwarded while the offer still blocks startup; step 1 later checks that the
                    // window shows this folder.
                    forward(early);
                    offer.Close();
                    step = 1;
                }
                else if (step == 1 && mainForm != null && ticks > 5) // after a lease-manager poll
                {
                    // Reached only after more than 5 ticks, that is at least 1.2 s from the timer
                    // start, well past the 100 ms lease poll set below.
                    earlyReceived = mainForm.SourceFolderTextBox.Text;
                    shownDestination = mainForm.Controls.Find("myDestinationFolderPathTextBox", true)[0].Text;
                    forward(forwarded);
                    step = 2;
                }
                else if (step == 2 && mainForm != null && (mainForm.SourceFolderTextBox.Text == forwarded || ticks > 50))
                {
                    // Reached once the forwarded folder shows up or after tick 50. On timeout,
                    // received holds whatever is shown, and the assertion below fails.
                    received = mainForm.SourceFolderTextBox.Text;
                    step = 3;
                    mainForm.BeginInvoke((MethodInvoker)mainForm.Close); // the timer waits while a tick runs
                }
                else if (step == 3 || ticks > 60)
                {
                    // the donation notice on close, or anything else left open
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && (ticks > 80 || !(f is MainForm))).ToList()) form.Close();
                }
            };
            // StartVersionSite replaces the process-wide default proxy, so the old one is kept
            // here and restored in finally.
            var proxy = WebRequest.DefaultWebProxy;
            var site = StartVersionSite("99.0.0");
            timer.Start();
            // Shortens the process-wide remoting lease poll so that a poll falls within step 1's
            // wait.
            System.Runtime.Remoting.Lifetime.LifetimeServices.LeaseManagerPollTime = TimeSpan.FromMilliseconds(100);
            try
            {
                // Main returns only when the program exits, and the folder argument carries its
                // own quotes.
                Startup.Main(new[] { "/debugging", "/resetsettings", "\"" + _folder + "\"" }); // quoted, as AutoPlay may pass it
            }
            finally
            {
                // Runs even if Main throws, so the timer stops, the proxy is restored and the
                // Python process ends.
                timer.Dispose();
                WebRequest.DefaultWebProxy = proxy;
                site.Kill();
            }

            Assert.AreEqual(card, shownSource);
            Assert.AreEqual(card, settingSource);
            Assert.AreEqual(early, earlyReceived);
            // My Pictures, not saved: the reset replaced the saved settings before the window
            // showed them.
            Assert.AreEqual(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), shownDestination);
            Assert.AreEqual(forwarded, received);
            // Reloads from disk the file the program wrote on close, which holds the last
            // forwarded folder.
            saved.Load();
            Assert.AreEqual(forwarded, saved.SourceFolderPath);
            System.IO.File.Delete(Path.Combine(applicationDirectory.FullName, "setting.dat"));
        }

        private static void SendFolder()
        {
            // The client channel is registered inside the second domain. The proxy obtained next
            // then sends the folder, read back from domain data, to the message object the running
            // program publishes.
            ChannelServices.RegisterChannel(new IpcClientChannel(), false);
            ((RemoteMessage)System.Activator.GetObject(typeof(RemoteMessage), "ipc://camportdebugging/message")).Send((string)AppDomain.CurrentDomain.GetData("folder"));
        }

        /// <summary>
        /// Windows' rule for names, with the system's separator ("/" here) allowed in an existing folder:
        /// an existing folder passes, "/" in a format and ":" in a path that is no folder do not.
        /// </summary>
        [Test]
        public void ProhibitionCharactorsSpareTheSystemsSeparatorInAFolder()
        {
            Assert.IsFalse(TextFormatUtility.HasProhibitionCharactor(_folder));
            Assert.IsTrue(TextFormatUtility.HasProhibitionCharactor("yyyy/MM"));
            Assert.IsTrue(TextFormatUtility.HasProhibitionCharactor("/yyyyMMdd"));
            Assert.IsTrue(TextFormatUtility.HasProhibitionCharactor(Path.Combine(_folder, "a:b")));
        }

        [Test]
        public void SettingsRoundTrip()
        {
            var settings = new CamportSettingData(new Directory(_folder));
            settings.TargetFileExtensions.Add("png");
            settings.FileProcessingKind = FileProcessingKind.Move;
            settings.FolderSortingFormatString = "yyyy\\MM";
            settings.WindowStartLocation = new System.Drawing.Point(12, 34);
            settings.FirstUsingDateTime = new DateTime(2014, 4, 14);
            settings.Save();

            var loaded = new CamportSettingData(new Directory(_folder));
            loaded.Load();
            // The five default extensions load first in their fixed order, with png appended after
            // them; adding did not replace the defaults.
            Assert.AreEqual("avi,jpg,mp4,mov,wmv,png", string.Join(",", loaded.TargetFileExtensions));
            Assert.AreEqual(FileProcessingKind.Move, loaded.FileProcessingKind);
            Assert.AreEqual("yyyy\\MM", loaded.FolderSortingFormatString);
            Assert.AreEqual(new System.Drawing.Point(12, 34), loaded.WindowStartLocation);
            Assert.AreEqual(new DateTime(2014, 4, 14), loaded.FirstUsingDateTime);
            // Never set here, yet it loads as yyyy-MM-dd HH-mm-ss, the default.
            Assert.AreEqual("yyyy-MM-dd HH-mm-ss", loaded.FileNameFormatString);
        }

        /// <summary>
        /// A 40x30 JPEG with Exif (Canon, EOS 5D, ISO 400, taken 2014:04:14 08:09:10) names the file,
        /// in either byte order; a video file, which has no Exif, takes the file time.
        /// </summary>
        [Test]
        public void FileNameComesFromExif()
        {
            var photo = Path.Combine(_folder, "IMG_0001.JPG");
            System.IO.File.WriteAllBytes(photo, ExifPhoto);
            var video = Path.Combine(_folder, "MVI_0002.MP4");
            System.IO.File.WriteAllBytes(video, new byte[] { 0, 0, 0, 24, 102, 116, 121, 112, 109, 112, 52, 50 });
            System.IO.File.SetLastWriteTime(video, new DateTime(2015, 5, 6, 7, 8, 9));
            // Each token is filled from the photo: date and time from Exif, then maker, model,
            // pixel size as 40x30 and ISO as ISO400, as the expected names below show.
            Manager.Settings.FileNameFormatString = "yyyy-MM-dd HH-mm-ss MAKER MODEL SIZE ISO";
            Manager.Settings.EnabledToLowerExtension = true;

            Assert.AreEqual("2014-04-14 08-09-10 Canon EOS 5D 40x30 ISO400.jpg", new TargetFile(new File(photo)).formattedFileName());
            var bigEndianPhoto = Path.Combine(_folder, "IMG_0003.JPG");
            System.IO.File.WriteAllBytes(bigEndianPhoto, ExifPhotoBigEndian);
            Assert.AreEqual("2014-04-14 08-09-10 Canon EOS 5D 40x30 ISO400.jpg", new TargetFile(new File(bigEndianPhoto)).formattedFileName());
            // Only the date prefix is checked for the video, which has no Exif to supply maker,
            // model, size or ISO.
            StringAssert.StartsWith("2015-05-06 07-08-09 ", new TargetFile(new File(video)).formattedFileName());
        }

        /// <summary>The JPEG of FileNameComesFromExif (also written by CamportImportTests).</summary>
        internal static readonly byte[] ExifPhoto = Convert.FromBase64String(
                "/9j/4QCSRXhpZgAASUkqAAgAAAADAA8BAgAGAAAAMgAAABABAgAHAAAAOAAAAGmHBAABAAAAQAAAAAAAAABDYW5vbgBFT1MgNUQAAAQAJ4gDAAEAAACQAQAAA5ACABQAAAB2AAAAAqAEAAEAAAAoAAAAA6AEAAEAAAAeAAAAAAAAADIwMTQ6MDQ6MTQgMDg6MDk6MTAA" +
                "/+AAEEpGSUYAAQEAAAEAAQAA/9sAQwADAgICAgIDAgICAwMDAwQGBAQEBAQIBgYFBgkICgoJCAkJCgwPDAoLDgsJCQ0RDQ4PEBAREAoMEhMSEBMPEBAQ/9sAQwEDAwMEAwQIBAQIEAsJCxAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQ" +
                "/8AAEQgAHgAoAwERAAIRAQMRAf/EABUAAQEAAAAAAAAAAAAAAAAAAAAI/8QAFBABAAAAAAAAAAAAAAAAAAAAAP/EABYBAQEBAAAAAAAAAAAAAAAAAAAHCf/EABQRAQAAAAAAAAAAAAAAAAAAAAD/2gAMAwEAAhEDEQA/AJ0QxqmAAAAAAAAAAAAAAAAAAA//2Q==");

        /// <summary>The same photo with its Exif in big-endian ("MM") byte order.</summary>
        private static readonly byte[] ExifPhotoBigEndian = Convert.FromBase64String(
                "/9j/4QECRXhpZgAATU0AKgAAAAgABwEPAAIAAAAGAAAAYgEQAAIAAAAHAAAAaAEaAAUAAAABAAAAcAEbAAUAAAABAAAAeAEoAAMAAAABAAIAAAITAAMAAAABAAEAAIdpAAQAAAABAAAAgAAAAABDYW5vbgBFT1MgNUQAAAAAAEgAAAABAAAASAAAAAEACIgnAAMAAAABAZAAAJAA" +
                "AAcAAAAEMDIzMpADAAIAAAAUAAAA5pEBAAcAAAAEAQIDAKAAAAcAAAAEMDEwMKABAAMAAAAB//8AAKACAAMAAAABACgAAKADAAMAAAABAB4AAAAAAAAyMDE0OjA0OjE0IDA4OjA5OjEwAP/bAEMAAwICAgICAwICAgMDAwMEBgQEBAQECAYGBQYJCAoKCQgJCQoMDwwKCw4LCQkN" +
                "EQ0ODxAQERAKDBITEhATDxAQEP/bAEMBAwMDBAMECAQECBALCQsQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEP/AABEIAB4AKAMBEQACEQEDEQH/xAAVAAEBAAAAAAAAAAAAAAAAAAAACP/EABQQAQAAAAAAAAAAAAAAAAAAAAD/xAAW" +
                "AQEBAQAAAAAAAAAAAAAAAAAABwn/xAAUEQEAAAAAAAAAAAAAAAAAAAAA/9oADAMBAAIRAxEAPwCdEMapgAAAAAAAAAAAAAAAAAAP/9k=");

        [Test]
        public void RegistFormRefusesWrongKeyAndEmptyMail()
        {
            // Neither input may leave Activate.dat in the working directory.
            var activateFile = Path.Combine(Environment.CurrentDirectory, "Activate.dat");
            using (var form = new RegistForm())
            {
                form.Show();
                foreach (var input in new[] { new[] { "user@example.com", "not-a-key" }, new[] { "", "not-a-key" } })
                {
                    form.Controls.Find("myMessageLabel", true)[0].Text = "";
                    form.Controls.Find("myMailAddressTextBox", true)[0].Text = input[0];
                    form.Controls.Find("myKeyTextBox", true)[0].Text = input[1];
                    ((Button)form.Controls.Find("myOKButton", true)[0]).PerformClick();

                    // The mail input doubles as the assertion message, so a failure shows which of
                    // the two cases it was.
                    Assert.IsNotEmpty(form.Controls.Find("myMessageLabel", true)[0].Text, input[0]);
                    Assert.IsFalse(form.IsActivated);
                    Assert.IsTrue(form.Visible);
                    Assert.IsFalse(System.IO.File.Exists(activateFile));
                }
            }
        }

        /// <summary>
        /// CallerFilePath fills aPath at compile time with this source file's path, giving
        /// StartVersionSite a starting point for its upward search.
        /// </summary>
        private static string SourceFile([System.Runtime.CompilerServices.CallerFilePath] string aPath = "")
        {
            return aPath;
        }

        /// <summary>
        /// Starts the site stand-in (stubs/versionsite) serving aVersion, points the web proxy
        /// setting at it and waits until it listens.
        /// </summary>
        private static Process StartVersionSite(string aVersion)
        {
            // Port 0 lets the system pick a free port, which is read and then released so the
            // Python server can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The loop below walks up one directory at a time from this source file until the
            // script is found. If no parent has it, GetDirectoryName reaches null and Path.Combine
            // throws.
            var script = SourceFile();
            while (!System.IO.File.Exists(Path.Combine(script, "stubs/versionsite/versionsite.py"))) script = Path.GetDirectoryName(script);
            var server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(script, "stubs/versionsite/versionsite.py") + "\" " + aVersion + " " + port) { UseShellExecute = false });
            // Every request made through the default proxy, whatever its host, now goes to this
            // local server.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            // Up to 50 connection attempts 100 ms apart, about 5 s in all. The loop ends on the
            // first connection, and the server is returned either way.
            for (int i = 0; i < 50; i++, System.Threading.Thread.Sleep(100))
            {
                try { new TcpClient("127.0.0.1", port).Close(); break; } catch (SocketException) { }
            }
            return server;
        }

        /// <summary>
        /// The site stand-in serves 1.2.0 through the web proxy setting.
        /// </summary>
        [Test]
        public void OnlineVersionCheckerFindsOnlyANewerVersion()
        {
            var proxy = WebRequest.DefaultWebProxy;
            var server = StartVersionSite("1.2.0");
            try
            {
                const string url = "http://www.apps.example/softwares/camport/";
                var older = new OnlineVersionChecker("Camport.exe", "Camport", new Version(1, 0, 0), url);
                Version found = null;
                // Retried up to 50 times, 100 ms apart, because the server may not answer the
                // first requests.
                for (int i = 0; i < 50 && found == null; i++, System.Threading.Thread.Sleep(100)) found = older.FindNewerVersion();
                Assert.AreEqual(new Version(1, 2, 0), found);
                Assert.IsNull(new OnlineVersionChecker("Camport.exe", "Camport", new Version(1, 2, 0), url).FindNewerVersion());
                server.Kill();
                server.WaitForExit();
                // With the server stopped the request fails, and the check returns null rather
                // than throwing.
                Assert.IsNull(older.FindNewerVersion());
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                // Kill on an exited process throws, so it runs only when the try block left early,
                // before the server was stopped.
                if (!server.HasExited) server.Kill();
            }
        }
    }
}
