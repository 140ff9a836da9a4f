// Stand-in for the maker's conversion engine types (Mirilix.Brewery, Mirilix.Brewery.PDFMark,
// Mirilix.Configuration, Mirilix.Core.Utilities): plain holders of the members the program uses.
using System;
using System.IO;
using Mirilix.Brewery.PDFMark;
using Mirilix.Converters;

namespace Mirilix.Brewery
{
    public enum PbPsOrientationEnu
    {
        PbPsOrientationDefault,
        PbPsOrientationAutomatic,
        PbPsOrientation0,
        PbPsOrientation90,
        PbPsOrientation180,
        PbPsOrientation270
    }

    public enum ConverterImageCompression
    {
        Automatic,
        Jpeg,
        Flate
    }

    /// <summary>
    /// Page and image options of a job.
    /// </summary>
    public class JobOptions
    {
        public string Name { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public PbPsOrientationEnu Orient { get; set; }
        public ConverterImageCompression ImageCompression { get; set; }
        public int ImageResolution { get; set; } = 300;
        public int JpegQuality { get; set; } = 75;
        public int ImageAliasingText { get; set; }
        public int ImageAliasingGraphics { get; set; }
        public bool LineMergeOn { get; set; }
        public ApBlendModeEnum BlendMode { get; set; } = ApBlendModeEnum.ApBlendModeMultiply;
        public double BlendAlpha { get; set; } = 1.0;
        public bool PDFPostProcess { get; set; }
        public bool PostProcessProcessMasks { get; set; }
        public bool PostProcessFixStripedImageTransparency { get; set; }
        public bool PostProcessCombineStripedImages { get; set; }
        public bool PostProcessOptimizeSolidColorImages { get; set; }
        public bool PostProcessRemoveTextClipping { get; set; }
        public bool PostProcessSimplifyClippingPaths { get; set; }
        public Core.Utilities.PdfVersionType PostProcessPDFVersion { get; set; }

        /// <summary>
        /// The named options of a settings section; the stand-in keeps no saved sets, so every
        /// name starts from the defaults.
        /// </summary>
        public static JobOptions Load(string pSection, string pName)
        {
            return new JobOptions { Name = pName };
        }
    }

    /// <summary>
    /// A converter: PreConvert takes the paths, DoConvert does the work and PostConvert hands back
    /// the files written.
    /// </summary>
    public interface IConverter : IDisposable
    {
        string Name { get; }
        bool PreConvert(string inputFileName, string outputFileName, IJob job, int subJobIndex);
        bool DoConvert();
        System.Collections.Generic.List<string> PostConvert();
    }

    public static class PsDoc
    {
        /// <summary>
        /// The PostScript interpreter's log; null while no interpreter has run.
        /// </summary>
        public static TextWriter Log { get; set; }
    }
}

namespace Mirilix.Brewery.PDFMark
{
    public enum ApBlendModeEnum
    {
        ApBlendModeMisc,
        ApBlendModeNormal,
        ApBlendModeMultiply,
        ApBlendModeScreen,
        ApBlendModeOverlay,
        ApBlendModeDarken,
        ApBlendModeLighten,
        ApBlendModeColorDodge,
        ApBlendModeColorBurn,
        ApBlendModeHardLight,
        ApBlendModeSoftLight,
        ApBlendModeDifference,
        ApBlendModeExclusion,
        ApBlendModeLuminosity,
        ApBlendModeHue,
        ApBlendModeSaturation,
        ApBlendModeColor
    }

    public class StampCore
    {
        public string BRXFilename { get; set; }
        public double Rotation { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public ApBlendModeEnum BlendMode { get; set; }
        public double Opacity { get; set; } = 1.0;
        public int Page { get; set; }
        public int PageOrigin { get; set; }
        public int StampOrigin { get; set; }
    }
}

namespace Mirilix.Configuration
{
    public interface IConfiguration
    {
    }

    public interface IConfigurable
    {
        bool Configure(IConfiguration config);
        string LastError { get; }
        IConfigurable Create();
    }
}

namespace Mirilix.Core.Utilities
{
    public enum PdfVersionType
    {
        PdfVersionDefault,
        PdfVersion14,
        PdfVersion15,
        PdfVersion16,
        PdfVersion17
    }

    public struct SetStruct
    {
        public string name;
        public string value;
        public string plugin;
        public bool restore;
    }
}
