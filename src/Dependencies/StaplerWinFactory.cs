/*
 * Supplies the stapler's Windows implementations of the base factory's hooks: one shared path
 * resolver, plus fresh preferences and document-component factories on each request.
 */
namespace Mirilix.Stapler.Dependencies
{
    using System;
    using Framework.Dependencies;
    using PDF;
    using PDF.Dependencies;
    using PDF.Dependencies.DocComponents;
    using Windows.PDF.Dependencies;

    /// <summary>
    /// Creates the Windows-specific dependencies used by the stapler.
    /// </summary>
    public class StaplerWinFactory : WinFactoryBase
    {
        private readonly Lazy<IPathResolver> _pathResolver;

        /// <inheritdoc />
        public StaplerWinFactory()
        {
            // The resolver is built only on the first GetPathResolver call, and that one instance
            // is returned afterwards.
            _pathResolver = new Lazy<IPathResolver>(() => new WinPathResolver());
        }

        /// <inheritdoc />
        public override IPathResolver GetPathResolver()
        {
            return _pathResolver.Value;
        }

        /// <inheritdoc />
        public override APreferences CreatePreferences()
        {
            // Unlike the path resolver, each call returns a new instance.
            return new StaplerWinPreferences();
        }

        /// <inheritdoc />
        public override IDocComponentFactory CreateDocComponentFactory()
        {
            return new StaplerDocComponentFactory();
        }

        /// <inheritdoc />
        public override string CleanseFilenameForLookup(string pFilename)
        {
            // Lowercases by the current culture, so "Report.PDF" becomes "report.pdf". A null
            // filename throws NullReferenceException.
            return pFilename.ToLower();
        }
    }
}
