// Stand-ins for the maker's dialog helpers (Mirilix.Core.Utilities.UI and its Controls, ListViewEx
// and Support namespaces): message boxes, the folder browser, window and layout helpers and the
// list view sorter, over plain Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Mirilix.Core.Utilities.UI
{
    public static class ErrorDialog
    {
        /// <summary>
        /// The icon of the program's windows; a message box has no place for it.
        /// </summary>
        public static Icon IconStatic { get; set; }

        public static DialogResult Show(string pMessage)
        {
            return MessageBox.Show(pMessage);
        }

        /// <summary>
        /// A question: OK goes on, Cancel stops.
        /// </summary>
        public static DialogResult Show(IWin32Window pOwner, string pMessage)
        {
            return MessageBox.Show(pOwner, pMessage, null, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        public static DialogResult Show(IWin32Window pOwner, string pMessage, string pCaption, Exception pException, MessageBoxButtons pButtons, MessageBoxIcon pIcon)
        {
            return MessageBox.Show(pOwner, WithException(pMessage, pException), pCaption, pButtons, pIcon);
        }

        public static DialogResult Show(string pMessage, string pCaption, Exception pException, MessageBoxButtons pButtons, MessageBoxIcon pIcon, Icon pWindowIcon)
        {
            return MessageBox.Show(WithException(pMessage, pException), pCaption, pButtons, pIcon);
        }

        private static string WithException(string pMessage, Exception pException)
        {
            return pException == null ? pMessage : pMessage + Environment.NewLine + Environment.NewLine + pException.Message;
        }
    }

    /// <summary>
    /// A component over FolderBrowserDialog with the members the forms set.
    /// </summary>
    public class BBFolderBrowserDialog : Component
    {
        public string SelectedPath { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public Environment.SpecialFolder RootFolder { get; set; } = Environment.SpecialFolder.Desktop;
        public bool ShowNewFolderButton { get; set; } = true;

        public DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        public DialogResult ShowDialog(IWin32Window pOwner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = SelectedPath;
                dialog.Description = Description;
                dialog.RootFolder = RootFolder;
                dialog.ShowNewFolderButton = ShowNewFolderButton;
                DialogResult result = dialog.ShowDialog(pOwner);
                if (result == DialogResult.OK)
                {
                    SelectedPath = dialog.SelectedPath;
                }
                return result;
            }
        }
    }
}

namespace Mirilix.Core.Utilities.UI.Controls
{
    /// <summary>
    /// A Yes/No question.
    /// </summary>
    public class BBMsgBox
    {
        protected readonly string m_sTitle;

        public BBMsgBox(string pTitle)
        {
            m_sTitle = pTitle;
        }

        public virtual DialogResult MsgBox(IWin32Window pOwner, string pMessage)
        {
            return MessageBox.Show(pOwner, pMessage, m_sTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }

    /// <summary>
    /// A Yes/No question with a do-not-show-again check box; DoNotShowAgain is read afterwards.
    /// </summary>
    public class BBMsgBoxShowAgain : BBMsgBox
    {
        public BBMsgBoxShowAgain(string pResourceName, Assembly pAssembly, string pKey, string pTitle, Icon pIcon) : base(pTitle)
        {
        }

        public bool DoNotShowAgain { get; private set; }

        public override DialogResult MsgBox(IWin32Window pOwner, string pMessage)
        {
            using (Form form = new Form())
            {
                Label label = new Label { Text = pMessage, Location = new Point(12, 12), Size = new Size(360, 48) };
                CheckBox check = new CheckBox { Text = "Do not show this again", Location = new Point(12, 66), Size = new Size(360, 24) };
                Button yes = new Button { Text = "Yes", DialogResult = DialogResult.Yes, Location = new Point(216, 98), Size = new Size(75, 25) };
                Button no = new Button { Text = "No", DialogResult = DialogResult.No, Location = new Point(297, 98), Size = new Size(75, 25) };
                form.Text = m_sTitle;
                form.ClientSize = new Size(384, 135);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
                form.Controls.AddRange(new Control[] { label, check, yes, no });
                form.AcceptButton = yes;
                form.CancelButton = no;
                DialogResult result = form.ShowDialog(pOwner);
                DoNotShowAgain = check.Checked;
                return result;
            }
        }
    }
}

namespace Mirilix.Core.Utilities.UI.ListViewEx
{
    /// <summary>
    /// While Enabled, compares rows by the text of column ColumnIndex (the date column by the
    /// DateTime in its Tag); otherwise it keeps the rows in the order they had before the sort.
    /// </summary>
    public class ListViewItemSorterA : IComparer
    {
        private static readonly FieldInfo s_oItemList = typeof(ListView.ListViewItemCollection).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
        private static readonly FieldInfo s_oListVersion = typeof(ArrayList).GetField("_version", BindingFlags.NonPublic | BindingFlags.Instance);

        private Dictionary<ListViewItem, int> m_oPositions;
        private object m_oPositionsVersion;

        public int ColumnIndex { get; set; }
        public bool Enabled { get; set; }

        public int Compare(object x, object y)
        {
            ListViewItem a = (ListViewItem)x;
            ListViewItem b = (ListViewItem)y;
            if (!Enabled)
            {
                return Position(a).CompareTo(Position(b));
            }
            ListViewItem.ListViewSubItem subA = a.SubItems[ColumnIndex];
            ListViewItem.ListViewSubItem subB = b.SubItems[ColumnIndex];
            if (subA.Tag is DateTime && subB.Tag is DateTime)
            {
                return ((DateTime)subA.Tag).CompareTo((DateTime)subB.Tag);
            }
            return string.Compare(subA.Text, subB.Text, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// The row's place before the sort. Mono sorts the list again after every insert, with an
        /// unstable sort, so the places are read once per change of the list (its version) at the
        /// first comparison, before anything has moved.
        /// </summary>
        private int Position(ListViewItem pItem)
        {
            ArrayList items = pItem.ListView == null || s_oItemList == null ? null : s_oItemList.GetValue(pItem.ListView.Items) as ArrayList;
            if (items == null || s_oListVersion == null)
            {
                return pItem.Index;
            }
            object version = s_oListVersion.GetValue(items);
            if (m_oPositions == null || !version.Equals(m_oPositionsVersion) || !m_oPositions.ContainsKey(pItem))
            {
                m_oPositions = new Dictionary<ListViewItem, int>();
                for (int i = 0; i < items.Count; i++)
                {
                    m_oPositions[(ListViewItem)items[i]] = i;
                }
                m_oPositionsVersion = version;
            }
            return m_oPositions[pItem];
        }
    }
}

namespace Mirilix.Core.Utilities.UI.Support
{
    public static class FormsUtil
    {
        /// <summary>
        /// False off Windows.
        /// </summary>
        public static bool IsVistaOrNewer
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6; }
        }

        public static void ActivateWindow(Form pForm)
        {
            if (pForm.WindowState == FormWindowState.Minimized)
            {
                pForm.WindowState = FormWindowState.Normal;
            }
            pForm.BringToFront();
            pForm.Activate();
        }

        /// <summary>
        /// Stacks the buttons top-down beside the right edge of the list.
        /// </summary>
        public static void LayoutVerticalButtons(Control pList, Button[] pButtons)
        {
            int top = pList.Top;
            foreach (Button button in pButtons)
            {
                button.Location = new Point(pList.Right + 6, top);
                button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                top += button.Height + 6;
            }
        }
    }
}
