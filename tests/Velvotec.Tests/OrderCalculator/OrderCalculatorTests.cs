/*
 * Drives OrderCalculator's main window, alarm dialog and SettingData through NUnit tests, mostly
 * by finding controls by name and setting their text or clicking them. Every test runs with no
 * setting.dat beside the assembly, because one method deletes it both before and after each test.
 * Two tests save settings first so that a new MainForm starts from them. The alarm tests pump the
 * window's message loop until a condition holds: either the window comes to the front, or a named
 * pipe is opened.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using Velvotec.Applications.OrderCalculator;
using Velvotec.Applications.OrderCalculator.Data;
using Windows.APIs.User32;
using File = Velvotec.Libraries.IO.File;
using Path = System.IO.Path;

namespace Velvotec.Tests.OrderCalculator
{
    /// <summary>
    /// OrderCalculator's jobs. SettingData keeps setting.dat beside OrderCalculator.exe, here the
    /// tests' own bin folder: each test starts and ends without it. Needs a display (xvfb-run).
    /// </summary>
    [TestFixture]
    public class OrderCalculatorTests
    {
        /// <summary>
        /// Built from MainForm's assembly location, so it points at the same folder that
        /// SettingData is given through NewSettingData.
        /// </summary>
        private static readonly string SettingFilePath = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "setting.dat");

        /// <summary>
        /// As both SetUp and TearDown, it stops one test's saved settings from leaking into the
        /// next. File.Delete does not throw when the file is missing.
        /// </summary>
        [SetUp, TearDown]
        public void DeleteSettingFile()
        {
            System.IO.File.Delete(SettingFilePath);
        }

        private static SettingData NewSettingData()
        {
            return new SettingData(typeof(MainForm).Assembly);
        }

        private static Control Find(Form aForm, string aName)
        {
            // The true searches nested containers too. If no control has that name, [0] throws
            // IndexOutOfRangeException.
            return aForm.Controls.Find(aName, true)[0];
        }

        [Test]
        public void MainWindowRecomputesTheResultsAndGivesNoneForAZeroOrEmptyPrice()
        {
            using (MainForm form = new MainForm())
            {
                string[] results = { "myKabusuLabel", "myKingakuLabel", "mySashineLabel", "myGyakusashineLabel", "myHantenLabel" };
                // Defaults: 投資額 100000, 単位株 100, 反転率 0.3, 指値割合 1, 逆指値割合 0.5.
                Find(form, "myKaineTextBox").Text = "333";
                // The expected values fit the defaults: 100000 / 333 ≈ 300.3 cut to a multiple of
                // 100 gives 300, and 300 × 333 = 99,900.
                Assert.AreEqual(new[] { "300", "99,900", "336.33", "331.34", "332" }, results.Select(name => Find(form, name).Text));

                Find(form, "myKaineTextBox").Text = "0";
                Assert.That(results.Select(name => Find(form, name).Text), Is.All.Empty);
                Find(form, "myKaineTextBox").Text = "";
                Assert.That(results.Select(name => Find(form, name).Text), Is.All.Empty);
            }
        }

        [Test]
        public void SettingsSurviveSaveAndLoad()
        {
            SettingData data = NewSettingData();
            data.Kaine = 250;
            data.Memo = "メモ";
            data.Location = new Point(10, 20);
            data.AlarmFile = new File("/tmp/alarm.wav");
            // A fresh instance is loaded below, so the values can only come back through
            // setting.dat, not from memory.
            data.Save();

            SettingData loaded = NewSettingData();
            loaded.Load();
            Assert.AreEqual(250, loaded.Kaine);
            Assert.AreEqual("メモ", loaded.Memo);
            Assert.AreEqual(new Point(10, 20), loaded.Location);
            Assert.AreEqual("/tmp/alarm.wav", loaded.AlarmFile.FullName);
        }

        [Test]
        public void AlarmDialogReadsBackWhatItWasGiven()
        {
            SettingData data = NewSettingData();
            data.AlarmTimeSpan = TimeSpan.FromMinutes(7);
            data.AlarmFile = new File("/tmp/alarm.wav");
            data.EnabledZenbikeAlarm = false;
            data.GobaYoritsukiAlarmHour = 13;
            data.OobikeAlarmFile = new File("/tmp/end.wav");

            using (AlarmSettingForm form = new AlarmSettingForm())
            {
                form.InitializeBy(data);
                // data is never saved and BuildData fills a new instance, so these values can only
                // pass through the dialog's controls.
                SettingData built = form.BuildData(NewSettingData());

                Assert.AreEqual(TimeSpan.FromMinutes(7), built.AlarmTimeSpan);
                Assert.AreEqual("/tmp/alarm.wav", built.AlarmFile.FullName);
                Assert.IsFalse(built.EnabledZenbikeAlarm);
                Assert.AreEqual(13, built.GobaYoritsukiAlarmHour);
                Assert.AreEqual("/tmp/end.wav", built.OobikeAlarmFile.FullName);
            }
        }

        [Test]
        public void CountdownAlarmBringsTheWindowToTheFrontAtItsTime()
        {
            SettingData data = NewSettingData();
            data.AlarmTimeSpan = TimeSpan.FromSeconds(1);
            // Saved before the window is created, so the one-second span is in setting.dat when
            // MainForm starts.
            data.Save();

            using (MainForm form = new MainForm())
            {
                form.Show();
                ((Button)Find(form, "myAlarmStartButton")).PerformClick();
                // The window must not be in front right after the click, or the check below would
                // prove nothing about the alarm.
                Assert.AreNotEqual(form.Handle, User32Api.GetForegroundWindow());

                UI.UITests.Pump(() => User32Api.GetForegroundWindow() == form.Handle, 5000);
                Assert.AreEqual(form.Handle, User32Api.GetForegroundWindow());
            }
        }

        /// <summary>
        /// 前場寄付き set to the current minute in the alarm dialog, after the window has checked
        /// that minute, plays once the dialog is closed with OK. The sound file is a named pipe: the
        /// PlaySound stand-in opening it is the alarm playing.
        /// </summary>
        [Test]
        public void SessionAlarmSetInTheDialogPlaysInTheCurrentMinute()
        {
            while (DateTime.Now.Second > 50) System.Threading.Thread.Sleep(1000);
            // The wait above leaves at least ten seconds of the current minute, so the minute
            // entered in the dialog is still current when it is checked.
            string pipe = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".wav");
            // WaitForExit makes sure the pipe exists before the writer thread opens it.
            System.Diagnostics.Process.Start("mkfifo", pipe).WaitForExit();
            bool played = false;
            // Opening a FIFO for writing blocks until a reader opens it, so played turns true only
            // when the alarm opens the file. IsBackground keeps a stuck thread from holding the
            // process open.
            var player = new System.Threading.Thread(() => { using (new System.IO.FileStream(pipe, System.IO.FileMode.Open, System.IO.FileAccess.Write)) played = true; }) { IsBackground = true };
            player.Start();
            // Polls every 200 ms for the dialog that the settings button opens.
            var timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                var dialog = Application.OpenForms.OfType<AlarmSettingForm>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                // Stopped first, so the dialog is filled in and confirmed only once.
                timer.Stop();
                ((CheckBox)Find(dialog, "myZenbaYoritsukiCheckBox")).Checked = true;
                ((NumericUpDown)Find(dialog, "myZenbaYoritsukiHourNumericUpDown")).Value = DateTime.Now.Hour;
                ((NumericUpDown)Find(dialog, "myZenbaYoritsukiMinuteNumericUpDown")).Value = DateTime.Now.Minute;
                Find(dialog, "myZenbaYoritsukiSoundFilePathTextBox").Text = pipe;
                ((Button)Find(dialog, "myOKButton")).PerformClick();
            };
            try
            {
                using (MainForm form = new MainForm())
                {
                    form.Show();
                    timer.Start();
                    ((Button)Find(form, "myAlarmSettingButton")).PerformClick();
                    // No limit is passed here, so the test waits for as long as the alarm takes to
                    // open the pipe.
                    UI.UITests.Pump(() => played);
                }
                Assert.IsTrue(played);
            }
            finally
            {
                timer.Dispose();
                // If nothing ever read the pipe, the writer thread is still blocked in its open
                // call. Opening the pipe for reading releases it before the pipe is deleted.
                if (!played) using (new System.IO.FileStream(pipe, System.IO.FileMode.Open, System.IO.FileAccess.Read)) { }
                System.IO.File.Delete(pipe);
            }
        }
    }
}
