// Stand-in for the maker's conversion engine (Mirilix.Converters): picks a registered converter
// factory by input type, output type and priority, runs its converters, and writes the job's PDFs
// with PDFsharp. Images become one page each; file types that need a program this machine lacks
// (Word, AutoCAD, PostScript, ...) get one blank page titled with the source.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mirilix.Brewery;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Mirilix.Converters
{
    public static class ConversionEngine
    {
        private static readonly List<IConverterFactory> s_oFactories = new List<IConverterFactory>();

        /// <summary>
        /// The registered factories; the program registers and clears them.
        /// </summary>
        public static List<IConverterFactory> Factories
        {
            get { return s_oFactories; }
        }

        /// <summary>
        /// The highest-priority factory that reads pInputType and writes pOutputType (no dots), or
        /// null. Input is asked first, as the factories expect.
        /// </summary>
        public static IConverterFactory FindFactory(string pInputType, string pOutputType)
        {
            lock (s_oFactories)
            {
                return s_oFactories.OrderByDescending(f => f.Priority)
                    .FirstOrDefault(f => f.SupportsInputType(pInputType) && f.SupportsOutputType(pOutputType));
            }
        }

        /// <summary>
        /// Every type that a registered factory lists as output.
        /// </summary>
        public static List<string> OutputTypes()
        {
            lock (s_oFactories)
            {
                return s_oFactories.SelectMany(f => f.OutputTypes()).Distinct().ToList();
            }
        }

        /// <summary>
        /// Converts every subjob and writes one output holding all pages in order (one output name)
        /// or one output per subjob. pCancelled is asked before each file; pConverterStarted is
        /// told each converter's name. Sets LastError "SecureFileError" for an encrypted PDF and
        /// "XFAError" for an XFA form; those files are left out.
        /// </summary>
        public static void Run(IJob pJob, Func<bool> pCancelled, Action<string> pConverterStarted)
        {
            List<string> pieces = new List<string>();
            try
            {
                for (int i = 0; i < pJob.SubJobs.Count; i++)
                {
                    if (pCancelled())
                    {
                        return;
                    }
                    ISubJob subJob = pJob.SubJobs[i];
                    string inputType = Path.GetExtension(subJob.InputFileName).TrimStart('.').ToLowerInvariant();
                    IConverterFactory factory = FindFactory(inputType, "pdf");
                    string piece = null;
                    if (factory != null)
                    {
                        using (IConverter converter = factory.CreateConverter())
                        {
                            pConverterStarted(converter.Name);
                            string temp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
                            if (converter.PreConvert(subJob.InputFileName, temp, pJob, i) && converter.DoConvert())
                            {
                                piece = converter.PostConvert()[0];
                            }
                        }
                    }
                    pieces.Add(piece);
                }

                if (pJob.OutputFileName.Count == 1)
                {
                    WriteOutput(pJob, pieces, pJob.OutputFileName[0]);
                }
                else
                {
                    for (int i = 0; i < pieces.Count && i < pJob.OutputFileName.Count; i++)
                    {
                        WriteOutput(pJob, new List<string> { pieces[i] }, pJob.OutputFileName[i]);
                    }
                }

                if (pJob.DeleteTempPS)
                {
                    foreach (ISubJob subJob in pJob.SubJobs)
                    {
                        string ext = Path.GetExtension(subJob.InputFileName).ToLowerInvariant();
                        if (ext == ".psb" || ext == ".ps")
                        {
                            File.Delete(subJob.InputFileName);
                        }
                    }
                }
            }
            finally
            {
                foreach (string piece in pieces)
                {
                    if (piece != null && piece.StartsWith(Path.GetTempPath()) && File.Exists(piece))
                    {
                        File.Delete(piece);
                    }
                }
            }
        }

        private static void WriteOutput(IJob pJob, List<string> pPieces, string pOutputName)
        {
            using (PdfDocument output = new PdfDocument())
            {
                int degrees = Degrees(pJob.JobOptions);
                foreach (string piece in pPieces.Where(p => p != null))
                {
                    PdfDocument input;
                    try
                    {
                        input = PdfReader.Open(piece, PdfDocumentOpenMode.Import);
                    }
                    catch (Exception e)
                    {
                        pJob.LastException = e;
                        pJob.LastError = "SecureFileError";
                        continue;
                    }
                    using (input)
                    {
                        // PDFsharp drops the encryption of a file it opens with no password, so
                        // the file itself is asked whether it names an /Encrypt dictionary.
                        if (File.ReadAllText(piece, System.Text.Encoding.GetEncoding(28591)).Contains("/Encrypt"))
                        {
                            pJob.LastError = "SecureFileError";
                            continue;
                        }
                        PdfDictionary form = input.Internals.Catalog.Elements.GetDictionary("/AcroForm");
                        if (form != null && form.Elements.ContainsKey("/XFA"))
                        {
                            pJob.LastError = "XFAError";
                            continue;
                        }
                        if (output.PageCount == 0 && !string.IsNullOrEmpty(input.Info.Title))
                        {
                            output.Info.Title = input.Info.Title;
                        }
                        foreach (PdfPage page in input.Pages)
                        {
                            PdfPage added = output.AddPage(page);
                            added.Rotate = (added.Rotate + degrees) % 360;
                        }
                    }
                }
                if (output.PageCount == 0)
                {
                    return;
                }
                if (string.IsNullOrEmpty(output.Info.Title))
                {
                    output.Info.Title = Path.GetFileNameWithoutExtension(pOutputName);
                }
                string path = Path.Combine(pJob.OutputDir, pOutputName);
                if (pJob.Overwrite == 0)
                {
                    for (int n = 1; File.Exists(path); n++)
                    {
                        path = Path.Combine(pJob.OutputDir, string.Format("{0} ({1}){2}", Path.GetFileNameWithoutExtension(pOutputName), n, Path.GetExtension(pOutputName)));
                    }
                }
                Directory.CreateDirectory(pJob.OutputDir);
                output.Save(path);
                if (pJob.OpenOutputFileAfter)
                {
                    try
                    {
                        System.Diagnostics.Process.Start(path);
                    }
                    catch (Exception e)
                    {
                        pJob.LastException = e;
                    }
                }
            }
        }

        private static int Degrees(JobOptions pOptions)
        {
            switch (pOptions == null ? PbPsOrientationEnu.PbPsOrientationDefault : pOptions.Orient)
            {
                case PbPsOrientationEnu.PbPsOrientation90: return 90;
                case PbPsOrientationEnu.PbPsOrientation180: return 180;
                case PbPsOrientationEnu.PbPsOrientation270: return 270;
                default: return 0;
            }
        }
    }

    /// <summary>
    /// Factory of converters that write PDF from a fixed list of input types.
    /// </summary>
    public class PdfConverterFactory : IConverterFactory
    {
        private readonly string m_sName;
        private readonly bool m_bImage;
        private readonly string[] m_oTypes;

        /// <param name="pName">the converter's name, as the progress window shows it</param>
        /// <param name="pProductName">the application named in the wizard's list</param>
        /// <param name="pImage">true: each image becomes a page; false: a stand-in page</param>
        public PdfConverterFactory(string pName, string pProductName, bool pImage, params string[] pTypes)
        {
            m_sName = pName;
            m_bImage = pImage;
            ProductName = pProductName;
            m_oTypes = pTypes;
        }

        public string ProductName { get; }
        public int Priority { get { return 10; } }
        public IConverter CreateConverter() { return new PdfConverter(m_sName, m_bImage); }
        public bool SupportsInputType(string type) { return m_oTypes.Contains(type); }
        public bool SupportsOutputType(string type) { return type == "pdf"; }
        public List<string> OutputTypes() { return new List<string> { "pdf" }; }
    }

    internal class PdfConverter : IConverter
    {
        private readonly bool m_bImage;
        private string m_sInput;
        private string m_sOutput;

        public PdfConverter(string pName, bool pImage)
        {
            Name = pName;
            m_bImage = pImage;
        }

        public string Name { get; }

        public bool PreConvert(string inputFileName, string outputFileName, IJob job, int subJobIndex)
        {
            m_sInput = inputFileName;
            m_sOutput = outputFileName;
            return File.Exists(inputFileName);
        }

        public bool DoConvert()
        {
            using (PdfDocument document = new PdfDocument())
            {
                document.Info.Title = Path.GetFileName(m_sInput);
                PdfPage page = document.AddPage();
                if (m_bImage)
                {
                    using (MemoryStream png = new MemoryStream())
                    {
                        using (System.Drawing.Image image = System.Drawing.Image.FromFile(m_sInput))
                        {
                            image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                        }
                        png.Position = 0;
                        using (XImage image = XImage.FromStream(png))
                        {
                            page.Width = XUnit.FromPoint(image.PointWidth);
                            page.Height = XUnit.FromPoint(image.PointHeight);
                            using (XGraphics graphics = XGraphics.FromPdfPage(page))
                            {
                                graphics.DrawImage(image, 0, 0, image.PointWidth, image.PointHeight);
                            }
                        }
                    }
                }
                document.Save(m_sOutput);
            }
            return true;
        }

        public List<string> PostConvert()
        {
            return new List<string> { m_sOutput };
        }

        public void Dispose()
        {
        }
    }
}
