/*
 * Progress window for a batch of conversion jobs. The bar is divided into one slice per job, each
 * job slice into sub-job slices, and each sub-job slice into stages. A worker drives it in order:
 * StartingJob resets the counters, NextJob begins each job, SubJobCount and TwoStage subdivide it,
 * ConverterName advances a stage or sub-job as each converter starts, and EndingJob fills the bar.
 * Sync runs on the UI thread, computes a target position, and while the form is visible a timer
 * eases the bar toward that target. Cancel raises OnCancel, and every close request only hides the
 * form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Mirilix.Plugin.Localization;

using Mirilix.Stapler.Properties;

namespace Mirilix.Stapler.UI
{
    public class StaplerProgress : Form
    {
        /// <summary>
        /// Counters start at zero; currentJob is 0-based and is set to -1 by StartingJob.
        /// </summary>
        int totalJobs;
        int currentJob;

        int totalSubjobs;
        int currentSubjob;

        int totalStages;
        int currentStage;

        /// <summary>
        /// Animation endpoints in bar units from 0 to MAXBAR. The timer moves Source toward Target.
        /// </summary>
        float m_fProgressTarget;
        float m_fProgressSource;

        private string m_sConverterName;
        /// <summary>
        /// Bar maximum; slices are computed in these units.
        /// </summary>
        private const int MAXBAR = 10000;

        /// <summary>
        /// Kept in step by the VisibleChanged handler. IsVisible returns this cached value instead
        /// of querying the form.
        /// </summary>
        private bool m_bVisible;

        private IContainer components;
        private ProgressBar progressBar1;
        private Label labelProgress;
        private Label labelStep;
        private Timer timer1;
        private Button buttonCancel;

        public StaplerProgress()
        {
            InitializeComponent();
            LocalizeTextContent();
            progressBar1.Maximum = MAXBAR;
            m_bVisible = this.Visible;
        }

        public delegate void CancelHandler();

        public event CancelHandler OnCancel;

        public bool IsVisible
        {
            get
            {
                return m_bVisible;
            }
        }

        /// <summary>
        /// A count of zero is treated as one job, so one job slice covers the whole bar. Nothing is
        /// drawn here; the bar moves on the next call that runs Sync.
        /// </summary>
        internal void StartingJob(int jobCount)
        {
            if (jobCount == 0)
            {
                totalJobs = 1;
            }
            else
            {
                totalJobs = jobCount;
            }
            // Set to -1 so the first NextJob lands on job 0.
            currentJob = -1;

            totalSubjobs = 0;
            currentSubjob = 0;

            totalStages = 0;
            currentStage = 0;

            m_fProgressSource = m_fProgressTarget = 0;
        }

        internal void NextJob()
        {
            this.currentJob++;
            this.currentSubjob = 0;
            this.currentStage = 0;
            Sync();
        }

        /// <summary>
        /// Places the position at the end of the last job slice. With 3 jobs that is 3 × 3333 =
        /// 9999 of 10000.
        /// </summary>
        internal void EndingJob()
        {
            this.currentJob = this.totalJobs;
            this.currentSubjob = 0;
            this.currentStage = 0;
            Sync();
        }

        /// <summary>
        /// More than one sub-job gets an extra slice for post-processing. For example, 3 becomes 4
        /// slices, while a count of 1 stays 1.
        /// </summary>
        internal void SubJobCount(int subJobCount)
        {
            this.totalSubjobs = subJobCount;
            if (this.totalSubjobs > 1)
            {
                this.totalSubjobs += 1;  // For post process
            }

            Sync();
        }

        /// <summary>
        /// Splits each sub-job slice in two. It does not call Sync, and only StartingJob clears it
        /// again.
        /// </summary>
        internal void TwoStage()
        {
            this.totalStages = 2;  // For post process
        }

        /// <summary>
        /// Stages advance first. Once currentStage reaches totalStages, the next call moves to the
        /// next sub-job and resets the stage to 0. When both are exhausted, only the name changes.
        /// </summary>
        internal void ConverterName(string converterName)
        {
           
            if (this.totalStages != 0 && this.currentStage < this.totalStages)
            {
                this.currentStage++;
            }
            else if (this.totalSubjobs != 0 && this.currentSubjob < this.totalSubjobs)
            {
                this.currentStage = 0;
                currentSubjob++;
            }

            m_sConverterName = converterName;

            Sync();
        }

        /// <summary>
        /// When called from a worker thread, it re-invokes itself on the UI thread through a
        /// blocking Invoke and returns.
        /// </summary>
        internal void XThreadHide()
        {
            if (this.InvokeRequired)  // OFF thread request
            {
                this.Invoke(new voidDelegate(XThreadHide));
                return;
            }

            this.Hide();
        }

        private delegate void voidDelegate();

        private void Sync()
        {
            // Marshals to the UI thread like XThreadHide, because the calls come from the worker.
            if (InvokeRequired)   // Off thread request
            {
                this.Invoke(new voidDelegate(Sync));
                return;
            }

            float barSizeJob = MAXBAR;
            float barSizeSubjob = 0;
            float barSizeStage = 0;

            if (this.totalJobs != 0)
            {
                // Integer division before the float assignment, so 3 jobs give 3333. The sub-job
                // and stage sizes below divide as floats.
                barSizeJob = MAXBAR / this.totalJobs;
            }

            if (this.totalSubjobs != 0)
            {
                barSizeSubjob = barSizeJob / this.totalSubjobs;
            }


            if (this.totalStages != 0)
            {
                barSizeStage = barSizeSubjob / this.totalStages;
            }

            // Example with 2 jobs, 3 sub-jobs (4 slices) and two stages: sizes are 5000, 1250 and
            // 625. Job 1, sub-job 2, stage 1 gives 5000 + 2500 + 625 = 8125.
            float value = this.currentJob * barSizeJob;
            if (this.totalSubjobs != 0)
            {
                value += this.currentSubjob * barSizeSubjob;
            }

            if (this.totalStages != 0)
            {
                value += this.currentStage * barSizeStage;
            }

            // Snaps the bar to the previous target first, so an unfinished animation completes at
            // once. The new animation then starts from there. A target past Maximum is clamped.
            this.progressBar1.Value = (int)Math.Min(m_fProgressTarget, this.progressBar1.Maximum);
            m_fProgressSource = this.progressBar1.Value;
            m_fProgressTarget = value;
            this.labelStep.Text = CleanName(m_sConverterName);
            
        }

        /// <summary>
        /// Maps known converter names to localized display names; any other name is shown
        /// unchanged.
        /// </summary>
        private string CleanName(string pConverterName)
        {
            switch (pConverterName)
            {
                case "AutoCAD.plugin":
                    return CoreLoc.Translated.StrCleanConverterAutoCAD;

                case "SolidWorks.plugin":
                    return CoreLoc.Translated.StrCleanConverterSolidWorks;

                case "Revit.plugin":
                    return CoreLoc.Translated.StrCleanConverterRevit;

                case "Word.plugin":
                    return CoreLoc.Translated.StrCleanConverterWord;

                case "Excel.plugin":
                    return CoreLoc.Translated.StrCleanConverterExcel;

                case "PowerPoint.plugin":
                    return CoreLoc.Translated.StrCleanConverterPowerPoint;

                case "ImageConverter":
                    return CoreLoc.Translated.StrCleanConverterImage;

                case "MimeConverter":
                    return CoreLoc.Translated.StrCleanConverterMime;

                case "DWFConverter":
                    return CoreLoc.Translated.StrCleanConverterDWF;

                case "PSConverter":
                    return CoreLoc.Translated.StrCleanConverterPostScript;

                case "CopyConverter":
                    return CoreLoc.Translated.StrCleanConverterCopy;

                default:
                    return pConverterName;
            }
        }

        /// <summary>
        /// Each tick covers 1/500 of the remaining distance, so motion slows near the target; from
        /// 0 toward 5000 the first step is 10. The bar catches up when the next Sync snaps it.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            float delta = (m_fProgressTarget - m_fProgressSource) / 500;
            m_fProgressSource += delta;
            if (m_fProgressSource > this.progressBar1.Maximum)
            {
                this.progressBar1.Value = this.progressBar1.Maximum;
            }
            else
            {
                this.progressBar1.Value = (int)m_fProgressSource;
            }
        }

        /// <summary>
        /// The animation timer runs only while the form is shown.
        /// </summary>
        private void StaplerProgress_VisibleChanged(object sender, EventArgs e)
        {
            m_bVisible = this.Visible;
            if (this.Visible)
            {
                this.timer1.Start();
            }
            else
            {
                this.timer1.Stop();
            }
        }

        /// <summary>
        /// Close is turned into Hide by the FormClosing handler, so the form stays usable after a
        /// cancel.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (OnCancel != null)
            {
                OnCancel();
            }
            this.Close();
        }

        /// <summary>
        /// Cancelling every close request keeps the form and its state alive, so it can be shown
        /// again.
        /// </summary>
        private void StaplerProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
        }

        private void LocalizeTextContent()
        {
            this.Text = CoreLoc.Translated.Text_NewJob;
            labelProgress.Text = CoreLoc.Translated.LabelProgress;
            labelStep.Text = CoreLoc.Translated.LabelStep;
            buttonCancel.Text = CoreLoc.Translated.StrCancelAmp;
        }

        /// <summary>
        /// components owns timer1, so disposing it here also disposes the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StaplerProgress));
            this.progressBar1 = new ProgressBar();
            this.labelProgress = new Label();
            this.labelStep = new Label();
            this.timer1 = new Timer(this.components);
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Style = ProgressBarStyle.Continuous;
            // 
            // labelProgress
            // 
            resources.ApplyResources(this.labelProgress, "labelProgress");
            this.labelProgress.Name = "labelProgress";
            // 
            // labelStep
            // 
            resources.ApplyResources(this.labelStep, "labelStep");
            this.labelStep.Name = "labelStep";
            // 
            // timer1
            // 
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // StaplerProgress
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelStep);
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = Resources.StaplerIcon;
            this.MaximizeBox = false;
            this.Name = "StaplerProgress";
            this.ShowInTaskbar = false;
            this.VisibleChanged += new EventHandler(this.StaplerProgress_VisibleChanged);
            this.FormClosing += new FormClosingEventHandler(this.StaplerProgress_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
