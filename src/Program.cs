/*
 * Runs the stapler process. Main takes a per-user single-instance lock from a named mutex and a
 * locked temp file, then calls Run. In the first instance, Run checks entitlement and dispatches
 * the command-line arguments. With "ProcessBBPrint", Run first connects two per-user named pipes.
 * ProcessArguments chooses a path from the first argument: activate the window, read print jobs
 * from the pipe, read a redline list file, handle send-to files, open files or folders, or just
 * show the form. In pipe mode the input pipe's callback queues filenames and clears m_bConnected
 * on "quit", while ProcesBBPrintFiles drains the queue until quit, a broken pipe or an idle
 * timeout. Run's finally block always tells the peer "quit", disconnects the pipes and closes the
 * logs.
 */
namespace Mirilix.Stapler
{
    using Mirilix.Brewery;
    using Mirilix.Converters;
    using Mirilix.Converters.Logger;
    using Mirilix.Core.Utilities.Dependencies;
    using Mirilix.Core.Utilities.Interop;
    using Mirilix.Core.Utilities.Redline;
    using Mirilix.Core.Utilities.UI;
    using Mirilix.Core.Utilities.UI.Support;
    using Mirilix.Plugin.Localization;
    using Mirilix.SDK;
    using Mirilix.Stapler.Data;
    using Mirilix.Stapler.Properties;
    using Mirilix.Stapler.UI;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.IO.Pipes;
    using System.Threading;
    using System.Windows.Forms;

    internal class Program
    {
        private const string APPLICATION_NAME = "Mirilix Stapler";
        /// <summary>
        /// These are milliseconds; the static constructor lets matching registry values override
        /// them.
        /// </summary>
        private const int DEFAULT_SLEEPINTERVAL = 1 * 1000; // 1 sec
        private const int DEFAULT_TIMEOUT = 60 * 1000; // 60 sec
        private const int DEFAULT_PRINTTIMEOUT = 120 * 1000; // 120 sec

        /// <summary>
        /// This static field is created lazily by the ConverterUtility property. AddFiles reads the
        /// field directly, so the property must have been read before AddFiles runs.
        /// </summary>
        private static ConverterUtility m_oConverterUtility;
        private static int m_iSleepInterval; // used to sleep between reading pipe in ProcesBBPrintFiles when idle
        private static int m_iTimeout;       // timeout when no data is received on the pipe in ProcesBBPrintFiles loop
        /// <summary>
        /// Measures idle time in print mode against m_iTimeout. It is paused while the modal
        /// configuration screen is open.
        /// </summary>
        private static Stopwatch m_oStopWatch;
        /// <summary>
        /// Naming crosses over: the reading pipe connects to "BBPrintPipeOut"+user, and the writing
        /// pipe connects to "BBPrintPipeIn"+user.
        /// </summary>
        private static NamedPipeClient m_oPipeIn;
        private static NamedPipeClient m_oPipeOut;
        /// <summary>
        /// Holds file paths received from the pipe. A path is not added while an equal one is still
        /// waiting or being processed.
        /// </summary>
        private static Queue<string> m_oFilenames;
        /// <summary>
        /// Loop flag for ProcesBBPrintFiles, set from the output pipe's state and cleared by a
        /// "quit" message.
        /// </summary>
        private static bool m_bConnected;

        /// <summary>
        /// Runs before Main, so DPI awareness, preferences, resources and pipe timings are ready
        /// before any form is built.
        /// </summary>
        static Program()
        {
            if (FormsUtil.IsVistaOrNewer)
            {
                User32.SetProcessDPIAware();
            }

            PreferenceCan.Initialize();
            HighResResourceManager.Initialize(typeof(Properties.Resources), "Mirilix.Stapler.Properties.Resources");

            // A registry string "500" gives 500 ms. An absent or empty value is written back as
            // "1000" and 1000 is used.
            m_iSleepInterval = GetMilliSecondsFromRegistry("SleepInterval", DEFAULT_SLEEPINTERVAL);
            m_iTimeout = GetMilliSecondsFromRegistry("Timeout", DEFAULT_TIMEOUT);

            // Only the side effect matters here: a missing BBPrintTimeOut entry is written to the
            // registry as "120000".
            GetMilliSecondsFromRegistry("BBPrintTimeOut", DEFAULT_PRINTTIMEOUT);

            m_oStopWatch = new Stopwatch();
            m_oPipeIn = null;
            m_oPipeOut = null;

            m_oFilenames = new Queue<string>();
        }

