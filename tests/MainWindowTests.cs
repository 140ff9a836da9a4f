/*
 * Works the main window through its public methods and toolbar buttons, while scripted steps fill
 * the wizard (NewJob) and the settings, properties and advanced dialogs in the order they open.
 * Rows reads the job list's first column so the order after up, down and delete can be compared.
 * Press selects a row before clicking when given one. Other tests reopen a saved .bsx job list,
 * check that settings carry into later dialogs, count the wizard's messages and send the activate
 * and Explorer forms through Program.ProcessArguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mirilix.Brewery;
using Mirilix.Converters;
using Mirilix.Core.Utilities;
using Mirilix.Plugin.Localization;
using Mirilix.SDK;
using Mirilix.Stapler.Data;
using Mirilix.Stapler.UI;
using Xunit;

namespace Mirilix.Stapler.Tests
{
    /// <summary>
    /// The main window, the wizard, the page setup screen and the options.
    /// </summary>
    public class MainWindowTests : StaplerTestBase
    {
        /// <summary>
        /// A step that fills the wizard and presses one of its buttons.
        /// </summary>
        private static Action<Form> Wizard(Action<NewJob> pFill, string pButton = "buttonOk")
        {
            // The step assumes the form it gets is the wizard and fails on the cast otherwise;
            // buttonOk is pressed unless another button is named.
            return form => { pFill((NewJob)form); Ui.Click(form, pButton); };
        }

        private static string[] Rows(StaplerForm pStapler)
        {
            // The first column holds the output names, joined by "; " for a job with several, as
            // in x.pdf; y.pdf.
            return Ui.Get<ListView>(pStapler, "listViewJobs").Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
        }

        private static void Press(StaplerForm pStapler, string pButton, int pRow = -1)
        {
            // The default of -1 leaves the selection alone, so a later press acts on the row
            // chosen earlier.
            if (pRow >= 0)
            {
                Ui.Get<ListView>(pStapler, "listViewJobs").Items[pRow].Selected = true;
            }
            Ui.Get<ToolStripButton>(pStapler, pButton).PerformClick();
        }

        [Fact]
        public void WizardJobsShowAsRowsAndUpDownDeleteReorderThem()
        {
            StaplerForm stapler = NewMainWindow();
            stapler.Show();
            string a = Pdf("a.pdf", 2), b = Pdf("b.pdf", 3);
            Pdf(@"tree/x.pdf", 1);
            Pdf(@"tree/sub/y.pdf", 1);
            // The first wizard makes one output named both; the second makes one PDF per document
            // and uses buttonCreateFile.
            using (new DialogScript(Wizard(w => w.OutputFile = "both"), Wizard(w => w.OnePerDocument = true, "buttonCreateFile")))
            {
                Assert.True(stapler.ShowWizard(new[] { a, b }));
                // The tree folder is expected to yield x.pdf and also y.pdf from its subfolder.
                Assert.True(stapler.ShowWizard(new[] { Path.Combine(Folder, "tree") }));
            }
            Finish(stapler);
            Assert.Equal(new[] { "both.pdf", "x.pdf; y.pdf" }, Rows(stapler));
            // buttonCreateFile writes its outputs at once, while the job from buttonOk is only
            // listed, so both.pdf is not made yet.
            Assert.True(File.Exists(Path.Combine(Folder, "x.pdf")) && File.Exists(Path.Combine(Folder, "y.pdf")));
            Assert.False(File.Exists(Path.Combine(Folder, "both.pdf")));
            Assert.Equal(new[] { a, b }, stapler.Jobs[0].SubJobs.Select(s => s.InputFileName));

            // Up on row 1 moves the second job to the top. Down then acts on the same selected row
            // and moves it back, and Delete removes it.
            Press(stapler, "toolStripButtonUp", 1);
            Assert.Equal(new[] { "x.pdf; y.pdf", "both.pdf" }, Rows(stapler));
            Press(stapler, "toolStripButtonDown");
            Assert.Equal(new[] { "both.pdf", "x.pdf; y.pdf" }, Rows(stapler));
            Press(stapler, "toolStripButtonDelete");
            Assert.Equal(new[] { "both.pdf" }, Rows(stapler));
            stapler.Close();
        }

        [Fact]
        public void WizardSortsReordersAndDeletesItsFiles()
        {
            StaplerForm stapler = NewMainWindow();
            string c = Pdf("c.pdf", 1), b = Pdf("b.pdf", 1), a = Pdf("a.pdf", 1);
            List<string> sorted = null, moved = null, left = null;
            using (new DialogScript(Wizard(w =>
            {
                // Sorting by file turns c, b, a into a, b, c. Row 2 is then c.pdf, and Up moves it
                // above b, giving a, c, b. Delete then removes it, leaving a, b.
                Ui.Get<ToolStripMenuItem>(w, "byFileToolStripMenuItem").PerformClick();
                sorted = w.Paths;
                Ui.Get<ListView>(w, "listView").Items[2].Selected = true;
                Ui.Click(w, "buttonUp");
                moved = w.Paths;
                Ui.Click(w, "buttonDelete");
                left = w.Paths;
            }, "buttonCancel")))
            {
                // Cancel makes ShowWizard return false.
                Assert.False(stapler.ShowWizard(new[] { c, b, a }));
            }
            Assert.Equal(new[] { "a.pdf", "b.pdf", "c.pdf" }, sorted.Select(Path.GetFileName));
            Assert.Equal(new[] { "a.pdf", "c.pdf", "b.pdf" }, moved.Select(Path.GetFileName));
            Assert.Equal(new[] { "a.pdf", "b.pdf" }, left.Select(Path.GetFileName));
        }

        [Fact]
        public void SavedJobListOpensFromTheCommandLineAndABadOneGivesAMessage()
        {
            StaplerForm stapler = NewMainWindow();
            IJob job = CodeHolder.ListToJob(new List<string> { Pdf("a.pdf", 1), Pdf("b.pdf", 1) });
            stapler.AddJob(job);
            // A layout and a set entry are added so the round trip covers them too.
            job.Layouts.Add("Layout1");
            job.SubJobs[0].SetList.Add(new SetStruct { name = "name", value = "value", plugin = "plugin", restore = true });
            string bsx = Path.Combine(Folder, "jobs.bsx");
            JobSaver.SaveJobs(bsx, stapler.Jobs);

            IJob opened = null;
            // With no window passed in, opening the .bsx shows a new main window; the step takes
            // its single job and closes that window.
            using (new DialogScript(form => { opened = ((StaplerForm)form).Jobs.Single(); form.Close(); }))
            {
                Program.ProcessArguments(new[] { bsx }, null, CodeHolder, true);
            }
            Assert.Equal(job.SubJobs.Select(s => s.InputFileName), opened.SubJobs.Select(s => s.InputFileName));
            Assert.Equal(job.OutputFileName, opened.OutputFileName);
            Assert.Equal(job.SubJobs.Select(s => s.InputFileType), opened.SubJobs.Select(s => s.InputFileType));
            Assert.Equal(job.Layouts, opened.Layouts);
            Assert.Equal(job.SubJobs[0].SetList, opened.SubJobs[0].SetList);

            string bad = Path.Combine(Folder, "bad.bsx");
            File.WriteAllText(bad, "not a job list");
            using (DialogScript script = new DialogScript(Ui.Answer(DialogResult.OK)))
            {
                // Opening plain text is expected to show a message starting with the main error
                // text and to leave the single job in place.
                stapler.OpenBSX(bad);
                Assert.StartsWith(CoreLoc.Translated.StrErrMain, script.Shown.Single());
            }
            Assert.Single(stapler.Jobs);
        }

        [Fact]
        public void PropertiesKeepTheRotationAndCancelChangesNothing()
        {
            StaplerForm stapler = NewMainWindow();
            stapler.Show();
            stapler.AddJob(CodeHolder.ListToJob(new List<string> { Pdf("a.pdf", 1) }));
            string shownAgain = null;
            using (new DialogScript(
                form => { Ui.Get<ComboBox>(form, "comboBoxRotation").SelectedItem = CoreLoc.Translated.Str90; Ui.Click(form, "buttonOK"); },
                form => { ComboBox rotation = Ui.Get<ComboBox>(form, "comboBoxRotation"); shownAgain = (string)rotation.SelectedItem; rotation.SelectedItem = CoreLoc.Translated.Str180; Ui.Click(form, "buttonCancel"); }))
            {
                // The first Properties press, on row 0, sets 90 degrees and clicks OK. The second,
                // on the same selection, finds 90 shown, picks 180 and cancels, so the job keeps
                // 90.
                Press(stapler, "toolStripButtonProperties", 0);
                Press(stapler, "toolStripButtonProperties");
            }
            Assert.Equal(CoreLoc.Translated.Str90, shownAgain);
            Assert.Equal(PbPsOrientationEnu.PbPsOrientation90, stapler.Jobs[0].JobOptions.Orient);
            stapler.Close();
        }

        [Fact]
        public void OptionsAreSavedAndTheWizardFollowsThem()
        {
            StaplerForm stapler = NewMainWindow();
            string projects = Path.Combine(Folder, "projects");
            Directory.CreateDirectory(projects);
            string a = Pdf("a.pdf", 1), b = Pdf("b.pdf", 1);
            bool autoSortShown = true;
            string projectsShown = null;
            List<string> paths = null;
            string outputFolder = null;
            bool custom = false, sourceFolder = false;
            using (new DialogScript(
                form =>
                {
                    Ui.Get<CheckBox>(form, "checkBoxAutoSort").Checked = false;
                    Ui.Get<RadioButton>(form, "radioButtonProjectsFolder").Checked = true;
                    Ui.Get<TextBox>(form, "textBoxProjectsFolder").Text = projects;
                    Ui.Click(form, "buttonOK");
                },
                form => { autoSortShown = Ui.Get<CheckBox>(form, "checkBoxAutoSort").Checked; projectsShown = Ui.Get<TextBox>(form, "textBoxProjectsFolder").Text; Ui.Click(form, "buttonCancel"); },
                Wizard(w => { paths = w.Paths; outputFolder = w.OutputFolder; custom = w.CustomOutputFolder; }, "buttonCancel"),
                form => { Ui.Get<RadioButton>(form, "radioButtonSourceFolder").Checked = true; Ui.Click(form, "buttonOK"); },
                Wizard(w => sourceFolder = !w.CustomOutputFolder, "buttonCancel")))
            {
                // Steps in order: settings turn off auto sort and set the projects folder;
                // settings are read back; the wizard opens for b, a; settings switch to the source
                // folder; the wizard opens again.
                stapler.ShowSettings(null);
                stapler.ShowSettings(null);
                stapler.AddFilesToNewJob(new[] { b, a });
                stapler.ShowSettings(null);
                stapler.AddFilesToNewJob(new[] { a });
            }
            Assert.False(autoSortShown);
            Assert.Equal(projects, projectsShown);
            // Auto sort is off, so b, a stay in the order given.
            Assert.Equal(new[] { b, a }, paths);
            Assert.True(custom);
            // A projects folder makes the wizard's output folder custom and points it there.
            Assert.Equal(projects, outputFolder);
            Assert.True(sourceFolder);
        }

        [Fact]
        public void WizardChecksShowEachMessageOnce()
        {
            StaplerForm stapler = NewMainWindow();
            string a = Pdf("a.pdf", 1);
            File.WriteAllText(Path.Combine(Folder, "out.pdf"), "an earlier output");
            string missing = Path.Combine(Folder, "new folder");
            bool createdAfterCancel = true;
            DialogScript script;
            using (script = new DialogScript(
                form =>
                {
                    // Each click meets one check in turn: no file name, then an existing out.pdf,
                    // then a missing folder twice.
                    NewJob wizard = (NewJob)form;
                    wizard.OnePerDocument = false;
                    // With no output name yet, StrErrEnterFilename appears and is answered OK.
                    Ui.Click(wizard, "buttonOk");
                    wizard.OutputFile = "out";
                    wizard.OutputFolder = Folder;
                    // out.pdf already in the folder raises a question recorded as a plain Form; No
                    // keeps the wizard open.
                    Ui.Click(wizard, "buttonOk");
                    wizard.OutputFolder = missing;
                    // The missing-folder message is answered Cancel, and the folder is expected
                    // not to exist yet.
                    Ui.Click(wizard, "buttonOk");
                    createdAfterCancel = Directory.Exists(missing);
                    // The same message again, now answered OK, creates the folder, and the wizard
                    // closes with the job.
                    Ui.Click(wizard, "buttonOk");
                },
                Ui.Answer(DialogResult.OK),
                Ui.Answer(DialogResult.No),
                Ui.Answer(DialogResult.Cancel),
                Ui.Answer(DialogResult.OK)))
            {
                Assert.True(stapler.ShowWizard(new[] { a }));
            }
            Assert.Equal(new[] { "NewJob", CoreLoc.Translated.StrErrEnterFilename, "Form", CoreLoc.Translated.StrErrDirectoryWizard, CoreLoc.Translated.StrErrDirectoryWizard }, script.Shown);
            Assert.False(createdAfterCancel);
            Assert.True(Directory.Exists(missing));
            // The output name gets the .pdf extension and the new folder.
            Assert.Equal(new[] { Path.Combine(missing, "out.pdf") }, stapler.Jobs.Single().OutputFileName);
        }

        [Fact]
        public void AdvancedListsTheResolutionsAndSetsTheType()
        {
            // Adds a 150 entry under the key that the advanced dialog's resolution list is
            // expected to include.
            IBBRegistryKey key = BBRegistryFactory.GetRegistry().LocalMachine.CreateSubKey(@"software\Mirilix Software\2025\Brewery\v45\imageresolutions");
            key.SetValue("150", "150");
            StaplerForm stapler = NewMainWindow();
            string[] resolutions = null;
            string type = null;
            string dpi = null;
            using (new DialogScript(
                Wizard(w => { Ui.Click(w, "buttonAdvanced"); type = w.OutputType; dpi = w.DataHash.GetString("ImageResDPI"); }, "buttonCancel"),
                form =>
                {
                    ComboBox resolution = Ui.Get<ComboBox>(form, "comboBoxResolution");
                    resolutions = resolution.Items.Cast<string>().ToArray();
                    resolution.SelectedItem = "150";
                    Ui.Get<ComboBox>(form, "comboBoxType").SelectedItem = "pdf";
                    // The OK button is found by its DialogResult rather than by a control name.
                    form.Controls.OfType<Button>().First(button => button.DialogResult == DialogResult.OK).PerformClick();
                }))
            {
                stapler.ShowWizard(new[] { Pdf("a.pdf", 1) });
            }
            // The chosen type and resolution are expected back in the wizard once the advanced
            // dialog closes.
            Assert.Contains("150", resolutions);
            Assert.Equal("pdf", type);
            Assert.Equal("150", dpi);
        }

        [Fact]
        public void ActivateRestoresAndExplorerPrefixesOpenTheWizard()
        {
            StaplerForm stapler = NewMainWindow();
            stapler.Show();
            // Minimised first so the activate argument can be seen restoring it.
            stapler.WindowState = FormWindowState.Minimized;
            Program.ProcessArguments(new[] { "activate" }, stapler, CodeHolder, false);
            Assert.Equal(FormWindowState.Normal, stapler.WindowState);

            string a = Pdf("a.pdf", 1);
            Pdf(@"folder/z.pdf", 1);
            bool oneOutput = false;
            List<string> paths = null;
            using (new DialogScript(
                Wizard(w => oneOutput = !w.OnePerDocument, "buttonCancel"),
                Wizard(w => paths = w.Paths, "buttonCancel")))
            {
                // The WinExplorerCombine| prefix is expected to set the flag and open the wizard
                // with one output for all files.
                Program.ProcessArguments(new[] { "WinExplorerCombine|" + a }, stapler, CodeHolder, false);
                Assert.True(stapler.WinExplorerCombine);
                // Cleared so the next call runs as a plain list of paths.
                stapler.WinExplorerCombine = false;
                Program.ProcessArguments(new[] { a, Path.Combine(Folder, "folder") }, stapler, CodeHolder, false);
            }
            Assert.True(oneOutput);
            // The folder argument is expanded to the file inside it, placed after a.
            Assert.Equal(new[] { a, Path.Combine(Folder, "folder", "z.pdf") }, paths);
            stapler.Close();
        }
    }
}
