// Stand-ins for the maker's brand, licence and sign-in services (Mirilix.Core.Utilities.Dependencies,
// Mirilix.Core.Utilities.Brand, Mirilix.Core.Entitlement, Mirilix.Core.Utilities.PathResolvers),
// the natural-order string comparer, User32 and the resource/preference start-up helpers.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Mirilix.Core.Entitlement;
using Mirilix.Core.Utilities.Brand;

namespace Mirilix.Core.Utilities.Dependencies
{
    public class UtilitiesFactory
    {
        public static UtilitiesFactory Worker { get; } = new UtilitiesFactory();

        private readonly IBrandManager m_oBrand = new BrandManager();

        public IBrandManager GetBrand()
        {
            return m_oBrand;
        }

        /// <summary>
        /// Stands in for the licence server, which cannot be reached here: it always refuses.
        /// </summary>
        public IEntitlementService GetEntitlementService()
        {
            return new UnpaidEntitlementService();
        }

        private class BrandManager : IBrandManager
        {
            public string ProductYear { get { return "2025"; } }
            public string BuildVersion { get { return "1.0.0"; } }
            public string ProductNameLongFormat { get { return "Mirilix {0}"; } }
        }

        /// <summary>
        /// No setting, file, argument or variable changes these answers.
        /// </summary>
        private class UnpaidEntitlementService : IEntitlementService
        {
            public string ProductPackageName { get { return "Unpaid"; } }
            public bool IsValid { get { return false; } }
            public void Reload() { }
            public bool IsFeatureEnabled(string pKey) { return false; }
        }
    }
}

namespace Mirilix.Core.Utilities.Brand
{
    public interface IBrandManager
    {
        string ProductYear { get; }
        string BuildVersion { get; }
        string ProductNameLongFormat { get; }
    }

    public interface IAboutInfo
    {
        string ApplicationTitle { get; }
        string EulaShort { get; }
        string SerialNumber { get; }
    }
}

namespace Mirilix.Core.Entitlement
{
    public interface IEntitlementService
    {
        string ProductPackageName { get; }
        bool IsValid { get; }
        void Reload();
        bool IsFeatureEnabled(string pKey);
    }
}

namespace Mirilix.Core.Utilities.PathResolvers
{
    public static class LaunchHelper
    {
        /// <summary>
        /// Stands in for the sign-in service: nobody is signed in and the prompt answers as
        /// cancelled (any value but 0).
        /// </summary>
        public static int LaunchRevuLoginPrompt(IntPtr pHwnd, bool pModal)
        {
            return -1;
        }
    }
}

namespace Mirilix.Core.Utilities
{
    /// <summary>
    /// Natural order: runs of digits compare by value, so "file2" sorts before "file10".
    /// </summary>
    public class AlphanumComparatorFast : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            if (x == null || y == null)
            {
                return string.Compare(x, y, StringComparison.OrdinalIgnoreCase);
            }
            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                string chunkX = Chunk(x, ref i);
                string chunkY = Chunk(y, ref j);
                int result;
                if (char.IsDigit(chunkX[0]) && char.IsDigit(chunkY[0]))
                {
                    string a = chunkX.TrimStart('0'), b = chunkY.TrimStart('0');
                    result = a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
                }
                else
                {
                    result = string.Compare(chunkX, chunkY, StringComparison.OrdinalIgnoreCase);
                }
                if (result != 0)
                {
                    return result;
                }
            }
            return (x.Length - i).CompareTo(y.Length - j);
        }

        private static string Chunk(string s, ref int pos)
        {
            int start = pos;
            bool digit = char.IsDigit(s[pos]);
            while (pos < s.Length && char.IsDigit(s[pos]) == digit)
            {
                pos++;
            }
            return s.Substring(start, pos - start);
        }
    }
}

namespace Mirilix.Core.Utilities.Interop
{
    public static class User32
    {
        [DllImport("user32.dll", EntryPoint = "SetProcessDPIAware")]
        private static extern bool NativeSetProcessDPIAware();

        /// <summary>
        /// The native call is made only on Windows.
        /// </summary>
        public static bool SetProcessDPIAware()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && NativeSetProcessDPIAware();
        }
    }
}

namespace Mirilix.Core.Utilities.UI.Support
{
    /// <summary>
    /// Start-up hook of the maker's preference store; nothing to load here.
    /// </summary>
    public static class PreferenceCan
    {
        public static void Initialize()
        {
        }
    }

    /// <summary>
    /// Start-up hook of the maker's high-DPI image lookup; the plain resources are used as they are.
    /// </summary>
    public static class HighResResourceManager
    {
        public static void Initialize(Type pResourceType, string pBaseName)
        {
        }
    }
}
