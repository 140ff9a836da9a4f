/*
 * Shared test helpers: DialogScript answers modal dialogs by polling the open forms, Ui reaches
 * non-public members by reflection and pumps messages while waiting, and StaplerTestBase gives
 * each test its own temporary folder, fixed settings and registered converters. Tests run one at a
 * time across the assembly because they share the static settings object and the application's
 * open-forms list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Mirilix.Stapler.Data;
using Mirilix.Stapler.UI;
using PdfSharp.Pdf;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mirilix.Stapler.Tests
{
    /// <summary>
    /// Answers the modal dialogs that the code under test opens, one step per dialog in order,
    /// from a timer on the calling thread. Dialogs past the last step are closed and recorded.
    /// </summary>
    internal sealed class DialogScript : IDisposable
    {
        /// <summary>
        /// One step is consumed per newly seen modal dialog, in the order the dialogs are found.
        /// </summary>
        private readonly Queue<Action<Form>> m_oSteps;
        /// <summary>
        /// Seeded with the forms already open at construction, so only dialogs opened afterwards
        /// are answered, each exactly once.
        /// </summary>
        private readonly HashSet<Form> m_oSeen;
        /// <summary>
        /// Polls every 100 ms on the creating thread's message loop.
        /// </summary>
        private readonly Timer m_oTimer;

        public readonly List<string> Shown = new List<string>();

        public DialogScript(params Action<Form>[] pSteps)
        {
            m_oSteps = new Queue<Action<Form>>(pSteps);
            m_oSeen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            m_oTimer = new Timer { Interval = 100 };
            m_oTimer.Tick += Tick;
            m_oTimer.Start();
        }

        private void Tick(object sender, EventArgs e)
        {
            // Works on a snapshot, since forms can open or close while the steps run.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // Hidden, modeless or already handled forms are left alone.
                if (m_oSeen.Contains(form) || !form.Visible || !form.Modal)
                {
                    continue;
                }
                m_oSeen.Add(form);
                Shown.Add(TitleOf(form));
                // With one OK step and two dialogs, the first gets OK, the second is just closed,
                // and Shown holds two entries.
                Action<Form> step = m_oSteps.Count > 0 ? m_oSteps.Dequeue() : (f => f.Close());
                // Posted rather than run inside Tick, so the step executes after the timer event
                // returns, on the form's own thread.
                form.BeginInvoke(new MethodInvoker(() => step(form)));
            }
        }

        private static string TitleOf(Form pForm)
        {
            // If the form's type has a private instance field named msgbox_text, its value is
            // recorded; otherwise the type name stands in.
            FieldInfo text = pForm.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text != null ? (string)text.GetValue(pForm) : pForm.GetType().Name;
        }

        public void Dispose()
        {
            m_oTimer.Dispose();
        }
    }

    internal static class Ui
    {
        /// <summary>
        /// Answers a message box or any dialog with the given result.
        /// </summary>
        public static Action<Form> Answer(DialogResult pResult)
        {
            // Setting DialogResult on a modal form closes it with that result.
            return form => form.DialogResult = pResult;
        }

        public static T Get<T>(object pOwner, string pName)
        {
            // Passing a Type reads a static field, with a null target for GetValue.
            Type type = pOwner as Type ?? pOwner.GetType();
            // A missing field leaves this null, and the GetValue call then throws.
            FieldInfo field = type.GetField(pName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            return (T)field.GetValue(pOwner is Type ? null : pOwner);
        }

        public static void Click(Form pForm, string pButton)
        {
            Get<Button>(pForm, pButton).PerformClick();
        }

        public static object Call(Type pType, string pMethod, params object[] pArgs)
        {
            // Only non-public static methods are found; exceptions thrown inside come back wrapped
            // by Invoke.
            return pType.GetMethod(pMethod, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, pArgs);
        }

        /// <summary>
        /// Pumps messages until the condition holds or the time is up.
        /// </summary>
        public static bool WaitFor(Func<bool> pCondition, int pMilliseconds = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(pMilliseconds);
            // DoEvents lets timers and dialogs on this thread run between the 20 ms checks.
            while (!pCondition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // Checked once more, so a condition that turns true at the deadline still counts.
            return pCondition();
        }
    }

    /// <summary>
    /// A fresh folder and a known set of options for each test.
    /// </summary>
    public abstract class StaplerTestBase : IDisposable
    {
        protected readonly string Folder;
        internal readonly ConverterUtility CodeHolder;

        protected StaplerTestBase()
        {
            // The GUID in N format makes each test's folder unique.
            Folder = Path.Combine(Path.GetTempPath(), "stapler-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            StaplerSettings settings = StaplerForm.Settings;
            foreach (string name in new[] { "ConverterImage", "ConverterWord", "ConverterExcel", "ConverterPowerPoint", "ConverterAutoCAD", "ConverterSolidWorks", "ConverterMime", "AutoSortAddedFiles", "OverrideOutput", "DeleteTargetPS" })
            {
                settings.SetBool(name, true);
            }
            settings.SetBool("OpenInViewer", false);
            settings.SetBool("SingleOutputDirectory", false);
            settings.SetString("OverwritePromptShowAgain", "1");
            // The printer settings point the save-as folder at this test's folder with PDF as the
            // default type.
            settings.SetString("UseLastFolder", "1", SettingsKeyEnu.CUPrinter);
            settings.SetString("SaveAsFolder", Folder, SettingsKeyEnu.CUPrinter);
            settings.SetString("DefaultFileType", ".pdf", SettingsKeyEnu.CUPrinter);
            CodeHolder = new Program().ConverterUtility;
            // Converters are registered once per test on the utility that Program itself creates.
            CodeHolder.RegisterConverters();
        }

        /// <summary>
        /// The main window as Program builds it.
        /// </summary>
        internal StaplerForm NewMainWindow()
        {
            StaplerForm stapler = new StaplerForm(CodeHolder, true);
            // Wires the staple event to the same utility, so stapling goes through its handler.
            stapler.Stapled += new StaplerForm.StapleEventHandler(CodeHolder.stapler_Stapled);
            return stapler;
        }

        protected string Pdf(string pName, int pPages, int pWidth = 600, string pOwnerPassword = null, string pUserPassword = null, bool pXfa = false)
        {
            string path = Path.Combine(Folder, pName);
            // The name may contain a subfolder, which is created first.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (PdfDocument document = new PdfDocument())
            {
                for (int i = 0; i < pPages; i++)
                {
                    // Page width is in points, 600 by default.
                    document.AddPage().Width = PdfSharp.Drawing.XUnit.FromPoint(pWidth);
                }
                if (pOwnerPassword != null)
                {
                    document.SecuritySettings.OwnerPassword = pOwnerPassword;
                }
                if (pXfa)
                {
                    // An AcroForm dictionary with an empty /XFA array marks the file as an XFA
                    // form.
                    PdfDictionary form = new PdfDictionary(document);
                    form.Elements["/XFA"] = new PdfArray(document);
                    document.Internals.Catalog.Elements["/AcroForm"] = form;
                }
                if (pUserPassword != null)
                {
                    document.SecuritySettings.UserPassword = pUserPassword;
                }
                document.Save(path);
            }
            return path;
        }

        protected string Png(string pName)
        {
            string path = Path.Combine(Folder, pName);
            // A blank 40 by 30 image is enough for a valid PNG file.
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(40, 30))
            {
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
            return path;
        }

        protected static PdfDocument Read(string pPath)
        {
            // Import mode opens the file so its pages can be inspected or copied.
            return PdfSharp.Pdf.IO.PdfReader.Open(pPath, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
        }

        /// <summary>
        /// Lets the window run until its staples and queued files are done.
        /// </summary>
        internal static void Finish(StaplerForm pStapler)
        {
            // Runs one queued job per pass until none is left.
            while (pStapler.RunQueuedJob())
            {
            }
        }

        public void Dispose()
        {
            try
            {
                // If a file is still held open, Delete throws IOException, which is ignored so
                // cleanup cannot change the test's result.
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
