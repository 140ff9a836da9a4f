/*
 * Writes a list of jobs to XML and reads them back as ConversionJob and SingleConversion objects.
 * Saving nests Jobs, Job and SubJob, with stamps and options written through SaveStamp and
 * SaveJobOptions. Loading walks the same shape with one switch per level, matched on element
 * names, so the names written by the Save methods and read by the Open methods must stay in step.
 * Values are written with ToString and read back with Parse, so their text must round-trip.
 */
using System.Xml;
using Mirilix.Converters;
using System.IO;
using System.Collections.Generic;
using Mirilix.Brewery;
using Mirilix.Core.Utilities;
using Mirilix.Brewery.PDFMark;
namespace Mirilix.Stapler.Data
{
    internal static class JobSaver
    {
        /// <summary>
        /// FileMode.Create truncates an existing file, and other processes may read it while it is
        /// written. The file is closed once the stream overload returns.
        /// </summary>
        public static void SaveJobs(string filename, EventList<IJob> jobs)
        {
            using (Stream st = File.Open(filename, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                SaveJobs(st, jobs);
            }
        }
        public static void SaveJobs(Stream stream, EventList<IJob> jobs)
        {
            
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // With these settings the writer emits an XML declaration before the root element,
            // which is why OpenJobs takes ChildNodes[1]. CloseOutput stays false, so the caller's
            // stream is left open.
            using (XmlWriter writer = XmlWriter.Create(stream,settings))
            {
                // An empty job list produces an empty Jobs element, which loads back as an empty
                // list.
                writer.WriteStartElement("Jobs");
                foreach (IJob job in jobs)
                {
                    SaveJob(job, writer);
                }
                writer.WriteEndElement();
                // Pushes buffered text into the stream before the writer is disposed, so a caller
                // holding the stream sees the complete document.
                writer.Flush();
            }
        }
        /// <summary>
        /// OutputFileName, Layout and SubJob are repeated elements with no wrapper, one per list
        /// entry, and the loader appends each one to its list. StampsOnAllPages is a wrapper
        /// element that is written even when it is empty.
        /// </summary>
        public static void SaveJob(IJob job, XmlWriter writer)
        {
            writer.WriteStartElement("Job");
            foreach( string s in job.OutputFileName )
            {
                writer.WriteElementString( "OutputFileName", s );
            }
            writer.WriteStartElement( "StampsOnAllPages" );
            foreach( StampCore stamp in job.StampsOnAllPages )
            {
                SaveStamp( stamp, writer );
            }
            writer.WriteEndElement();
            // A null string is written as an empty element, and its InnerText reads back as "",
            // not null.
            writer.WriteElementString( "OutputDir", job.OutputDir );
            // No element is written when the options are null, so the loaded job's JobOptions is
            // never assigned.
            SaveJobOptions( job.JobOptions, writer );
            // Numbers use int.ToString and int.Parse. Bools are written as "True" or "False",
            // which bool.Parse accepts.
            writer.WriteElementString( "ColorDepth", job.ColorDepth.ToString() );
            writer.WriteElementString( "OpenOutputFileAfter", job.OpenOutputFileAfter.ToString() );
            writer.WriteElementString( "DeleteTempPS", job.DeleteTempPS.ToString() );
            foreach( string layout in job.Layouts )
            {
                writer.WriteElementString( "Layout", layout );
            }
            
            writer.WriteElementString( "Name", job.Name );
            writer.WriteElementString( "Overwrite", job.Overwrite.ToString() );
            writer.WriteElementString( "Delete", job.Delete.ToString() );
            writer.WriteElementString( "InterpreterType", job.InterpreterType );
            writer.WriteElementString( "LastError", job.LastError );
            writer.WriteElementString( "Unfiltered", job.Unfiltered.ToString() );
            // Sub-jobs come last. The loader handles elements in document order, so when each
            // SubJob is read, the parent job's other fields are already set.
            foreach( ISubJob subJob in job.SubJobs )
            {
                SaveSubJob( subJob, writer );
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// Order: the scalar fields, then the Stamps wrapper, then JobOptions if present, then one
        /// Set element per SetList entry. Each Set has name, value, plugin and restore children,
        /// which OpenSubJob reads by name.
        /// </summary>
        public static void SaveSubJob( ISubJob subJob, XmlWriter writer )
        {
            writer.WriteStartElement( "SubJob" );
            writer.WriteElementString( "OriginalFileName", subJob.OriginalFileName );
            writer.WriteElementString( "InputFileName", subJob.InputFileName );
            writer.WriteElementString( "InputFileType", subJob.InputFileType );
            writer.WriteElementString( "ExeName", subJob.ExeName );
            writer.WriteElementString( "ApplicationTitle", subJob.ApplicationTitle );
            writer.WriteElementString( "PageSize", subJob.PageSize );
            writer.WriteElementString( "Orientation", subJob.Orientation );
            writer.WriteElementString( "Scale", subJob.Scale );
            writer.WriteElementString( "TransferBookmarks", subJob.TransferBookmarks.ToString() );
            writer.WriteElementString( "TransferHyperlinks", subJob.TransferHyperlinks.ToString() );
            writer.WriteElementString( "TransferFileProperties", subJob.TransferFileProperties.ToString() );
            writer.WriteElementString( "Message", subJob.Message );
            writer.WriteStartElement( "Stamps" );
            foreach( StampCore stamp in subJob.Stamps )
            {
                SaveStamp( stamp, writer );
            }
            writer.WriteEndElement();
            SaveJobOptions( subJob.JobOptions, writer );
            foreach( SetStruct s in subJob.SetList )
            {
                writer.WriteStartElement( "Set" );
                writer.WriteElementString( "name", s.name );
                writer.WriteElementString( "value", s.value );
                writer.WriteElementString( "plugin", s.plugin );
                writer.WriteElementString( "restore", s.restore.ToString() );
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes the stamp's nine fields as text inside one Stamp element.
        /// </summary>
        public static void SaveStamp( StampCore stamp, XmlWriter writer )
        {
            writer.WriteStartElement( "Stamp" );
            writer.WriteElementString( "BRXFilename", stamp.BRXFilename );
            writer.WriteElementString( "Rotation", stamp.Rotation.ToString() );
            writer.WriteElementString( "X", stamp.X.ToString() );
            writer.WriteElementString( "Y", stamp.Y.ToString() );
            writer.WriteElementString( "BlendMode", stamp.BlendMode.ToString() );
            writer.WriteElementString( "Opacity", stamp.Opacity.ToString() );
            writer.WriteElementString( "Page", stamp.Page.ToString() );
            writer.WriteElementString( "PageOrigin", stamp.PageOrigin.ToString() );
            writer.WriteElementString( "StampOrigin", stamp.StampOrigin.ToString() );
            writer.WriteEndElement();
        }
        /// <summary>
        /// The whole file is parsed into memory, and it is closed before the jobs are returned.
        /// </summary>
        internal static List<IJob> OpenJobs(string filename)
        {
            using (Stream st = File.OpenRead(filename))
            {
                return OpenJobs(st);
            }
        }
        internal static List<IJob> OpenJobs(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            // Load keeps the default PreserveWhitespace of false, so the indentation written by
            // SaveJobs adds no whitespace nodes between elements.
            doc.Load(stream);
            List<IJob> ret = new List<IJob>();
            // Index 0 is the XML declaration and index 1 is the Jobs root. A file with no
            // declaration, or with a comment before the root, puts a different node at index 1.
            XmlNode JobsNode = doc.ChildNodes[1];
            // Every child node of the root becomes one job; the code does not check that it is
            // named Job.
            foreach( XmlNode job in JobsNode.ChildNodes )
            {
                IJob ij = OpenJob( job );
                ret.Add( ij );
            }
            return ret;
        }
        private static IJob OpenJob( XmlNode job )
        {
            ConversionJob ij = new ConversionJob();
            ij.DatabaseJobId = 0;//We should not save this to disk.
            foreach( XmlNode node in job.ChildNodes )
            {
                // Names with no case are skipped, so extra elements are tolerated. A Parse
                // failure, such as "yes" for a bool, throws out of OpenJobs, and the whole load
                // fails.
                switch( node.Name )
                {
                    case "OutputFileName":
                        // Each OutputFileName appends to the list, so the saved order of names is
                        // kept.
                        ij.OutputFileName.Add( node.InnerText );
                        break;
                    case "StampsOnAllPages":
                        // Each child element becomes one StampCore added to the list.
                        foreach( XmlNode stp in node.ChildNodes )
                        {
                            ij.StampsOnAllPages.Add( OpenStamp( stp ) );
                        }
                        break;
                    case "OutputDir":
                        ij.OutputDir = node.InnerText;
                        break;
                    case "JobOptions":
                        ij.JobOptions = OpenJobOptions( node );
                        break;
                    case "ColorDepth":
                        ij.ColorDepth = int.Parse( node.InnerText );
                        break;
                    case "OpenOutputFileAfter":
                        ij.OpenOutputFileAfter = bool.Parse( node.InnerText );
                        break;
                    case "DeleteTempPS":
                        ij.DeleteTempPS = bool.Parse( node.InnerText );
                        break;
                    case "Layout":
                        ij.Layouts.Add( node.InnerText );
                        break;
                    case "Overwrite":
                        ij.Overwrite = int.Parse(node.InnerText);
                        break;
                    case "Name":
                        break;
                    case "Delete":
                        ij.Delete = bool.Parse(node.InnerText);
                        break;
                    case "InterpreterType":
                        ij.InterpreterType = node.InnerText;
                        break;
                    case "LastError":
                        ij.LastError = node.InnerText;
                        break;
                    case "Unfiltered":
                        ij.Unfiltered = bool.Parse(node.InnerText);
                        break;
                    case "SubJob":
                        // The job under construction is passed as the parent, so every loaded
                        // sub-job belongs to this job.
                        ij.SubJobs.Add( OpenSubJob( node, ij ) );
                        break;
                }
            }
            return ij;
        }
        private static ISubJob OpenSubJob( XmlNode subjob, IJob parent )
        {
            SingleConversion isj = new SingleConversion( parent );
            foreach( XmlNode node in subjob.ChildNodes )
            {
                switch( node.Name )
                {
                    case "OriginalFileName":
                        isj.OriginalFileName = node.InnerText;
                        break;
                    case "InputFileName":
                        isj.InputFileName = node.InnerText;
                        break;
                    case "InputFileType":
                        isj.InputFileType = node.InnerText;
                        break;
                    case "ExeName":
                        isj.ExeName = node.InnerText;
                        break;
                    case "ApplicationTitle":
                        isj.ApplicationTitle = node.InnerText;
                        break;
                    case "JobOptions":
                        isj.JobOptions = OpenJobOptions( node );
                        break;
                    case "PageSize":
                        isj.PageSize = node.InnerText;
                        break;
                    case "Orientation":
                        isj.Orientation = node.InnerText;
                        break;
                    case "Scale":
                        isj.Scale = node.InnerText;
                        break;
                    case "TransferBookmarks":
                        isj.TransferBookmarks = bool.Parse( node.InnerText );
                        break;
                    case "TransferHyperlinks":
                        isj.TransferHyperlinks = bool.Parse( node.InnerText );
                        break;
                    case "TransferFileProperties":
                        isj.TransferFileProperties = bool.Parse( node.InnerText );
                        break;
                    case "Message":
                        isj.Message = node.InnerText;
                        break;
                    case "Stamps":
                        foreach( XmlNode stampnode in node.ChildNodes )
                        {
                            isj.Stamps.Add( OpenStamp( stampnode ) );
                        }
                        break;
                    case "Set":
                        SetStruct set = new SetStruct();
                        // node["name"] returns the first child element with that name, or null. A
                        // Set element missing any of the four children therefore throws a
                        // NullReferenceException.
                        set.name = node["name"].InnerText;
                        set.value = node["value"].InnerText;
                        set.plugin = node["plugin"].InnerText;
                        set.restore = bool.Parse( node["restore"].InnerText );
                        isj.SetList.Add( set );
                        break;
                }
            }
            return isj;
        }
        private static StampCore OpenStamp( XmlNode stamp )
        {
            return new StampCore();
        }
        /// <summary>
        /// jo stays null until the Name element loads a stored option set under the fixed category
        /// "Printer Driver". Later elements then overwrite its values. Name must come before every
        /// other option element, as SaveJobOptions writes it; an option element that comes before
        /// Name is applied to a null jo. An empty JobOptions element returns null.
        /// </summary>
        private static JobOptions OpenJobOptions( XmlNode jobOptionsNode )
        {
            JobOptions jo = null;
            foreach( XmlNode node in jobOptionsNode.ChildNodes )
            {
                switch( node.Name )
                {
                    case "Name":
                        jo = JobOptions.Load( "Printer Driver", node.InnerText );
                        break;
                    case "Width":
                        jo.Width = double.Parse( node.InnerText );
                        break;
                    case "Height":
                        jo.Height = double.Parse( node.InnerText );
                        break;
                    case "Orient":
                        // Reads back the enum name written by ToString. A name that is not defined
                        // throws an ArgumentException.
                        jo.Orient = (PbPsOrientationEnu)System.Enum.Parse( typeof( PbPsOrientationEnu ), node.InnerText );
                        break;
                    case "ImageCompression":
                        jo.ImageCompression = (ConverterImageCompression)System.Enum.Parse( typeof( ConverterImageCompression ), node.InnerText );
                        break;
                    case "ImageResolution":
                        jo.ImageResolution = int.Parse( node.InnerText );
                        break;
                    case "JpegQuality":
                        jo.JpegQuality = int.Parse( node.InnerText );
                        break;
                    case "ImageAliasingText":
                        jo.ImageAliasingText = int.Parse( node.InnerText );
                        break;
                    case "ImageAliasingGraphics":
                        jo.ImageAliasingGraphics = int.Parse( node.InnerText );
                        break;
                    case "LineMergeOn":
                        jo.LineMergeOn = bool.Parse( node.InnerText );
                        break;
                    case "BlendMode":
                        jo.BlendMode = (ApBlendModeEnum)System.Enum.Parse( typeof( ApBlendModeEnum ), node.InnerText );
                        break;
                    case "BlendAlpha":
                        jo.BlendAlpha = double.Parse( node.InnerText );
                        break;
                    case "PDFPostProcess":
                        jo.PDFPostProcess = bool.Parse( node.InnerText );
                        break;
                    case "PostProcessProcessMasks":
                        jo.PostProcessProcessMasks = bool.Parse( node.InnerText );
                        break;
                    case "PostProcessFixStripedImageTransparency":
                        jo.PostProcessFixStripedImageTransparency = bool.Parse( node.InnerText );
                        break;
                    case "PostProcessCombineAdjacentImages":
                        // This element name differs from the property it sets; the element names
                        // must match those in SaveJobOptions, not the property names. The same
                        // applies to PostProcessOptimizeSolidImages.
                        jo.PostProcessCombineStripedImages = bool.Parse( node.InnerText );
                        break;
                    case "PostProcessOptimizeSolidImages":
                        jo.PostProcessOptimizeSolidColorImages = bool.Parse( node.InnerText );
                        break;
                    case "PostProcessRemoveTextClipping":
                        jo.PostProcessRemoveTextClipping = bool.Parse( node.InnerText );
                        break;
                    case "PostProcessSimplifyClippingPaths":
                        jo.PostProcessSimplifyClippingPaths = bool.Parse( node.InnerText );
                        break;
                    case "PostProcessPDFVersion":
                        jo.PostProcessPDFVersion = (PdfVersionType)System.Enum.Parse( typeof( PdfVersionType ), node.InnerText );
                        break;
                }
            }
            return jo;
        }
        private static void SaveJobOptions( JobOptions jobOptions, XmlWriter writer )
        {
            if( jobOptions != null )
            {
                // The finally block closes this element even if a getter throws, so the exception
                // still leaves this method with the element ended.
                writer.WriteStartElement( "JobOptions" );
                try
                {
                    writer.WriteElementString( "Name", jobOptions.Name );
                    // Doubles are written and parsed in the current culture. A Width of 8.5 saved
                    // where the comma is the decimal separator appears as "8,5", so the file must
                    // be loaded under a culture that reads it the same way.
                    writer.WriteElementString( "Width", jobOptions.Width.ToString() );
                    writer.WriteElementString( "Height", jobOptions.Height.ToString() );
                    writer.WriteElementString( "Orient", jobOptions.Orient.ToString() );
                    writer.WriteElementString( "ImageCompression", jobOptions.ImageCompression.ToString() );
                    writer.WriteElementString( "ImageResolution", jobOptions.ImageResolution.ToString() );
                    writer.WriteElementString( "JpegQuality", jobOptions.JpegQuality.ToString() );
                    writer.WriteElementString( "ImageAliasingText", jobOptions.ImageAliasingText.ToString() );
                    writer.WriteElementString( "ImageAliasingGraphics", jobOptions.ImageAliasingGraphics.ToString() );
                    writer.WriteElementString( "LineMergeOn", jobOptions.LineMergeOn.ToString() );
                    writer.WriteElementString( "BlendMode", jobOptions.BlendMode.ToString() );
                    writer.WriteElementString( "BlendAlpha", jobOptions.BlendAlpha.ToString() );
                    writer.WriteElementString( "PDFPostProcess", jobOptions.PDFPostProcess.ToString() );
                    writer.WriteElementString( "PostProcessProcessMasks", jobOptions.PostProcessProcessMasks.ToString() );
                    writer.WriteElementString( "PostProcessFixStripedImageTransparency", jobOptions.PostProcessFixStripedImageTransparency.ToString() );
                    writer.WriteElementString( "PostProcessCombineAdjacentImages", jobOptions.PostProcessCombineStripedImages.ToString() );
                    writer.WriteElementString( "PostProcessOptimizeSolidImages", jobOptions.PostProcessOptimizeSolidColorImages.ToString() );
                    writer.WriteElementString( "PostProcessRemoveTextClipping", jobOptions.PostProcessRemoveTextClipping.ToString() );
                    writer.WriteElementString( "PostProcessSimplifyClippingPaths", jobOptions.PostProcessSimplifyClippingPaths.ToString() );
                    writer.WriteElementString( "PostProcessPDFVersion", jobOptions.PostProcessPDFVersion.ToString() );
                }
                finally
                {
                    writer.WriteEndElement();
                }
            }
        }
    }
    //class JobSaver
}
