// Stand-in for the PDF printer driver, which hands printed files to Stapler in printer mode
// ("Stapler.exe ProcessBBPrint"). It serves the pipes BBPrintPipeOut<user> (written here) and
// BBPrintPipeIn<user> (read here), spools each given file as a .psb with its .mxb job file,
// announces each as "filename=<.mxb>" ended by a NUL (the next one once Stapler reports
// "stapler idle"), prints every message that comes back, and sends "quit" after the last "stapler idle" (unless --no-quit).
//
// Usage: mono PrinterDriver.exe [--no-quit] <output folder> <file>...
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Xml;

namespace Mirilix.PrinterDriver
{
    public static class PrinterDriver
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: PrinterDriver.exe [--no-quit] <output folder> <file>...");
                return 2;
            }
            Run(args, TimeSpan.FromSeconds(120));
            return 0;
        }

        /// <summary>
        /// Serves one printer-mode run and returns the messages received, in order. Ends on
        /// Stapler's "quit", a closed pipe or pTimeout.
        /// </summary>
        public static List<string> Run(string[] args, TimeSpan pTimeout)
        {
            bool sendQuit = args[0] != "--no-quit";
            int first = sendQuit ? 0 : 1;
            string outputFolder = Path.GetFullPath(args[first]);
            List<string> received = new List<string>();
            string user = Environment.UserName;

            using (NamedPipeServerStream toStapler = new NamedPipeServerStream("BBPrintPipeOut" + user, PipeDirection.Out))
            using (NamedPipeServerStream fromStapler = new NamedPipeServerStream("BBPrintPipeIn" + user, PipeDirection.In))
            {
                Console.WriteLine("waiting for Stapler");
                toStapler.WaitForConnection();
                fromStapler.WaitForConnection();
                Console.WriteLine("connected");

                int next = first + 1;
                if (next < args.Length)
                {
                    Send(toStapler, "filename=" + Spool(args[next++], outputFolder));
                }

                DateTime end = DateTime.Now + pTimeout;
                byte[] buffer = new byte[512];
                while (DateTime.Now < end)
                {
                    int read = fromStapler.Read(buffer, 0, buffer.Length);
                    if (read == 0)
                    {
                        break;
                    }
                    string message = Encoding.Unicode.GetString(buffer, 0, read).TrimEnd('\0');
                    Console.WriteLine("received: " + message);
                    received.Add(message);
                    if (message.Contains("quit"))
                    {
                        break;
                    }
                    if (message.Contains("stapler idle") && next < args.Length)
                    {
                        Send(toStapler, "filename=" + Spool(args[next++], outputFolder));
                    }
                    else if (message.Contains("stapler idle") && sendQuit)
                    {
                        Send(toStapler, "quit");
                    }
                }
            }
            return received;
        }

        private static void Send(Stream pPipe, string pMessage)
        {
            Console.WriteLine("sent: " + pMessage);
            byte[] bytes = Encoding.Unicode.GetBytes(pMessage + "\0");
            try
            {
                pPipe.Write(bytes, 0, bytes.Length);
                pPipe.Flush();
            }
            catch (IOException)
            {
                // Stapler has already closed its end.
            }
        }

        /// <summary>
        /// Copies the printed file to a .psb spool file and writes the .mxb job file beside it.
        /// </summary>
        private static string Spool(string pFile, string pOutputFolder)
        {
            string spoolFolder = Path.Combine(Path.GetTempPath(), "BBPrintSpool");
            Directory.CreateDirectory(spoolFolder);
            string baseName = Path.Combine(spoolFolder, Guid.NewGuid().ToString("N"));
            File.Copy(pFile, baseName + ".psb", true);

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(baseName + ".mxb", settings))
            {
                writer.WriteStartElement("Jobs");
                writer.WriteStartElement("Job");
                writer.WriteElementString("OutputFileName", Path.GetFileNameWithoutExtension(pFile) + ".pdf");
                writer.WriteElementString("OutputDir", pOutputFolder);
                writer.WriteElementString("DeleteTempPS", "True");
                writer.WriteElementString("Overwrite", "1");
                writer.WriteStartElement("SubJob");
                writer.WriteElementString("OriginalFileName", Path.GetFullPath(pFile));
                writer.WriteElementString("InputFileName", baseName + ".psb");
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return baseName + ".mxb";
        }
    }
}
