using System;
using System.Windows.Forms;
using Mirilix.Plugin.Localization;
using Mirilix.Stapler.Properties;
using Mirilix.Brewery;
using Mirilix.Brewery.PDFMark;

namespace Mirilix.Stapler.UI
{
	public class SubConfigurationForm : Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Constructor

		public SubConfigurationForm()
		{
			InitializeComponent();
			LocalizeTextContent();

			this.comboBoxRotation.Items.Add(CoreLoc.Translated.StrDefault);
			this.comboBoxRotation.Items.Add(CoreLoc.Translated.StrAuto);
			this.comboBoxRotation.Items.Add(CoreLoc.Translated.StrZero);
			this.comboBoxRotation.Items.Add(CoreLoc.Translated.Str90);
			this.comboBoxRotation.Items.Add(CoreLoc.Translated.Str180);
			this.comboBoxRotation.Items.Add(CoreLoc.Translated.Str270);

			this.comboBoxBlendMode.Items.Add(new BlendModeItem(ApBlendModeEnum.ApBlendModeMisc));
			this.comboBoxBlendMode.Items.Add(new BlendModeItem(ApBlendModeEnum.ApBlendModeNormal));
			this.comboBoxBlendMode.Items.Add(new BlendModeItem(ApBlendModeEnum.ApBlendModeMultiply));
			this.comboBoxBlendMode.Items.Add(new BlendModeItem(ApBlendModeEnum.ApBlendModeScreen));
			this.comboBoxBlendMode.Items.Add(new BlendModeItem(ApBlendModeEnum.ApBlendModeOverlay));
			this.comboBoxBlendMode.Items.Add(new BlendModeItem(ApBlendModeEnum.ApBlendModeDarken));
			this.comboBoxBlendMode.Items.Add(new BlendModeItem(ApBlendModeEnum.ApBlendModeLighten));
			this.comboBoxBlendMode.Items.Add(new BlendModeItem(ApBlendModeEnum.ApBlendModeColorDodge));
			this.comboBoxBlendMode.Items.Add(new BlendModeItem(ApBlendModeEnum.ApBlendModeColorBurn));
			this.comboBoxBlendMode.Items.Add(new BlendModeItem(ApBlendModeEnum.ApBlendModeHardLight));
			this.comboBoxBlendMode.Items.Add(new BlendModeItem(ApBlendModeEnum.ApBlendModeSoftLight));
			this.comboBoxBlendMode.Items.Add(new BlendModeItem(ApBlendModeEnum.ApBlendModeDifference));
			this.comboBoxBlendMode.Items.Add(new BlendModeItem(ApBlendModeEnum.ApBlendModeExclusion));
			this.comboBoxBlendMode.Items.Add(new BlendModeItem(ApBlendModeEnum.ApBlendModeLuminosity));
			this.comboBoxBlendMode.Items.Add(new BlendModeItem(ApBlendModeEnum.ApBlendModeHue));
			this.comboBoxBlendMode.Items.Add(new BlendModeItem(ApBlendModeEnum.ApBlendModeSaturation));
			this.comboBoxBlendMode.Items.Add(new BlendModeItem(ApBlendModeEnum.ApBlendModeColor));

			for(int i = 100; i >= 0; i -= 10)
				this.comboBoxOpacity.Items.Add(i);
		}

		#endregion

		#region Properties

		public PbPsOrientationEnu Rotation
		{
			get
			{
				if((string)this.comboBoxRotation.SelectedItem == CoreLoc.Translated.StrDefault)
					return PbPsOrientationEnu.PbPsOrientationDefault;
				if((string)this.comboBoxRotation.SelectedItem == CoreLoc.Translated.StrAuto)
					return PbPsOrientationEnu.PbPsOrientationAutomatic;
				if((string)this.comboBoxRotation.SelectedItem == CoreLoc.Translated.StrZero)
					return PbPsOrientationEnu.PbPsOrientation0;
				if((string)this.comboBoxRotation.SelectedItem == CoreLoc.Translated.Str90)
					return PbPsOrientationEnu.PbPsOrientation90;
				if((string)this.comboBoxRotation.SelectedItem == CoreLoc.Translated.Str180)
					return PbPsOrientationEnu.PbPsOrientation180;
				if((string)this.comboBoxRotation.SelectedItem == CoreLoc.Translated.Str270)
					return PbPsOrientationEnu.PbPsOrientation270;

				return PbPsOrientationEnu.PbPsOrientationDefault;
			}
			set
			{
				switch(value)
				{
					case PbPsOrientationEnu.PbPsOrientationDefault:
						this.comboBoxRotation.SelectedItem = CoreLoc.Translated.StrDefault;
						break;
					case PbPsOrientationEnu.PbPsOrientation0:
						this.comboBoxRotation.SelectedItem = CoreLoc.Translated.StrZero;
						break;
					case PbPsOrientationEnu.PbPsOrientation90:
						this.comboBoxRotation.SelectedItem = CoreLoc.Translated.Str90;
						break;
					case PbPsOrientationEnu.PbPsOrientation180:
						this.comboBoxRotation.SelectedItem = CoreLoc.Translated.Str180;
						break;
					case PbPsOrientationEnu.PbPsOrientation270:
						this.comboBoxRotation.SelectedItem = CoreLoc.Translated.Str270;
						break;
					case PbPsOrientationEnu.PbPsOrientationAutomatic:
						this.comboBoxRotation.SelectedItem = CoreLoc.Translated.StrAuto;
						break;
				}
			}
		}

