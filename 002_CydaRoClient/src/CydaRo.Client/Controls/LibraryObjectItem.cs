using CydaRo.SDK.Objects;

namespace CydaRo.Client.Controls
{
    /// <summary>
    /// An object of the object library as an item of a list, shown by its name.
    /// </summary>
    public class LibraryObjectItem
    {
        private INamedObject m_object;
        private string m_text;

        public LibraryObjectItem(INamedObject o)
        {
            m_object = o;
            m_text = (o != null) ? o.Name : string.Empty;
        }

        public override string ToString()
        {
            return m_text;
        }

        public INamedObject Obj
        {
            get { return m_object; }
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = (value != null) ? value : string.Empty; }
        }
    }
}
