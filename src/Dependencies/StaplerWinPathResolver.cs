/*
 * Resolves paths for a Windows PDF setup: stamp URIs pass through unchanged, while hyperlink paths
 * are mapped through the DMS manager for documents opened from a DMS under the pw or sp scheme,
 * and otherwise fall back to the document's full file name.
 */
using System;
using Mirilix.Windows.PDF.Dependencies;
using Mirilix.Registration;
using Mirilix.PDF;
using Mirilix.PDF.Annotations;
using Mirilix.Utilities.PDF;
using Mirilix.Framework.DMS;

namespace Mirilix.Stapler.Dependencies
{
	public class StaplerWinPathResolver : Mirilix.Windows.PDF.Dependencies.WinPathResolverBase
	{
		override public string GetURIForStamp(Mirilix.PDF.Document pDocument, string pPath)
		{
			return pPath;
		}

		override public string GetRelatedHyperlinkPath(Mirilix.PDF.Document pDocument)
		{
			// Arguments
			if (pDocument == null) {
				throw new System.ArgumentNullException();
			}

			DMSManager dms = DMSManager.Get();
			// Files outside any DMS, or DMS names with no attached DMS document, keep their local
			// full file name.
			if (!dms.IsADMS(pDocument.FullFileName)) {
				return pDocument.FullFileName;
			}

			if (pDocument.DMSDocument == null) {
				return pDocument.FullFileName;
			}

			System.Uri uri;

			if (System.Uri.TryCreate(pDocument.FullFileName, System.UriKind.RelativeOrAbsolute, out uri)) {

				if (string.Compare(uri.Scheme, "pw",System.StringComparison.InvariantCultureIgnoreCase) == 0) {
					// Use the original DMS associated with this document.
					return dms.GetURI(pDocument.DMSDocument.RemoteFilePath);
				} else if (string.Compare(uri.Scheme, "sp",System.StringComparison.InvariantCultureIgnoreCase) == 0) {
					// Use the original DMS associated with this document.
					return dms.GetURI(pDocument.DMSDocument.RemoteFilePath);
				}

			}
			else if (pDocument.FullFileName.StartsWith("pw:\\\\", System.StringComparison.InvariantCultureIgnoreCase)) {
				// A name that begins with pw: and two backslashes is retried as a URI with the
				// backslashes removed, and on success the remote path is resolved.
				if (System.Uri.TryCreate(pDocument.FullFileName.Replace("pw:\\\\","pw:"), System.UriKind.RelativeOrAbsolute, out uri)) {
					// Use the original DMS associated with this document.
					return dms.GetURI(pDocument.DMSDocument.RemoteFilePath);
				}
			}


			return pDocument.FullFileName;
		}

	}
}
