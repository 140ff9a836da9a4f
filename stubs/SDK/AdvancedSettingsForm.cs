// Stand-in for the maker's advanced conversion settings dialog (Mirilix.SDK.GUI): output type and
// image resolution, read from and written back to the DataHash it is given.
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Mirilix.SDK.GUI
{
    public class AdvancedSettingsForm : Form
    {
        private readonly DataHash m_oDataHash;
        private readonly ComboBox comboBoxType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 12), Size = new Size(150, 21), TabIndex = 0 };
        private readonly ComboBox comboBoxResolution = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 42), Size = new Size(150, 21), TabIndex = 1 };

        public AdvancedSettingsForm(DataHash pDataHash, object pConverter, bool pShowFileTypes, object pOwner)
        {
            m_oDataHash = pDataHash;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(104, 76), Size = new Size(75, 25), TabIndex = 2 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(185, 76), Size = new Size(75, 25), TabIndex = 3 };
            ok.Click += delegate { Save(); };
            Controls.AddRange(new Control[] {
                new Label { Text = "Output type:", Location = new Point(12, 15), Size = new Size(92, 18) },
                new Label { Text = "Resolution (DPI):", Location = new Point(12, 45), Size = new Size(92, 18) },
                comboBoxType, comboBoxResolution, ok, cancel });
            Text = "Advanced";
            ClientSize = new Size(272, 113);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            AcceptButton = ok;
            CancelButton = cancel;

            IEnumerable types = pDataHash.Get("DefaultFileTypeList") as IEnumerable;
            if (types != null)
            {
                foreach (object type in types)
                {
                    comboBoxType.Items.Add(type.ToString());
                }
            }
            comboBoxType.SelectedItem = (pDataHash.GetString("DefaultFileType") ?? string.Empty).TrimStart('.');
            string[] resolutions = pDataHash.Get("ImageResolutionList") as string[];
            if (resolutions != null)
            {
                comboBoxResolution.Items.AddRange(resolutions);
            }
            comboBoxResolution.SelectedItem = pDataHash.GetString("ImageResDPI");
        }

        private void Save()
        {
            if (comboBoxType.SelectedItem != null)
            {
                m_oDataHash.Set("DefaultFileType", "." + comboBoxType.SelectedItem);
            }
            if (comboBoxResolution.SelectedItem != null)
            {
                m_oDataHash.Set("ImageResDPI", comboBoxResolution.SelectedItem);
            }
        }
    }
}
