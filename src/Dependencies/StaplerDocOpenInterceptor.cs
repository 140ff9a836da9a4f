/*
 * Decides whether a document claims an open request for a given file key, by matching the key
 * against the document's own path or its DMS master's resolved URI.
 */
using System;
using Mirilix.PDF;
using Mirilix.PDF.Dependencies.DocComponents;
using Mirilix.Windows.PDF.DocComponents;
using Mirilix.Windows.PDF;
using Mirilix.Windows.Registration;
using Mirilix.Windows.Utilities;
using Mirilix.Framework.Licensing.Core;
using Mirilix.Framework.DMS;
using Mirilix.Toolbar;
using Mirilix.Framework.PluginPlatform;

namespace Mirilix.Stapler.Dependencies
{
    public class StaplerDocOpenInterceptor : DefaultDocOpenInterceptor
    {
        public StaplerDocOpenInterceptor(Document pTargetDoc) : base(pTargetDoc) { }

        public override bool OfferOpenEventInterception(string pFilenameKey)
        {
            if (null == TargetObject || string.IsNullOrEmpty(TargetObject.FullFileName))
                return false;

            // Compares a lower-cased path to the key unchanged, so only a key already in lower
            // case can match.
            if (TargetObject.FullFileName.ToLower() == pFilenameKey) return true;

            ADMSDocument lCheckedOutMasterDocument = TargetObject.DMSDocument as ADMSDocument;
            if (null != lCheckedOutMasterDocument)
            {
                // Resolves the remote path to a URI; an empty result falls through to false.
                string lMasterPath = DMSManager.Get().GetURI(lCheckedOutMasterDocument.RemoteFilePath);
                if (!string.IsNullOrEmpty(lMasterPath) && lMasterPath.ToLower() == pFilenameKey) return true;
            }

            return false;
        }
    }
}
