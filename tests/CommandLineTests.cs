/*
 * Runs Program.ProcessArguments in the modes other programs start: printer mode fed over named
 * pipes, a printed .mxb job, redline list files and send-to. Each dialog is answered by a scripted
 * step, and the PDFs written to the test folder are read back. Program's private static members
 * are reached by name through Ui.Get and Ui.Call. A printer-mode test calls StartDriver before
 * ProcessArguments and TerminatePipes after it, then checks the driver task's result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using Mirilix.Converters;
using Mirilix.Plugin.Localization;
using Mirilix.Stapler.Data;
using Mirilix.Stapler.UI;
using PdfSharp.Pdf;
using Xunit;

namespace Mirilix.Stapler.Tests
{
    /// <summary>
    /// The modes that other programs start.
    /// </summary>
    public class CommandLineTests : StaplerTestBase
    {
        /// <summary>
        /// Clearing the returned queue empties Program's own, since the field's value is the queue
        /// object itself.
        /// </summary>
        internal static Queue<string> PrinterQueue
        {
            get { return Ui.Get<Queue<string>>(typeof(Program), "m_oFilenames"); }
        }

        internal static void ClearPrinterQueue()
        {
            PrinterQueue.Clear();
        }

        /// <summary>
        /// Starts the printer driver stand-in and connects Program's pipes to it, as Run does
        /// before the licence check.
        /// </summary>
        private static Task<List<string>> StartDriver(params string[] pArgs)
        {
            // File names left in the queue by an earlier test would otherwise be converted in this
            // run.
            ClearPrinterQueue();
            // One printer-mode run per process: its idle timer starts from nothing.
            Ui.Get<Stopwatch>(typeof(Program), "m_oStopWatch").Reset();
            // The arguments reach the driver unchanged: either the output folder and the files to
            // announce, or --no-quit and a folder. The driver also gets a 60-second span.
            Task<List<string>> driver = Task.Run(() => PrinterDriver.PrinterDriver.Run(pArgs, TimeSpan.FromSeconds(60)));
            // Gives the driver task time to start before InitPipes tries to connect to it.
            Thread.Sleep(300);
            // InitPipes is private and returns whether the pipes came up; the test stops here when
            // they did not.
            Assert.True((bool)Ui.Call(typeof(Program), "InitPipes"));
            return driver;
        }

        private static Action<Form> PageSetupOk
        {
            get { return form => Ui.Click(form, "buttonOK"); }
        }

        /// <summary>
        /// Writes the lines to list.txt in the test folder and returns the redline(path) argument.
        /// The first line picks the mode: 0 converts after page setup, 1 opens the wizard.
        /// </summary>
        private string ListFile(params string[] pLines)
        {
            string path = Path.Combine(Folder, "list.txt");
            File.WriteAllLines(path, pLines);
            return "redline(" + path + ")";
        }

        [Fact]
        public void PrinterModeConvertsEachAnnouncedFileThenSaysIdleAndQuitEnds()
        {
            string output = Path.Combine(Folder, "out");
            Task<List<string>> driver = StartDriver(output, Pdf("first.pdf", 2), Png("second.png"));
            // Two page setup screens are expected, one for each announced file.
            using (new DialogScript(PageSetupOk, PageSetupOk))
            {
                Program.ProcessArguments(new[] { "ProcessBBPrint" }, null, CodeHolder, true);
            }
            // driver.Result blocks until the driver task ends, so Program's pipes are closed
            // first.
            Ui.Call(typeof(Program), "TerminatePipes");
            Assert.Equal(new[] { "stapler idle", "stapler idle" }, driver.Result);
            Assert.Equal(1, Read(Path.Combine(output, "first.pdf")).PageCount);
            Assert.Equal(1, Read(Path.Combine(output, "second.pdf")).PageCount);
        }

        [Fact]
        public void PipeReaderDeliversALongMessageAndTheOneAfterItWhole()
        {
            string name = "StaplerTestPipe" + Guid.NewGuid().ToString("N");
            // The 200-character file name makes the first message long; it and the short one after
            // it are expected whole and in order.
            string announcement = "filename=" + Path.Combine(Folder, new string('x', 200) + ".mxb");
            List<string> received = new List<string>();
            using (NamedPipeServerStream driver = new NamedPipeServerStream(name, PipeDirection.Out))
            {
                NamedPipeClient pipeIn = new NamedPipeClient(name, PipeDirection.In, 20);
                // The callback may run on another thread, so the list is locked here and while
                // waiting.
                pipeIn.SetMessageReceivedDelegate(message => { lock (received) received.Add(message); });
                // WaitForConnection blocks until a client connects, so Connect runs on its own
                // task rather than deadlocking this thread.
                Task<bool> connect = Task.Run(() => pipeIn.Connect());
                driver.WaitForConnection();
                Assert.True(connect.Result);
                // Both messages are UTF-16 text, each ended by a NUL character, and are sent in a
                // single write, so the reader has to split them itself.
                byte[] bytes = Encoding.Unicode.GetBytes(announcement + "\0quit\0");
                driver.Write(bytes, 0, bytes.Length);
                driver.Flush();
                Ui.WaitFor(() => { lock (received) return received.Count >= 2; }, 5000);
                pipeIn.Disconnect();
            }
            Assert.Equal(new[] { announcement, "quit" }, received);
        }

        [Fact]
        public void PrinterModeEndsByItselfAfterTheTimeout()
        {
            // m_iTimeout is private and static; its old value is put back after the run so later
            // tests keep the normal idle time.
            FieldInfo timeout = typeof(Program).GetField("m_iTimeout", BindingFlags.NonPublic | BindingFlags.Static);
            object old = timeout.GetValue(null);
            timeout.SetValue(null, 1500);
            // With --no-quit, the test expects only the shortened timeout to end the run.
            Task<List<string>> driver = StartDriver("--no-quit", Folder);
            Stopwatch watch = Stopwatch.StartNew();
            Program.ProcessArguments(new[] { "ProcessBBPrint" }, null, CodeHolder, true);
            watch.Stop();
            timeout.SetValue(null, old);
            Ui.Call(typeof(Program), "TerminatePipes");
            driver.Wait();
            // The lower bound is the 1500 ms timeout set above; 10000 leaves room for a slow
            // machine.
            Assert.InRange(watch.ElapsedMilliseconds, 1500, 10000);
        }

        [Fact]
        public void PrintedMxbBecomesItsPdf()
        {
            ConversionJob printed = new ConversionJob { OutputDir = Folder, DeleteTempPS = true, Overwrite = 1 };
            printed.OutputFileName.Add("printed.pdf");
            // drawing.dwg is the name the job was printed from, yet the expected title comes from
            // the spool file.
            printed.SubJobs.Add(new SingleConversion(printed) { OriginalFileName = "drawing.dwg" });
            string mxb = Path.Combine(Folder, "job.mxb");
            JobSaver.SaveJobs(mxb, new EventList<IJob>(new IJob[] { printed }));
            // The spool file sits beside the .mxb with the .psb extension, and here it is a
            // one-page PDF.
            File.Copy(Pdf("spool.pdf", 1), Path.ChangeExtension(mxb, ".psb"));
            using (new DialogScript(PageSetupOk))
            {
                Program.ProcessArguments(new[] { mxb }, null, CodeHolder, true);
            }
            Assert.Equal("job.psb", Read(Path.Combine(Folder, "printed.pdf")).Info.Title);
            // With DeleteTempPS set, the spool file is expected to be gone after the conversion.
            Assert.False(File.Exists(Path.ChangeExtension(mxb, ".psb")));
        }

        [Fact]
        public void RedlineZeroConvertsTheListAfterPageSetup()
        {
            // Mode 0 with two files from the in subfolder, c.docx being written there next; both
            // outputs are expected in the test folder itself.
            string list = ListFile("0", Pdf(@"in/a.pdf", 2), Path.Combine(Folder, "in", "c.docx"));
            File.WriteAllText(Path.Combine(Folder, "in", "c.docx"), "a letter");
            using (DialogScript script = new DialogScript(PageSetupOk))
            {
                Program.ProcessArguments(new[] { list }, null, CodeHolder, true);
                Assert.Equal(new[] { "SubConfigurationForm" }, script.Shown);
            }
            Assert.Equal(2, Read(Path.Combine(Folder, "a.pdf")).PageCount);
            using (PdfDocument letter = Read(Path.Combine(Folder, "c.pdf")))
            {
                Assert.Equal(1, letter.PageCount);
                Assert.Equal("c.docx", letter.Info.Title);
            }
        }

        [Fact]
        public void RedlineOneOpensTheWizardSorted()
        {
            // Made and listed as b then a; the wizard is expected to show them as a, b.
            string b = Pdf("b.pdf", 1), a = Pdf("a.pdf", 1);
            List<string> paths = null;
            using (new DialogScript(form => { paths = ((NewJob)form).Paths; Ui.Click(form, "buttonCancel"); }))
            {
                Program.ProcessArguments(new[] { ListFile("1", b, a) }, null, CodeHolder, true);
            }
            Assert.Equal(new[] { a, b }, paths);
        }

        [Fact]
        public void RedlineEmptyUnsupportedSecuredAndXfaFilesGiveTheirMessages()
        {
            string empty = Path.Combine(Folder, "empty.pdf");
            File.WriteAllText(empty, string.Empty);
            string text = Path.Combine(Folder, "notes.txt");
            File.WriteAllText(text, "notes");
            string secured = Pdf(@"in/secured.pdf", 1, pOwnerPassword: "owner");
            string xfa = Pdf(@"in/form.pdf", 1, pXfa: true);
            // Six steps for four runs. The empty and the unsupported file give only a message; the
            // secured and the XFA file first show page setup, then a message.
            using (DialogScript script = new DialogScript(Ui.Answer(DialogResult.OK), Ui.Answer(DialogResult.OK), PageSetupOk, Ui.Answer(DialogResult.OK), PageSetupOk, Ui.Answer(DialogResult.OK)))
            {
                Program.ProcessArguments(new[] { ListFile("0", empty) }, null, CodeHolder, true);
                Program.ProcessArguments(new[] { ListFile("0", text) }, null, CodeHolder, true);
                Program.ProcessArguments(new[] { ListFile("0", secured) }, null, CodeHolder, true);
                Program.ProcessArguments(new[] { ListFile("0", xfa) }, null, CodeHolder, true);
                Assert.Equal(new[] { CoreLoc.Translated.StrErrEmptyFile, CoreLoc.Translated.StrErrInvalidFileTypes, "SubConfigurationForm", string.Format(CoreLoc.Translated.StrSecureSingleFileError, "secured.pdf"), "SubConfigurationForm", CoreLoc.Translated.StrXFAFileError }, script.Shown);
            }
        }

        [Fact]
        public void SendToConvertsEachFileIntoItsOwnPdf()
        {
            string a = Pdf(@"in/a.pdf", 2), b = Png(@"b.png");
            // Both inputs end up in the in subfolder, while their outputs are expected in the test
            // folder.
            File.Move(b, Path.Combine(Folder, "in", "b.png"));
            using (new DialogScript(PageSetupOk, PageSetupOk))
            {
                Program.ProcessArguments(new[] { "bbprintsendto", a, Path.Combine(Folder, "in", "b.png") }, null, CodeHolder, true);
            }
            Assert.Equal(2, Read(Path.Combine(Folder, "a.pdf")).PageCount);
            Assert.Equal(1, Read(Path.Combine(Folder, "b.pdf")).PageCount);
        }
    }
}
