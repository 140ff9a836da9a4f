/*
 * Exposes the list of supported file types held in m_oSupportedFileTypes as a read-only property
 * of a settings type derived from AConversionSettings.
 */
using System;
using System.Collections.Generic;
using Mirilix.DataStructures.Management;

namespace Mirilix.Stapler.UI
{
    internal class StaplerConversionSettings : AConversionSettings
    {
        /// <summary>
        /// Returns the list object itself, not a copy, so callers that add or remove entries change
        /// the settings' list.
        /// </summary>
        public List<SupportedFileType> SupportedFileTypes
        {
            get
            {
                return m_oSupportedFileTypes;
            }
        }

        public override int Update()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void Restore()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void Reload()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