        internal ConverterUtility ConverterUtility
        {
            get
            {
                if (m_oConverterUtility == null)
                {
                    m_oConverterUtility = new ConverterUtility();
                }

                return m_oConverterUtility;
            }
        }

        /// <summary>
        /// Handles one pipe message. Trailing NUL padding is trimmed first, so "quit\0\0" still
        /// matches "quit". For "filename=C:\jobs\a.mxB", the first '=' is at index 8, so the path
        /// starts at index 9 and "C:\jobs\a.mxB" is queued.
        /// </summary>
        private static void InputPipeMessageReceived(string pMessage)
        {
            string strMessage;

            strMessage = pMessage.TrimEnd(new char[] { '\0' });

            if (strMessage == "quit")
            {
                SysLog.Debug("Program", "InputPipeMessageReceived", pMessage);

                m_bConnected = false;
            }

            else if (strMessage.Contains("filename="))
            {
                int iIndex;
                string strFile;

                SysLog.Debug("Program", "InputPipeMessageReceived", pMessage);

                iIndex = (strMessage.IndexOf('=') + 1);
                strFile = strMessage.Substring(iIndex);

                // ProcesBBPrintFiles removes a path from the queue only after processing it. So a
                // repeat of the file currently being converted is also ignored.
                if (!m_oFilenames.Contains(strFile))
                {
                    m_oFilenames.Enqueue(strFile);
                }
            }
        }

        /// <summary>
        /// Returns whether the input pipe connected, and Run uses this as its registration flag.
        /// The output pipe is connected only when that succeeds, and its result here is not used.
        /// ProcesBBPrintFiles later asks the output pipe whether it is connected.
        /// </summary>
        private static bool InitPipes()
        {
            string strName;

            strName = "BBPrintPipeOut" + Environment.UserName;
            m_oPipeIn = new NamedPipeClient(strName, PipeDirection.In, m_iSleepInterval);

            m_oPipeIn.SetMessageReceivedDelegate(new NamedPipeClient.MessageReceivedDelegate(InputPipeMessageReceived));

            strName = "BBPrintPipeIn" + Environment.UserName;
            m_oPipeOut = new NamedPipeClient(strName, PipeDirection.Out, m_iSleepInterval);

            SysLog.Debug("Program", "InitPipes() ", "Connecting PipeIn");
            bool ret = m_oPipeIn.Connect();

            if (ret)
            {
                SysLog.Debug("Program", "InitPipes() ", "Connecting PipeOut");
                m_oPipeOut.Connect();
            }

            return ret;
        }

        /// <summary>
        /// Each pipe is null-checked because the pipes exist only in print mode.
        /// </summary>
        private static void TerminatePipes()
        {
            SysLog.Debug("Program", "TerminatePipes() ", "");

            if (m_oPipeIn != null)
            {
                m_oPipeIn.Disconnect();
            }

            if (m_oPipeOut != null)
            {
                m_oPipeOut.Disconnect();
            }
        }

        /// <summary>
        /// Removes a marker prefix from the argument in place and reports whether it was there.
        /// "WinExplorerConvert|C:\a.pdf" becomes "C:\a.pdf" and returns true.
        /// </summary>
        private static bool CheckFilesFromWinExplorer(ref string pArg, StaplerForm stapler, string pStrCheck)
        {
            bool isToConvertFromWinExplorer = false;
            if (pArg.Contains(pStrCheck))
            {
                isToConvertFromWinExplorer = true;
                pArg = pArg.Substring(pStrCheck.Length);
            }
            return isToConvertFromWinExplorer;
        }

