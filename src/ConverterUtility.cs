using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Mirilix.Converters;
using Mirilix.Converters.Logger;
using Mirilix.Plugin.Localization;
using Mirilix.SDK;
using Mirilix.Stapler.Data;
using Mirilix.Stapler.UI;
using PdfSharp.Pdf.IO;

namespace Mirilix.Stapler
{
    /// <summary>
    /// Registers the converters, turns files into jobs and staples jobs on a worker thread with the
    /// progress window.
    /// </summary>
    internal class ConverterUtility
    {
        #region Members

        private volatile bool m_bCancel;
        private volatile bool m_bStapling;
        private StaplerProgress m_oProgress;

        #endregion

        #region Constructors

        public ConverterUtility()
        {
            RegisterConverters();
        }

        #endregion

        #region Properties

        /// <summary>
        /// True from the start of a staple until its worker thread is done.
        /// </summary>
        internal bool IsStapling
        {
            get { return m_bStapling; }
        }

        #endregion

        #region Converters

        /// <summary>
        /// Registers the copy converter and the converters that the options leave switched on.
        /// </summary>
        internal void RegisterConverters()
        {
            StaplerSettings settings = StaplerForm.Settings;
            lock (ConversionEngine.Factories)
            {
                List<IConverterFactory> factories = ConversionEngine.Factories;
                factories.Clear();
                factories.Add(new CopyConverterFactory());
                if (settings.GetBool("ConverterImage", true))
                {
                    factories.Add(new PdfConverterFactory("ImageConverter", CoreLoc.Translated.StrCleanConverterImage, true, "png", "jpg", "jpeg", "bmp", "gif", "tif", "tiff"));
                }
                if (settings.GetBool("ConverterWord", true))
                {
                    factories.Add(new PdfConverterFactory("Word.plugin", CoreLoc.Translated.StrCleanConverterWord, false, "doc", "docx", "rtf"));
                }
                if (settings.GetBool("ConverterExcel", true))
                {
                    factories.Add(new PdfConverterFactory("Excel.plugin", CoreLoc.Translated.StrCleanConverterExcel, false, "xls", "xlsx"));
                }
                if (settings.GetBool("ConverterPowerPoint", true))
                {
                    factories.Add(new PdfConverterFactory("PowerPoint.plugin", CoreLoc.Translated.StrCleanConverterPowerPoint, false, "ppt", "pptx"));
                }
                if (settings.GetBool("ConverterAutoCAD", true))
                {
                    factories.Add(new PdfConverterFactory("AutoCAD.plugin", CoreLoc.Translated.StrCleanConverterAutoCAD, false, "dwg", "dxf"));
                }
                if (settings.GetBool("ConverterSolidWorks", true))
                {
                    factories.Add(new PdfConverterFactory("SolidWorks.plugin", CoreLoc.Translated.StrCleanConverterSolidWorks, false, "sldprt", "sldasm", "slddrw"));
                }
                if (settings.GetBool("ConverterMime", true))
                {
                    factories.Add(new PdfConverterFactory("MimeConverter", CoreLoc.Translated.StrCleanConverterMime, false, "eml", "msg"));
                }
                factories.Add(new PdfConverterFactory("Revit.plugin", CoreLoc.Translated.StrCleanConverterRevit, false, "rvt"));
                factories.Add(new PdfConverterFactory("DWFConverter", CoreLoc.Translated.StrCleanConverterDWF, false, "dwf", "dwfx"));
                factories.Add(new PdfConverterFactory("PSConverter", CoreLoc.Translated.StrCleanConverterPostScript, false, "ps", "psb"));
            }
        }

        private static string TypeOf(string pPath)
        {
            return Path.GetExtension(pPath).TrimStart('.').ToLowerInvariant();
        }

        /// <summary>
        /// True for a folder and for a file that a registered converter takes to PDF.
        /// </summary>
        public bool SupportsInputFile(string pPath)
        {
            return Directory.Exists(pPath) || ConversionEngine.FindFactory(TypeOf(pPath), "pdf") != null;
        }

        public bool IsFileEmpty(string pPath)
        {
            return File.Exists(pPath) && new FileInfo(pPath).Length == 0;
        }

        /// <summary>
        /// The product name of the converter that takes this type (".docx") to PDF.
        /// </summary>
        public string GetApplicationFromExtension(string pExtension)
        {
            IConverterFactory factory = ConversionEngine.FindFactory(pExtension.TrimStart('.').ToLowerInvariant(), "pdf");
            return factory == null ? string.Empty : factory.ProductName;
        }

        #endregion

        #region Jobs

