/*
 * Creates CopyConverter instances and uses the same type matching they do. SupportsInputType
 * stores any type and accepts it, and SupportsOutputType accepts only that stored type, so each
 * type maps only to itself. The factory lists no input or output types, reports priority 0, and
 * always reports the same timeout.
 */
using Mirilix.Brewery;
using Mirilix.Configuration;
using Mirilix.Converters;
namespace Mirilix.Stapler.Data
{
    internal class CopyConverterFactory : IConverterFactory, IConfigurable
    {
        /// <summary>
        /// Separate from each converter's own field, so the factory's answers depend only on calls
        /// made on the factory.
        /// </summary>
        string lastSupportedType;

        #region IFactory Members
        public string Name
        {
            get
            {
                return "CopyConverterFactory";
            }
        }

        public string ProductName
        {
            get
            {
                return Mirilix.Core.Localization.CoreLoc.Translated.SubProductCopyConverter;
            }
        }

        public int Priority
        {
            get
            {
                return 0;
            }
        }

        public int ConvertTimeout
        {
            get
            {
                // The setter discards its value, so this getter always returns 900000.
                return 900000;
            }
            set
            {
            }
        }

        /// <summary>
        /// Each call returns a fresh converter whose lastSupportedType is still null.
        /// </summary>
        public IConverter CreateConverter()
        {
            return new CopyConverter();
        }
        public bool SupportsOutputType( string type )
        {
            return this.lastSupportedType == type;
        }
        public bool SupportsInputType( string type )
        {
            lastSupportedType = type;
            return true;
        }
        /// <summary>
        /// Empty lists: support is decided only through SupportsInputType and SupportsOutputType.
        /// </summary>
        public System.Collections.Generic.List<string> InputTypes()
        {
            return new System.Collections.Generic.List<string>();
        }
        public System.Collections.Generic.List<string> OutputTypes()
        {
            return new System.Collections.Generic.List<string>();
        }
        #endregion
        #region IConfigurable Members
        /// <summary>
        /// Ignores the configuration and always reports success.
        /// </summary>
        public bool Configure(IConfiguration config)
        {
            return true;
        }

        public string LastError
        {
            get
            {
                throw new System.Exception( "The method or operation is not implemented." );
            }
        }
        #endregion
        #region ICloneable Members
        /// <summary>
        /// Returns a new factory that shares no lastSupportedType state with this one.
        /// </summary>
        public IConfigurable Create()
        {
            return new CopyConverterFactory();
        }

        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            throw new System.Exception( "The method or operation is not implemented." );
        }

        #endregion
    }
    //class CopyConverterFactory
}