        /// <summary>
        /// Requires at least one argument, because args[0] is read without a length check. A null
        /// form is replaced by a new one wired to the converter's Stapled handler. firstRun is
        /// passed on to ProcessFiles.
        /// </summary>
        internal static void ProcessArguments(string[] args, StaplerForm stapler, ConverterUtility ch, bool firstRun)
        {
            SysLog.Debug("Program", "ProcessArguments() ", string.Join(" ", args));

            if (stapler == null)
            {
                // The renovation part of the form is hidden only when launched for the print pipe.
                bool bRenovationVisible = (args.Length == 0 || args[0] != "ProcessBBPrint");

                stapler = new StaplerForm(ch, bRenovationVisible);
                stapler.Stapled += new StaplerForm.StapleEventHandler(ch.stapler_Stapled);
            }

            // Convert is checked before Combine, so the Combine check looks at the argument after
            // any Convert prefix has been removed.
            stapler.WinExplorerConvert = CheckFilesFromWinExplorer(ref args[0], stapler, "WinExplorerConvert|");
            stapler.WinExplorerCombine = CheckFilesFromWinExplorer(ref args[0], stapler, "WinExplorerCombine|");

            if (args[0] == "activate")
            {
                if (stapler.WindowState == FormWindowState.Minimized)
                {
                    stapler.WindowState = FormWindowState.Normal;
                }
                FormsUtil.ActivateWindow(stapler);
            }
            else if (args[0] == "ProcessBBPrint")
            {
                ProcesBBPrintFiles(stapler, ch, firstRun);
            }
            else if (args[0].StartsWith("redline("))
            {
                string strArg = args[0];
                // "redline(" is 8 characters and StartsWith has matched, so tStart is 8. For
                // "redline(C:\t\list.txt)", the path between index 8 and the ')' is
                // "C:\t\list.txt".
                int tStart = strArg.IndexOf("redline(") + 8;
                int tEnd = strArg.IndexOf(')', tStart);

                if (tStart == -1 || tEnd == -1)
                {
                    return;
                }

                string tempFile = strArg.Substring(tStart, tEnd - tStart);

                // The list file's first character selects the mode: '1' opens the wizard, '0'
                // converts directly, and anything else leaves tBatch at -1 so nothing is
                // converted. Each remaining line is a file path filtered by AddFiles.
                if (File.Exists(tempFile))
                {
                    SysLog.Debug("Program", "Main", "Starting Form");
                    int tBatch = -1;
                    List<String> tFilesToConvert = new List<string>();

                    using (FileStream fs = File.OpenRead(tempFile))
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        string firstLine = sr.ReadLine();

                        if (firstLine[0] == '0')
                        {
                            tBatch = 0;
                        }
                        else if (firstLine[0] == '1')
                        {
                            tBatch = 1;
                        }

                        AddFiles(sr, ref tFilesToConvert);
                        // Returning here disposes the reader and skips the wait loop below.
                        if (tFilesToConvert.Count <= 0)
                        {
                            return;
                        }
                    }

                    // Wizard mode sorts the files and shows the form modally only when the wizard
                    // returns true and the form is not already open.
                    if (tBatch == 1)
                    {
                        if (stapler.ShowWizard(NewJob.SortDroppedFiles(tFilesToConvert.ToArray())) &&
                            !stapler.Visible)
                        {
                            stapler.ShowDialog();
                        }
                    }
                    else if (tBatch == 0)
                    {
                        // Direct mode builds one job from all the files and marks it as a redline
                        // conversion.
                        IJob job = ch.ListToJob(tFilesToConvert);
                        if (job != null)
                        {
                            job.IsRedlineConversion = true;
                        }
                        // Adds the job before the null check; AddJob ignores a null job.
                        stapler.AddJob(job); // after ListToJob, because that could fail and crashes when there is no grid
                        if (job != null && ShowConfigScreen(job, stapler))
                        {
                            ch.Staple(stapler, new EventList<IJob>(new IJob[] { job }), true);
                        }
                        // LastError is read after stapling. The null-conditional reads skip both
                        // dialogs when no job was created.
                        if (job?.LastError == "XFAError")
                        {
                            ErrorDialog.Show(CoreLoc.Translated.StrXFAFileError);
                        }
                        else if (job?.LastError == "SecureFileError")
                        {
                            if (tFilesToConvert.Count == 1)
                            {
                                string tStrFile = Path.GetFileName(tFilesToConvert[0]);
                                ErrorDialog.Show(string.Format(CoreLoc.Translated.StrSecureSingleFileError, tStrFile));
                            }
                            else
                            {
                                ErrorDialog.Show(CoreLoc.Translated.StrSecureFileError);
                            }
                        }
                    }
                }
                // wait for worker thread to finish
                while (stapler.RunQueuedJob() || MimeConverterFactory.isSetMiriLixDefault)
                {
                    // do nothing
                }
            }
            else if (args[0] == "bbprintsendto")
            {
                // Mirilix PDF printer pdf>sendto functionality
                for (int index = 1; index < args.Length; ++index)
                {
                    // Each send-to path after the first argument becomes its own job, is
                    // configured and is stapled on its own.
                    List<string> tFilesToConvert = new List<string>();
                    tFilesToConvert.Add(args[index]);
                    IJob job = ch.ListToJob(tFilesToConvert);
                    stapler.AddJob(job); // after ListToJob, because that could fail and crashes when there is no grid

                    if (job != null && ShowConfigScreen(job, stapler))
                    {
                        ch.Staple(stapler, new EventList<IJob>(new IJob[] { job }), false);
                    }
                }
                // wait for worker thread to finish
                while (stapler.RunQueuedJob() || MimeConverterFactory.isSetMiriLixDefault)
                {
                    // do nothing
                }
            }
            else if (File.Exists(args[0]) || Directory.Exists(args[0]))
            {
                // The existing file or folder is handed to ProcessFiles together with any further
                // arguments.
                ProcessFiles(args, stapler, ch, firstRun);
            }
            else if (!stapler.Visible)
            {
                // Anything not recognised opens the form unless it is already showing.
                stapler.ShowDialog();
            }
        }