		public bool LineMergeOn
		{
			get { return this.checkBoxLineMerge.Checked; }
			set { this.checkBoxLineMerge.Checked = value; }
		}

		public ApBlendModeEnum BlendMode
		{
			get
			{
				var blendModeItem = this.comboBoxBlendMode.SelectedItem as BlendModeItem;
				if(blendModeItem != null)
					return blendModeItem.BlendMode;

				return ApBlendModeEnum.ApBlendModeMisc;
			}
			set
			{
				foreach(BlendModeItem item in this.comboBoxBlendMode.Items)
				{
					if(item.BlendMode == value)
					{
						this.comboBoxBlendMode.SelectedItem = item;
						break;
					}
				}
			}
		}

		public Double BlendAlpha
		{
			get{ return (Int32)this.comboBoxOpacity.SelectedItem / 100.0; }
			set{ this.comboBoxOpacity.SelectedItem = (Int32)(value * 100.0); }
		}

		#endregion

		#region Methods

		private void buttonOK_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void checkBoxLineMerge_CheckedChanged(object sender, EventArgs e)
		{
			this.comboBoxBlendMode.Enabled = this.comboBoxOpacity.Enabled = this.labelOpacity.Enabled = this.labelBlendMode.Enabled = this.checkBoxLineMerge.Checked;
		}

		#endregion

		#region Private Methods

