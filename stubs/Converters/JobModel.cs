// Stand-in for the maker's job model (Mirilix.Converters): plain holders of the members that the
// program reads and writes.
using System;
using System.Collections.Generic;
using Mirilix.Brewery;
using Mirilix.Brewery.PDFMark;
using Mirilix.Core.Utilities;

namespace Mirilix.Converters
{
    /// <summary>
    /// A list of jobs or other items handed between the windows and the converter.
    /// </summary>
    public class EventList<T> : List<T>
    {
        public EventList()
        {
        }

        public EventList(IEnumerable<T> pItems) : base(pItems)
        {
        }
    }

    /// <summary>
    /// One conversion job: its input files (SubJobs) and the output file names in OutputDir.
    /// </summary>
    public interface IJob
    {
        List<string> OutputFileName { get; }
        List<StampCore> StampsOnAllPages { get; }
        string OutputDir { get; set; }
        JobOptions JobOptions { get; set; }
        int ColorDepth { get; set; }
        bool OpenOutputFileAfter { get; set; }
        bool DeleteTempPS { get; set; }
        List<string> Layouts { get; }
        string Name { get; set; }
        int Overwrite { get; set; }
        bool Delete { get; set; }
        string InterpreterType { get; set; }
        string LastError { get; set; }
        Exception LastException { get; set; }
        bool Unfiltered { get; set; }
        bool IsRedlineConversion { get; set; }
        List<ISubJob> SubJobs { get; }
    }

    /// <summary>
    /// One input file of a job.
    /// </summary>
    public interface ISubJob
    {
        string OriginalFileName { get; set; }
        string InputFileName { get; set; }
        string InputFileType { get; set; }
        string ExeName { get; set; }
        string ApplicationTitle { get; set; }
        string PageSize { get; set; }
        string Orientation { get; set; }
        string Scale { get; set; }
        bool TransferBookmarks { get; set; }
        bool TransferHyperlinks { get; set; }
        bool TransferFileProperties { get; set; }
        string Message { get; set; }
        List<StampCore> Stamps { get; }
        JobOptions JobOptions { get; set; }
        List<SetStruct> SetList { get; }
    }

    public class ConversionJob : IJob
    {
        public List<string> OutputFileName { get; } = new List<string>();
        public List<StampCore> StampsOnAllPages { get; } = new List<StampCore>();
        public string OutputDir { get; set; } = string.Empty;
        public JobOptions JobOptions { get; set; }
        public int ColorDepth { get; set; }
        public bool OpenOutputFileAfter { get; set; }
        public bool DeleteTempPS { get; set; }
        public List<string> Layouts { get; } = new List<string>();
        public string Name { get; set; } = string.Empty;
        public int Overwrite { get; set; }
        public bool Delete { get; set; }
        public string InterpreterType { get; set; } = string.Empty;
        public string LastError { get; set; }
        public Exception LastException { get; set; }
        public bool Unfiltered { get; set; }
        public bool IsRedlineConversion { get; set; }
        public List<ISubJob> SubJobs { get; } = new List<ISubJob>();
        public int DatabaseJobId { get; set; }
    }

    public class SingleConversion : ISubJob
    {
        /// <summary>
        /// A subjob is made for its job; the stand-in keeps no link back.
        /// </summary>
        public SingleConversion(IJob pParent)
        {
        }

        public string OriginalFileName { get; set; }
        public string InputFileName { get; set; }
        public string InputFileType { get; set; }
        public string ExeName { get; set; }
        public string ApplicationTitle { get; set; }
        public string PageSize { get; set; }
        public string Orientation { get; set; }
        public string Scale { get; set; }
        public bool TransferBookmarks { get; set; }
        public bool TransferHyperlinks { get; set; }
        public bool TransferFileProperties { get; set; }
        public string Message { get; set; }
        public List<StampCore> Stamps { get; } = new List<StampCore>();
        public JobOptions JobOptions { get; set; }
        public List<SetStruct> SetList { get; } = new List<SetStruct>();
    }

    /// <summary>
    /// Makes converters of one kind and tells which types they read and write.
    /// </summary>
    public interface IConverterFactory
    {
        string ProductName { get; }
        int Priority { get; }
        IConverter CreateConverter();
        bool SupportsInputType(string type);
        bool SupportsOutputType(string type);
        List<string> OutputTypes();
    }
}

namespace Mirilix.Core.Utilities.Redline
{
    public static class MimeConverterFactory
    {
        /// <summary>
        /// Set while an e-mail conversion still owns the default mail handler; the stand-in never
        /// takes it.
        /// </summary>
        public static bool isSetMiriLixDefault { get; set; }
    }
}
