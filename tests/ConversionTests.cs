/*
 * Stapling runs from a fresh main window. Jobs built by CodeHolder.ListToJob are added and the
 * staple toolbar button is pressed. The tests then check the PDFs written, the pre-process error
 * dialog, the progress window and how converter settings filter the wizard's files.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mirilix.Brewery;
using Mirilix.Converters;
using Mirilix.Plugin.Localization;
using Mirilix.Stapler.UI;
using PdfSharp.Pdf;
using Xunit;

namespace Mirilix.Stapler.Tests
{
    /// <summary>
    /// Stapling: the converters, the output files, progress and the pre-process errors.
    /// </summary>
    public class ConversionTests : StaplerTestBase
    {
        /// <summary>
        /// Finish follows the click before any output is read.
        /// </summary>
        private static void Staple(StaplerForm pStapler)
        {
            Ui.Get<ToolStripButton>(pStapler, "toolStripButtonStaple").PerformClick();
            Finish(pStapler);
        }

        [Fact]
        public void OneOutputHoldsAllPagesInOrderAndOnePerFileGivesEachItsPdf()
        {
            StaplerForm stapler = NewMainWindow();
            string a = Pdf("a.pdf", 2, 300), b = Pdf("b.pdf", 3, 400), c = Png("c.png");
            IJob combined = CodeHolder.ListToJob(new List<string> { a, b, c });
            // The default output names are replaced; one name here gives a single file for all
            // three inputs.
            combined.OutputFileName.Clear();
            combined.OutputFileName.Add("all.pdf");
            // Options are loaded before Orient is changed, and every page is then expected to be
            // rotated by 90.
            combined.JobOptions = JobOptions.Load("Printer Driver", "Default");
            combined.JobOptions.Orient = PbPsOrientationEnu.PbPsOrientation90;
            stapler.AddJob(combined);
            // The same three files again, now with three names for three outputs in the each
            // subfolder.
            IJob each = CodeHolder.ListToJob(new List<string> { a, b, c });
            each.OutputDir = Path.Combine(Folder, "each");
            each.OutputFileName.Clear();
            each.OutputFileName.AddRange(new[] { "a.pdf", "b.pdf", "c.pdf" });
            stapler.AddJob(each);

            Staple(stapler);

            using (PdfDocument all = Read(Path.Combine(Folder, "all.pdf")))
            {
                // Two pages from a at 300 points, three from b at 400, then the image's single
                // page, 40 wide, in input order.
                Assert.Equal(new[] { 300, 300, 400, 400, 400, 40 }, all.Pages.Cast<PdfPage>().Select(page => (int)page.Width.Point));
                Assert.All(all.Pages.Cast<PdfPage>(), page => Assert.Equal(90, page.Rotate));
            }
            // Page counts 2, 3 and 1 match the three inputs.
            Assert.Equal(new[] { 2, 3, 1 }, new[] { "a.pdf", "b.pdf", "c.pdf" }.Select(name => Read(Path.Combine(Folder, "each", name)).PageCount));
        }

        [Fact]
        public void MissingFileShowsPreProcessErrorsAndStopOrContinueDecide()
        {
            StaplerForm stapler = NewMainWindow();
            string a = Pdf(@"in/a.pdf", 1), gone = Pdf(@"in/gone.pdf", 1), locked = Pdf(@"in/locked.pdf", 1, pUserPassword: "secret");
            IJob job = CodeHolder.ListToJob(new List<string> { a, gone, locked });
            job.OutputFileName.Clear();
            job.OutputFileName.Add("out.pdf");
            stapler.AddJob(job);
            // Deleted after the job was added, so the job still lists a file that is gone.
            File.Delete(gone);
            string errors = null;

            // The step reads the error list; then No stops the run without output.
            using (new DialogScript(form => { errors = Ui.Get<TextBox>(form, "tbErrorList").Text; Ui.Click(form, "btnNo"); }))
            {
                Staple(stapler);
            }
            Assert.False(File.Exists(Path.Combine(Folder, "out.pdf")));
            // Line breaks are normalised by dropping \r. Each heading is followed by a line with
            // three spaces, an asterisk, two spaces and the path.
            Assert.Contains(CoreLoc.Translated.StrErrPreProcessFileNotFound + "\n   *  " + gone, errors.Replace("\r", ""));
            Assert.Contains(CoreLoc.Translated.StrErrPreProcessPasswordRequired + "\n   *  " + locked, errors.Replace("\r", ""));

            // Yes goes on with the files that passed, and the job is then expected to hold only a.
            using (new DialogScript(form => Ui.Click(form, "btnYes")))
            {
                Staple(stapler);
            }
            Assert.Equal(1, Read(Path.Combine(Folder, "out.pdf")).PageCount);
            Assert.Equal(new[] { a }, job.SubJobs.Select(s => s.InputFileName));
        }

        [Fact]
        public void ProgressMovesAndCancelStopsBeforeTheNextFile()
        {
            StaplerForm stapler = NewMainWindow();
            // Forty images keep the run going long enough to cancel it part way.
            List<string> images = Enumerable.Range(0, 40).Select(i => Png("image" + i + ".png")).ToList();
            IJob job = CodeHolder.ListToJob(images);
            job.OutputFileName.Clear();
            job.OutputFileName.Add("images.pdf");
            stapler.AddJob(job);
            Ui.Get<ToolStripButton>(stapler, "toolStripButtonStaple").PerformClick();

            StaplerProgress progress = Application.OpenForms.OfType<StaplerProgress>().Last();
            // Cancel is pressed only once the image converter step shows, so a file is in
            // progress.
            Assert.True(Ui.WaitFor(() => Ui.Get<Label>(progress, "labelStep").Text == CoreLoc.Translated.StrCleanConverterImage));
            Ui.Click(progress, "buttonCancel");
            Finish(stapler);

            Assert.False(progress.Visible);
            Assert.False(File.Exists(Path.Combine(Folder, "images.pdf")));

            // An update after the end of a run keeps the bar full.
            progress.StartingJob(1);
            progress.NextJob();
            progress.SubJobCount(1);
            progress.ConverterName("ImageConverter");
            progress.EndingJob();
            // The second EndingJob comes after the run has already ended; 10000 is the bar value
            // expected then.
            progress.EndingJob();
            Assert.Equal(10000, Ui.Get<ProgressBar>(progress, "progressBar1").Value);
        }

        [Fact]
        public void UntickedImageConverterMakesPngsUnsupportedInTheWizard()
        {
            StaplerForm stapler = NewMainWindow();
            string a = Pdf("a.pdf", 1), c = Png("c.png");
            List<string> paths = null;
            using (new DialogScript(
                form => { Ui.Get<CheckBox>(form, "checkBoxConverterImage").Checked = false; Ui.Click(form, "buttonOK"); },
                form => { paths = ((NewJob)form).Paths; Ui.Click(form, "buttonCancel"); }))
            {
                // The settings step unticks the image converter before the wizard opens, and c.png
                // is then expected to be left out of the wizard's paths.
                stapler.ShowSettings(null);
                stapler.ShowWizard(new[] { a, c });
            }
            Assert.Equal(new[] { a }, paths);
        }
    }
}
