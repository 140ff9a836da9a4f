/*
 * Tests Program's start-up: a start without arguments, a start while another instance's mutex
 * exists, the refused printer-driver mode, and the timings read from the registry. Main runs under
 * a DialogScript that answers each message with OK and records its text, so each test compares the
 * list of shown messages. The printer test runs the driver in a background task and answers the
 * refusal only after the driver has queued its file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Mirilix.Plugin.Localization;
using Mirilix.SDK;
using Xunit;

namespace Mirilix.Stapler.Tests
{
    /// <summary>
    /// The start, the licence check and the registry timings.
    /// </summary>
    public class StartTests : StaplerTestBase
    {
        /// <summary>
        /// Runs Program.Main on a thread of its own (Main names its thread) and returns the
        /// messages it showed, each answered OK.
        /// </summary>
        private static List<string> Main(params string[] pArgs)
        {
            List<string> shown = null;
            // A thread's name can be set only once, so Main gets a fresh thread rather than the
            // test runner's.
            Thread thread = new Thread(() =>
            {
                // The script is built on the new thread because its Windows Forms timer ticks only
                // through that thread's message loop, which Main's modal dialogs pump.
                using (DialogScript script = new DialogScript(Ui.Answer(DialogResult.OK)))
                {
                    Ui.Call(typeof(Program), "Main", new object[] { pArgs });
                    shown = script.Shown;
                }
            });
            thread.Start();
            // Join waits for Main to return, so shown has been assigned before it is read.
            thread.Join();
            return shown;
        }

        [Fact]
        public void StartWithoutArgumentsShowsTheRefusalAndEnds()
        {
            Assert.Equal(new[] { CoreLoc.Translated.ErrStrStaplerSignIntoRevu }, Main());
        }

        [Fact]
        public void SecondInstanceGetsTheDuplicateMessage()
        {
            // The mutex only has to exist, not be owned, for Main to report a second instance.
            using (new Mutex(false, "Mirilix Stapler" + Environment.UserName))
            {
                Assert.Equal(new[] { CoreLoc.Translated.StrErrDuplicateStapler }, Main());
            }
        }

        [Fact]
        public void RefusedPrinterModeDeletesAnnouncedFilesAndSendsQuit()
        {
            // Emptied first so the Peek below sees only the file this test's driver queued.
            CommandLineTests.ClearPrinterQueue();
            string pdf = Pdf("printed.pdf", 1);
            Task<System.Collections.Generic.List<string>> driver = Task.Run(() => PrinterDriver.PrinterDriver.Run(new[] { Folder, pdf }, TimeSpan.FromSeconds(30)));
            string spool = Path.Combine(Path.GetTempPath(), "BBPrintSpool");
            // The refusal is answered once the driver's file is queued.
            using (new DialogScript(form => { Ui.WaitFor(() => CommandLineTests.PrinterQueue.Count > 0, 5000); form.DialogResult = DialogResult.OK; }))
            {
                // Blocks until the refusal dialog is answered by the script above.
                new Program().Run(new[] { "ProcessBBPrint" }, true);
            }
            // Result waits for the driver task, whose output must include the quit message.
            Assert.Contains("quit", driver.Result);
            string mxb = CommandLineTests.PrinterQueue.Peek();
            // Both the queued file and its .psb sibling must be gone after the refusal.
            Assert.False(File.Exists(mxb));
            Assert.False(File.Exists(Path.ChangeExtension(mxb, ".psb")));
        }

        [Fact]
        public void RegistryTimingsGetTheirDefaultAndAreReadAfter()
        {
            IBBRegistryKey key = BBRegistryFactory.GetRegistry().CurrentUser.CreateSubKey(@"software\Mirilix Software\2025\Brewery\v45\Printer Driver");
            // An empty value makes the reader return the default 60000 and write it back as
            // "60000".
            key.SetValue("Timeout", string.Empty);
            Assert.Equal(60000, Ui.Call(typeof(Program), "GetMilliSecondsFromRegistry", "Timeout", 60000));
            Assert.Equal("60000", key.GetValue("Timeout"));
            key.SetValue("Timeout", "2500");
            Assert.Equal(2500, Ui.Call(typeof(Program), "GetMilliSecondsFromRegistry", "Timeout", 60000));
            Assert.NotNull(key.GetValue("SleepInterval"));
            Assert.NotNull(key.GetValue("BBPrintTimeOut"));
            // Restored so later runs start from the default.
            key.SetValue("Timeout", "60000");
        }
    }
}
