/*
 * Supplies the stapler's Windows implementation of the PDF factory: a shared path resolver,
 * stapler preferences and lowercased lookup filenames. Create either returns the factory already
 * registered with PDFFactory, registers a new one, or builds an unregistered instance.
 */
using System;
using Mirilix.PDF;
using Mirilix.PDF.Dependencies;

namespace Mirilix.Stapler.Dependencies
{
	public class StaplerWinPDFFactory : WinPDFFactoryBase
	{
		public static StaplerWinPDFFactory Create(bool pInitializeSingleton = true)
		{
			if (pInitializeSingleton)
			{
				// Reuses an existing registered worker only if it is this type; otherwise a new
				// one replaces it.
				StaplerWinPDFFactory lObject = PDFFactory.Worker as StaplerWinPDFFactory;
				if (lObject != null)
					return lObject;
                lObject = new StaplerWinPDFFactory();
                PDFFactory.Create(lObject);
                return lObject;
            }
            else
                return new StaplerWinPDFFactory();
        }
        #region Data Resolution implementation

        /// <summary>
        /// Built on the first GetPDFPathResolver call and shared by later calls.
        /// </summary>
        Lazy<WinBasicPathResolver> m_oWinPathResolver = new Lazy<WinBasicPathResolver>(() =>
        {
            return new WinBasicPathResolver();
        });

        #endregion
        protected StaplerWinPDFFactory()
            : base()
        {

        }

        public override IPDFPathResolver GetPDFPathResolver()
        {
            return this.m_oWinPathResolver.Value;
        }

        public override Mirilix.PDF.APreferences CreatePreferences()
        {
            // A new preferences object on each call.
            return new StaplerWinPreferences();
        }

        public override string CleanseFilenameForLookup(string pFilename)
        {
            // Only lowercases; the extension and path stay.
            return pFilename.ToLower();
        }

	}
}