        /// <summary>
        /// Pausing the stopwatch keeps time spent in the modal screen out of the print-mode idle
        /// timeout. Start then resumes the count without resetting it.
        /// </summary>
        private static bool ShowConfigScreen(IJob pJob, StaplerForm pStaplerForm)
        {
            m_oStopWatch.Stop();
            bool ret = pStaplerForm.ShowConfigScreen(pJob, true);
            m_oStopWatch.Start();

            return ret;
        }

        /// <summary>
        /// Unsupported and empty lines are skipped and the others added. Only one error dialog is
        /// shown, and the empty-file message takes priority.
        /// </summary>
        private static void AddFiles(StreamReader pStreamReader, ref List<string> pFiles)
        {
            // A line that is both unsupported and empty sets both flags. Reading continues to the
            // end of the stream.
            bool bUnsupportedFileFormat;
            bool bEmptyFile;

            bUnsupportedFileFormat = false;
            bEmptyFile = false;

            while (!pStreamReader.EndOfStream)
            {
                string strFile = pStreamReader.ReadLine();
                bool bAddFile = true;

                if (!m_oConverterUtility.SupportsInputFile(strFile))
                {
                    bUnsupportedFileFormat = true;
                    bAddFile = false;
                }

                if (m_oConverterUtility.IsFileEmpty(strFile))
                {
                    bEmptyFile = true;
                    bAddFile = false;
                }

                if (bAddFile)
                {
                    pFiles.Add(strFile);
                }
            }

            if (bEmptyFile)
            {
                ErrorDialog.Show(CoreLoc.Translated.StrErrEmptyFile);
            }
            else if (bUnsupportedFileFormat)
            {
                ErrorDialog.Show(CoreLoc.Translated.StrErrInvalidFileTypes);
            }
        }

        /// <summary>
        /// Returns false when the output pipe is missing, the input pipe is disconnected or
        /// missing, or more than m_iTimeout ms have passed. With the 60000 ms default, 60001 ms
        /// since the last restart ends the loop. Every failed check is logged.
        /// </summary>
        private static bool CheckPipes()
        {
            bool bRunning = true;

            if (m_oPipeOut == null)
            {
                bRunning = false;

                SysLog.Debug("Program", "CheckPipes", "PipeOut is null");
            }

            if (!m_oPipeIn.IsConnected())
            {
                bRunning = false;

                SysLog.Debug("Program", "CheckPipes", "PipeIn is not connected");
            }

            if (m_oPipeIn == null)
            {
                bRunning = false;

                SysLog.Debug("Program", "CheckPipes", "PipeIn is null");
            }

            if (m_oStopWatch.ElapsedMilliseconds > m_iTimeout)
            {
                bRunning = false;

                SysLog.Debug("Program", "CheckPipes", "Time out " + m_iTimeout.ToString());
            }

            return bRunning;
        }

