/*
 * Declares one method through which callers obtain an IDocComponentFactory instance.
 */
using Mirilix.PDF.Dependencies.DocComponents;

namespace Mirilix.Stapler.Dependencies
{
	public interface IDocComponentFactoryProvider 
	{
        IDocComponentFactory CreateDocComponentFactory();
	}
}
