/*
 * Decides whether the current user may use one entitlement feature, and tells them when they may
 * not. The entitlement state is reloaded first. A sign-in prompt appears when the package is
 * "Unpaid" or "None" or the entitlement is invalid. After the prompt the state is reloaded again,
 * and the feature key is then checked. Any result other than Success shows a modal warning before
 * the result is returned.
 */
namespace Mirilix.Stapler
{
    using Mirilix.Core.Utilities.Dependencies;
    using Mirilix.Core.Utilities.PathResolvers;
    using System;
    using System.Windows.Forms;
    using BBCorLoc = Mirilix.Plugin.Localization.CoreLoc.Translated;

    internal static class Entitlement
    {
        /// <summary>
        /// Cancel means the sign-in prompt returned nonzero, so the feature was never checked.
        /// Failure means the check ran and the feature is not enabled.
        /// </summary>
        internal enum CheckEntitlementResult
        {
            Cancel = -1,
            Failure = 0,
            Success = 1
        }

        internal static CheckEntitlementResult CheckEntitlement(
            IntPtr pHwnd,
            string pEntitlementKey,
            bool pIsPrinter)
        {
            Core.Entitlement.IEntitlementService entitlementService;
            CheckEntitlementResult result;
            int loginResult;
            bool rechecked;

            entitlementService = UtilitiesFactory.Worker.GetEntitlementService();
            rechecked = false;

            entitlementService.Reload();
            // Stays 0 when no prompt is shown, so the feature check still runs. Any nonzero value
            // from the prompt leaves the result at Cancel.
            loginResult = 0;

            switch (entitlementService.ProductPackageName)
            {
                case "Unpaid":
                case "None":
                    loginResult = LaunchHelper.LaunchRevuLoginPrompt(pHwnd, false);
                    rechecked = true;
                    break;
                default:
                    if (!entitlementService.IsValid)
                    {
                        loginResult = LaunchHelper.LaunchRevuLoginPrompt(pHwnd, false);
                        rechecked = true;
                    }
                    break;
            }

            // Cancel is the default and is replaced only when the prompt path allows the feature
            // check.
            result = CheckEntitlementResult.Cancel;

            if (loginResult == 0)
            {
                if (rechecked)
                {
                    // Reloading only after a prompt lets the feature check see a sign-in that just
                    // happened.
                    entitlementService.Reload();
                }

                result = entitlementService.IsFeatureEnabled(pEntitlementKey)
                    ? CheckEntitlementResult.Success
                    : CheckEntitlementResult.Failure;
            }

            if (result != CheckEntitlementResult.Success)
            {
                string caption = pIsPrinter ? BBCorLoc.StrErrCaptionPrinter : BBCorLoc.StrMirilixStapler;
                // Failure asks the user to upgrade and Cancel asks them to sign in. The caption
                // differs when the check comes from the print-driver path.
                string message = (result == CheckEntitlementResult.Failure) ?
                    BBCorLoc.PleaseUpgradeStapler :
                    BBCorLoc.ErrStrStaplerSignIntoRevu;

                // No owner window is passed; ServiceNotification puts the box on the active
                // desktop.
                MessageBox.Show(
                    message,
                    caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.ServiceNotification);
            }

            return result;
        }
    }
}
