using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace Mirilix.Stapler.Tests
{
    /// <summary>
    /// The modes that other programs start (jobs 12 to 16).
    /// </summary>
    public class CommandLineTests : StaplerTestBase
    {
        internal static Queue<string> PrinterQueue
        {
            get { return Ui.Get<Queue<string>>(typeof(Program), "m_oFilenames"); }
        }

        internal static void ClearPrinterQueue()
        {
            PrinterQueue.Clear();
        }
    }
}