        /// <summary>
        /// Drains file paths that the pipe callback queues.
        /// </summary>
        private static void ProcesBBPrintFiles(StaplerForm stapler, ConverterUtility ch, bool firstRun)
        {
            SysLog.Debug("Program", "ProcesBBPrintFiles", "ProcesBBPrintFiles");

            // we need to wait for a while for the printer to be redirected to us
            //  we cannot wait for ever, otherwise we could block Revu when quitting
            // we cannot use something simple line Thread.Sleep, because it would block processing of messages
            m_oStopWatch.Start(); // also resets time

            // The loop runs only if the output pipe is connected at this point.
            m_bConnected = m_oPipeOut.IsConnected();

            // An empty queue makes no call here that sleeps. The loop keeps calling CheckPipes
            // until a path arrives, "quit" clears the flag, or a check fails.
            while (m_bConnected)
            {
                if (!CheckPipes())
                {
                    break;
                }

                if (m_oFilenames.Count > 0)
                {
                    // Restarting both before and after processing makes the timeout measure only
                    // idle gaps between files.
                    m_oStopWatch.Restart();

                    string[] args = new string[1];
                    // Peek keeps the path in the queue while it is processed, so the callback's
                    // duplicate check still rejects it.
                    args[0] = m_oFilenames.Peek();

                    ProcessFiles(args, stapler, ch, firstRun);

                    string strDequeued = m_oFilenames.Dequeue();

                    string strTmp = "Dequeued " + strDequeued;
                    SysLog.Debug("Program", "ProcesBBPrintFiles", strTmp);

                    m_oStopWatch.Restart();

                    if (m_oFilenames.Count == 0)
                    {
                        // After the last file the loop waits one interval, 1000 ms by default. It
                        // sends "stapler idle" only if nothing new has arrived by then.
                        Thread.Sleep(m_iSleepInterval);

                        if (m_oFilenames.Count == 0 && m_oPipeOut == null)
                        {
                            SysLog.Debug("Program", "ProcesBBPrintFiles", "PipeOut is null");
                        }

                        if (m_oFilenames.Count == 0 && m_oPipeOut != null)
                        {
                            m_oPipeOut.TrySendMessage("stapler idle");
                        }
                    }
                }
            }

            SysLog.Debug("Program", "ProcesBBPrintFiles", "quit");
        }

        /// <summary>
        /// Chooses the path from the extension of the first name only, ignoring case. A .bsx file
        /// is opened in the form. Each .mxB file is converted or deferred. Any other names all go
        /// into one new job.
        /// </summary>
        private static void ProcessFiles(string[] fileNames, StaplerForm stapler, ConverterUtility ch, bool firstRun)
        {
            if (string.Compare(Path.GetExtension(fileNames[0]), ".bsx", true) == 0)
            {
                SysLog.Debug("Program", "Main", "BSX Opened");
                stapler.OpenBSX(fileNames[0]);

                if (!stapler.Visible)
                {
                    stapler.ShowDialog();
                }
            }
            else if (string.Compare(Path.GetExtension(fileNames[0]), ".mxB", true) == 0)
            {
                // user printed mxb files, the first one may initialize the van
                // if so the others need to be queued and done at the very end
                foreach (string file in fileNames)
                {
                    // Outside the first run, .mxB files are only added to the form's list for
                    // later.
                    if (!firstRun)
                    {
                        string strTmp = file + " queued";

                        SysLog.Debug("Program", "Main", strTmp);
                        stapler.mxbFileList.Add(file);
                    }
                    else
                    {
                        string str = "Starting Single Conversion: " + file;

                        SysLog.Debug("Program", "ProcessArguments", str);
                        try
                        {
                            bool remove = false;
                            IJob job = ch.MxbToJob(out remove, new string[] { file });

                            // revures are blocked until converter creation is done.....
                            if (StaplerForm.bDelayPrintMonitorDaemon)
                            {
                                StaplerForm.bDelayPrintMonitorDaemon = false;
                            }

                            if (job != null && ShowConfigScreen(job, stapler))
                            {
                                ch.Staple(stapler, new EventList<IJob>(new IJob[] { job }), false);
                            }

                            // wait for worker thread to finish
                            while (stapler.RunQueuedJob() || MimeConverterFactory.isSetMiriLixDefault)
                            {
                                // do nothing
                            }
                            // end of queued jobs, we should exit the program after this file is converted
                            stapler.bTooLateToAddNewJobs = true;
                        }
                        catch (Exception err)
                        {
                            // A failure on one .mxB file is logged and shown, and the loop goes on
                            // with the next file.
                            SysLog.Error("Program", "ProcessArguments", err);
                            ErrorDialog.Show(CoreLoc.Translated.StrErrPrinting, CoreLoc.Translated.StrErrCaptionPrinter, err, MessageBoxButtons.OK, MessageBoxIcon.Hand, Resources.StaplerIcon);
                        }
                    }
                }
            }
            else
            {
                stapler.AddFilesToNewJob(fileNames);

                if (!stapler.Visible)
                {
                    stapler.ShowDialog();
                }
            }
        }

