/*
 * Acts as a converter that changes no format: it accepts any input type, accepts as output only
 * that same type, and copies the input file to the output path. PreConvert, DoConvert and
 * PostConvert are meant to be called in that order. PreConvert stores the output path in ofn, and
 * PostConvert returns it as the single result. The type checks share lastSupportedType, so
 * SupportsOutputType depends on the most recent SupportsInputType call.
 */
using System;
using Mirilix.Converters;
using System.Collections.Generic;
using System.IO;
using Mirilix.Brewery;
namespace Mirilix.Stapler.Data
{
    internal class CopyConverter : IConverter
    {
        /// <summary>
        /// Set by SupportsInputType and compared by SupportsOutputType; it is null until the first
        /// SupportsInputType call.
        /// </summary>
        string lastSupportedType;
        #region IConverter Members
        public List<string> OutputTypes()
        {
            throw new Exception( "The method or operation is not implemented." );
        }
        public List<string> InputTypes()
        {
            throw new Exception( "The method or operation is not implemented." );
        }
        /// <summary>
        /// True only for the type last passed to SupportsInputType, so "pdf" in and "pdf" out
        /// passes, while "pdf" in and "ps" out fails.
        /// </summary>
        public bool SupportsOutputType( string type )
        {
            return this.lastSupportedType == type;
        }
        public bool SupportsInputType( string type )
        {
            lastSupportedType = type;
            return true;
        }
        public List<string> Convert( string inputFileName, string outputFileName, IJob job, int subJobIndex )
        {
            throw new Exception( "The method or operation is not implemented." );
        }
        public List<string> Convert( List<string> inputFileNames, string outputFileName, IJob job, int subJobIndex )
        {
            throw new Exception( "The method or operation is not implemented." );
        }
        //this bypasses the convert function so we can change the file extension
        //and change it back afterwords (in conjuction with a renameconverter)
        string ofn;
        /// <summary>
        /// When the names are equal, no copy is made and the call still succeeds. An existing
        /// output file is overwritten.
        /// </summary>
        public bool PreConvert( string inputFileName, string outputFileName, IJob job, int subJobIndex )
        {
            if( inputFileName != outputFileName )
            {
                try
                {
                    File.Copy( inputFileName, outputFileName, true );
                }
                catch( Exception e )
                {
                    // On a failed copy the exception is handed to the job, LastError is cleared,
                    // and ofn keeps its previous value.
                    job.LastException = e;
                    job.LastError = null;
                    return false;
                }
            }
            ofn = outputFileName;
            return true;
        }
        public bool DoConvert()
        {
            return true;
        }
        /// <summary>
        /// Called before any successful PreConvert, this returns a one-element list holding null.
        /// </summary>
        public List<string> PostConvert()
        {
            return new List<string>( new string[] { ofn } );
        }
        #endregion
        #region IConfigurable Members
        public string Name
        {
            get
            {
                return "CopyConverter";
            }
        }
        public string Get( string variable )
        {
            throw new Exception( "The method or operation is not implemented." );
        }
        public bool Set( string variable, string value )
        {
            throw new Exception( "The method or operation is not implemented." );
        }
        public bool UpdatePluginSettings()
        {
            throw new Exception( "The method or operation is not implemented." );
        }

        public string ClassName
        {
            get
            {
                throw new Exception( "The method or operation is not implemented." );
            }
        }
        #endregion
        #region IDisposable Members
        public void Dispose()
        {
        }
        #endregion
    }
    //class CopyConverter
}
