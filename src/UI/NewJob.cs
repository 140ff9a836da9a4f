/*
 * Runs a modal dialog where the user gathers input files into a list, puts them in order, and
 * picks the output type, output mode and destination folder for a conversion job. Files can come
 * from the add-file and add-folder buttons, from drag and drop, or from the Paths property and
 * AddPaths, and every route ends in AddFile, which keeps only paths the owner's code holder
 * supports and adds one row per file. SyncUpDown runs after list or selection changes so that Up,
 * Down and Delete match the selection. On OK the choices are validated, existing outputs can
 * trigger an overwrite prompt, and the settings are saved; the caller then reads the result
 * through the public properties and DataHash.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Mirilix.Core.Utilities;
using Mirilix.Core.Utilities.Dependencies;
using Mirilix.Core.Utilities.UI;
using Mirilix.Core.Utilities.UI.Controls;
using Mirilix.Core.Utilities.UI.ListViewEx;
using Mirilix.Core.Utilities.UI.Support;
using CoreLocStrings = Mirilix.Plugin.Localization.CoreLoc.Translated;

namespace Mirilix.Stapler.UI
{
    public class NewJob : System.Windows.Forms.Form
    {
        /// <summary>
        /// Drag payload that marks a drag started inside the list. DragEnter and DragDrop compare
        /// the dragged string with it to tell a reorder apart from files dropped from outside.
        /// </summary>
        const string REORDER = "reorder";
        /// <summary>
        /// Each row stores the file name as its text and, as subitems 1 to 3, the folder, the
        /// application name and the modified date. Paths rebuilds full paths from the first two, so
        /// this column order must be kept.
        /// </summary>
        ListView listView;

        /// <summary>
        /// Only buttonCreateFile_Click sets this, and callers read it through CreateFile. The
        /// constructor starts it false.
        /// </summary>
        bool m_bCreateFile;

        /// <summary>
        /// Owning window. It supplies the code holder that decides which inputs are accepted, the
        /// list of output types, the settings dialog and the WinExplorerCombine flag that is read
        /// on load.
        /// </summary>
        StaplerForm m_oStapler;

        /// <summary>
        /// Advanced settings bag that buttonAdvanced_Click fills and reads back. It lives as long
        /// as the form, so values chosen in the advanced dialog are still there when it is opened
        /// again, and the caller gets them through DataHash.
        /// </summary>
        Mirilix.SDK.DataHash m_oDatahash;

        /// <summary>
        /// Settings key for the overwrite prompt. Any value other than "0" (the default is "1")
        /// keeps the prompt on, and ticking do-not-show-again in the prompt stores "0".
        /// </summary>
        const string OVERWRITE_PROMPT_SHOW_AGAIN = "OverwritePromptShowAgain";
        #region Components

        /// <summary>
        /// Owns the sort context menu, which is created with it, and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBoxStep1;
        private GroupBox groupBoxStep2;
        private GroupBox groupBoxStep3;
        private Button buttonSort;
        private Button buttonDelete;
        private Button buttonUp;
        private Button buttonDown;
        /// <summary>
        /// Backs the UseSourceFolderTree property and the "UseSourceFolderTree" setting. Its state
        /// also decides whether an added folder is searched recursively.
        /// </summary>
        private CheckBox checkBoxResursive;
        private Button buttonAddFiles;
        private Button buttonAddFolder;
        private Button buttonAdvanced;
        private TextBox textBoxOutputFileName;
        private RadioButton radioButtonManyOutputFiles;
        private RadioButton radioButtonOneOutputFile;
        private Button buttonBrowseCustomFolder;
        /// <summary>
        /// Saved and restored under the "IncludeSubfolder" setting. It is disabled while the
        /// single-output-file radio is checked.
        /// </summary>
        private CheckBox checkBoxUseSourceFolderTree;
        private TextBox textBoxCustomOutputFolder;
        private RadioButton radioButtonCustomFolder;
        private RadioButton radioButtonSourceFileFolder;
        private Button buttonOptions;
        private Button buttonOk;
        private Button buttonCancel;
        private ComboBox comboBoxType;
        private Button buttonCreateFile;
        private BBFolderBrowserDialog folderBrowserDialogAddFolder;
        private OpenFileDialog openFileDialog;
        private ColumnHeader columnHeaderFilename;
        private ColumnHeader columnHeaderPath;
        private ColumnHeader columnHeaderApplication;
        private ColumnHeader columnHeaderDate;
        private BBFolderBrowserDialog folderBrowserDialogCustomFolder;
        private ContextMenuStrip contextMenuStripLVISort;
        private ToolStripMenuItem byFileToolStripMenuItem;
        private ToolStripMenuItem byDirectoryToolStripMenuItem;
        private ToolStripMenuItem byTypeToolStripMenuItem;
        private ToolStripMenuItem byDateToolStripMenuItem;
        #endregion Components

        #region Constructors
        /// <summary>
        /// Constructor for the "New Job" form, which "is a modal dialog box 
        /// that specifies the conversion options."
        /// </summary>
        /// <param name="stapler">The instance of the Stapler Form</param>
        public NewJob(StaplerForm stapler)
        {
            InitializeComponent();
            // Runs after InitializeComponent so that the localized texts replace those applied
            // from the form's resources.
            LocalizeTextContent();
            // Installed here for column sorting. listView_ColumnClick switches it on only for the
            // length of an explicit sort.
            listView.ListViewItemSorter = new ListViewItemSorterA();
            m_oStapler = stapler;
            m_bCreateFile = false;

            m_oDatahash = new Mirilix.SDK.DataHash();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Full paths of the listed files in their current list order, built from the folder and
        /// file-name columns. Setting it replaces the whole list, and any rows AddFile refuses are
        /// dropped silently with no error dialog.
        /// </summary>
        public List<string> Paths
        {
            get
            {
                List<string> list = new List<string>();
                foreach (ListViewItem item in listView.Items)
                {
                    list.Add(Path.Combine(item.SubItems[1].Text, item.Text));
                }
                return list;
            }

            set
            {
                // BeginUpdate and EndUpdate stop repainting while the list is rebuilt, and
                // SyncUpDown runs once at the end instead of once per file.
                listView.BeginUpdate();
                listView.Items.Clear();
                foreach (string file in value)
                {
                    AddFile(file, false);
                }
                listView.EndUpdate();
                SyncUpDown();
            }
        }

        /// <summary>
        /// True checks the radio for one output per input file, and false checks the single-output
        /// radio. Both sit in the same group box, so checking one clears the other.
        /// </summary>
        public bool OnePerDocument
        {
            get
            {
                return radioButtonManyOutputFiles.Checked;
            }
            set
            {
                if (value == true)
                {
                    radioButtonManyOutputFiles.Checked = true;
                }
                else
                {
                    radioButtonOneOutputFile.Checked = true;
                }
            }
        }

        /// <summary>
        /// Setting a non-empty name raises textBoxOutputFileName_TextChanged, which checks the
        /// single-output radio, while an empty name checks the many-outputs radio. A caller that
        /// also sets OnePerDocument should therefore set it after this property.
        /// </summary>
        public string OutputFile
        {
            get
            {
                return textBoxOutputFileName.Text;
            }
            set
            {
                textBoxOutputFileName.Text = value;
            }
        }

        /// <summary>
        /// Type name without a leading dot, as listed in the combo box. Returns null when nothing
        /// is selected.
        /// </summary>
        public string OutputType
        {
            get
            {
                return comboBoxType.SelectedItem as string;
            }
            set
            {
                comboBoxType.SelectedItem = value;
            }
        }

        /// <summary>
        /// Always the same instance. Its contents come from the advanced settings dialog; see
        /// buttonAdvanced_Click.
        /// </summary>
        public Mirilix.SDK.DataHash DataHash
        {
            get
            {
                return m_oDatahash;
            }
        }

        /// <summary>
        /// True checks the custom-folder radio, and false checks the source-folder radio.
        /// </summary>
        public bool CustomOutputFolder
        {
            get
            {
                return radioButtonCustomFolder.Checked;
            }
            set
            {
                if (value == true)
                {
                    radioButtonCustomFolder.Checked = true;
                }
                else
                {
                    radioButtonSourceFileFolder.Checked = true;
                }
            }
        }

        /// <summary>
        /// As with OutputFile, non-empty text raises textBoxCustomOutputFolder_TextChanged and
        /// checks the custom-folder radio, and empty text checks the source-folder radio. Set
        /// CustomOutputFolder after this property.
        /// </summary>
        public string OutputFolder
        {
            get
            {
                return textBoxCustomOutputFolder.Text;
            }
            set
            {
                textBoxCustomOutputFolder.Text = value;
            }
        }


        /// <summary>
        /// Reads and writes checkBoxResursive, the same box that makes folder adds recursive.
        /// </summary>
        public bool UseSourceFolderTree
        {
            get
            {
                return checkBoxResursive.Checked;
            }
            set
            {
                checkBoxResursive.Checked = value;
            }
        }

        /// <summary>
        /// True only when the dialog was accepted through the Create File button; see
        /// buttonCreateFile_Click.
        /// </summary>
        public bool CreateFile
        {
            get
            {
                return m_bCreateFile;
            }
        }

        #endregion

        #region Misc functions

        /// <summary>
        /// Sorts the list of files (to be "stapled") alphabetically (preferably alphanumerically)
        /// </summary>
        public static string[] SortDroppedFiles(string[] pOriginalList)
        {
            // If the setting cannot be read, the exception is ignored and the files are sorted as
            // if the setting were on. When the setting is off, the caller's array comes back
            // unchanged.
            try
            {
                if (!StaplerForm.Settings.GetBool("AutoSortAddedFiles", true))
                {
                    return pOriginalList;
                }
            }
            catch
            {

            }
            // The sort works on a copy, so the caller's array is never reordered. If the comparer
            // throws, the unsorted original is returned instead.
            string[] sorteditems = (string[])pOriginalList.Clone();
            try
            {
                Array.Sort(sorteditems, new AlphanumComparatorFast());
                return sorteditems;
            }
            catch
            {
                return pOriginalList;
            }
        }

        /// <summary>
        /// Walks the folder tree breadth first with a queue, not recursion: each folder's own files
        /// are added before any subfolder is visited, and subfolders are queued only when recurse
        /// is true. Files are added without per-file syncing, and the sync flag decides whether
        /// SyncUpDown runs once at the end.
        /// </summary>
        void AddFilesFromFolder(string dir, bool recurse, bool sync)
        {
            Queue<string> dirs = new Queue<string>();
            dirs.Enqueue(dir);
            while (dirs.Count > 0)
            {
                string d = dirs.Dequeue();
                try
                {
                    // Each folder's files go through AddFilesWithError separately. A tree with
                    // refused files in three different folders therefore shows three error
                    // dialogs.
                    AddFilesWithError(Directory.GetFiles(d), false);
                    if (recurse)
                    {
                        foreach (string subD in Directory.GetDirectories(d))
                        {
                            dirs.Enqueue(subD);
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // A folder that may not be read is skipped; the others are still added.
                }
            }
            if (sync)
            {
                SyncUpDown();
            }
        }

        /// <summary>
        /// Adds each path in order. If any path was refused, one error dialog is shown after the
        /// loop, not one per file. The sync flag is passed to every AddFile call, so true refreshes
        /// the buttons after each file.
        /// </summary>
        void AddFilesWithError(string[] pFiles, bool sync)
        {
            bool hadError = false;
            foreach (string file in pFiles)
            {
                if (!AddFile(file, sync))
                {
                    hadError = true;
                }
            }
            if (hadError)
            {
                ErrorDialog.Show(this, CoreLocStrings.StrErrInvalidFileTypes, null, null, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }


        }

        /// <summary>
        /// Returns false when the code holder does not support the path. A supported folder is
        /// expanded through ConverterUtility.GetFolderFiles, and each existing file in it is added
        /// by a recursive call. A supported path that is neither an existing file nor an existing
        /// folder adds nothing and still returns true.
        /// </summary>
        bool AddFile(string path, bool sync)
        {
            // The lower-cased extension is used only to look up the application name shown in the
            // third column.
            string ext = Path.GetExtension(path).ToLower();
            if (m_oStapler.m_oCodeHolder.SupportsInputFile(path))
            {
                // Despite its name, true here means success. The flag is returned unchanged for a
                // single file and is cleared when any file inside a folder is refused, which makes
                // the caller show its error dialog.
                bool hadError = true;
                if (Directory.Exists(path))
                {
                    var fileList = ConverterUtility.GetFolderFiles(path);

                    foreach (var file in fileList)
                    {
                        if (File.Exists(file))
                        {
                            if (!AddFile(file, false))
                            {
                                hadError = false;
                            }
                        }
                    }

                }
                else if (File.Exists(path))
                {
                    string file = Path.GetFileName(path);
                    string directory = Path.GetDirectoryName(path);
                    string application = m_oStapler.m_oCodeHolder.GetApplicationFromExtension(ext);
                   
                    // The date column shows culture-formatted short date and time text, so the raw
                    // DateTime is also kept in that subitem's Tag.
                    DateTime d = File.GetLastWriteTime(path);
                    ListViewItem item = new ListViewItem(
                        new string[] { file, 
                            directory,
                            application,
                            d.ToShortDateString() + " " + d.ToShortTimeString()
                        }
                    );
                    item.SubItems[3].Tag = d;
                    listView.Items.Add(item);
                }
                // Bulk callers pass false and refresh the buttons once afterwards.
                if (sync)
                {
                    SyncUpDown();
                }
                return hadError ;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Lets other classes in the assembly append paths. Unlike the add buttons, refused paths
        /// are skipped with no error dialog. The list is repainted and the buttons refreshed once
        /// at the end.
        /// </summary>
        internal void AddPaths(string[] filenames)
        {
            listView.BeginUpdate();
            foreach (string path in filenames)
            {
                AddFile(path, false);
            }
            listView.EndUpdate();
            SyncUpDown();
        }

        /// <summary>
        /// Recomputes whether Up, Down and Delete are enabled. Up needs an unselected row above
        /// some selected row, and Down needs an unselected row below some selected row. The sorted
        /// selection is merged against row indices in one pass that stops early once both are
        /// known. Delete only needs a selection.
        /// </summary>
        void SyncUpDown()
        {
            bool up = false;
            bool down = false;
            bool del = false;

            int itemCount = listView.Items.Count;

            List<int> selectedIndexList = new List<int>();
            foreach (int i in listView.SelectedIndices)
            {
                selectedIndexList.Add(i);
            }
            // SelectedIndices is not assumed to be ordered, so it is sorted before the merge walk.
            selectedIndexList.Sort();
            //this section enables the button when a tiem is selected
            int selectedCount = selectedIndexList.Count;
            if (selectedIndexList.Count != 0)
            {
                del = true;
                // With a single row, or with every row selected, nothing can move, so Up and Down
                // both stay false.
                if (itemCount > 1 && selectedCount< itemCount)
                {
                    int itemIndex = 0, selIndex = 0;
                    bool start = false;
                    // Worked case with four rows and row 1 selected. Row 0 is below the selected
                    // index, so Up is set. Row 1 matches, both counters advance, and the loop ends
                    // with itemIndex at 2. Rows remain after that, so the check after the loop
                    // sets Down.
                    while (selIndex < selectedCount && itemIndex < itemCount && (!up || !down))
                    {
                        if (itemIndex == selectedIndexList[selIndex])
                        {
                            ++itemIndex;
                            ++selIndex;
                            if (start)
                            {
                                down = true;
                            }
                        }
                        else
                        {
                            if (itemIndex < selectedIndexList[selIndex])
                            {
                                up = true;
                                ++itemIndex;
                                // start records that this unselected row comes after at least one
                                // selected row. The next matching selected row then sets Down,
                                // because an earlier selected row has an unselected row below it.
                                start = (selIndex > 0);
                            }
                            else
                            {
                                down = true;
                                ++selIndex;
                            }
                        }
                    }
                    // Rows left after the last selected row mean that row can move down. For
                    // example, three rows with rows 0 and 1 selected end the walk at itemIndex 2,
                    // so Down is set and Up stays false.
                    if (!up || !down)
                    {
                        if (itemIndex < itemCount)
                        {
                            down = true;
                        }
                    }
                }
            }

            buttonUp.Enabled = up;
            buttonDown.Enabled = down;
            buttonDelete.Enabled = del;
        }
        #endregion

        #region UI Event handlers
        private void buttonAddFolder_Click(object sender, EventArgs e)
        {
            // The last folder chosen is stored under "NewJobAddFolder" and used as the starting
            // folder next time, with the user's Personal folder as the default. checkBoxResursive
            // decides whether subfolders are searched.
            folderBrowserDialogAddFolder.SelectedPath = StaplerForm.Settings.GetString("NewJobAddFolder", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            if (folderBrowserDialogAddFolder.ShowDialog() == DialogResult.OK)
            {
                StaplerForm.Settings.SetString("NewJobAddFolder", folderBrowserDialogAddFolder.SelectedPath);
                string dir = folderBrowserDialogAddFolder.SelectedPath;
                AddFilesFromFolder(dir, checkBoxResursive.Checked, true);
                listView.Focus();
                SyncUpDown();
            }
        }

        private void buttonAddFiles_Click(object sender, EventArgs e)
        {
            //this property does not remember previously chosen folders
            //so we have to set it ourselves between showdialogs
            openFileDialog.InitialDirectory = StaplerForm.Settings.GetString("NewJobAddFile", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Stores the folder of the first selected file, so the dialog opens there next
                // time.
                StaplerForm.Settings.SetString("NewJobAddFile", Path.GetDirectoryName(openFileDialog.FileName));
                // Multiselect is on, so FileNames holds every chosen file. Refused files produce
                // one error dialog.
                AddFilesWithError(openFileDialog.FileNames, false);
                listView.Focus();
                SyncUpDown();
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listView.SelectedItems)
            {
                listView.Items.Remove(item);
            }
            SyncUpDown();
        }

        /// <summary>
        /// Moves each run of adjacent selected rows up by one. It takes the unselected row just
        /// above the run and reinserts it just below, so the selected rows keep their selection
        /// without being reselected.
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            List<List<int>> list = new List<List<int>>();
            List<int> sortedSelection = new List<int>();


            //If there are no selected items, we should not move them up
            if (listView.SelectedIndices.Count == 0)
            {
                return;
            }

            foreach (int index in listView.SelectedIndices)
            {
                sortedSelection.Add(index);
            }
            sortedSelection.Sort();

            // -2 can never be one less than a valid index, so the first selected index always
            // starts a new run. Consecutive indices join the current run; for example, selection
            // {1,2,5} gives runs [1,2] and [5].
            int lastIndex = -2;
            for (int i = 0; i < sortedSelection.Count; ++i)
            {
                if ((sortedSelection[i] - 1) != lastIndex)
                {
                    list.Add(new List<int>());
                }
                list[list.Count - 1].Add(sortedSelection[i]);
                lastIndex = sortedSelection[i];
            }

            //If the first element is at index zero we should not move it up
            if (sortedSelection[0] == 0)
            {
                // A run that starts at row 0 cannot move up and is dropped; the other runs still
                // move.
                list.RemoveAt(0);
            }

            listView.BeginUpdate();
            // Runs are handled top to bottom. Each move only touches rows from just above a run to
            // that run's last row, so the indices of later runs stay valid.
            for (int i = 0; i < list.Count; ++i)
            {
                List<int> list1 = list[i];
                // Example with rows A B C D E and C and D selected: B at index 1 is removed, C and
                // D shift to 1 and 2, and B is inserted at 3, the run's old last index. The result
                // is A C D B E.
                int pos = list1[0] - 1;
                ListViewItem itemToMove = listView.Items[pos];
                listView.Items.RemoveAt(pos);
                listView.Items.Insert(list1[list1.Count - 1], itemToMove);
            }
            listView.EndUpdate();
            listView.Focus();
            SyncUpDown();
        }

        /// <summary>
        /// Mirror of buttonUp_Click: the unselected row just below each run is moved to just above
        /// it.
        /// </summary>
        private void buttonDown_Click(object sender, EventArgs e)
        {

            List<List<int>> list = new List<List<int>>();
            List<int> sortedSelection = new List<int>();

            //If there are no selected items, we should not move them down
            if (listView.SelectedIndices.Count == 0)
            {
                return;
            }

            foreach (int index in listView.SelectedIndices)
            {
                sortedSelection.Add(index);
            }
            sortedSelection.Sort();

            // Groups the sorted selection into runs of adjacent indices, exactly as buttonUp_Click
            // does.
            int lastIndex = -2;
            for (int i = 0; i < sortedSelection.Count; ++i)
            {
                if ((sortedSelection[i] - 1) != lastIndex)
                {
                    list.Add(new List<int>());
                }
                list[list.Count - 1].Add(sortedSelection[i]);
                lastIndex = sortedSelection[i];
            }

            //If the las element is at the last index we should not move it down
            if (sortedSelection[sortedSelection.Count - 1] == listView.Items.Count - 1)
            {
                // A run that ends at the last row cannot move down and is dropped.
                list.RemoveAt(list.Count - 1);
            }

            listView.BeginUpdate();
            for (int i = list.Count - 1; i >= 0; --i)
            {
                List<int> list1 = list[i];
                // Runs are handled bottom to top. Example with rows A B C D E and B and C
                // selected: D at index 3 is removed and inserted at 1, the run's first index. The
                // result is A D B C E.
                int pos = list1[list1.Count - 1] + 1;
                ListViewItem itemToMove = listView.Items[pos];
                listView.Items.RemoveAt(pos);
                listView.Items.Insert(list1[0], itemToMove);
            }
            listView.EndUpdate();
            listView.Focus();
            SyncUpDown();
        }

        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Only a plain Delete key matches KeyData, so Delete pressed with a modifier removes
            // nothing. The removal matches the delete button.
            if (e.KeyData == Keys.Delete)
            {
                foreach (ListViewItem item in listView.SelectedItems)
                {
                    listView.Items.Remove(item);
                }
                SyncUpDown();
            }
        }

        private void listView_DragEnter(object sender, DragEventArgs e)
        {
            // Internal reorder drags get Move, and files dragged in from outside get Link. Any
            // other data is given no effect here.
            if (e.Data.GetDataPresent(typeof(string)) && (e.Data.GetData(typeof(string)) as string) == REORDER)
            {
                e.Effect = DragDropEffects.Move;
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Link;
            }
            //this is a workaround for the fact that the FileMap class will advertise Bitmaps
            //which we don't support, and which when they are dropped, crashes ListView
            //while allowing you to leave the file in your stapler list despite it being an invalid file type.
        }

        private void listView_DragDrop(object sender, DragEventArgs e)
        {
            // Used for drag and drop from exterior of stapler window, as well as from the file drop down menu.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Dropped files are sorted first when the auto-sort setting allows it. They are
                // then added, with one error dialog for any refused files.
                string[] filenames = SortDroppedFiles((string[])e.Data.GetData(DataFormats.FileDrop));
                AddFilesWithError(filenames, false);
                SyncUpDown();
            }
            //Used to dragdrop from within the Stapler window listview, to rearrange files. 
            else if (e.Data.GetDataPresent(typeof(string)) && (e.Data.GetData(typeof(string)) as string) == REORDER)
            {
                // BeginUpdate is balanced by EndUpdate in the finally block, so painting still
                // resumes after the early returns below.
                listView.BeginUpdate();
                try
                {
                    //If there are no selected items, we should not do the drag/drop
                    if (listView.SelectedItems.Count == 0)
                    {
                        return;
                    }
                    // The drop point arrives in screen coordinates and is converted to list
                    // coordinates before the hit test.
                    Point p = listView.PointToClient(new Point(e.X, e.Y));
                    ListViewItem hitTest = listView.GetItemAt(p.X, p.Y);
                    if (hitTest == null)
                    {
                        // Dropping on empty space below the last row targets the last row, while
                        // empty space anywhere else cancels. The selection check above guarantees
                        // the list is not empty here.
                        Point lastCheckedPt = listView.Items[listView.Items.Count - 1].Position;
                        if (p.Y > lastCheckedPt.Y)
                        {
                            hitTest = listView.Items[listView.Items.Count - 1];
                        }
                        else
                        {
                            return;
                        }
                    }
                    // first is the index of the first selected row before removal. Comparing the
                    // target's new index with it decides whether the block lands before or after
                    // the target.
                    int first = listView.SelectedItems[0].Index;
                    ListViewItem[] listViewItems = new ListViewItem[listView.SelectedItems.Count];

                    // Check to see if there is an item in the selected list that is equal to the hitTest. 
                    // We do not have to compare the index of item, because the selected
                    // items are copied and in this damn class the GetItemAt() function returns an actual item in listViewItems array,
                    // rather than an item that has the same index.
                    for (int i = 0; i <= listView.SelectedItems.Count - 1; i++)
                    {
                        if (listView.SelectedItems[i] == hitTest)
                        {
                            return;
                        }
                        else
                        {
                            // Clones are inserted and the original selected rows are removed.
                            listViewItems[i] = (ListViewItem)listView.SelectedItems[i].Clone();
                        }
                    }

                    for (int i = 0; i < listView.Items.Count; i++)
                    {
                        if (listView.Items[i].Selected)
                        {
                            // i-- makes the loop examine the same index again, because the next
                            // row shifts into it after a removal.
                            listView.Items.RemoveAt(i--);
                        }
                    }
                    int index = hitTest.Index;
                    int extra = 0;
                    // Worked case with rows A B C D E and B selected (first is 1). Dropped on D:
                    // after removal D sits at 2, which is at least 1, so B goes to 3, after D,
                    // giving A C D B E. Dropped on A: A stays at 0, below 1, so B goes to 0,
                    // before A, giving B A C D E.
                    if (index >= first)
                    {
                        extra = 1;
                    }

                    for (int i = 0; i < listViewItems.Length; ++i)
                    {
                        ListViewItem item = listViewItems[i];
                        listView.Items.Insert(index + i + extra, item);
                        // The inserted clones are selected again so the moved block stays
                        // selected.
                        listView.Items[index + i + extra].Selected = true;
                    }
                    SyncUpDown();
                }
                finally
                {
                    listView.EndUpdate();
                }
            }
        }

        private void listView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Since the default ItemDrag event handler does not recognize what
            // we are doing as an "ItemDrag" event, we tell it to handle drag events
            // here.
            listView.DoDragDrop(REORDER, DragDropEffects.Move);
        }

        private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Works only with the sorter installed in the constructor; if another sorter has been
            // set, nothing happens. The sorter is enabled just for this Sort call and disabled
            // again afterwards, so it applies only to explicit sort requests.
            ListViewItemSorterA sorter = listView.ListViewItemSorter as ListViewItemSorterA;
            if (sorter == null)
            {
                return;
            }
            sorter.ColumnIndex = e.Column;
            sorter.Enabled = true;
            listView.Sort();
            sorter.Enabled = false;
            listView.Focus();
            SyncUpDown();
        }

        private void buttonBrowseCustomFolder_Click(object sender, EventArgs e)
        {
            //this property does not remember previously chosen folders
            //so we have to set it ourselves between showdialogs
            var lastPath = StaplerForm.Settings.GetString("NewJobBrowseCustomFolder", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            folderBrowserDialogCustomFolder.SelectedPath = lastPath;

            if (folderBrowserDialogCustomFolder.ShowDialog(this) == DialogResult.OK)
            {
                StaplerForm.Settings.SetString("NewJobBrowseCustomFolder", folderBrowserDialogCustomFolder.SelectedPath);
                // Setting this text raises textBoxCustomOutputFolder_TextChanged, which checks the
                // custom-folder radio for a non-empty path.
                textBoxCustomOutputFolder.Text = folderBrowserDialogCustomFolder.SelectedPath;
            }
        }

        private void buttonSort_Click(object sender, EventArgs e)
        {
            // Opens the sort menu at the button's right edge. Each menu item reuses the
            // column-click sort.
            contextMenuStripLVISort.Show(buttonSort, buttonSort.Width, 0);
        }

        private void byFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // IndexOf returns the header's current position, so the menu sorts the same column
            // that clicking that header would.
            listView_ColumnClick(sender, new ColumnClickEventArgs(listView.Columns.IndexOf(columnHeaderFilename)));
        }

        private void byDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            listView_ColumnClick(sender, new ColumnClickEventArgs(listView.Columns.IndexOf(columnHeaderPath)));
        }

        private void byTypeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            listView_ColumnClick(sender, new ColumnClickEventArgs(listView.Columns.IndexOf(columnHeaderApplication)));
        }

        private void byDateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            listView_ColumnClick(sender, new ColumnClickEventArgs(listView.Columns.IndexOf(columnHeaderDate)));
        }

        /// <summary>
        /// Validates the choices and checks for outputs that would be overwritten. Only after that
        /// does it set DialogResult to OK, save the settings and close. Any failed check returns
        /// early, which leaves the dialog open with DialogResult unchanged.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Some user interface validation in this function
            if (radioButtonOneOutputFile.Checked)
            {
                // Single-output mode needs both a file name and a type. Many-outputs mode uses
                // each input's own name instead.
                if (textBoxOutputFileName.Text.Length == 0)
                {
                    MessageBox.Show(this, CoreLocStrings.StrErrEnterFilename);
                    return; //Don't allow OK click through
                }
                if (comboBoxType.SelectedItem == null || ((string)comboBoxType.SelectedItem).Length == 0)
                {

                    MessageBox.Show(this, CoreLocStrings.StrErrEnterFiletype);
                    return; //Don't allow OK click through
                }
            }

            if (radioButtonCustomFolder.Checked && !Directory.Exists(textBoxCustomOutputFolder.Text))
            {
                // A missing custom folder is offered for creation. Cancel keeps the dialog open,
                // and a failed creation shows an error and also keeps it open.
                DialogResult createDestinationDir = ErrorDialog.Show(this, CoreLocStrings.StrErrDirectoryWizard);
                if (createDestinationDir == DialogResult.Cancel)
                {
                    return;
                }
                try
                {
                    Directory.CreateDirectory(textBoxCustomOutputFolder.Text);
                }
                catch
                {
                    MessageBox.Show(this, CoreLocStrings.StrErrDirectoryWizardFailed, null, MessageBoxButtons.OK);
                    return;
                }
            }

            // The combo text is compared exactly, and each input extension is compared in lower
            // case, so inputs ending in ".DWG" also pass.
            if (comboBoxType.Text == "dwf")
            {
                // Catch a the scenario where a user selects adds a non-DWG file, when they select
                // to output to DWF format, which would hang Brewery.
                //
                // Check to see if all the files are DWGs first, otherwise error out
                bool containsNonDWGExtention = false;
                foreach (var path in Paths)
                {
                    string extention = Path.GetExtension(path);
                    if (extention.ToLower() != ".dwg")
                    {
                        containsNonDWGExtention = true;
                        break;
                    }
                }

                if (containsNonDWGExtention)
                {
                    MessageBox.Show(this, CoreLocStrings.StrErrDwgDwf);
                    return;
                }
            }

            // Exceptions raised anywhere in this block are swallowed, and the dialog then accepts
            // the job as if no file would be overwritten.
            try
            {
                // The overwrite check runs only when there is at least one input and the prompt
                // has not been turned off. The destination folder is the custom folder when one is
                // chosen; otherwise it is filled in below.
                if (Paths.Count > 0 && StaplerForm.Settings.GetString(OVERWRITE_PROMPT_SHOW_AGAIN, "1") != "0")
                {
                    string destinationFolder = string.Empty;
                    if (CustomOutputFolder)
                    {
                        destinationFolder = OutputFolder;
                    }

                    List<string> destinations = new List<string>();
                    // In per-document mode, input "x.dwg" with type "pdf" gives "x.pdf" in the
                    // custom folder or in that input's own folder. In single-output mode,
                    // OutputFile "report" gives "report.pdf" in the custom folder or in the first
                    // input's folder.
                    if (OnePerDocument)
                    {
                        foreach (var path in Paths)
                        {
                            if (!CustomOutputFolder)
                            {
                                destinationFolder = Path.GetDirectoryName(path); 
                            }
                            destinations.Add(Path.Combine(destinationFolder, string.Format("{0}.{1}", Path.GetFileNameWithoutExtension(path), OutputType)));
                        }
                    }
                    else
                    {
                        if (!CustomOutputFolder)
                        {
                            destinationFolder = Path.GetDirectoryName(Paths[0]);
                        }
                        destinations.Add(Path.Combine(destinationFolder, string.Format("{0}.{1}", OutputFile, OutputType)));
                    }

                    // Each destination that already exists raises a prompt, and No or Cancel keeps
                    // the dialog open. Ticking do-not-show-again turns the prompt off for later
                    // jobs and ends the loop after this answer, so the remaining existing files
                    // are not asked about.
                    foreach (var fileToOutput in destinations)
                    {
                        if (File.Exists(fileToOutput))
                        {
                            string title = CoreLocStrings.StrTitleConfirmOverwrite;
                            var showAgainMsgBox = new BBMsgBoxShowAgain("Mirilix.Stapler.Properties.Resources", Assembly.GetExecutingAssembly(), null, title, null);
                            string message = string.Format(CoreLocStrings.StrWarnStaplerWizardOverwrite, Path.GetFileName(fileToOutput));
                            DialogResult dr = showAgainMsgBox.MsgBox(this, message);
                            bool filesOverwrite = false;

                            if (showAgainMsgBox.DoNotShowAgain)
                            { 
                                StaplerForm.Settings.SetString(OVERWRITE_PROMPT_SHOW_AGAIN, "0");
                                filesOverwrite = true;
                            }
                        
                            if (dr == DialogResult.No || dr == DialogResult.Cancel)
                            {
                                return;
                            }

                            if (filesOverwrite) {
                                break;
                            }
                        }                        
                    }
                }
            }
            catch (Exception)
            {
            }

            // If OK button clicked, then close the form and set appropriate variables
            // This should set the input paths as well as setting up settings.

            this.DialogResult = DialogResult.OK;

            // The type is stored under "DefaultFileType" with a leading dot. NewJob_Load removes
            // that dot when it reads the value back.
            string filetype = comboBoxType.SelectedItem as string;
            if (filetype != null)
            {
                StaplerForm.Settings.SetString("DefaultFileType", "." + filetype, Stapler.Data.SettingsKeyEnu.CUPrinter);
            }
            // NewJob_Load reads these back. "UseSourceFolderTree" holds checkBoxResursive, and
            // "IncludeSubfolder" holds checkBoxUseSourceFolderTree. The custom folder text is
            // saved even when the source-folder radio is checked.
            StaplerForm.Settings.SetBool("SourceOutputDirectory", radioButtonSourceFileFolder.Checked);
            StaplerForm.Settings.SetBool("SingleOutputDirectory", radioButtonOneOutputFile.Checked);
            StaplerForm.Settings.SetBool("UseSourceFolderTree", checkBoxResursive.Checked);
            StaplerForm.Settings.SetBool("IncludeSubfolder", checkBoxUseSourceFolderTree.Checked);
            StaplerForm.Settings.SetString("SaveAsFolder", textBoxCustomOutputFolder.Text, Stapler.Data.SettingsKeyEnu.CUPrinter);


            this.Close();
        }

        /// <summary>
        /// The button's own DialogResult is also Cancel, and the form uses it as CancelButton, so
        /// pressing Esc gives the same result.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            //Set the DialogResult appropriate for the button clicked
            this.DialogResult = DialogResult.Cancel;

            //Close the form
            this.Close();
        }

        /// <summary>
        /// Load runs when the dialog is first shown. Values a caller set earlier through
        /// OutputType, OnePerDocument, CustomOutputFolder, OutputFolder or UseSourceFolderTree are
        /// replaced here by the stored settings, while Paths and OutputFile are left as they are.
        /// </summary>
        private void NewJob_Load(object sender, EventArgs e)
        {
            comboBoxType.Items.Clear();
            comboBoxType.Items.AddRange(m_oStapler.SupportedOutputFileTypes.ToArray());
            if (comboBoxType.Items.Count > 0)
            {
                // The stored type carries a leading dot: ".pdf" becomes "pdf". A type that is not
                // in the list selects nothing, so "pdf" and then the first type are tried.
                string def = StaplerForm.Settings.GetString("DefaultFileType", ".pdf", Stapler.Data.SettingsKeyEnu.CUPrinter).Substring(1);

                comboBoxType.SelectedItem = def;
                if (comboBoxType.SelectedIndex < 0)
                {
                    comboBoxType.SelectedItem = "pdf";
                }
                if (comboBoxType.SelectedIndex < 0)
                {
                    comboBoxType.SelectedIndex = 0;
                }

            }

            string initialFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // For "UseLastFolder", "2" shows the ProjectsFolder setting and checks the
            // custom-folder radio. "1", the default, shows SaveAsFolder and checks custom. Any
            // other value shows SaveAsFolder but checks the source-folder radio.
            string initialFolderType = StaplerForm.Settings.GetString("UseLastFolder", "1", Stapler.Data.SettingsKeyEnu.CUPrinter);
            if (initialFolderType == "2")
            {
                initialFolder = StaplerForm.Settings.GetString("ProjectsFolder", initialFolder, Stapler.Data.SettingsKeyEnu.CUPrinter);
                radioButtonCustomFolder.Checked = true;
            }
            else
            {
                initialFolder = StaplerForm.Settings.GetString("SaveAsFolder", initialFolder, Stapler.Data.SettingsKeyEnu.CUPrinter);
                if (initialFolderType == "1")
                {
                    radioButtonCustomFolder.Checked = true;
                }
                else
                {
                    radioButtonSourceFileFolder.Checked = true;
                }
            }
            // Setting this text would raise textBoxCustomOutputFolder_TextChanged, which checks the
            // custom-folder radio whenever the text is non-empty, so the choice above is kept by
            // setting it without the handler.
            textBoxCustomOutputFolder.TextChanged -= textBoxCustomOutputFolder_TextChanged;
            textBoxCustomOutputFolder.Text = initialFolder;
            textBoxCustomOutputFolder.TextChanged += textBoxCustomOutputFolder_TextChanged;

            // Single-output mode is chosen if it was used last time or if the owner's
            // WinExplorerCombine flag is set.
            bool helperSingleOut = StaplerForm.Settings.GetBool("SingleOutputDirectory", false) || m_oStapler.WinExplorerCombine;
            if (helperSingleOut)
            {
                radioButtonOneOutputFile.Checked = true;
            }
            else
            {
                radioButtonManyOutputFiles.Checked = true;
            }

            bool sourceFolderTree = StaplerForm.Settings.GetBool("UseSourceFolderTree", false);
            checkBoxResursive.Checked = sourceFolderTree;

            bool subFolder = StaplerForm.Settings.GetBool("IncludeSubfolder", false);
            checkBoxUseSourceFolderTree.Checked = subFolder;

            FormsUtil.LayoutVerticalButtons(listView, new Button[] { buttonSort, buttonUp, buttonDown, buttonDelete });
        }

        /// <summary>
        /// Typing a name switches to single-output mode, and clearing it switches back to one
        /// output per document. This also runs when OutputFile is set in code.
        /// </summary>
        private void textBoxOutputFileName_TextChanged(object sender, EventArgs e)
        {
            if (textBoxOutputFileName.Text.Length == 0)
            {
                radioButtonManyOutputFiles.Checked = true;
            }
            else
            {
                radioButtonOneOutputFile.Checked = true;
            }
        }

        /// <summary>
        /// Typing a folder picks the custom-folder radio, and clearing it picks the source-folder
        /// radio. NewJob_Load detaches this handler while it fills the box.
        /// </summary>
        private void textBoxCustomOutputFolder_TextChanged(object sender, EventArgs e)
        {
            if (textBoxCustomOutputFolder.Text.Length == 0)
            {
                radioButtonSourceFileFolder.Checked = true;
            }
            else
            {
                radioButtonCustomFolder.Checked = true;
            }
        }

        private void buttonCreateFile_Click(object sender, EventArgs e)
        {
            // CreateFile reports this button to the caller. OK's validation still applies, and
            // DialogResult becomes OK only if it passes; otherwise CreateFile is cleared again.
            m_bCreateFile = true;
            buttonOk_Click(sender, e);
            m_bCreateFile = (this.DialogResult == DialogResult.OK);
        }

        /// <summary>
        /// Fills the shared DataHash for the advanced dialog: the type list from a new
        /// StaplerConversionSettings, the current type with a leading dot, and the image resolution
        /// names read from a machine-wide registry key. The resolution list is empty if that key is
        /// missing.
        /// </summary>
        private void buttonAdvanced_Click(object sender, EventArgs e)
        {
            StaplerConversionSettings settings = new StaplerConversionSettings();
            settings.Initialize("Printer Driver", null);

            m_oDatahash.Set("DefaultFileTypeList", settings.SupportedFileTypes);
            m_oDatahash.Set("DefaultFileType", "." + comboBoxType.SelectedItem);

            List<string> resolutionList = new List<string>();
            Mirilix.SDK.IBBRegistryKey regkey = Mirilix.SDK.BBRegistryFactory.GetRegistry().LocalMachine.OpenSubKey("software\\Mirilix Software\\" + UtilitiesFactory.Worker.GetBrand().ProductYear + "\\Brewery\\v45\\imageresolutions");
            if (regkey != null)
            {
                resolutionList.AddRange(regkey.GetValueNames());
            }
            m_oDatahash.Set("ImageResolutionList", resolutionList.ToArray());

            // A stored per-user DPI is loaded only when the hash has none yet, so a value chosen
            // earlier in this dialog wins. Registry errors are ignored.
            try
            {
                string value = m_oDatahash.GetString("ImageResDPI");
                if (value == null || value == "")
                {
                    regkey = Mirilix.SDK.BBRegistryFactory.GetRegistry().CurrentUser.OpenSubKey("software\\Mirilix Software\\" + UtilitiesFactory.Worker.GetBrand().ProductYear + "\\Brewery\\v45\\stapler");
                    if (regkey != null)
                    {
                        value = (string)regkey.GetValue("ImageResDPI", "");
                        if (value != "")
                        {
                            m_oDatahash.Set("ImageResDPI", value);
                        }
                    }
                }
            }
            catch
            {
            }

            Mirilix.SDK.GUI.AdvancedSettingsForm form = new Mirilix.SDK.GUI.AdvancedSettingsForm(m_oDatahash, null, true, null);
            // After OK, the type chosen in the advanced dialog, stored with a leading dot, is
            // selected in the combo without the dot, and the DPI is written back to the per-user
            // key; write errors are ignored. Cancel leaves the combo unchanged, but the hash keeps
            // the lists set above.
            if (form.ShowDialog() == DialogResult.OK)
            {
                string fileType = m_oDatahash.Get("DefaultFileType") as string;
                comboBoxType.SelectedItem = fileType.Substring(1);

                try
                {
                    regkey = Mirilix.SDK.BBRegistryFactory.GetRegistry().CurrentUser.OpenSubKey("software\\Mirilix Software\\" + UtilitiesFactory.Worker.GetBrand().ProductYear + "\\Brewery\\v45\\stapler", true);
                    if (regkey != null)
                    {
                        regkey.SetValue("ImageResDPI", m_oDatahash.Get("ImageResDPI"));
                    }
                }
                catch
                {
                }
            }
            form.Dispose();
        }


        private void buttonOptions_Click(object sender, EventArgs e)
        {
            m_oStapler.ShowSettings(this);
        }

        /// <summary>
        /// An empty selection disables all three buttons at once. Otherwise SyncUpDown works out Up
        /// and Down and sets Delete as well.
        /// </summary>
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Enable delete button when things are selected
            if (listView.SelectedIndices.Count == 0)
            {
                buttonUp.Enabled = buttonDelete.Enabled = buttonDown.Enabled = false;
            }
            else
            {
                buttonDelete.Enabled = true;
                SyncUpDown();
            }
        }

        private void radioButtonOneOutputFile_CheckedChanged(object sender, EventArgs e)
        {
            // The check box can be changed only in many-outputs mode, but OK still saves its value
            // while it is disabled.
            this.checkBoxUseSourceFolderTree.Enabled = !radioButtonOneOutputFile.Checked;
        }
        #endregion

        #region Localization

        /// <summary>
        /// Replaces the visible texts with localized strings. The constructor calls it after
        /// InitializeComponent, so a control added to the form needs a line here too, or it keeps
        /// its resource text.
        /// </summary>
        private void LocalizeTextContent()
        {
            this.Text = CoreLocStrings.Text_NewJob;

            buttonAddFiles.Text = CoreLocStrings.ButtonAddFile;
            buttonAddFolder.Text = CoreLocStrings.ButtonAddFolder;
            buttonAdvanced.Text = CoreLocStrings.ButtonLineMergeAdvanced;
            buttonBrowseCustomFolder.Text = CoreLocStrings.ButtonSetPtrConfigLoc;
            buttonCreateFile.Text = CoreLocStrings.ButtonCreateFile;
            buttonOk.Text = CoreLocStrings.StrOK;
            buttonOptions.Text = CoreLocStrings.OptionsToolStripMenuItem1;
            byDateToolStripMenuItem.Text = CoreLocStrings.MenuItemSortByDate2;
            byDirectoryToolStripMenuItem.Text = CoreLocStrings.DirectoryToolStripMenuItem;
            byFileToolStripMenuItem.Text = CoreLocStrings.NameToolStripMenuItem;
            byTypeToolStripMenuItem.Text = CoreLocStrings.ByTypeToolStripMenuItem;

            checkBoxResursive.Text = CoreLocStrings.CheckBoxSourceIncludeDir;
            checkBoxUseSourceFolderTree.Text = CoreLocStrings.CheckBoxUseSourceFolderTree;
            columnHeaderApplication.Text = CoreLocStrings.StrColumnApplication;
            columnHeaderDate.Text = CoreLocStrings.ColumnHeaderDate;
            columnHeaderFilename.Text = CoreLocStrings.StrColumnFilename;
            columnHeaderPath.Text = CoreLocStrings.ToolBarButton3;

            folderBrowserDialogAddFolder.Description = CoreLocStrings.FolderBrowserDialogAddFolderDescription;
            folderBrowserDialogCustomFolder.Description = CoreLocStrings.FolderBrowserDialogCustomFolderDescription;

            groupBoxStep1.Text = CoreLocStrings.GroupBoxSource;
            groupBoxStep2.Text = CoreLocStrings.GroupBoxPDFFile;
            groupBoxStep3.Text = CoreLocStrings.GroupBoxStep3;

            radioButtonCustomFolder.Text = CoreLocStrings.RadioButtonCustomFolder;
            radioButtonManyOutputFiles.Text = CoreLocStrings.RadioButtonManyOutputFiles;
            radioButtonOneOutputFile.Text = CoreLocStrings.RadioButtonOnePDF;
            radioButtonSourceFileFolder.Text = CoreLocStrings.RadioButtonSourceFileFolder;

            buttonCancel.Text = CoreLocStrings.ButtonCancel;
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container holds the sort context menu, so the menu is released here
            // along with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Designer-built layout. It creates the controls, applies resources, wires every event
        /// handler used above, makes OK the Enter button and Cancel the Esc button, and starts with
        /// the many-outputs and source-folder radios checked, which NewJob_Load later replaces from
        /// settings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mirilix.Stapler.UI.NewJob));
            this.groupBoxStep1 = new System.Windows.Forms.GroupBox();
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeaderFilename = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPath = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderApplication = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDate = new System.Windows.Forms.ColumnHeader();
            this.checkBoxResursive = new System.Windows.Forms.CheckBox();
            this.buttonAddFiles = new System.Windows.Forms.Button();
            this.buttonAddFolder = new System.Windows.Forms.Button();
            this.buttonOptions = new System.Windows.Forms.Button();
            this.buttonSort = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.groupBoxStep2 = new System.Windows.Forms.GroupBox();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.buttonAdvanced = new System.Windows.Forms.Button();
            this.textBoxOutputFileName = new System.Windows.Forms.TextBox();
            this.radioButtonManyOutputFiles = new System.Windows.Forms.RadioButton();
            this.radioButtonOneOutputFile = new System.Windows.Forms.RadioButton();
            this.groupBoxStep3 = new System.Windows.Forms.GroupBox();
            this.buttonBrowseCustomFolder = new System.Windows.Forms.Button();
            this.checkBoxUseSourceFolderTree = new System.Windows.Forms.CheckBox();
            this.textBoxCustomOutputFolder = new System.Windows.Forms.TextBox();
            this.radioButtonCustomFolder = new System.Windows.Forms.RadioButton();
            this.radioButtonSourceFileFolder = new System.Windows.Forms.RadioButton();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonCreateFile = new System.Windows.Forms.Button();
            this.folderBrowserDialogAddFolder = new Mirilix.Core.Utilities.UI.BBFolderBrowserDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialogCustomFolder = new Mirilix.Core.Utilities.UI.BBFolderBrowserDialog();
            this.contextMenuStripLVISort = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.byFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byDateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBoxStep1.SuspendLayout();
            this.groupBoxStep2.SuspendLayout();
            this.groupBoxStep3.SuspendLayout();
            this.contextMenuStripLVISort.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxStep1
            // 
            resources.ApplyResources(this.groupBoxStep1, "groupBoxStep1");
            this.groupBoxStep1.Controls.Add(this.listView);
            this.groupBoxStep1.Controls.Add(this.checkBoxResursive);
            this.groupBoxStep1.Controls.Add(this.buttonAddFiles);
            this.groupBoxStep1.Controls.Add(this.buttonAddFolder);
            this.groupBoxStep1.Controls.Add(this.buttonOptions);
            this.groupBoxStep1.Controls.Add(this.buttonSort);
            this.groupBoxStep1.Controls.Add(this.buttonDelete);
            this.groupBoxStep1.Controls.Add(this.buttonUp);
            this.groupBoxStep1.Controls.Add(this.buttonDown);
            this.groupBoxStep1.Name = "groupBoxStep1";
            this.groupBoxStep1.TabStop = false;
            // 
            // listView
            // 
            this.listView.AllowDrop = true;
            resources.ApplyResources(this.listView, "listView");
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFilename,
            this.columnHeaderPath,
            this.columnHeaderApplication,
            this.columnHeaderDate});
            this.listView.FullRowSelect = true;
            this.listView.Name = "listView";
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
            this.listView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listView_ItemDrag);
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            this.listView.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView_DragDrop);
            this.listView.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView_DragEnter);
            this.listView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
            // 
            // columnHeaderFilename
            // 
            resources.ApplyResources(this.columnHeaderFilename, "columnHeaderFilename");
            // 
            // columnHeaderPath
            // 
            resources.ApplyResources(this.columnHeaderPath, "columnHeaderPath");
            // 
            // columnHeaderApplication
            // 
            resources.ApplyResources(this.columnHeaderApplication, "columnHeaderApplication");
            // 
            // columnHeaderDate
            // 
            resources.ApplyResources(this.columnHeaderDate, "columnHeaderDate");
            // 
            // checkBoxResursive
            // 
            resources.ApplyResources(this.checkBoxResursive, "checkBoxResursive");
            this.checkBoxResursive.Name = "checkBoxResursive";
            this.checkBoxResursive.UseVisualStyleBackColor = true;
            // 
            // buttonAddFiles
            // 
            resources.ApplyResources(this.buttonAddFiles, "buttonAddFiles");
            this.buttonAddFiles.Name = "buttonAddFiles";
            this.buttonAddFiles.UseVisualStyleBackColor = true;
            this.buttonAddFiles.Click += new System.EventHandler(this.buttonAddFiles_Click);
            // 
            // buttonAddFolder
            // 
            resources.ApplyResources(this.buttonAddFolder, "buttonAddFolder");
            this.buttonAddFolder.Name = "buttonAddFolder";
            this.buttonAddFolder.UseVisualStyleBackColor = true;
            this.buttonAddFolder.Click += new System.EventHandler(this.buttonAddFolder_Click);
            // 
            // buttonOptions
            // 
            resources.ApplyResources(this.buttonOptions, "buttonOptions");
            this.buttonOptions.Name = "buttonOptions";
            this.buttonOptions.UseVisualStyleBackColor = true;
            this.buttonOptions.Click += new System.EventHandler(this.buttonOptions_Click);
            // 
            // buttonSort
            // 
            resources.ApplyResources(this.buttonSort, "buttonSort");
            this.buttonSort.Image = global::Mirilix.Stapler.Properties.Resources.arrow_sort;
            this.buttonSort.Name = "buttonSort";
            this.buttonSort.UseVisualStyleBackColor = true;
            this.buttonSort.Click += new System.EventHandler(this.buttonSort_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Image = global::Mirilix.Stapler.Properties.Resources.delete;
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonUp
            // 
            resources.ApplyResources(this.buttonUp, "buttonUp");
            this.buttonUp.Image = global::Mirilix.Stapler.Properties.Resources.up;
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            resources.ApplyResources(this.buttonDown, "buttonDown");
            this.buttonDown.Image = global::Mirilix.Stapler.Properties.Resources.down;
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // groupBoxStep2
            // 
            resources.ApplyResources(this.groupBoxStep2, "groupBoxStep2");
            this.groupBoxStep2.Controls.Add(this.comboBoxType);
            this.groupBoxStep2.Controls.Add(this.buttonAdvanced);
            this.groupBoxStep2.Controls.Add(this.textBoxOutputFileName);
            this.groupBoxStep2.Controls.Add(this.radioButtonManyOutputFiles);
            this.groupBoxStep2.Controls.Add(this.radioButtonOneOutputFile);
            this.groupBoxStep2.Name = "groupBoxStep2";
            this.groupBoxStep2.TabStop = false;
            // 
            // comboBoxType
            // 
            resources.ApplyResources(this.comboBoxType, "comboBoxType");
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Name = "comboBoxType";
            // 
            // buttonAdvanced
            // 
            resources.ApplyResources(this.buttonAdvanced, "buttonAdvanced");
            this.buttonAdvanced.Name = "buttonAdvanced";
            this.buttonAdvanced.UseVisualStyleBackColor = true;
            this.buttonAdvanced.Click += new System.EventHandler(this.buttonAdvanced_Click);
            // 
            // textBoxOutputFileName
            // 
            resources.ApplyResources(this.textBoxOutputFileName, "textBoxOutputFileName");
            this.textBoxOutputFileName.Name = "textBoxOutputFileName";
            this.textBoxOutputFileName.TextChanged += new System.EventHandler(this.textBoxOutputFileName_TextChanged);
            // 
            // radioButtonManyOutputFiles
            // 
            resources.ApplyResources(this.radioButtonManyOutputFiles, "radioButtonManyOutputFiles");
            this.radioButtonManyOutputFiles.Checked = true;
            this.radioButtonManyOutputFiles.Name = "radioButtonManyOutputFiles";
            this.radioButtonManyOutputFiles.TabStop = true;
            this.radioButtonManyOutputFiles.UseVisualStyleBackColor = true;
            // 
            // radioButtonOneOutputFile
            // 
            resources.ApplyResources(this.radioButtonOneOutputFile, "radioButtonOneOutputFile");
            this.radioButtonOneOutputFile.Name = "radioButtonOneOutputFile";
            this.radioButtonOneOutputFile.UseVisualStyleBackColor = true;
            this.radioButtonOneOutputFile.CheckedChanged += new System.EventHandler(this.radioButtonOneOutputFile_CheckedChanged);
            // 
            // groupBoxStep3
            // 
            resources.ApplyResources(this.groupBoxStep3, "groupBoxStep3");
            this.groupBoxStep3.Controls.Add(this.buttonBrowseCustomFolder);
            this.groupBoxStep3.Controls.Add(this.checkBoxUseSourceFolderTree);
            this.groupBoxStep3.Controls.Add(this.textBoxCustomOutputFolder);
            this.groupBoxStep3.Controls.Add(this.radioButtonCustomFolder);
            this.groupBoxStep3.Controls.Add(this.radioButtonSourceFileFolder);
            this.groupBoxStep3.Name = "groupBoxStep3";
            this.groupBoxStep3.TabStop = false;
            // 
            // buttonBrowseCustomFolder
            // 
            resources.ApplyResources(this.buttonBrowseCustomFolder, "buttonBrowseCustomFolder");
            this.buttonBrowseCustomFolder.Name = "buttonBrowseCustomFolder";
            this.buttonBrowseCustomFolder.UseVisualStyleBackColor = true;
            this.buttonBrowseCustomFolder.Click += new System.EventHandler(this.buttonBrowseCustomFolder_Click);
            // 
            // checkBoxUseSourceFolderTree
            // 
            resources.ApplyResources(this.checkBoxUseSourceFolderTree, "checkBoxUseSourceFolderTree");
            this.checkBoxUseSourceFolderTree.Name = "checkBoxUseSourceFolderTree";
            this.checkBoxUseSourceFolderTree.UseVisualStyleBackColor = true;
            // 
            // textBoxCustomOutputFolder
            // 
            resources.ApplyResources(this.textBoxCustomOutputFolder, "textBoxCustomOutputFolder");
            this.textBoxCustomOutputFolder.Name = "textBoxCustomOutputFolder";
            this.textBoxCustomOutputFolder.TextChanged += new System.EventHandler(this.textBoxCustomOutputFolder_TextChanged);
            // 
            // radioButtonCustomFolder
            // 
            resources.ApplyResources(this.radioButtonCustomFolder, "radioButtonCustomFolder");
            this.radioButtonCustomFolder.Name = "radioButtonCustomFolder";
            this.radioButtonCustomFolder.UseVisualStyleBackColor = true;
            // 
            // radioButtonSourceFileFolder
            // 
            resources.ApplyResources(this.radioButtonSourceFileFolder, "radioButtonSourceFileFolder");
            this.radioButtonSourceFileFolder.Checked = true;
            this.radioButtonSourceFileFolder.Name = "radioButtonSourceFileFolder";
            this.radioButtonSourceFileFolder.TabStop = true;
            this.radioButtonSourceFileFolder.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonCreateFile
            // 
            resources.ApplyResources(this.buttonCreateFile, "buttonCreateFile");
            this.buttonCreateFile.Name = "buttonCreateFile";
            this.buttonCreateFile.UseVisualStyleBackColor = true;
            this.buttonCreateFile.Click += new System.EventHandler(this.buttonCreateFile_Click);
            // 
            // folderBrowserDialogAddFolder
            // 
            resources.ApplyResources(this.folderBrowserDialogAddFolder, "folderBrowserDialogAddFolder");
            this.folderBrowserDialogAddFolder.RootFolder = System.Environment.SpecialFolder.Desktop;
            this.folderBrowserDialogAddFolder.ShowNewFolderButton = false;
            // 
            // openFileDialog
            // 
            this.openFileDialog.Multiselect = true;
            // 
            // folderBrowserDialogCustomFolder
            // 
            resources.ApplyResources(this.folderBrowserDialogCustomFolder, "folderBrowserDialogCustomFolder");
            this.folderBrowserDialogCustomFolder.RootFolder = System.Environment.SpecialFolder.Desktop;
            // 
            // contextMenuStripLVISort
            // 
            this.contextMenuStripLVISort.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.byFileToolStripMenuItem,
            this.byDirectoryToolStripMenuItem,
            this.byTypeToolStripMenuItem,
            this.byDateToolStripMenuItem});
            this.contextMenuStripLVISort.Name = "contextMenuStripLVISort";
            resources.ApplyResources(this.contextMenuStripLVISort, "contextMenuStripLVISort");
            // 
            // byFileToolStripMenuItem
            // 
            this.byFileToolStripMenuItem.Name = "byFileToolStripMenuItem";
            resources.ApplyResources(this.byFileToolStripMenuItem, "byFileToolStripMenuItem");
            this.byFileToolStripMenuItem.Click += new System.EventHandler(this.byFileToolStripMenuItem_Click);
            // 
            // byDirectoryToolStripMenuItem
            // 
            this.byDirectoryToolStripMenuItem.Name = "byDirectoryToolStripMenuItem";
            resources.ApplyResources(this.byDirectoryToolStripMenuItem, "byDirectoryToolStripMenuItem");
            this.byDirectoryToolStripMenuItem.Click += new System.EventHandler(this.byDirectoryToolStripMenuItem_Click);
            // 
            // byTypeToolStripMenuItem
            // 
            this.byTypeToolStripMenuItem.Name = "byTypeToolStripMenuItem";
            resources.ApplyResources(this.byTypeToolStripMenuItem, "byTypeToolStripMenuItem");
            this.byTypeToolStripMenuItem.Click += new System.EventHandler(this.byTypeToolStripMenuItem_Click);
            // 
            // byDateToolStripMenuItem
            // 
            this.byDateToolStripMenuItem.Name = "byDateToolStripMenuItem";
            resources.ApplyResources(this.byDateToolStripMenuItem, "byDateToolStripMenuItem");
            this.byDateToolStripMenuItem.Click += new System.EventHandler(this.byDateToolStripMenuItem_Click);
            // 
            // NewJob
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCreateFile);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBoxStep3);
            this.Controls.Add(this.groupBoxStep2);
            this.Controls.Add(this.groupBoxStep1);
            this.Icon = global::Mirilix.Stapler.Properties.Resources.StaplerIcon;
            this.Name = "NewJob";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.NewJob_Load);
            this.groupBoxStep1.ResumeLayout(false);
            this.groupBoxStep1.PerformLayout();
            this.groupBoxStep2.ResumeLayout(false);
            this.groupBoxStep2.PerformLayout();
            this.groupBoxStep3.ResumeLayout(false);
            this.groupBoxStep3.PerformLayout();
            this.contextMenuStripLVISort.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