        /// <summary>
        /// created is true only for the first instance. A later instance with arguments does
        /// nothing, and one with no arguments shows the duplicate-instance message. The finally
        /// block runs in every case.
        /// </summary>
        public void Run(string[] args, bool created)
        {
            try
            {
                bool bIsUserRegistered = true;

                if (created)
                {
                    bool bIsPrinter = false;

                    // check if we are running Stapler ByPrintDriver
                    if (args.Length > 0)
                    {
                        if (args[0] == "ProcessBBPrint")
                        {
                            // In print mode the flag becomes the pipe connection result.
                            // Entitlement is still checked, but nothing is processed when the
                            // connection failed.
                            bIsUserRegistered = InitPipes();
                            bIsPrinter = true;
                        }
                    }

                    Entitlement.CheckEntitlementResult cer = Entitlement.CheckEntitlement(IntPtr.Zero, "Plugins.Stapler", bIsPrinter);

                    // A failed entitlement check in print mode deletes the print files already
                    // queued from the pipe.
                    if (bIsUserRegistered && cer != Entitlement.CheckEntitlementResult.Success)
                    {
                        SysLog.Debug("Program", "Main", "Application not registered");

                        bIsUserRegistered = false;

                        if (args.Length > 0)
                        {
                            if (args[0] == "ProcessBBPrint")
                            {
                                RemovePrintJobFiles();
                            }
                        }
                    }
                }

                if (bIsUserRegistered)
                {
                    if (args.Length > 0)
                    {
                        if (created)
                        {
                            // A first argument that is an existing .mxB file, seen while no
                            // converter exists yet, makes the form delay its print monitor.
                            // ProcessFiles clears the flag once the job is created.
                            if (m_oConverterUtility == null && File.Exists(args[0]))
                            {
                                if (string.Compare(Path.GetExtension(args[0]), ".mxB", true) == 0)
                                {
                                    // user printed mxb files, the first one may initialize the van
                                    // if so the others need to be delayed until the form loads
                                    StaplerForm.bDelayPrintMonitorDaemon = true;
                                }
                            }

                            // Reading the ConverterUtility property here creates the shared
                            // instance that AddFiles later relies on.
                            ProcessArguments(args, null, ConverterUtility, true);
                        }
                    }
                    else if (created)
                    {
                        SysLog.Debug("Program", "Main", "Starting Form");

                        // stapler was called from commandline
                        bool bRenovationVisible = (args.Length == 0 || args[0] != "ProcessBBPrint");
                        StaplerForm form = new StaplerForm(ConverterUtility, bRenovationVisible);

                        form.Stapled += new StaplerForm.StapleEventHandler(ConverterUtility.stapler_Stapled);
                        form.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show(CoreLoc.Translated.StrErrDuplicateStapler);
                    }
                }
            }
            finally
            {
                // Order matters: the peer is told "quit" before the pipes close. SysLog is
                // disposed last so the earlier steps can still log.
                if (PsDoc.Log != null)
                {
                    PsDoc.Log.Close();
                }

                if (m_oPipeOut != null)
                {
                    m_oPipeOut.TrySendMessage("quit");
                }

                TerminatePipes();

                SysLog.Debug("Program", "Main", "Exiting Application");
                SysLog.Dispose();
            }
        }

        /// <summary>
        /// Errors are logged and not rethrown, so one failed delete does not stop
        /// RemovePrintJobFiles.
        /// </summary>
        private static void DeleteFile(string pFileName)
        {
            try
            {
                if (File.Exists(pFileName))
                {
                    File.Delete(pFileName);
                }
            }
            catch (Exception ex)
            {
                SysLog.Error("Program", "DeleteFile", ex);
            }
        }

