// Stand-in for the maker's registry access layer (Mirilix.SDK.BBRegistryFactory, IBBRegistryKey):
// a thin, real wrapper over Microsoft.Win32.Registry.
using Microsoft.Win32;

namespace Mirilix.SDK
{
    /// <summary>
    /// A registry key as the program sees it.
    /// </summary>
    public interface IBBRegistryKey
    {
        IBBRegistryKey CreateSubKey(string pPath);
        IBBRegistryKey OpenSubKey(string pPath);
        IBBRegistryKey OpenSubKey(string pPath, bool pWritable);
        object GetValue(string pName);
        object GetValue(string pName, object pDefault);
        void SetValue(string pName, object pValue);
        string[] GetValueNames();
        void Flush();
        void Close();
    }

    /// <summary>
    /// The two registry roots the program reads.
    /// </summary>
    public interface IBBRegistry
    {
        IBBRegistryKey CurrentUser { get; }
        IBBRegistryKey LocalMachine { get; }
    }

    public static class BBRegistryFactory
    {
        private static readonly IBBRegistry s_oRegistry = new BBRegistry();

        public static IBBRegistry GetRegistry()
        {
            return s_oRegistry;
        }

        private class BBRegistry : IBBRegistry
        {
            public IBBRegistryKey CurrentUser
            {
                get { return new BBRegistryKey(Registry.CurrentUser); }
            }

            public IBBRegistryKey LocalMachine
            {
                get { return new BBRegistryKey(Registry.LocalMachine); }
            }
        }

        private class BBRegistryKey : IBBRegistryKey
        {
            private readonly RegistryKey m_oKey;

            public BBRegistryKey(RegistryKey pKey)
            {
                m_oKey = pKey;
            }

            private static IBBRegistryKey Wrap(RegistryKey pKey)
            {
                return pKey == null ? null : new BBRegistryKey(pKey);
            }

            public IBBRegistryKey CreateSubKey(string pPath) { return Wrap(m_oKey.CreateSubKey(pPath)); }
            public IBBRegistryKey OpenSubKey(string pPath) { return Wrap(m_oKey.OpenSubKey(pPath)); }
            public IBBRegistryKey OpenSubKey(string pPath, bool pWritable) { return Wrap(m_oKey.OpenSubKey(pPath, pWritable)); }
            public object GetValue(string pName) { return m_oKey.GetValue(pName); }
            public object GetValue(string pName, object pDefault) { return m_oKey.GetValue(pName, pDefault); }
            public void SetValue(string pName, object pValue) { m_oKey.SetValue(pName, pValue); }
            public string[] GetValueNames() { return m_oKey.GetValueNames(); }
            public void Flush() { m_oKey.Flush(); }

            /// <summary>
            /// Only flushes: Mono shares one handle among all open keys of a path, and closing it
            /// would break the others (the settings keep theirs open).
            /// </summary>
            public void Close() { m_oKey.Flush(); }
        }
    }
}
