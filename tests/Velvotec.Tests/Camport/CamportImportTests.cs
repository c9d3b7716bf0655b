/*
 * Drives the import window and its setting dialogs through their controls, then checks labels,
 * settings and the files left on disk. SetUp gives each test a unique temporary tree: a source
 * card folder holding a sub folder, plus a destination path; TearDown deletes the tree.
 * ShowMainForm writes the sample files, shows MainForm, and only then overwrites the shared
 * Manager.Settings that Execute, the dialogs and TargetFile read. Tests that do not use it set
 * Manager.Settings themselves before creating what they test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;
using Velvotec.Applications.Camport;
using Velvotec.Applications.Camport.UI;
using File = Velvotec.Libraries.IO.File;

namespace Velvotec.Tests.Camport
{
    /// <summary>
    /// The import and its setting dialogs, driven through their controls as a user does, in this
    /// process under Xvfb with MONO_IOMAP=all. Paths given to the program are written with "\"
    /// (the program joins paths with "\").
    /// </summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class CamportImportTests
    {
        /// <summary>
        /// The key path ends in a backslash so the Handlers and EventHandlers subkeys can be
        /// appended directly; it is opened under LocalMachine.
        /// </summary>
        private const string Handlers = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\AutoplayHandlers\";
        private string _folder, _source, _destination;

        [SetUp]
        public void CreateFolders()
        {
            // A GUID in the N format gives 32 hex digits with no dashes, so each test gets its own
            // tree and never sees a file from an earlier test.
            _folder = Path.Combine(Path.GetTempPath(), "camport-" + Guid.NewGuid().ToString("N"));
            _source = Path.Combine(_folder, "card");
            // The destination is not created here; the import or the test itself creates it.
            _destination = Path.Combine(_folder, "Import.jpg");
            System.IO.Directory.CreateDirectory(Path.Combine(_source, "sub"));
        }

        [TearDown]
        public void DeleteFolders()
        {
            System.IO.Directory.Delete(_folder, true);
        }

        private static string Windows(string aPath)
        {
            // Every forward slash becomes a backslash and nothing else changes, e.g.
            // /tmp/camport-x/card becomes \tmp\camport-x\card.
            return aPath.Replace('/', '\\');
        }

        private static T Find<T>(Control aForm, string aName) where T : Control
        {
            // Searches all nested controls by name. An absent name throws IndexOutOfRangeException
            // at [0], and a control of another type throws InvalidCastException.
            return (T)aForm.Controls.Find(aName, true)[0];
        }

        /// <summary>
        /// Photos with the Exif date 2014-04-14 08:09:10: a.JPG at the top, sub/b.JPG of other
        /// content; sub/v.mp4 with the file time 2015-05-06 07:08:09. The settings copy them to
        /// yyyy-MM\yyyy-MM-dd HH-mm-ss.ext, matching "JPG" and "mp4" (listed twice).
        /// </summary>
        private MainForm ShowMainForm()
        {
            System.IO.File.WriteAllBytes(Path.Combine(_source, "a.JPG"), CamportTests.ExifPhoto);
            // One extra trailing byte makes b.JPG differ in content from a.JPG, while its Exif
            // date stays the one the test expects for both.
            System.IO.File.WriteAllBytes(Path.Combine(_source, "sub", "b.JPG"), CamportTests.ExifPhoto.Concat(new byte[] { 0 }).ToArray());
            System.IO.File.WriteAllBytes(Path.Combine(_source, "sub", "v.mp4"), new byte[] { 0, 0, 0, 24, 102, 116, 121, 112 });
            // The video has no Exif date, so its name comes from this file time, which places it
            // in the 2015-05 folder.
            System.IO.File.SetLastWriteTime(Path.Combine(_source, "sub", "v.mp4"), new DateTime(2015, 5, 6, 7, 8, 9));
            // Set before the form is created, so the form starts with the automatic folder search
            // off.
            Manager.Settings.EnabledAutoFindFolderPath = false;
            var form = new MainForm();
            bool shown = false;
            form.Shown += delegate { shown = true; };
            // After Show, messages are pumped until Shown fires, so whatever the form does while
            // loading and showing has happened before the settings below are written.
            form.Show();
            while (!shown) Application.DoEvents();
            var settings = Manager.Settings;
            settings.SourceFolderPath = Windows(_source);
            settings.DestinationFolderPath = Windows(_destination);
            settings.FileNameFormatString = "yyyy-MM-dd HH-mm-ss";
            settings.FolderSortingFormatString = "yyyy-MM";
            settings.EnabledToLowerExtension = true;
            settings.FileProcessingKind = FileProcessingKind.Copy;
            settings.TargetFileExtensions.Clear();
            // mp4 is added twice so the tests can check that a repeated extension does not process
            // a file twice.
            foreach (var anExtension in new[] { "JPG", "mp4", "mp4" }) settings.TargetFileExtensions.Add(anExtension);
            settings.EnabledPlayCompleteSound = false;
            settings.EnabledOpenFolderAfterDone = true; // explorer.exe is not on this host
            settings.EnabledAutoClose = false;
            return form;
        }

        /// <summary>
        /// 実行: the photo already at the destination is skipped, the other one of the same name
        /// gets "_001", the video is named by its file time; each file is listed once.
        /// </summary>
        [Test]
        public void ImportSkipsTheDuplicateAndNumbersTheClash()
        {
            // Places a copy of a.JPG's bytes under the name both photos' Exif date maps to. One
            // photo then finds an identical file there, and the other, whose bytes differ, meets a
            // name clash.
            var month = Path.Combine(_destination, "2014-04");
            System.IO.Directory.CreateDirectory(month);
            System.IO.File.WriteAllBytes(Path.Combine(month, "2014-04-14 08-09-10.jpg"), CamportTests.ExifPhoto);
            using (var form = ShowMainForm())
            {
                form.Execute();

                Assert.AreEqual("3個のファイルの処理が完了しました。", Find<Label>(form, "myMessageLabel").Text);
                // Three list entries for three source files, so the doubled mp4 extension did not
                // list the video twice.
                Assert.AreEqual(3, Find<ListBox>(form, "myFileListBox").Items.Count);
                Assert.IsTrue(Find<Button>(form, "myProcessingButton").Enabled);
            }
            CollectionAssert.AreEqual(CamportTests.ExifPhoto, System.IO.File.ReadAllBytes(Path.Combine(month, "2014-04-14 08-09-10.jpg")));
            CollectionAssert.AreEqual(System.IO.File.ReadAllBytes(Path.Combine(_source, "sub", "b.JPG")), System.IO.File.ReadAllBytes(Path.Combine(month, "2014-04-14 08-09-10_001.jpg")));
            Assert.IsTrue(System.IO.File.Exists(Path.Combine(_destination, "2015-05", "2015-05-06 07-08-09.mp4")));
            // Three files in all: the one placed beforehand, the _001 copy and the video; a.JPG
            // was not copied again.
            Assert.AreEqual(3, System.IO.Directory.GetFiles(_destination, "*", SearchOption.AllDirectories).Length);
            Assert.AreEqual(2, System.IO.Directory.GetDirectories(_folder).Length); // card and Import.jpg only
        }

        /// <summary>
        /// キャンセル during the run leaves 実行 disabled until the run has stopped after the file
        /// in hand, and enables it then.
        /// </summary>
        [Test]
        public void CancelEnablesRunOnlyWhenTheRunHasStopped()
        {
            // Stays null if no progress message ever appears, and the AreEqual(false, ...) below
            // tells that case apart from a disabled button.
            bool? enabledMidRun = null;
            using (var form = ShowMainForm())
            {
                var message = Find<Label>(form, "myMessageLabel");
                message.TextChanged += delegate
                {
                    // Only the first progress message acts; later text changes, including the
                    // cancel message, leave the flag alone.
                    if (enabledMidRun == null && message.Text.EndsWith("のファイルを処理しています..."))
                    {
                        // Cancel is clicked from inside the run, while the progress message is
                        // being set, and the run button's state is read right after.
                        Find<Button>(form, "myCancelButton").PerformClick();
                        enabledMidRun = Find<Button>(form, "myProcessingButton").Enabled;
                    }
                };
                form.Execute();

                Assert.AreEqual(false, enabledMidRun);
                Assert.AreEqual("処理はキャンセルされました。", message.Text);
                Assert.IsTrue(Find<Button>(form, "myProcessingButton").Enabled);
                Assert.IsFalse(Find<Button>(form, "myCancelButton").Enabled);
            }
            // Only the file being processed when cancel was clicked reaches the destination.
            Assert.AreEqual(1, System.IO.Directory.GetFiles(_destination, "*", SearchOption.AllDirectories).Length);
        }

        /// <summary>
        /// The format dialog inserts its tokens at the caret and previews them; the
        /// processing-after dialog; OK stores both into CamportSettingData.
        /// </summary>
        [Test]
        public void DialogsStoreTheirSettingsOnOK()
        {
            // Set to true first, so the unticked box below shows up as a change in the setting.
            Manager.Settings.EnabledToLowerExtension = true;
            using (var form = new FileElementNameFormatForm(false))
            {
                form.Show();
                var format = Find<TextBox>(form, "myFormatFileNameTextBox");
                format.Text = "_MODEL";
                // With the caret before _MODEL, each button inserts its token there and moves the
                // caret past it: yyyy, then MM, give yyyyMM_MODEL.
                format.SelectionStart = 0;
                Find<Button>(form, "myYear4DigitButton").PerformClick();
                Find<Button>(form, "myMonthButton").PerformClick();
                Assert.AreEqual("yyyyMM_MODEL", format.Text);
                // The preview label shows the same text that FormatTextForSample gives for the
                // format.
                Assert.AreEqual(TextFormatUtility.FormatTextForSample("yyyyMM_MODEL", false), Find<Label>(form, "myFormatedNameLabel").Text);
                Find<CheckBox>(form, "myEnabledToLowerExtensionCheckBox").Checked = false;
                Find<Button>(form, "myOKButton").PerformClick();
                Assert.AreEqual(DialogResult.OK, form.DialogResult);
            }
            // A dialog created with false stores its format into FolderSortingFormatString, not
            // into the file name format.
            Assert.AreEqual("yyyyMM_MODEL", Manager.Settings.FolderSortingFormatString);
            Assert.IsFalse(Manager.Settings.EnabledToLowerExtension);

            // Each setting starts opposite to what its check box is set to below, so every
            // assertion after OK sees a change.
            Manager.Settings.EnabledOpenFolderAfterDone = true;
            Manager.Settings.EnabledPlayCompleteSound = false;
            Manager.Settings.EnabledAutoClose = false;
            using (var form = new ProcessingAfterSettingForm())
            {
                form.Show();
                Find<CheckBox>(form, "myEnabledOpenFolderCheckBox").Checked = false;
                Find<CheckBox>(form, "myEnabledPlaySoundCheckBox").Checked = true;
                Find<TextBox>(form, "mySoundFilePathTextBox").Text = Windows(Path.Combine(_folder, "done.wav"));
                Find<CheckBox>(form, "myEnabledAutoCloseCheckBox").Checked = true;
                Find<Button>(form, "myOKButton").PerformClick();
            }
            Assert.IsFalse(Manager.Settings.EnabledOpenFolderAfterDone);
            Assert.IsTrue(Manager.Settings.EnabledPlayCompleteSound);
            Assert.AreEqual(Windows(Path.Combine(_folder, "done.wav")), Manager.Settings.CompleteSoundFilePath);
            Assert.IsTrue(Manager.Settings.EnabledAutoClose);
        }

        /// <summary>
        /// Ticking writes the handler keys and the command (with /auto when chosen); unticking
        /// removes them; CamportSettingData reads the registry back.
        /// </summary>
        [Test]
        public void AutoPlayDialogWritesAndRemovesTheHandlerKeys()
        {
            using (var form = new AutoPlaySettingForm())
            {
                form.Show();
                Find<CheckBox>(form, "myEnabledRegistCheckBox").Checked = true;
                // Ticking the automatic box makes the registered command end in /auto after the %L
                // argument.
                Find<CheckBox>(form, "myEnabledAutoCheckBox").Checked = true;
                using (var command = Registry.ClassesRoot.OpenSubKey(@"CamportAutoPlay\shell\open\command"))
                    Assert.AreEqual(Manager.FilePath + " %L /auto", command.GetValue(""));
                using (var handler = Registry.LocalMachine.OpenSubKey(Handlers + @"Handlers\CamportAutoPlay"))
                    Assert.AreEqual("CamportAutoPlay", handler.GetValue("InvokeProgID"));
                using (var pictures = Registry.LocalMachine.OpenSubKey(Handlers + @"EventHandlers\ShowPicturesOnArrival"))
                    Assert.Contains("CamportAutoPlay", pictures.GetValueNames());
                Assert.IsTrue(Manager.Settings.EnabledRegistAutoPlay);
                Assert.IsTrue(Manager.Settings.EnabledAutomaticAutoPlay);

                // Unticking registration removes the command class, the handler key and the
                // ShowPicturesOnArrival value, and also clears the automatic setting.
                Find<CheckBox>(form, "myEnabledRegistCheckBox").Checked = false;
                Assert.IsNull(Registry.ClassesRoot.OpenSubKey("CamportAutoPlay"));
                Assert.IsNull(Registry.LocalMachine.OpenSubKey(Handlers + @"Handlers\CamportAutoPlay"));
                using (var pictures = Registry.LocalMachine.OpenSubKey(Handlers + @"EventHandlers\ShowPicturesOnArrival"))
                    CollectionAssert.DoesNotContain(pictures.GetValueNames(), "CamportAutoPlay");
                Assert.IsFalse(Manager.Settings.EnabledRegistAutoPlay);
                Assert.IsFalse(Manager.Settings.EnabledAutomaticAutoPlay);
                Find<Button>(form, "myOKButton").PerformClick();
            }
        }

        /// <summary>
        /// Only the extension at the end takes the lower case, not the same text in a folder name.
        /// </summary>
        [Test]
        public void FormattedFileLowersOnlyTheLastExtension()
        {
            var photo = Path.Combine(_source, "a.JPG");
            System.IO.File.WriteAllBytes(photo, CamportTests.ExifPhoto);
            // The destination folder's name ends in .JPG; its upper case must survive while the
            // file's own extension is lowered.
            Manager.Settings.DestinationFolderPath = Windows(Path.Combine(_folder, "Cards.JPG"));
            // Empty name and sorting formats keep the original base name a and add no date folder,
            // so the expected path is Cards.JPG/a.jpg under the test folder.
            Manager.Settings.FileNameFormatString = "";
            Manager.Settings.FolderSortingFormatString = "";
            Manager.Settings.EnabledToLowerExtension = true;

            Assert.AreEqual(Path.Combine(_folder, "Cards.JPG", "a.jpg"), new TargetFile(new File(photo)).FormattedFile.FullName);
        }
    }
}
