using System.Collections;

using CydaRo.SDK.Objects;

namespace CydaRo.Client.Controls
{
    public class ObjectItemComparer : IComparer
    {
        public ObjectItemComparer()
        { }

        // IComparer
        public int Compare(object x, object y)
        {
            LibraryObjectItem fx = x as LibraryObjectItem;
            LibraryObjectItem fy = y as LibraryObjectItem;
            Client.Objects.NamedGroup gx = fx.Obj as Client.Objects.NamedGroup;
            Client.Objects.NamedGroup gy = fy.Obj as Client.Objects.NamedGroup;
            if (gx != null)
            {
                if (gy == null)
                {
                    return -1;
                }
            }
            else
            if (gy != null)
            {
                return 1;
            }
            return string.Compare(fx.Text, fy.Text);
        }
    }
}
