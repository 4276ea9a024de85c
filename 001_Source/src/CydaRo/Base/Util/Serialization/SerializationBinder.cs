namespace App.Interop {
    using System;
    using System.Collections.Generic;

    /**
     * A registry that lets a formatter pass a Type on Serialize
     * as a long and on Deserialize as a Type.
     **/
    internal class TypeRegistry : IEnumerable<KeyValuePair<long, Type>>, System.Collections.IEnumerable {
        private long m_lBindIndex = 1;
        private Dictionary<long, Type> m_typeDictionary = new Dictionary<long, Type>();
        public TypeRegistry() {
        }

        public IEnumerator<KeyValuePair<long, Type>> GetEnumerator() {
            return m_typeDictionary.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return m_typeDictionary.GetEnumerator();
        }
        public Type FindType(long p_i64Val) {
            if (m_typeDictionary.ContainsKey(p_i64Val)) {
                return m_typeDictionary[p_i64Val];
            }
            return null;
        }
        public long Register(Type p_type) {
            // we will never return 0 as to ensure that we don't return null.
            if (m_typeDictionary.ContainsValue(p_type)) {
                foreach (KeyValuePair<long, Type> pair in m_typeDictionary) {
                    if (p_type.Equals(pair.Value)) {return pair.Key;}
                }
                throw new FormatterException(FormatterErrorCode.NoKey, p_type.ToString());
            }
            long gvID = m_lBindIndex++;
            m_typeDictionary.Add(gvID, p_type);
            return gvID;
        }
        public void RegisterWithKey(Type p_type, long p_lID) {
            if (m_typeDictionary.ContainsKey(p_lID)) {
                throw new FormatterException(FormatterErrorCode.TypeExists, p_lID.ToString());
            }
            if (m_lBindIndex <= p_lID) { m_lBindIndex = p_lID + 1; }
            m_typeDictionary.Add(p_lID, p_type);
        }
        public void Clear() {
            m_lBindIndex = 1;
            m_typeDictionary.Clear();
        }
    }
}
