/*
 * Supplies About-box text for the stapler. The title fills the brand's long product-name format
 * with the current package name and appends " – Stapler". The EULA text is the localized Stapler
 * string, and the serial number is empty.
 */
namespace Mirilix.Stapler
{
    using Core.Utilities.Brand;
    using Core.Utilities.Dependencies;
    using Core.Entitlement;

    public class StaplerAboutInfo : IAboutInfo
    {
        public StaplerAboutInfo()
        {
            IBrandManager brandManager = UtilitiesFactory.Worker.GetBrand();
            IEntitlementService entitlementService = UtilitiesFactory.Worker.GetEntitlementService();
            // Format: Product – Stapler
            ApplicationTitle = string.Format(brandManager.ProductNameLongFormat, entitlementService.ProductPackageName) + " – Stapler";
            EulaShort = Plugin.Localization.CoreLoc.Translated.EULAShortStapler;
            SerialNumber = string.Empty;
        }

        public string ApplicationTitle { get; }

        public string EulaShort { get; }

        public string SerialNumber { get; }
    }
}
