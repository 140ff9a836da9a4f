/*
 * Modal dialog that lists problems found before a job runs, grouped by category, and asks whether
 * to go on. The caller assigns Errors with a map from category key to messages, and the setter
 * turns it into text for the read-only box. Stop closes with DialogResult.No and Continue with
 * DialogResult.Yes. The constructor can disable Continue. Enter selects Stop, and the title bar
 * close button is disabled, so the two buttons are the way to answer.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;

using Mirilix.Plugin.Localization;

using Mirilix.Stapler.Properties;

namespace Mirilix.Stapler.UI
{
    public class StaplerPreProcessErrors : Form
    {
        /// <summary>
        /// Window class style bit OR'ed in by CreateParams to disable the title bar close button.
        /// </summary>
        const int CP_NOCLOSE_BUTTON = 0x200;

        private IContainer components;
        private Button btnNo;
        private Button btnYes;
        private Label lblIssues;
        private TextBox tbErrorList;
        private Label lblContinue;

        protected override CreateParams CreateParams
        {
            get
            {
                // Reads the base parameters first so only the class style changes and every other
                // setting is kept.
                CreateParams myCp = base.CreateParams;
                myCp.ClassStyle = myCp.ClassStyle | CP_NOCLOSE_BUTTON;
                return myCp;
            }
        }

        public Dictionary<String, List<string>> Errors
        {
            set
            {
                // Each key becomes its localized heading, then one "   *  " line per message, then
                // a blank line. For example {"FileLocked": ["a.pdf", "b.pdf"]} gives the
                // locked-file heading, two bullet lines and an empty line. Categories appear in
                // dictionary enumeration order.
                StringBuilder sb = new StringBuilder();

                foreach (String iKey in value.Keys)
                {
                    sb.AppendLine(ErrorKeyToText(iKey));
                    foreach (string iError in value[iKey])
                    {
                        sb.AppendLine(string.Format("   *  {0}", iError));
                    }
                    sb.AppendLine();
                }
                tbErrorList.Text = sb.ToString();
            }
        }

        /// <summary>
        /// Any key not matched below falls back to the unknown-error heading, so its messages still
        /// show under a generic title.
        /// </summary>
        string ErrorKeyToText(string pErrorKey)
        {
            switch (pErrorKey)
            {
                case "SecurityError":
                   return CoreLoc.Translated.StrErrPreProcessFilePermissions;
               
                case "PasswordFailure":
                    return CoreLoc.Translated.StrErrPreProcessPasswordRequired;
                
                case "XFAError":
                    return CoreLoc.Translated.StrErrPreProcessXFAError;
               
                case "FileLocked":
                    return CoreLoc.Translated.StrErrPreProcessFileLocked;

                case "FileNotFound":
                    return CoreLoc.Translated.StrErrPreProcessFileNotFound;

                default:
                    return CoreLoc.Translated.StrErrPreProcessUnknownError;
            }
        }

        /// <summary>
        /// Passing false leaves only Stop usable, so the user can read the issues but cannot go on.
        /// </summary>
        public StaplerPreProcessErrors(bool enableContinue = true)
        {
            // Must run before LocalizeTextContent, which writes to the controls created here. The
            // translated strings then replace the text applied from resources.
            InitializeComponent();
            LocalizeTextContent();
            this.Icon = Resources.StaplerIcon;
            this.btnYes.Enabled = enableContinue;
        }

        private void LocalizeTextContent()
        {
            this.Text = CoreLoc.Translated.Text_StaplerPreProcessErrors;
            btnNo.Text = CoreLoc.Translated.ButtonStop;
            btnYes.Text = CoreLoc.Translated.ButtonContinue;
            lblContinue.Text = CoreLoc.Translated.LblContinue;
            lblIssues.Text = CoreLoc.Translated.LblIssues;
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StaplerPreProcessErrors));
            this.btnNo = new Button();
            this.btnYes = new Button();
            this.lblIssues = new Label();
            this.tbErrorList = new TextBox();
            this.lblContinue = new Label();
            this.SuspendLayout();
            // 
            // btnNo
            // 
            resources.ApplyResources(this.btnNo, "btnNo");
            this.btnNo.DialogResult = DialogResult.No;
            this.btnNo.Name = "btnNo";
            this.btnNo.UseVisualStyleBackColor = true;
            // 
            // btnYes
            // 
            resources.ApplyResources(this.btnYes, "btnYes");
            this.btnYes.DialogResult = DialogResult.Yes;
            this.btnYes.Name = "btnYes";
            this.btnYes.UseVisualStyleBackColor = true;
            // 
            // lblIssues
            // 
            resources.ApplyResources(this.lblIssues, "lblIssues");
            this.lblIssues.Name = "lblIssues";
            // 
            // tbErrorList
            // 
            resources.ApplyResources(this.tbErrorList, "tbErrorList");
            this.tbErrorList.Name = "tbErrorList";
            this.tbErrorList.ReadOnly = true;
            // 
            // lblContinue
            // 
            resources.ApplyResources(this.lblContinue, "lblContinue");
            this.lblContinue.Name = "lblContinue";
            // 
            // StaplerPreProcessErrors
            // 
            this.AcceptButton = this.btnNo;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblContinue);
            this.Controls.Add(this.tbErrorList);
            this.Controls.Add(this.lblIssues);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StaplerPreProcessErrors";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
