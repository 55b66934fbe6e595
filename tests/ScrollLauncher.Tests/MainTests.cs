/*
 * Tests the launcher form Main against a real current-user registry key and a temporary folder.
 * The constructor writes the settings each test starts from and creates executable shell scripts
 * named as .lnk shortcuts, each appending its own name to a log beside the folder; Dispose removes
 * key, folder and log. Tests tap the form's menu with Finger and wait on the log through Started
 * to see which shortcuts ran, since they run as separate processes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Testing_KScroll;
using Xunit;

namespace ScrollLauncher.Tests
{
    /// <summary>
    /// Runs the launcher form with its settings key and a folder of shortcuts that are shell
    /// scripts, each writing its name to a log when started.
    /// </summary>
    public class MainTests : IDisposable
    {
        // The name as the form opens it, so that both share what Mono keeps of the key.
        const string KeyName = "Software\\dalridex\\Scroll Launcher\\";
        /// <summary>
        /// Ends in a slash because paths below are built by appending names to it; the log is this
        /// path without the slash plus .log, so it sits outside the folder.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
        readonly RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName);

        public MainTests()
        {
            // These zeros with BGBlue 96 and FGRed 255 give the colours the first test expects,
            // with FullScreen and EOA off.
            foreach (string name in new[] { "FullScreen", "EOA", "BGRed", "BGGreen", "FGGreen", "FGBlue" })
            {
                key.SetValue(name, 0);
            }
            key.SetValue("BGBlue", 96);
            key.SetValue("FGRed", 255);
            key.SetValue("Path", folder);
            Directory.CreateDirectory(folder + "Games");
            foreach (string name in new[] { "Games/Chess", "Games/Chessicon", "Notes" })
            {
                File.WriteAllText(folder + name + ".lnk", "#!/bin/sh\necho " + name + " >> " + folder.TrimEnd('/') + ".log\n");
                // Waiting for chmod makes each script executable before any test taps it.
                Process.Start("chmod", "+x " + folder + name + ".lnk").WaitForExit();
            }
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(KeyName);
            Directory.Delete(folder, true);
            File.Delete(folder.TrimEnd('/') + ".log");
        }

        // The names that the started shortcuts logged, once there are as many as expected.
        string[] Started(int count)
        {
            string log = folder.TrimEnd('/') + ".log";
            // Polls at most 500 times, 10 ms apart; if the log still does not exist,
            // File.ReadAllLines throws and the test fails.
            for (int i = 0; i < 500 && (!File.Exists(log) || File.ReadAllLines(log).Length < count); i++)
            {
                Thread.Sleep(10);
            }
            // Sorted, since the shortcut processes may append in any order.
            return File.ReadAllLines(log).OrderBy(name => name).ToArray();
        }

        [Fact]
        public void SettingsFillTheMenuAndEachTappedShortcutRuns()
        {
            Main form = new Main();
            form.Show();
            Assert.Equal(FormWindowState.Normal, form.WindowState);
            Assert.Equal(Color.FromArgb(0, 0, 96), form.KListControlMenu.BackColor);
            Assert.Equal(Color.FromArgb(255, 0, 0), form.KListControlMenu.ForeColor);

            string[] tapped = new string[3];
            for (int row = 0; row < 3; row++)
            {
                // Taps at 40-pixel steps from Y 20 and records what each tap selected.
                Finger.Tap(form.KListControlMenu, 20 + 40 * row);
                tapped[row] = form.KListControlMenu.SelectedItem.Text;
            }
            // The menu is expected to show Games\Chess with a backslash, then Notes and Exit, with
            // no entry for the Chessicon file among them; tapping Exit is expected to dispose the
            // form.
            Assert.Equal(new[] { "Games\\Chess", "Notes", "Exit" }, tapped);
            Assert.Equal(new[] { "Games/Chess", "Notes" }, Started(2));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void EoaClosesTheFormAfterATappedShortcut()
        {
            key.SetValue("EOA", 1);
            Main form = new Main();
            form.Show();
            // Y 60 selects Notes as in the first test; with EOA set, starting it alone is expected
            // to dispose the form.
            Finger.Tap(form.KListControlMenu, 60);
            Assert.Equal(new[] { "Notes" }, Started(1));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void MissingPathFallsBackToTheDefaults()
        {
            // Only Path is removed; the colour values stay in the key, yet the test expects black
            // and white.
            key.DeleteValue("Path");
            using (Main form = new Main())
            {
                // Mono's forms hand an exception in Load to Application.ThreadException.
                Exception error = null;
                ThreadExceptionEventHandler caught = (sender, e) => error = e.Exception;
                // Removed right after Show so that it catches only what showing the form raises.
                Application.ThreadException += caught;
                form.Show();
                Application.ThreadException -= caught;
                Assert.IsType<DirectoryNotFoundException>(error);
                // The expected message names a path containing Windows and Start Menu, the folder
                // used when Path is missing.
                Assert.Contains("Windows", error.Message);
                Assert.Contains("Start Menu", error.Message);
                Assert.Equal(Color.Black, form.KListControlMenu.BackColor);
                Assert.Equal(Color.White, form.KListControlMenu.ForeColor);
            }
        }
    }
}
