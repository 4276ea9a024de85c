using System;
using System.ComponentModel;
using System.Xml.Serialization;
using A;

namespace App.Interop
{
    class ComparableItem : IComparable
    {
        private SortableValue wrapped;

        public ComparableItem(SortableValue value)
        {
            wrapped = value;
        }

        public int CompareTo(object o)
        {
            ComparableItem item = o as ComparableItem;
            if (wrapped != null)
                return wrapped.CompareTo(item.wrapped);
            if (item.wrapped != null)
                return -1;
            return 0;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore, Browsable(false)]
        public SortableValue Wrapped
        {
            get
            {
                return wrapped;
            }
        }

        [System.Reflection.Obfuscation(Exclude = true)]
        public override string ToString()
        {
            return wrapped.Text;
        }
    }
}
