/*
 * Supplies per-document components: a standard PDF title builder and the Stapler open interceptor,
 * each bound to the given document.
 */
using Mirilix.PDF;
using Mirilix.PDF.Dependencies.DocComponents;
using Mirilix.Windows.PDF.DocComponents;

namespace Mirilix.Stapler.Dependencies
{
    public class StaplerDocComponentFactory : IDocComponentFactory
    {
        public ITitleBuilderDocComponent CreateTitleBuilder(Document target) 
        {
            return new StandardPDFDocumentTitleBuilder(target); 
        }
		/// <summary>
		/// Null here means no context menu builder is supplied.
		/// </summary>
		public IContextMenuBuilderDocComponent CreateContextMenuBuilder(Document target) { return null; }
		public IDocOpenInterceptor CreateDocOpenInterceptor(Document target) { return new StaplerDocOpenInterceptor(target); }
        /// <summary>
        /// Likewise returns null for the studio project component.
        /// </summary>
        public IStudioProjectDocComponent CreateStudioProjectComponent(Document target) { return null; }    
    }
}
