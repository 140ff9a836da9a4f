/*
 * Shows a modal settings dialog whose public properties read and write its check boxes, radio
 * buttons and projects-folder text box directly, so the controls themselves hold every value. The
 * constructor gets an entitlement service, builds the controls and then replaces their text with
 * translated strings. On Load, five converter check boxes are enabled or disabled by feature
 * checks. OK closes with DialogResult.OK only once the projects folder, if that option is chosen,
 * is rooted and exists or has been created. Two CheckedChanged handlers keep dependent controls
 * consistent while the dialog is open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Mirilix.Stapler.Properties;
using Mirilix.Plugin.Localization;
using Mirilix.Core.Entitlement;


namespace Mirilix.Stapler.UI
{
	public class Settings : System.Windows.Forms.Form
	{

      /// <summary>
      /// Fetched once in the constructor and read only in Settings_Load to gate the converter check
      /// boxes.
      /// </summary>
      private readonly IEntitlementService _entitlementService;


      #region Private Members

      /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.CheckBox checkBoxOpenInViewer;
		private System.Windows.Forms.CheckBox checkBoxDeleteTargetPS;
		private System.Windows.Forms.CheckBox checkBoxConverterAutoCAD;
		private System.Windows.Forms.CheckBox checkBoxConverterWord;
		private System.Windows.Forms.CheckBox checkBoxConverterExcel;
		private System.Windows.Forms.CheckBox checkBoxConverterPowerPoint;
		private System.Windows.Forms.CheckBox checkBoxConverterImage;
		private System.Windows.Forms.CheckBox checkBoxConverterMime;
		private System.Windows.Forms.CheckBox checkBoxConverterSolidWorks;
		private System.Windows.Forms.GroupBox groupBoxActiveConverters;
		private System.Windows.Forms.CheckBox checkBoxOverrideOutput;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox checkBoxPromptForFilename;
		private System.Windows.Forms.GroupBox groupBoxOutputFolder;
		private System.Windows.Forms.RadioButton radioButtonProjectsFolder;
		private System.Windows.Forms.RadioButton radioButtonLastFolder;
		private System.Windows.Forms.RadioButton radioButtonSourceFolder;
		private System.Windows.Forms.Button buttonProjectsFolderBrowse;
		private System.Windows.Forms.TextBox textBoxProjectsFolder;
		private System.Windows.Forms.CheckBox checkBoxBinding;
      /// <summary>
      /// Its root is set to MyComputer in InitializeComponent, and its starting path is chosen each
      /// time the browse button is clicked.
      /// </summary>
      private Core.Utilities.UI.BBFolderBrowserDialog folderBrowserDialogProjects;
      private CheckBox checkBoxAutoSort;
		#endregion

      public Settings()
		{
         // Settings_Load reads this field without a null check, so the factory must return a
         // service before the form is shown.
         _entitlementService = Core.Utilities.Dependencies.UtilitiesFactory.Worker.GetEntitlementService();

         //
         // Required for Windows Form Designer support
         //
         InitializeComponent();

         // Must follow InitializeComponent: the controls exist only after it, and this call
         // overwrites the text that ApplyResources put there.
         LocalizeTextContent();
      }

      /// <summary>
      /// Sets and gets the "Open In Viewer" check box.
      /// </summary>
      public bool OpenInViewer
      {
         get { return this.checkBoxOpenInViewer.Checked; }
         set { this.checkBoxOpenInViewer.Checked = value; }
      }

      /// <summary>
      /// Sets and gets the "Delete Merged Files" check box.
      /// </summary>
      public bool DeleteTargetPS
      {
         get { return this.checkBoxDeleteTargetPS.Checked; }
         set { this.checkBoxDeleteTargetPS.Checked = value; }
      }

      /// <summary>
      /// Sets and gets the "Override Output File" check box.
      /// </summary>
      public bool OverrideOutput
      {
         get { return this.checkBoxOverrideOutput.Checked; }
         set { this.checkBoxOverrideOutput.Checked = value; }
      }

      /// <summary>
      /// Sets and gets the "Prompt For Output Filename" check box.
      /// </summary>
      public bool PromptForFilename
      {
         get { return this.checkBoxPromptForFilename.Checked; }
         set { this.checkBoxPromptForFilename.Checked = value; }
      }

      /// <summary>
      /// Sets and gets the "Bind Output" check box.
      /// </summary>
      public bool BindingOutput
      {
         get { return this.checkBoxBinding.Checked; }
         set { this.checkBoxBinding.Checked = value; }
      }

      /// <summary>
      /// Sets and gets the "Auto Sort multiple added files by file name" check box
      /// </summary>
      public bool AutoSortAddedFiles
      {
         get { return checkBoxAutoSort.Checked; }
         set { checkBoxAutoSort.Checked = value; }
      }

      /// <summary>
      /// Sets and gets the current "last used folder" setting.
      /// </summary>
      public string UseLastFolder
      {
         get
         {
            // Encodes the radio group as a string: source folder "0", last folder "1", projects
            // folder "2", and "0" if none is checked. The designer checks the projects folder
            // button, so a new dialog reports "2" until this property is set.
            if (this.radioButtonSourceFolder.Checked == true)
               return "0";
            else if (this.radioButtonLastFolder.Checked == true)
               return "1";
            else if (this.radioButtonProjectsFolder.Checked == true)
               return "2";
            else
               return "0";
         }
         set
         {
            // Any value other than "1" or "2", such as "" or "3", selects the source folder just
            // as "0" does. Checking one button unchecks the others in its group box, which can
            // raise radioButtonProjectsFolder_CheckedChanged.
            switch (value)
            {
               case "0":
                  this.radioButtonSourceFolder.Checked = true;
                  break;
               case "1":
                  this.radioButtonLastFolder.Checked = true;
                  break;
               case "2":
                  this.radioButtonProjectsFolder.Checked = true;
                  break;
               default:
                  this.radioButtonSourceFolder.Checked = true;
                  break;
            }
         }
      }

      /// <summary>
      /// Sets and gets the default "projects folder" setting.
      /// </summary>
      public string ProjectsFolder
      {
         // Raw text with no validation here; it is checked only in buttonOK_Click, and only when
         // the projects folder option is selected.
         get { return this.textBoxProjectsFolder.Text; }
         set { this.textBoxProjectsFolder.Text = value; }
      }

      /// <summary>
      /// Sets and gets the current value for the AutoCAD DWG/DXF converter 
      /// that is to be included when using the "clean" converter.
      /// </summary>
      public bool ConverterAutoCAD
      {
         get { return this.checkBoxConverterAutoCAD.Checked; }
         set { this.checkBoxConverterAutoCAD.Checked = value; }
      }

      /// <summary>
      /// Sets and gets the current value for the SolidWorks SLDPRT converter 
      /// that is to be included when using the "clean" converter.
      /// </summary>
      public bool ConverterSolidWorks
      {
         get { return this.checkBoxConverterSolidWorks.Checked; }
         set { this.checkBoxConverterSolidWorks.Checked = value; }
      }

      /// <summary>
      /// Sets and gets the current value for the MS Word DOCX, RTF converter 
      /// that is to be included when using the "clean" converter.
      /// </summary>
      public bool ConverterWord
      {
         get { return this.checkBoxConverterWord.Checked; }
         set { this.checkBoxConverterWord.Checked = value; }
      }

      /// <summary>
      /// Sets and gets the current value for the MS Excel XLSX converter 
      /// that is to be included when using the "clean" converter.
      /// </summary>
      public bool ConverterExcel
      {
         get { return this.checkBoxConverterExcel.Checked; }
         set { this.checkBoxConverterExcel.Checked = value; }
      }

      /// <summary>
      /// Sets and gets the current value for the MS PowerPoint PPTX converter 
      /// that is to be included when using the "clean" converter.
      /// </summary>
      public bool ConverterPowerPoint
      {
         get { return this.checkBoxConverterPowerPoint.Checked; }
         set { this.checkBoxConverterPowerPoint.Checked = value; }
      }

      /// <summary>
      /// Sets and gets the current value for the EML converter 
      /// that is to be included when using the "clean" converter.
      /// </summary>
      public bool ConverterMime
      {
         get { return this.checkBoxConverterMime.Checked; }
         set { this.checkBoxConverterMime.Checked = value; }
      }

      /// <summary>
      /// Sets and gets the current value for the various Image converters 
      /// that are to be included when using the "clean" converter.
      /// </summary>
      public bool ConverterImage
      {
         get { return this.checkBoxConverterImage.Checked; }
         set { this.checkBoxConverterImage.Checked = value; }
      }


      private void buttonOK_Click(object sender, System.EventArgs e)
      {
         // The other folder options need no path, so for them the dialog closes at once without
         // checking the text box.
         if (this.radioButtonProjectsFolder.Checked == true)
         {
            // Any exception from the path checks falls to the outer catch, which shows the
            // invalid-path message and leaves the dialog open.
            try
            {
               // First test whether destination path is well-formed
               if (!Path.IsPathRooted(this.textBoxProjectsFolder.Text))
               {
                  // full path was not included
                  MessageBox.Show(this, CoreLoc.Translated.StrErrDirectoryNotRooted, null, MessageBoxButtons.OK);
                  // Returning without setting DialogResult keeps the dialog open. For example,
                  // "Projects\Out" has no drive or root, so it stops here.
                  return;
               }
               // Test whether directory exists and ask if it sholuld be created	
               if (!Directory.Exists(this.textBoxProjectsFolder.Text))
               {
                  // Cancel sends the user back to edit the path; any other result goes on to
                  // create the folder.
                  DialogResult dr = Core.Utilities.UI.ErrorDialog.Show(this, CoreLoc.Translated.StrErrDirectoryWizard);
                  if (dr == DialogResult.Cancel)
                  {
                     // keep this dialog open and let user edit path
                     return;
                  }
                  else
                  {
                     // try to create directory
                     try
                     {
                        // Creates any missing parent folders as well. A failure is caught here, so
                        // the user sees the creation-failed message instead of the outer
                        // invalid-path one.
                        Directory.CreateDirectory(this.textBoxProjectsFolder.Text);
                     }
                     catch
                     {
                        MessageBox.Show(this, CoreLoc.Translated.StrErrDirectoryWizardFailed, null, MessageBoxButtons.OK);
                        return;
                     }
                  }
               }
            }
            catch
            {
               MessageBox.Show(this, CoreLoc.Translated.StrErrInvalidPath, null, MessageBoxButtons.OK);
               return;
            }
         }
         // Reached only when validation passed or was not needed, so OK is the only result this
         // handler sets.
         this.DialogResult = DialogResult.OK;
         this.Close();
      }

      /// <summary>
      /// Also runs when the PromptForFilename property is set, so a caller should set
      /// PromptForFilename before OverrideOutput, or this handler overwrites the override value.
      /// </summary>
      private void checkBoxPromptForFilename_CheckedChanged(object sender, System.EventArgs e)
      {
         // If user needs to be prompted, the output is brand new.
         // No overrides here
         this.checkBoxOverrideOutput.Enabled = !this.checkBoxPromptForFilename.Checked;
         // Prompting checks the override box and disables it. Turning prompting off unchecks and
         // enables it, so any override the user chose earlier is lost.
         this.checkBoxOverrideOutput.Checked = this.checkBoxPromptForFilename.Checked;
      }

      private void buttonProjectsFolderBrowse_Click(object sender, System.EventArgs e)
      {
         // Starts the browser at the typed folder if it exists, and otherwise at the user's
         // personal documents folder.
         if (this.textBoxProjectsFolder.Text != null &&
            this.textBoxProjectsFolder.Text != "" &&
            Directory.Exists(this.textBoxProjectsFolder.Text))
         {
            this.folderBrowserDialogProjects.SelectedPath = this.textBoxProjectsFolder.Text;
         }
         else
         {
            this.folderBrowserDialogProjects.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
         }
         // Only OK copies the chosen path back, so cancelling the browser leaves the typed text
         // unchanged.
         if (this.folderBrowserDialogProjects.ShowDialog() == DialogResult.OK)
         {
            this.textBoxProjectsFolder.Text = this.folderBrowserDialogProjects.SelectedPath;
         }
      }

      /// <summary>
      /// Runs both when this button becomes checked and when it is unchecked. The designer checks
      /// it before attaching this handler, so the starting enabled state comes from the designer
      /// settings until the selection changes.
      /// </summary>
      private void radioButtonProjectsFolder_CheckedChanged(object sender, System.EventArgs e)
      {
         this.textBoxProjectsFolder.Enabled = this.radioButtonProjectsFolder.Checked;
         this.buttonProjectsFolderBrowse.Enabled = this.radioButtonProjectsFolder.Checked;
      }

      private void Settings_Load(object sender, EventArgs e)
      {
         // Only Enabled is changed, not Checked, so a disabled box keeps whatever value was set
         // before Load, and its property still reports that value. The image and mime boxes are
         // not gated here.
         this.checkBoxConverterWord.Enabled = _entitlementService.IsFeatureEnabled("Plugins.WordAddIn");
         this.checkBoxConverterExcel.Enabled = _entitlementService.IsFeatureEnabled("Plugins.ExcelAddIn");
         this.checkBoxConverterPowerPoint.Enabled = _entitlementService.IsFeatureEnabled("Plugins.PowerPointAddIn");
         this.checkBoxConverterAutoCAD.Enabled = _entitlementService.IsFeatureEnabled("Plugins.AutoCadAddIn");
         this.checkBoxConverterSolidWorks.Enabled = _entitlementService.IsFeatureEnabled("Plugins.SolidWorksAddIn");
      }

      /// <summary>
      /// Replaces the resource text of the form and of each captioned control with CoreLoc strings;
      /// the projects text box has no caption and is not set.
      /// </summary>
      private void LocalizeTextContent()
      {
         this.Text = CoreLoc.Translated.Text_Settings;
         this.buttonOK.Text = CoreLoc.Translated.StrOK;
         this.buttonProjectsFolderBrowse.Text = CoreLoc.Translated.ButtonProjectsFolderBrowse;
         this.checkBoxAutoSort.Text = CoreLoc.Translated.CheckBoxAutoSort;
         this.checkBoxBinding.Text = CoreLoc.Translated.CheckBoxBinding;
         this.checkBoxConverterAutoCAD.Text = CoreLoc.Translated.StrCleanConverterAutoCAD;
         this.checkBoxConverterExcel.Text = CoreLoc.Translated.CheckBoxConverterExcel;
         this.checkBoxConverterImage.Text = CoreLoc.Translated.StrCleanConverterImage;
         this.checkBoxConverterMime.Text = CoreLoc.Translated.StrCleanConverterMime;
         this.checkBoxConverterPowerPoint.Text = CoreLoc.Translated.CheckBoxConverterPowerPoint;
         this.checkBoxConverterSolidWorks.Text = CoreLoc.Translated.StrCleanConverterSolidWorks;
         this.checkBoxConverterWord.Text = CoreLoc.Translated.CheckBoxConverterWord;
         this.checkBoxDeleteTargetPS.Text = CoreLoc.Translated.CheckBoxDeleteTargetPS;
         this.checkBoxOverrideOutput.Text = CoreLoc.Translated.CheckBoxOverrideOutput;
         this.checkBoxPromptForFilename.Text = CoreLoc.Translated.CheckBoxPromptFileName;
         this.groupBox1.Text = CoreLoc.Translated.GroupBox1;
         this.groupBoxActiveConverters.Text = CoreLoc.Translated.GroupBoxActiveConverters;
         this.groupBoxOutputFolder.Text = CoreLoc.Translated.GroupBoxOutputFolder;
         this.radioButtonLastFolder.Text = CoreLoc.Translated.RadioButtonLastSavedFolder;
         this.radioButtonProjectsFolder.Text = CoreLoc.Translated.RadioButtonProjectsFolder;
         this.radioButtonSourceFolder.Text = CoreLoc.Translated.RadioButtonSourceFolder;
         this.buttonCancel.Text = CoreLoc.Translated.StrCancelAmp;
         this.checkBoxOpenInViewer.Text = CoreLoc.Translated.CheckBoxOpenInViewer;
      }

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent in this class never assigns components, so the null check keeps
			// Dispose from dereferencing null.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Settings));
         this.buttonCancel = new System.Windows.Forms.Button();
         this.buttonOK = new System.Windows.Forms.Button();
         this.checkBoxOpenInViewer = new System.Windows.Forms.CheckBox();
         this.checkBoxDeleteTargetPS = new System.Windows.Forms.CheckBox();
         this.checkBoxConverterAutoCAD = new System.Windows.Forms.CheckBox();
         this.checkBoxConverterWord = new System.Windows.Forms.CheckBox();
         this.checkBoxConverterExcel = new System.Windows.Forms.CheckBox();
         this.checkBoxConverterPowerPoint = new System.Windows.Forms.CheckBox();
         this.checkBoxConverterImage = new System.Windows.Forms.CheckBox();
         this.checkBoxConverterMime = new System.Windows.Forms.CheckBox();
         this.checkBoxConverterSolidWorks = new System.Windows.Forms.CheckBox();
         this.groupBoxActiveConverters = new System.Windows.Forms.GroupBox();
         this.checkBoxOverrideOutput = new System.Windows.Forms.CheckBox();
         this.groupBox1 = new System.Windows.Forms.GroupBox();
         this.checkBoxAutoSort = new System.Windows.Forms.CheckBox();
         this.checkBoxBinding = new System.Windows.Forms.CheckBox();
         this.checkBoxPromptForFilename = new System.Windows.Forms.CheckBox();
         this.groupBoxOutputFolder = new System.Windows.Forms.GroupBox();
         this.buttonProjectsFolderBrowse = new System.Windows.Forms.Button();
         this.textBoxProjectsFolder = new System.Windows.Forms.TextBox();
         this.radioButtonProjectsFolder = new System.Windows.Forms.RadioButton();
         this.radioButtonLastFolder = new System.Windows.Forms.RadioButton();
         this.radioButtonSourceFolder = new System.Windows.Forms.RadioButton();
         this.folderBrowserDialogProjects = new Core.Utilities.UI.BBFolderBrowserDialog();
         this.groupBoxActiveConverters.SuspendLayout();
         this.groupBox1.SuspendLayout();
         this.groupBoxOutputFolder.SuspendLayout();
         this.SuspendLayout();
         // 
         // buttonCancel
         // 
         resources.ApplyResources(this.buttonCancel, "buttonCancel");
         this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.buttonCancel.Name = "buttonCancel";
         this.buttonCancel.UseVisualStyleBackColor = true;
         // 
         // buttonOK
         // 
         resources.ApplyResources(this.buttonOK, "buttonOK");
         this.buttonOK.Name = "buttonOK";
         this.buttonOK.UseVisualStyleBackColor = true;
         this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
         // 
         // checkBoxOpenInViewer
         // 
         resources.ApplyResources(this.checkBoxOpenInViewer, "checkBoxOpenInViewer");
         this.checkBoxOpenInViewer.Name = "checkBoxOpenInViewer";
         this.checkBoxOpenInViewer.UseVisualStyleBackColor = true;
         // 
         // checkBoxDeleteTargetPS
         // 
         resources.ApplyResources(this.checkBoxDeleteTargetPS, "checkBoxDeleteTargetPS");
         this.checkBoxDeleteTargetPS.Name = "checkBoxDeleteTargetPS";
         this.checkBoxDeleteTargetPS.UseVisualStyleBackColor = true;
         // 
         // checkBoxConverterAutoCAD
         // 
         resources.ApplyResources(this.checkBoxConverterAutoCAD, "checkBoxConverterAutoCAD");
         this.checkBoxConverterAutoCAD.Name = "checkBoxConverterAutoCAD";
         this.checkBoxConverterAutoCAD.UseVisualStyleBackColor = true;
         // 
         // checkBoxConverterWord
         // 
         resources.ApplyResources(this.checkBoxConverterWord, "checkBoxConverterWord");
         this.checkBoxConverterWord.Name = "checkBoxConverterWord";
         this.checkBoxConverterWord.UseVisualStyleBackColor = true;
         // 
         // checkBoxConverterExcel
         // 
         resources.ApplyResources(this.checkBoxConverterExcel, "checkBoxConverterExcel");
         this.checkBoxConverterExcel.Name = "checkBoxConverterExcel";
         this.checkBoxConverterExcel.UseVisualStyleBackColor = true;
         // 
         // checkBoxConverterPowerPoint
         // 
         resources.ApplyResources(this.checkBoxConverterPowerPoint, "checkBoxConverterPowerPoint");
         this.checkBoxConverterPowerPoint.Name = "checkBoxConverterPowerPoint";
         this.checkBoxConverterPowerPoint.UseVisualStyleBackColor = true;
         // 
         // checkBoxConverterImage
         // 
         resources.ApplyResources(this.checkBoxConverterImage, "checkBoxConverterImage");
         this.checkBoxConverterImage.Name = "checkBoxConverterImage";
         this.checkBoxConverterImage.UseVisualStyleBackColor = true;
         // 
         // checkBoxConverterMime
         // 
         resources.ApplyResources(this.checkBoxConverterMime, "checkBoxConverterMime");
         this.checkBoxConverterMime.Name = "checkBoxConverterMime";
         this.checkBoxConverterMime.UseVisualStyleBackColor = true;
         // 
         // checkBoxConverterSolidWorks
         // 
         resources.ApplyResources(this.checkBoxConverterSolidWorks, "checkBoxConverterSolidWorks");
         this.checkBoxConverterSolidWorks.Name = "checkBoxConverterSolidWorks";
         this.checkBoxConverterSolidWorks.UseVisualStyleBackColor = true;
         // 
         // groupBoxActiveConverters
         // 
         resources.ApplyResources(this.groupBoxActiveConverters, "groupBoxActiveConverters");
         this.groupBoxActiveConverters.Controls.Add(this.checkBoxConverterAutoCAD);
         this.groupBoxActiveConverters.Controls.Add(this.checkBoxConverterSolidWorks);
         this.groupBoxActiveConverters.Controls.Add(this.checkBoxConverterWord);
         this.groupBoxActiveConverters.Controls.Add(this.checkBoxConverterMime);
         this.groupBoxActiveConverters.Controls.Add(this.checkBoxConverterExcel);
         this.groupBoxActiveConverters.Controls.Add(this.checkBoxConverterPowerPoint);
         this.groupBoxActiveConverters.Controls.Add(this.checkBoxConverterImage);
         this.groupBoxActiveConverters.Name = "groupBoxActiveConverters";
         this.groupBoxActiveConverters.TabStop = false;
         // 
         // checkBoxOverrideOutput
         // 
         resources.ApplyResources(this.checkBoxOverrideOutput, "checkBoxOverrideOutput");
         this.checkBoxOverrideOutput.Name = "checkBoxOverrideOutput";
         this.checkBoxOverrideOutput.UseVisualStyleBackColor = true;
         // 
         // groupBox1
         // 
         resources.ApplyResources(this.groupBox1, "groupBox1");
         this.groupBox1.Controls.Add(this.checkBoxAutoSort);
         this.groupBox1.Controls.Add(this.checkBoxBinding);
         this.groupBox1.Controls.Add(this.checkBoxPromptForFilename);
         this.groupBox1.Controls.Add(this.checkBoxOpenInViewer);
         this.groupBox1.Controls.Add(this.checkBoxOverrideOutput);
         this.groupBox1.Controls.Add(this.checkBoxDeleteTargetPS);
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.TabStop = false;
         // 
         // checkBoxAutoSort
         // 
         resources.ApplyResources(this.checkBoxAutoSort, "checkBoxAutoSort");
         this.checkBoxAutoSort.Name = "checkBoxAutoSort";
         this.checkBoxAutoSort.UseVisualStyleBackColor = true;
         // 
         // checkBoxBinding
         // 
         resources.ApplyResources(this.checkBoxBinding, "checkBoxBinding");
         this.checkBoxBinding.Name = "checkBoxBinding";
         this.checkBoxBinding.UseVisualStyleBackColor = true;
         // 
         // checkBoxPromptForFilename
         // 
         resources.ApplyResources(this.checkBoxPromptForFilename, "checkBoxPromptForFilename");
         this.checkBoxPromptForFilename.Name = "checkBoxPromptForFilename";
         this.checkBoxPromptForFilename.UseVisualStyleBackColor = true;
         this.checkBoxPromptForFilename.CheckedChanged += new System.EventHandler(this.checkBoxPromptForFilename_CheckedChanged);
         // 
         // groupBoxOutputFolder
         // 
         this.groupBoxOutputFolder.Controls.Add(this.buttonProjectsFolderBrowse);
         this.groupBoxOutputFolder.Controls.Add(this.textBoxProjectsFolder);
         this.groupBoxOutputFolder.Controls.Add(this.radioButtonProjectsFolder);
         this.groupBoxOutputFolder.Controls.Add(this.radioButtonLastFolder);
         this.groupBoxOutputFolder.Controls.Add(this.radioButtonSourceFolder);
         resources.ApplyResources(this.groupBoxOutputFolder, "groupBoxOutputFolder");
         this.groupBoxOutputFolder.Name = "groupBoxOutputFolder";
         this.groupBoxOutputFolder.TabStop = false;
         // 
         // buttonProjectsFolderBrowse
         // 
         resources.ApplyResources(this.buttonProjectsFolderBrowse, "buttonProjectsFolderBrowse");
         this.buttonProjectsFolderBrowse.Name = "buttonProjectsFolderBrowse";
         this.buttonProjectsFolderBrowse.UseVisualStyleBackColor = true;
         this.buttonProjectsFolderBrowse.Click += new System.EventHandler(this.buttonProjectsFolderBrowse_Click);
         // 
         // textBoxProjectsFolder
         // 
         resources.ApplyResources(this.textBoxProjectsFolder, "textBoxProjectsFolder");
         this.textBoxProjectsFolder.Name = "textBoxProjectsFolder";
         // 
         // radioButtonProjectsFolder
         // 
         resources.ApplyResources(this.radioButtonProjectsFolder, "radioButtonProjectsFolder");
         this.radioButtonProjectsFolder.Checked = true;
         this.radioButtonProjectsFolder.Name = "radioButtonProjectsFolder";
         this.radioButtonProjectsFolder.TabStop = true;
         this.radioButtonProjectsFolder.UseVisualStyleBackColor = true;
         this.radioButtonProjectsFolder.CheckedChanged += new System.EventHandler(this.radioButtonProjectsFolder_CheckedChanged);
         // 
         // radioButtonLastFolder
         // 
         resources.ApplyResources(this.radioButtonLastFolder, "radioButtonLastFolder");
         this.radioButtonLastFolder.Name = "radioButtonLastFolder";
         this.radioButtonLastFolder.TabStop = true;
         this.radioButtonLastFolder.UseVisualStyleBackColor = true;
         // 
         // radioButtonSourceFolder
         // 
         resources.ApplyResources(this.radioButtonSourceFolder, "radioButtonSourceFolder");
         this.radioButtonSourceFolder.Name = "radioButtonSourceFolder";
         this.radioButtonSourceFolder.TabStop = true;
         this.radioButtonSourceFolder.UseVisualStyleBackColor = true;
         // 
         // folderBrowserDialogProjects
         // 
         this.folderBrowserDialogProjects.RootFolder = System.Environment.SpecialFolder.MyComputer;
         // 
         // Settings
         // 
         this.AcceptButton = this.buttonOK;
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this.buttonCancel;
         this.Controls.Add(this.groupBoxOutputFolder);
         this.Controls.Add(this.groupBox1);
         this.Controls.Add(this.groupBoxActiveConverters);
         this.Controls.Add(this.buttonOK);
         this.Controls.Add(this.buttonCancel);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Icon = global::Mirilix.Stapler.Properties.Resources.StaplerIcon;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "Settings";
         this.ShowInTaskbar = false;
         this.Load += new System.EventHandler(this.Settings_Load);
         this.groupBoxActiveConverters.ResumeLayout(false);
         this.groupBox1.ResumeLayout(false);
         this.groupBoxOutputFolder.ResumeLayout(false);
         this.groupBoxOutputFolder.PerformLayout();
         this.ResumeLayout(false);

		}
		#endregion
	}
}
