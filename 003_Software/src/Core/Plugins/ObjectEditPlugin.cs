/*
 * Base for plugins that edit an INamedObject; subclasses implement Edit, which is given a control
 * and returns a bool.
 */
using System.Windows.Forms;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Plugins
{
    public abstract class ObjectEditPlugin : Plugin
    {
        public abstract bool Edit(Control control, INamedObject namedObject);

        public ObjectEditPlugin()
        {
        }
    }
}