		private void LocalizeTextContent()
		{
			//For the Startup Config Dialog
			this.Text = CoreLoc.Translated.Text_NewJob;
			this.checkBoxLineMerge.Text = CoreLoc.Translated.SaveAsDialogGroupBoxLineMerge;
			this.groupBoxLineMerge.Text = CoreLoc.Translated.SaveAsDialogGroupBoxLineMerge;
			this.groupBoxPageRotation.Text = CoreLoc.Translated.SaveAsDialogGroupBoxPageRotation;
			this.labelBlendMode.Text = CoreLoc.Translated.LabelBlendMode_SubConfigurationForm;
			this.labelClockwise.Text = CoreLoc.Translated.SaveAsDialogLabelPageRotationClockwise;
			this.labelOpacity.Text = CoreLoc.Translated.LabelOpacity;
			this.buttonOK.Text = CoreLoc.Translated.StrOK;
			this.buttonCancel.Text = CoreLoc.Translated.StrCancelAmp;
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
				components.Dispose();
			
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubConfigurationForm));
			this.groupBoxLineMerge = new System.Windows.Forms.GroupBox();
			this.labelOpacity = new System.Windows.Forms.Label();
			this.comboBoxOpacity = new System.Windows.Forms.ComboBox();
			this.labelBlendMode = new System.Windows.Forms.Label();
			this.comboBoxBlendMode = new System.Windows.Forms.ComboBox();
			this.checkBoxLineMerge = new System.Windows.Forms.CheckBox();
			this.groupBoxPageRotation = new System.Windows.Forms.GroupBox();
			this.labelClockwise = new System.Windows.Forms.Label();
			this.comboBoxRotation = new System.Windows.Forms.ComboBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxLineMerge.SuspendLayout();
			this.groupBoxPageRotation.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxLineMerge
			// 
			this.groupBoxLineMerge.Controls.Add(this.labelOpacity);
			this.groupBoxLineMerge.Controls.Add(this.comboBoxOpacity);
			this.groupBoxLineMerge.Controls.Add(this.labelBlendMode);
			this.groupBoxLineMerge.Controls.Add(this.comboBoxBlendMode);
			this.groupBoxLineMerge.Controls.Add(this.checkBoxLineMerge);
			resources.ApplyResources(this.groupBoxLineMerge, "groupBoxLineMerge");
			this.groupBoxLineMerge.Name = "groupBoxLineMerge";
			this.groupBoxLineMerge.TabStop = false;
			// 
			// labelOpacity
			// 
			resources.ApplyResources(this.labelOpacity, "labelOpacity");
			this.labelOpacity.Name = "labelOpacity";
			// 
			// comboBoxOpacity
			// 
			resources.ApplyResources(this.comboBoxOpacity, "comboBoxOpacity");
			this.comboBoxOpacity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxOpacity.FormattingEnabled = true;
			this.comboBoxOpacity.Name = "comboBoxOpacity";
			// 
			// labelBlendMode
			// 
			resources.ApplyResources(this.labelBlendMode, "labelBlendMode");
			this.labelBlendMode.Name = "labelBlendMode";
			// 
			// comboBoxBlendMode
			// 
			resources.ApplyResources(this.comboBoxBlendMode, "comboBoxBlendMode");
			this.comboBoxBlendMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBlendMode.FormattingEnabled = true;
			this.comboBoxBlendMode.Name = "comboBoxBlendMode";
			// 
			// checkBoxLineMerge
			// 
			resources.ApplyResources(this.checkBoxLineMerge, "checkBoxLineMerge");
			this.checkBoxLineMerge.Name = "checkBoxLineMerge";
			this.checkBoxLineMerge.UseVisualStyleBackColor = true;
			this.checkBoxLineMerge.CheckedChanged += new System.EventHandler(this.checkBoxLineMerge_CheckedChanged);
			// 
			// groupBoxPageRotation
			// 
			this.groupBoxPageRotation.Controls.Add(this.labelClockwise);
			this.groupBoxPageRotation.Controls.Add(this.comboBoxRotation);
			resources.ApplyResources(this.groupBoxPageRotation, "groupBoxPageRotation");
			this.groupBoxPageRotation.Name = "groupBoxPageRotation";
			this.groupBoxPageRotation.TabStop = false;
			// 
			// labelClockwise
			// 
			resources.ApplyResources(this.labelClockwise, "labelClockwise");
			this.labelClockwise.Name = "labelClockwise";
			// 
			// comboBoxRotation
			// 
			resources.ApplyResources(this.comboBoxRotation, "comboBoxRotation");
			this.comboBoxRotation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxRotation.FormattingEnabled = true;
			this.comboBoxRotation.Name = "comboBoxRotation";
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// SubConfigurationForm
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.groupBoxPageRotation);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBoxLineMerge);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = global::Mirilix.Stapler.Properties.Resources.StaplerIcon;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SubConfigurationForm";
			this.ShowInTaskbar = false;
			this.groupBoxLineMerge.ResumeLayout(false);
			this.groupBoxLineMerge.PerformLayout();
			this.groupBoxPageRotation.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox groupBoxLineMerge;
		private System.Windows.Forms.GroupBox groupBoxPageRotation;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelClockwise;
		private System.Windows.Forms.ComboBox comboBoxRotation;
		private System.Windows.Forms.Label labelOpacity;
		private System.Windows.Forms.ComboBox comboBoxOpacity;
		private System.Windows.Forms.Label labelBlendMode;
		private System.Windows.Forms.ComboBox comboBoxBlendMode;
		private System.Windows.Forms.CheckBox checkBoxLineMerge;

		private class BlendModeItem
		{
			private ApBlendModeEnum m_eBlendMode = ApBlendModeEnum.ApBlendModeMisc;

			public BlendModeItem(Mirilix.Brewery.PDFMark.ApBlendModeEnum pBlendMode)
			{
				m_eBlendMode = pBlendMode;
			}

			public ApBlendModeEnum BlendMode
			{
				get { return m_eBlendMode; }
			}

			public override string ToString()
			{
				switch(m_eBlendMode)
				{
					case ApBlendModeEnum.ApBlendModeNormal:
						return CoreLoc.Translated.StrBlendModeNormal;
					case ApBlendModeEnum.ApBlendModeMultiply:
						return CoreLoc.Translated.StrBlendModeMultiply;
					case ApBlendModeEnum.ApBlendModeScreen:
						return CoreLoc.Translated.StrBlendModeScreen;
					case ApBlendModeEnum.ApBlendModeOverlay:
						return CoreLoc.Translated.StrBlendModeOverlay;
					case ApBlendModeEnum.ApBlendModeDarken:
						return CoreLoc.Translated.StrBlendModeDarken;
					case ApBlendModeEnum.ApBlendModeLighten:
						return CoreLoc.Translated.StrBlendModeLighten;
					case ApBlendModeEnum.ApBlendModeColorDodge:
						return CoreLoc.Translated.StrBlendModeColorDodge;
					case ApBlendModeEnum.ApBlendModeColorBurn:
						return CoreLoc.Translated.StrBlendModeColorBurn;
					case ApBlendModeEnum.ApBlendModeHardLight:
						return CoreLoc.Translated.StrBlendModeHardLight;
					case ApBlendModeEnum.ApBlendModeSoftLight:
						return CoreLoc.Translated.StrBlendModeSoftLight;
					case ApBlendModeEnum.ApBlendModeDifference:
						return CoreLoc.Translated.StrBlendModeDifference;
					case ApBlendModeEnum.ApBlendModeExclusion:
						return CoreLoc.Translated.StrBlendModeExclusion;
					case ApBlendModeEnum.ApBlendModeLuminosity:
						return CoreLoc.Translated.StrBlendModeLuminosity;
					case ApBlendModeEnum.ApBlendModeHue:
						return CoreLoc.Translated.StrBlendModeHue;
					case ApBlendModeEnum.ApBlendModeSaturation:
						return CoreLoc.Translated.StrBlendModeSaturation;
					case ApBlendModeEnum.ApBlendModeColor:
						return CoreLoc.Translated.StrBlendModeColor;
					default:
						return CoreLoc.Translated.StrNone;
				}
			}
		}
	}
}
