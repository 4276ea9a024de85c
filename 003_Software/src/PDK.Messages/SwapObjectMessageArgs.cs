/*
 * Message arguments carrying the object being replaced and its replacement, both set at
 * construction and read-only afterwards.
 */
namespace CydaRo.SDK.Messages
{
    using CydaRo.SDK.Plugins;

    public class SwapObjectMessageArgs : MessageArgs
    {
        private object m_newObject;
        private object m_oldObject;

        public SwapObjectMessageArgs(object oldObject, object newObject)
        {
            m_oldObject = oldObject;
            m_newObject = newObject;
        }

        public object NewObject
        {
            get { return m_newObject; }
        }

        public object OldObject
        {
            get { return m_oldObject; }
        }
    }
}