        /// <summary>
        /// Every queued path ending in .mxb, in any case, that still exists is deleted along with
        /// its .psb sibling. "C:\spool\job1.mxB" also removes "C:\spool\job1.psb". The queue itself
        /// is left unchanged.
        /// </summary>
        private void RemovePrintJobFiles()
        {
            foreach (string file in m_oFilenames)
            {
                if (!string.IsNullOrEmpty(file))
                {
                    if (Path.GetExtension(file).ToLower() == ".mxb")
                    {
                        if (File.Exists(file))
                        {
                            DeleteFile(file);

                            string psbFile = Path.ChangeExtension(file, ".psb");
                            if (File.Exists(psbFile))
                            {
                                DeleteFile(psbFile);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens or creates the per-user Printer Driver key under the brand's product year. Values
        /// are stored as strings. An absent or empty value is written back as the default and the
        /// default is returned. A non-numeric string makes Convert.ToInt32 throw FormatException,
        /// which is not caught here.
        /// </summary>
        private static int GetMilliSecondsFromRegistry(string pName, int pDefault)
        {
            int registryValue = pDefault;

            IBBRegistryKey key = BBRegistryFactory.GetRegistry().CurrentUser.CreateSubKey(
                @"software\Mirilix Software\" + UtilitiesFactory.Worker.GetBrand().ProductYear + @"\Brewery\v45\Printer Driver");

            if (key != null)
            {
                string strRegValue = key.GetValue(pName) as string;

                if (string.IsNullOrEmpty(strRegValue))
                {
                    key.SetValue(pName, pDefault.ToString());
                }
                else
                {
                    registryValue = System.Convert.ToInt32(strRegValue);
                }

                key.Close();
            }

            return registryValue;
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for modal dialogs, drag and drop, and
        /// the clipboard.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                CultureInfo lang;
                // DefaultThreadCurrentUICulture also applies the chosen language to threads
                // created later.
                if (LocalizationUtil.TryProcessLanguage(out lang))
                {
                    CultureInfo.DefaultThreadCurrentUICulture = lang;
                }

                SysLog.ApplicationLogName = "Stapler.log";
                SysLog.ApplicationName = string.Format("{0} v{1}", APPLICATION_NAME, UtilitiesFactory.Worker.GetBrand().BuildVersion);
                SysLog.SerialNumber = string.Empty;

                SysLog.Debug("Program", "Main", "Starting Application");

                Application.EnableVisualStyles();

                Thread.CurrentThread.Name = "Main Stapler Thread";

                ErrorDialog.IconStatic = Properties.Resources.StaplerIcon;

                bool created;
                // Both names include the user name, so each user gets a separate instance. created
                // is false when the mutex already existed. Both handles are disposed after Run
                // returns, which releases the lock for the next launch.
                using (new Mutex(false, APPLICATION_NAME + StaplerForm.GetUserName(), out created))
                using (FileStream oInstanceLock = new FileStream(Path.Combine(Path.GetTempPath(), APPLICATION_NAME + StaplerForm.GetUserName() + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    // Mono keeps a named mutex inside its process, so a lock on a per-user file
                    // tells a second process as well; the lock ends with the process.
                    try
                    {
                        // This locks the first byte of the file. An IOException means another
                        // process holds the lock, so this run is treated as a duplicate.
                        oInstanceLock.Lock(0, 1);
                    }
                    catch (IOException)
                    {
                        created = false;
                    }

                    Program stpl = new Program();
                    stpl.Run(args, created);
                }
            }
            catch (Exception e)
            {
                // If showing the detailed error dialog fails, a plain message box is shown
                // instead.
                try
                {
                    SysLog.Error("Program", "Main", e);
                    ErrorDialog.Show(CoreLoc.Translated.StrErrMain, CoreLoc.Translated.StrErrCaptionUnhandled, e, MessageBoxButtons.OK, MessageBoxIcon.Hand, Properties.Resources.StaplerIcon);
                }
                catch
                {
                    MessageBox.Show(CoreLoc.Translated.StrErrShowingError, CoreLoc.Translated.StrErrCaptionCritical);
                }
            }
        }
    }
}