        /// <summary>
        /// A job of these files in this order (folders give their supported files), with the
        /// output options from the settings.
        /// </summary>
        internal ConversionJob CreateJob(IEnumerable<string> pFiles)
        {
            StaplerSettings settings = StaplerForm.Settings;
            ConversionJob job = new ConversionJob();
            job.OpenOutputFileAfter = settings.GetBool("OpenInViewer", false);
            job.DeleteTempPS = settings.GetBool("DeleteTargetPS", true);
            job.Overwrite = settings.GetBool("OverrideOutput", true) ? 1 : 0;
            foreach (string path in pFiles)
            {
                List<string> files = Directory.Exists(path) ? GetFolderFiles(path) : new List<string> { path };
                foreach (string file in files)
                {
                    if (SupportsInputFile(file))
                    {
                        SingleConversion subJob = new SingleConversion(job);
                        subJob.OriginalFileName = subJob.InputFileName = file;
                        subJob.InputFileType = TypeOf(file);
                        job.SubJobs.Add(subJob);
                    }
                }
            }
            return job;
        }

        /// <summary>
        /// The files of a folder and its subfolders, each folder's own files before its
        /// subfolders'; a folder that may not be read is skipped.
        /// </summary>
        internal static List<string> GetFolderFiles(string pFolder)
        {
            List<string> files = new List<string>();
            Queue<string> folders = new Queue<string>();
            folders.Enqueue(pFolder);
            while (folders.Count > 0)
            {
                string folder = folders.Dequeue();
                try
                {
                    files.AddRange(Directory.GetFiles(folder));
                    foreach (string subFolder in Directory.GetDirectories(folder))
                    {
                        folders.Enqueue(subFolder);
                    }
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            return files;
        }

        /// <summary>
        /// One job of the files, one PDF each, in the folder the settings choose as NewJob reads
        /// them ("UseLastFolder": "2" ProjectsFolder, "1" SaveAsFolder, else the source folder).
        /// </summary>
        internal IJob ListToJob(List<string> pFiles)
        {
            StaplerSettings settings = StaplerForm.Settings;
            ConversionJob job = CreateJob(pFiles);
            string personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string folderType = settings.GetString("UseLastFolder", "1", SettingsKeyEnu.CUPrinter);
            bool sourceFolder = folderType != "1" && folderType != "2";
            if (folderType == "2")
            {
                job.OutputDir = settings.GetString("ProjectsFolder", personal, SettingsKeyEnu.CUPrinter);
            }
            else if (folderType == "1")
            {
                job.OutputDir = settings.GetString("SaveAsFolder", personal, SettingsKeyEnu.CUPrinter);
            }
            else
            {
                job.OutputDir = Path.GetDirectoryName(pFiles[0]);
            }
            foreach (ISubJob subJob in job.SubJobs)
            {
                string folder = sourceFolder ? Path.GetDirectoryName(subJob.InputFileName) : job.OutputDir;
                job.OutputFileName.Add(Path.Combine(folder, Path.GetFileNameWithoutExtension(subJob.InputFileName) + ".pdf"));
            }
            return job;
        }

        /// <summary>
        /// The printer driver's job file (the job XML of JobSaver); its files are the .psb spool
        /// file beside it.
        /// </summary>
        internal IJob MxbToJob(out bool pRemove, string[] pFiles)
        {
            pRemove = false;
            List<IJob> jobs = JobSaver.OpenJobs(pFiles[0]);
            if (jobs.Count == 0)
            {
                return null;
            }
            IJob job = jobs[0];
            string spoolFile = Path.ChangeExtension(pFiles[0], ".psb");
            if (job.SubJobs.Count == 0)
            {
                job.SubJobs.Add(new SingleConversion(job));
            }
            foreach (ISubJob subJob in job.SubJobs)
            {
                subJob.InputFileName = spoolFile;
            }
            pRemove = true;
            return job;
        }

        #endregion

        #region Stapling

        /// <summary>
        /// Handler of the main window's Stapled event.
        /// </summary>
        internal void stapler_Stapled(StaplerForm pSender, EventList<IJob> pJobs)
        {
            Staple(pSender, pJobs, false);
        }

        /// <summary>
        /// Checks every input file, asks Stop or Continue when some fail, then runs the jobs on a
        /// worker thread with the progress window. With pWait it returns once the run is over.
        /// </summary>
        internal void Staple(StaplerForm pStapler, EventList<IJob> pJobs, bool pWait)
        {
            // One run at a time: a staple asked for while another runs waits for it.
            WaitForRun();
            DataHash check = PreProcess(pJobs);
            Dictionary<string, List<string>> errors = (Dictionary<string, List<string>>)check.Get(StaplerConstants.CONVERTER_UTILITY_BAD_JOBS);
            if (errors.Count > 0)
            {
                using (StaplerPreProcessErrors dialog = new StaplerPreProcessErrors(!(bool)check.Get(StaplerConstants.CONVERTER_UTILITY_NO_VALID_JOBS)))
                {
                    dialog.Errors = errors;
                    if (dialog.ShowDialog(pStapler.Visible ? pStapler : null) != DialogResult.Yes)
                    {
                        return;
                    }
                }
            }

            EventList<IJob> run = new EventList<IJob>();
            for (int i = 0; i < pJobs.Count; i++)
            {
                IJob job = pJobs[i];
                List<ISubJob> good = (List<ISubJob>)check.Get(string.Format(StaplerConstants.CONVERTER_UTILITY_FILES_TO_CONVERT, i));
                bool onePerFile = job.OutputFileName.Count > 1;
                for (int s = job.SubJobs.Count - 1; s >= 0; s--)
                {
                    if (!good.Contains(job.SubJobs[s]))
                    {
                        if (onePerFile)
                        {
                            job.OutputFileName.RemoveAt(s);
                        }
                        job.SubJobs.RemoveAt(s);
                    }
                }
                if (good.Count > 0)
                {
                    run.Add(job);
                }
            }

            m_bCancel = false;
            m_bStapling = true;
            if (m_oProgress != null)
            {
                m_oProgress.Dispose();
            }
            m_oProgress = new StaplerProgress();
            m_oProgress.OnCancel += delegate { m_bCancel = true; };
            m_oProgress.StartingJob(run.Count);
            m_oProgress.Show();

            Thread worker = new Thread(new ParameterizedThreadStart(StapleDaemon));
            worker.IsBackground = true;
            worker.Name = "Stapler Worker Thread";
            worker.Start(new StaplerDaemonStruct(pStapler, run));

            if (pWait)
            {
                WaitForRun();
            }
        }

        private void WaitForRun()
        {
            while (m_bStapling)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// The problems of every input file, by error key (BadJobs), whether no file is left
        /// (NoValidJobsRemaining) and the files of job i that can be converted (FilesToConvert_i).
        /// </summary>
        private DataHash PreProcess(EventList<IJob> pJobs)
        {
            DataHash check = new DataHash();
            Dictionary<string, List<string>> errors = new Dictionary<string, List<string>>();
            bool noValidJobs = true;
            for (int i = 0; i < pJobs.Count; i++)
            {
                List<ISubJob> good = new List<ISubJob>();
                foreach (ISubJob subJob in pJobs[i].SubJobs)
                {
                    string error = CheckFile(subJob.InputFileName);
                    if (error == null)
                    {
                        good.Add(subJob);
                        noValidJobs = false;
                        continue;
                    }
                    if (!errors.ContainsKey(error))
                    {
                        errors[error] = new List<string>();
                    }
                    errors[error].Add(subJob.OriginalFileName ?? subJob.InputFileName);
                }
                check.Set(string.Format(StaplerConstants.CONVERTER_UTILITY_FILES_TO_CONVERT, i), good);
            }
            check.Set(StaplerConstants.CONVERTER_UTILITY_BAD_JOBS, errors);
            check.Set(StaplerConstants.CONVERTER_UTILITY_NO_VALID_JOBS, noValidJobs);
            return check;
        }

        /// <summary>
        /// The error key of a file that cannot be stapled, or null.
        /// </summary>
        private static string CheckFile(string pPath)
        {
            if (!File.Exists(pPath))
            {
                return "FileNotFound";
            }
            try
            {
                using (File.Open(pPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                }
            }
            catch (UnauthorizedAccessException)
            {
                return "SecurityError";
            }
            catch (IOException)
            {
                return "FileLocked";
            }
            if (TypeOf(pPath) == "pdf")
            {
                try
                {
                    PdfReader.Open(pPath, PdfDocumentOpenMode.Import).Dispose();
                }
                catch (PdfReaderException)
                {
                    return "PasswordFailure";
                }
                catch (Exception)
                {
                    // Any other fault is the converter's to report.
                }
            }
            return null;
        }

        /// <summary>
        /// The worker thread: converts each job in turn, drives the progress window and stops
        /// before the next file once Cancel is pressed.
        /// </summary>
        private void StapleDaemon(object pState)
        {
            StaplerDaemonStruct state = (StaplerDaemonStruct)pState;
            StaplerProgress progress = m_oProgress;
            try
            {
                foreach (IJob job in state.jobs)
                {
                    if (m_bCancel)
                    {
                        break;
                    }
                    progress.NextJob();
                    progress.SubJobCount(job.SubJobs.Count);
                    job.LastError = null;
                    try
                    {
                        ConversionEngine.Run(job, () => m_bCancel, progress.ConverterName);
                    }
                    catch (Exception e)
                    {
                        SysLog.Error("ConverterUtility", "StapleDaemon", e);
                        job.LastException = e;
                        job.LastError = e.Message;
                    }
                }
                progress.EndingJob();
            }
            catch (Exception e)
            {
                SysLog.Error("ConverterUtility", "StapleDaemon", e);
            }
            finally
            {
                progress.XThreadHide();
                if (state.stapler.IsHandleCreated)
                {
                    state.stapler.BeginInvoke(new MethodInvoker(state.stapler.RefreshJobs));
                }
                m_bStapling = false;
            }
        }

        #endregion
    }
}
