/*
 * Keeps an ordered list of jobs and a details ListView in step with it. Every change to the list
 * goes through RefreshJobs, which rebuilds the rows, restores the selected index and calls
 * SyncButtons. Jobs come from three places: the wizard (ShowWizard, then CreateJob on top of
 * ConverterUtility.CreateJob), a saved job list (OpenBSX), or a queued printed .mxb file
 * (RunQueuedJob, then MxbToJob, ShowConfigScreen and Staple). The Staple button and the wizard's
 * Create File do not convert anything themselves; they raise Stapled, which
 * ConverterUtility.stapler_Stapled is written to handle. Settings is a static StaplerSettings
 * created on first read and shared with ConverterUtility; ShowSettings writes the options back and
 * then re-registers the converters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Mirilix.Brewery;
using Mirilix.Converters;
using Mirilix.Converters.Logger;
using Mirilix.Core.Utilities.UI;
using Mirilix.Plugin.Localization;
using Mirilix.Stapler.Data;
using Mirilix.Stapler.Properties;

namespace Mirilix.Stapler.UI
{
    /// <summary>
    /// The main window: the list of jobs, and the buttons that make, open, save, change, order
    /// and staple them.
    /// </summary>
    public class StaplerForm : Form
    {
        #region Members

        /// <summary>
        /// Signature of Stapled: the window raising it and the jobs to run.
        /// </summary>
        public delegate void StapleEventHandler(StaplerForm pSender, EventList<IJob> pJobs);

        /// <summary>
        /// Raised by the Staple button and by the wizard's Create File with the jobs to staple.
        /// </summary>
        public event StapleEventHandler Stapled;

        /// <summary>
        /// Read by NewJob for the supported input types and application names.
        /// </summary>
        internal ConverterUtility m_oCodeHolder;

        /// <summary>
        /// False in printer mode.
        /// </summary>
        private bool m_bRenovationVisible;

        /// <summary>
        /// The jobs in display order. Row i of listViewJobs always shows job i, which the button
        /// handlers rely on when they index by SelectedIndices[0].
        /// </summary>
        private EventList<IJob> m_oJobs;

        /// <summary>
        /// Backing field of Settings; null until the property is first read.
        /// </summary>
        private static StaplerSettings s_oSettings;

        /// <summary>
        /// Set while the first printed .mxb creates the converters; cleared once that is done.
        /// </summary>
        public static bool bDelayPrintMonitorDaemon;

        /// <summary>
        /// Set after a printed file was converted: the run ends after the queued files.
        /// </summary>
        public bool bTooLateToAddNewJobs;

        public bool WinExplorerConvert;
        public bool WinExplorerCombine;

        /// <summary>
        /// Printed .mxb files queued for RunQueuedJob.
        /// </summary>
        public List<string> mxbFileList;

        #endregion

        #region Components

        private System.ComponentModel.IContainer components = null;
        private ToolStrip toolStrip;
        private ToolStripButton toolStripButtonNewJob;
        private ToolStripButton toolStripButtonOpen;
        private ToolStripButton toolStripButtonSave;
        private ToolStripButton toolStripButtonProperties;
        private ToolStripButton toolStripButtonDelete;
        private ToolStripButton toolStripButtonUp;
        private ToolStripButton toolStripButtonDown;
        private ToolStripButton toolStripButtonStaple;
        private ToolStripButton toolStripButtonOptions;
        private ListView listViewJobs;
        private ColumnHeader columnHeaderOutputFile;
        private ColumnHeader columnHeaderFiles;
        private ColumnHeader columnHeaderOutputFolder;
        private ColumnHeader columnHeaderLastError;
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;

        #endregion

        #region Constructors

        internal StaplerForm(ConverterUtility pCodeHolder, bool pRenovationVisible)
        {
            // InitializeComponent must come first, because LocalizeTextContent and SyncButtons
            // both use the controls it creates. m_oJobs is set before SyncButtons, which reads its
            // Count.
            InitializeComponent();
            LocalizeTextContent();
            m_oCodeHolder = pCodeHolder;
            m_bRenovationVisible = pRenovationVisible;
            m_oJobs = new EventList<IJob>();
            mxbFileList = new List<string>();
            SyncButtons();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The program's options, shared by all windows.
        /// </summary>
        internal static StaplerSettings Settings
        {
            get
            {
                // Created on first use and then kept for the life of the process.
                if (s_oSettings == null)
                {
                    s_oSettings = new StaplerSettings();
                }
                return s_oSettings;
            }
        }

        internal EventList<IJob> Jobs
        {
            get { return m_oJobs; }
        }

        /// <summary>
        /// The output types the converters can write, without the dot.
        /// </summary>
        public List<string> SupportedOutputFileTypes
        {
            get
            {
                // A fresh settings object is built and initialised for "Printer Driver" on every
                // read. Its types lose their leading dot, so ".pdf" is returned as "pdf".
                StaplerConversionSettings settings = new StaplerConversionSettings();
                settings.Initialize("Printer Driver", null);
                return settings.SupportedFileTypes.ConvertAll(type => type.Extension.TrimStart('.'));
            }
        }

        public static string GetUserName()
        {
            return Environment.UserName;
        }

        #endregion

        #region Jobs

        /// <summary>
        /// Opens the wizard with the given files; on OK the job it describes is added, and stapled
        /// at once after Create File. Returns whether a job was added.
        /// </summary>
        internal bool ShowWizard(string[] pFiles)
        {
            // The using block disposes the wizard on every return path, including the early false.
            using (NewJob wizard = new NewJob(this))
            {
                wizard.AddPaths(pFiles);
                // The owner is this window only when it is visible, so the dialog can still show
                // while the form is hidden. OK with no paths counts as a cancel, which also keeps
                // CreateJob from reading paths[0] of an empty list.
                if ((Visible ? wizard.ShowDialog(this) : wizard.ShowDialog()) != DialogResult.OK || wizard.Paths.Count == 0)
                {
                    return false;
                }

                // The job is listed before it is stapled, so its row already exists when the
                // worker's RefreshJobs shows its LastError.
                IJob job = CreateJob(wizard);
                AddJob(job);
                if (wizard.CreateFile)
                {
                    OnStapled(new EventList<IJob>(new IJob[] { job }));
                }
                return true;
            }
        }

        /// <summary>
        /// The job of the wizard's choices; its output files are the destinations that the wizard
        /// checked for overwriting.
        /// </summary>
        private IJob CreateJob(NewJob pWizard)
        {
            List<string> paths = pWizard.Paths;
            // ConverterUtility.CreateJob expands folders and drops unsupported files, so SubJobs
            // can hold more or fewer entries than paths.
            ConversionJob job = m_oCodeHolder.CreateJob(paths);
            job.OutputDir = pWizard.CustomOutputFolder ? pWizard.OutputFolder : Path.GetDirectoryName(paths[0]);
            // Output names follow the wizard's paths one to one, not the sub jobs. For example,
            // C:\in\a.docx with OutputType "pdf" and no custom folder gives C:\in\a.pdf. A folder
            // path gives one name, made from the folder's own name.
            if (pWizard.OnePerDocument)
            {
                foreach (string path in paths)
                {
                    string folder = pWizard.CustomOutputFolder ? pWizard.OutputFolder : Path.GetDirectoryName(path);
                    job.OutputFileName.Add(Path.Combine(folder, string.Format("{0}.{1}", Path.GetFileNameWithoutExtension(path), pWizard.OutputType)));
                }
            }
            else
            {
                // Otherwise there is a single combined output. For example, OutputFile "report"
                // with OutputType "pdf" gives OutputDir\report.pdf.
                job.OutputFileName.Add(Path.Combine(job.OutputDir, string.Format("{0}.{1}", pWizard.OutputFile, pWizard.OutputType)));
            }

            string dpi = pWizard.DataHash.GetString("ImageResDPI");
            int resolution;
            // Options are loaded and attached only when ImageResDPI parses as an integer.
            // Otherwise JobOptions stays as CreateJob left it, and ShowConfigScreen loads defaults
            // when it is needed.
            if (int.TryParse(dpi, out resolution))
            {
                job.JobOptions = JobOptions.Load("Printer Driver", job.Name);
                job.JobOptions.ImageResolution = resolution;
            }
            return job;
        }

        /// <summary>
        /// The wizard for files and folders given on the command line, sorted as dropped files are.
        /// </summary>
        internal void AddFilesToNewJob(string[] pFiles)
        {
            ShowWizard(NewJob.SortDroppedFiles(pFiles));
        }

        /// <summary>
        /// Adds a job and its row; a null job is ignored.
        /// </summary>
        internal void AddJob(IJob pJob)
        {
            if (pJob == null)
            {
                return;
            }
            // The job is appended at the end. RefreshJobs keeps the previously selected row index.
            m_oJobs.Add(pJob);
            RefreshJobs();
        }

        /// <summary>
        /// Adds the jobs of a saved job list; a file that does not parse gives a message.
        /// </summary>
        internal void OpenBSX(string pFileName)
        {
            List<IJob> jobs;
            try
            {
                // Any failure while reading is logged and shown, and the list is left untouched,
                // because nothing is added until OpenJobs returns.
                jobs = JobSaver.OpenJobs(pFileName);
            }
            catch (Exception e)
            {
                SysLog.Error("StaplerForm", "OpenBSX", e);
                ErrorDialog.Show(CoreLoc.Translated.StrErrMain, CoreLoc.Translated.StrMirilixStapler, e, MessageBoxButtons.OK, MessageBoxIcon.Hand, Resources.StaplerIcon);
                return;
            }
            // The opened jobs go after the existing ones rather than replacing them.
            m_oJobs.AddRange(jobs);
            RefreshJobs();
        }

        /// <summary>
        /// The page setup screen for a job. OK stores its choices in the job's options and returns
        /// true; Cancel changes nothing.
        /// </summary>
        internal bool ShowConfigScreen(IJob pJob, bool pTopMost)
        {
            // A job without options gets the "Printer Driver" defaults for its name. They are
            // attached to the job only on OK, so Cancel leaves a null JobOptions null.
            JobOptions options = pJob.JobOptions ?? JobOptions.Load("Printer Driver", pJob.Name);
            using (SubConfigurationForm form = new SubConfigurationForm())
            {
                // RunQueuedJob passes true, so the screen for a printed file stays above other
                // windows; the Properties button passes false.
                form.TopMost = pTopMost;
                form.Rotation = options.Orient;
                form.LineMergeOn = options.LineMergeOn;
                form.BlendMode = options.BlendMode;
                form.BlendAlpha = options.BlendAlpha;
                if ((Visible ? form.ShowDialog(this) : form.ShowDialog()) != DialogResult.OK)
                {
                    return false;
                }
                options.Orient = form.Rotation;
                options.LineMergeOn = form.LineMergeOn;
                options.BlendMode = form.BlendMode;
                options.BlendAlpha = form.BlendAlpha;
                pJob.JobOptions = options;
            }
            return true;
        }

        /// <summary>
        /// The options dialog, filled from Settings and saved back on OK.
        /// </summary>
        internal void ShowSettings(IWin32Window pOwner)
        {
            using (Mirilix.Stapler.UI.Settings form = new Mirilix.Stapler.UI.Settings())
            {
                // These defaults match the ones RegisterConverters and CreateJob use, and the
                // UseLastFolder default in ListToJob. The dialog therefore shows what those
                // methods read when a key is unset.
                form.OpenInViewer = Settings.GetBool("OpenInViewer", false);
                form.DeleteTargetPS = Settings.GetBool("DeleteTargetPS", true);
                form.PromptForFilename = Settings.GetBool("PromptForFilename", false);
                form.OverrideOutput = Settings.GetBool("OverrideOutput", true);
                form.BindingOutput = Settings.GetBool("BindingOutput", false);
                form.AutoSortAddedFiles = Settings.GetBool("AutoSortAddedFiles", true);
                form.UseLastFolder = Settings.GetString("UseLastFolder", "1", SettingsKeyEnu.CUPrinter);
                form.ProjectsFolder = Settings.GetString("ProjectsFolder", string.Empty, SettingsKeyEnu.CUPrinter);
                form.ConverterAutoCAD = Settings.GetBool("ConverterAutoCAD", true);
                form.ConverterSolidWorks = Settings.GetBool("ConverterSolidWorks", true);
                form.ConverterWord = Settings.GetBool("ConverterWord", true);
                form.ConverterExcel = Settings.GetBool("ConverterExcel", true);
                form.ConverterPowerPoint = Settings.GetBool("ConverterPowerPoint", true);
                form.ConverterMime = Settings.GetBool("ConverterMime", true);
                form.ConverterImage = Settings.GetBool("ConverterImage", true);

                // Cancel returns before any setting is written and before the converters are
                // re-registered.
                if (form.ShowDialog(pOwner) != DialogResult.OK)
                {
                    return;
                }

                Settings.SetBool("OpenInViewer", form.OpenInViewer);
                Settings.SetBool("DeleteTargetPS", form.DeleteTargetPS);
                Settings.SetBool("PromptForFilename", form.PromptForFilename);
                Settings.SetBool("OverrideOutput", form.OverrideOutput);
                Settings.SetBool("BindingOutput", form.BindingOutput);
                Settings.SetBool("AutoSortAddedFiles", form.AutoSortAddedFiles);
                Settings.SetString("UseLastFolder", form.UseLastFolder, SettingsKeyEnu.CUPrinter);
                Settings.SetString("ProjectsFolder", form.ProjectsFolder, SettingsKeyEnu.CUPrinter);
                Settings.SetBool("ConverterAutoCAD", form.ConverterAutoCAD);
                Settings.SetBool("ConverterSolidWorks", form.ConverterSolidWorks);
                Settings.SetBool("ConverterWord", form.ConverterWord);
                Settings.SetBool("ConverterExcel", form.ConverterExcel);
                Settings.SetBool("ConverterPowerPoint", form.ConverterPowerPoint);
                Settings.SetBool("ConverterMime", form.ConverterMime);
                Settings.SetBool("ConverterImage", form.ConverterImage);
            }
            // Rebuilds ConversionEngine.Factories from the switches just saved. A converter turned
            // off here stops SupportsInputFile from accepting its types for jobs made later; jobs
            // already listed keep their sub jobs.
            m_oCodeHolder.RegisterConverters();
        }

        /// <summary>
        /// Lets the window handle its messages. True while a staple runs or a queued printed file
        /// waits (which it converts); false once all is done.
        /// </summary>
        internal bool RunQueuedJob()
        {
            // Each call pumps pending messages. While a staple runs, it sleeps 10 ms and reports
            // true, so a caller looping until false neither freezes the window nor spins.
            Application.DoEvents();
            if (m_oCodeHolder.IsStapling)
            {
                Thread.Sleep(10);
                return true;
            }
            // False is returned only when no staple runs and the queue is empty.
            if (mxbFileList.Count == 0)
            {
                return false;
            }

            // Files are taken in queue order, one per call. The entry is removed before
            // conversion, so a file that fails is not retried.
            string file = mxbFileList[0];
            mxbFileList.RemoveAt(0);
            try
            {
                bool remove;
                IJob job = m_oCodeHolder.MxbToJob(out remove, new string[] { file });
                // Cancel on the page setup screen drops this printed file without stapling it.
                if (job != null && ShowConfigScreen(job, true))
                {
                    // With pWait false the staple runs on its worker thread, and later calls see
                    // IsStapling true until it ends.
                    m_oCodeHolder.Staple(this, new EventList<IJob>(new IJob[] { job }), false);
                }
            }
            catch (Exception err)
            {
                SysLog.Error("StaplerForm", "RunQueuedJob", err);
                ErrorDialog.Show(CoreLoc.Translated.StrErrPrinting, CoreLoc.Translated.StrErrCaptionPrinter, err, MessageBoxButtons.OK, MessageBoxIcon.Hand, Resources.StaplerIcon);
            }
            // True is returned even after an error, so the caller calls again and takes the next
            // queued file.
            return true;
        }

        /// <summary>
        /// Rebuilds the rows from the jobs: output names, number of files, folder, last error.
        /// </summary>
        internal void RefreshJobs()
        {
            // The selection is kept by index. After a delete, that index points at the next job,
            // and it is left unselected if it now falls past the end.
            int selected = listViewJobs.SelectedIndices.Count > 0 ? listViewJobs.SelectedIndices[0] : -1;
            listViewJobs.BeginUpdate();
            listViewJobs.Items.Clear();
            foreach (IJob job in m_oJobs)
            {
                // Output names are shown without folders. For example, C:\out\a.pdf and
                // C:\out\b.pdf show as "a.pdf; b.pdf".
                listViewJobs.Items.Add(new ListViewItem(new string[] {
                    string.Join("; ", job.OutputFileName.ConvertAll(name => Path.GetFileName(name)).ToArray()),
                    job.SubJobs.Count.ToString(),
                    job.OutputDir,
                    job.LastError ?? string.Empty }));
            }
            if (selected >= 0 && selected < listViewJobs.Items.Count)
            {
                listViewJobs.Items[selected].Selected = true;
            }
            listViewJobs.EndUpdate();
            SyncButtons();
        }

        private void OnStapled(EventList<IJob> pJobs)
        {
            // Nothing is raised for an empty list or when no handler is attached.
            if (Stapled != null && pJobs.Count > 0)
            {
                Stapled(this, pJobs);
            }
        }

        private void MoveSelectedJob(int pOffset)
        {
            // This relies on SyncButtons disabling Up at row 0 and Down at the last row, so index
            // + pOffset stays in range. For example, moving index 2 by -1 puts the job at 1 and
            // selects row 1.
            int index = listViewJobs.SelectedIndices[0];
            IJob job = m_oJobs[index];
            m_oJobs.RemoveAt(index);
            m_oJobs.Insert(index + pOffset, job);
            // The selection is cleared first so RefreshJobs does not reselect the old index; the
            // moved row is selected afterwards.
            listViewJobs.SelectedIndices.Clear();
            RefreshJobs();
            listViewJobs.Items[index + pOffset].Selected = true;
        }

        private void SyncButtons()
        {
            int index = listViewJobs.SelectedIndices.Count > 0 ? listViewJobs.SelectedIndices[0] : -1;
            // Properties and Delete need a selected row. Up needs a row below the top, and Down
            // needs one above the last: with 3 jobs, only rows 0 and 1 enable Down. Save and
            // Staple need at least one job.
            toolStripButtonProperties.Enabled = toolStripButtonDelete.Enabled = index >= 0;
            toolStripButtonUp.Enabled = index > 0;
            toolStripButtonDown.Enabled = index >= 0 && index < m_oJobs.Count - 1;
            toolStripButtonSave.Enabled = toolStripButtonStaple.Enabled = m_oJobs.Count > 0;
        }

        #endregion

        #region UI Event handlers

        private void toolStripButtonNewJob_Click(object sender, EventArgs e)
        {
            // An empty array opens the wizard with no files preset.
            ShowWizard(new string[0]);
        }

        private void toolStripButtonOpen_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                OpenBSX(openFileDialog.FileName);
            }
        }

        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Every job in the list is saved, in display order.
                JobSaver.SaveJobs(saveFileDialog.FileName, m_oJobs);
            }
        }

        private void toolStripButtonProperties_Click(object sender, EventArgs e)
        {
            // Only the job's options change. The row shows none of them, so no refresh follows.
            ShowConfigScreen(m_oJobs[listViewJobs.SelectedIndices[0]], false);
        }

        private void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            m_oJobs.RemoveAt(listViewJobs.SelectedIndices[0]);
            RefreshJobs();
        }

        private void toolStripButtonUp_Click(object sender, EventArgs e)
        {
            MoveSelectedJob(-1);
        }

        private void toolStripButtonDown_Click(object sender, EventArgs e)
        {
            MoveSelectedJob(1);
        }

        private void toolStripButtonStaple_Click(object sender, EventArgs e)
        {
            // Passes the live list. ConverterUtility.Staple removes failing sub jobs from these
            // same jobs in place.
            OnStapled(m_oJobs);
        }

        private void toolStripButtonOptions_Click(object sender, EventArgs e)
        {
            ShowSettings(this);
        }

        private void listViewJobs_SelectedIndexChanged(object sender, EventArgs e)
        {
            SyncButtons();
        }

        private void StaplerForm_Load(object sender, EventArgs e)
        {
            SysLog.Debug("StaplerForm", StaplerConstants.STAPLERFORM_LOAD_EVENTNAME, StaplerConstants.STAPLERFORM_LOADED);
            // Cleared once the window has loaded.
            bDelayPrintMonitorDaemon = false;
        }

        private void StaplerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SysLog.Debug("StaplerForm", "StaplerForm_FormClosed", StaplerConstants.STAPLERFORM_FORMCLOSED);
        }

        #endregion

        #region Localization

        private void LocalizeTextContent()
        {
            this.Text = CoreLoc.Translated.StrMirilixStapler;
            toolStripButtonNewJob.Text = CoreLoc.Translated.Text_NewJob;
            toolStripButtonOpen.Text = CoreLoc.Translated.StrOpen;
            toolStripButtonSave.Text = CoreLoc.Translated.StrSave;
            toolStripButtonProperties.Text = CoreLoc.Translated.StrProperties;
            toolStripButtonDelete.Text = CoreLoc.Translated.StrDelete;
            toolStripButtonUp.Text = CoreLoc.Translated.StrMoveUp;
            toolStripButtonDown.Text = CoreLoc.Translated.StrMoveDown;
            toolStripButtonStaple.Text = CoreLoc.Translated.StrStaple;
            toolStripButtonOptions.Text = CoreLoc.Translated.OptionsToolStripMenuItem1;
            columnHeaderOutputFile.Text = CoreLoc.Translated.StrColumnFilename;
            columnHeaderFiles.Text = CoreLoc.Translated.StrColumnFiles;
            columnHeaderOutputFolder.Text = CoreLoc.Translated.ToolBarButton3;
            columnHeaderLastError.Text = CoreLoc.Translated.StrColumnLastError;
            // One filter serves both dialogs, and both default to the .bsx extension.
            openFileDialog.Filter = saveFileDialog.Filter = CoreLoc.Translated.StrFilterJobList;
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private ToolStripButton CreateButton(Image pImage, EventHandler pClick)
        {
            // The image sits above the text on each button; Options is given no image.
            ToolStripButton button = new ToolStripButton();
            button.Image = pImage;
            button.TextImageRelation = TextImageRelation.ImageAboveText;
            button.Click += pClick;
            return button;
        }

        /// <summary>
        /// The list view is added before the tool strip. Docking then places the strip along the
        /// top edge, and the Fill list takes the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip = new ToolStrip();
            this.toolStripButtonNewJob = CreateButton(Resources.stapler_wizard, this.toolStripButtonNewJob_Click);
            this.toolStripButtonOpen = CreateButton(Resources.open, this.toolStripButtonOpen_Click);
            this.toolStripButtonSave = CreateButton(Resources.save, this.toolStripButtonSave_Click);
            this.toolStripButtonProperties = CreateButton(Resources.properties, this.toolStripButtonProperties_Click);
            this.toolStripButtonDelete = CreateButton(Resources.delete, this.toolStripButtonDelete_Click);
            this.toolStripButtonUp = CreateButton(Resources.up, this.toolStripButtonUp_Click);
            this.toolStripButtonDown = CreateButton(Resources.down, this.toolStripButtonDown_Click);
            this.toolStripButtonStaple = CreateButton(Resources.stapler_staple, this.toolStripButtonStaple_Click);
            this.toolStripButtonOptions = CreateButton(null, this.toolStripButtonOptions_Click);
            this.listViewJobs = new ListView();
            this.columnHeaderOutputFile = new ColumnHeader();
            this.columnHeaderFiles = new ColumnHeader();
            this.columnHeaderOutputFolder = new ColumnHeader();
            this.columnHeaderLastError = new ColumnHeader();
            this.openFileDialog = new OpenFileDialog();
            this.saveFileDialog = new SaveFileDialog();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.ImageScalingSize = new Size(32, 32);
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonNewJob,
            this.toolStripButtonOpen,
            this.toolStripButtonSave,
            this.toolStripButtonProperties,
            this.toolStripButtonDelete,
            this.toolStripButtonUp,
            this.toolStripButtonDown,
            this.toolStripButtonStaple,
            this.toolStripButtonOptions});
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.TabIndex = 1;
            // 
            // listViewJobs
            // 
            this.listViewJobs.Columns.AddRange(new ColumnHeader[] {
            this.columnHeaderOutputFile,
            this.columnHeaderFiles,
            this.columnHeaderOutputFolder,
            this.columnHeaderLastError});
            this.columnHeaderOutputFile.Width = 220;
            this.columnHeaderFiles.Width = 60;
            this.columnHeaderOutputFolder.Width = 240;
            this.columnHeaderLastError.Width = 120;
            this.listViewJobs.Dock = DockStyle.Fill;
            this.listViewJobs.FullRowSelect = true;
            this.listViewJobs.HideSelection = false;
            this.listViewJobs.MultiSelect = false;
            this.listViewJobs.Name = "listViewJobs";
            this.listViewJobs.TabIndex = 0;
            this.listViewJobs.UseCompatibleStateImageBehavior = false;
            this.listViewJobs.View = View.Details;
            this.listViewJobs.SelectedIndexChanged += new EventHandler(this.listViewJobs_SelectedIndexChanged);
            // 
            // openFileDialog, saveFileDialog
            // 
            this.openFileDialog.DefaultExt = "bsx";
            this.saveFileDialog.DefaultExt = "bsx";
            // 
            // StaplerForm
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(680, 400);
            this.MinimumSize = new Size(560, 300);
            this.Controls.Add(this.listViewJobs);
            this.Controls.Add(this.toolStrip);
            this.Icon = Resources.StaplerIcon;
            this.Name = "StaplerForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.StaplerForm_Load);
            this.FormClosed += new FormClosedEventHandler(this.StaplerForm_FormClosed);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
