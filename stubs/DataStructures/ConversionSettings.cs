// Stand-in for the maker's conversion settings base (Mirilix.DataStructures.Management): the
// supported output types are what the registered converters can write here.
using System.Collections.Generic;
using Mirilix.Converters;

namespace Mirilix.DataStructures.Management
{
    /// <summary>
    /// An output type, with its leading dot.
    /// </summary>
    public class SupportedFileType
    {
        public SupportedFileType(string pExtension)
        {
            Extension = pExtension;
        }

        public string Extension { get; }

        public override string ToString()
        {
            return Extension.TrimStart('.');
        }
    }

    public abstract class AConversionSettings
    {
        protected List<SupportedFileType> m_oSupportedFileTypes = new List<SupportedFileType>();

        public void Initialize(string pSection, object pOwner)
        {
            m_oSupportedFileTypes.Clear();
            foreach (string type in ConversionEngine.OutputTypes())
            {
                m_oSupportedFileTypes.Add(new SupportedFileType("." + type));
            }
        }

        public abstract int Update();
        public abstract void Restore();
        public abstract void Reload();
    }
}
