/*
 * Windows stapler preferences whose cache initialization deliberately does nothing.
 */
using Mirilix.Core.Logger;

namespace Mirilix.Stapler.Dependencies
{
	public class StaplerWinPreferences : Mirilix.PDF.WinPreferencesBase
	{
		#region Cache Access Methods

		protected override void InitializeCache()
		{
		}
        #endregion
    }
}
