// Stand-in for the maker's Mirilix.SDK.DataHash: a real key/value store.
using System.Collections.Generic;

namespace Mirilix.SDK
{
    public class DataHash
    {
        private readonly Dictionary<string, object> m_oValues = new Dictionary<string, object>();

        /// <summary>
        /// The stored value, or null when the key was never set.
        /// </summary>
        public object Get(string pKey)
        {
            object value;
            return m_oValues.TryGetValue(pKey, out value) ? value : null;
        }

        public string GetString(string pKey)
        {
            return Get(pKey) as string;
        }

        public void Set(string pKey, object pValue)
        {
            m_oValues[pKey] = pValue;
        }
    }
}
