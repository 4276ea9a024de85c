namespace A
{
    using System.Windows.Forms;
    using CydaRo.SDK.Controls;

    /// <summary>
    /// A tool strip item shown by a control of its own.
    /// </summary>
    public class LD : App.Interop.FocusAwareControlHost
    {
        public LD(Control control)
            : base(control)
        {
        }
    }

    /// <summary>
    /// A view a display control shows.
    /// </summary>
    public class CR
    {
    }

    /// <summary>
    /// A text view.
    /// </summary>
    public class PH : CR
    {
    }

    /// <summary>
    /// A text view as a display control shows it.
    /// </summary>
    public class DH : PH
    {
    }

    /// <summary>
    /// The content a chart display shows.
    /// </summary>
    public class OH
    {
    }

    /// <summary>
    /// Shows a chart view under a name, or nothing.
    /// </summary>
    public class TG : Control
    {
        private readonly OH content = new OH();
        private CR view;

        public TG()
        {
        }

        public TG(CellStyle style)
        {
        }

        public void OG(bool show, CR view, string name)
        {
            this.view = show ? view : null;
            this.Name = name;
            this.Invalidate();
        }

        public OH OH
        {
            get
            {
                return this.content;
            }
        }
    }

    /// <summary>
    /// Shows a text view.
    /// </summary>
    public class NJ : Control
    {
        public NJ(CellStyle style)
        {
        }

        public void OG(bool show)
        {
            this.Visible = show;
        }

        public DH OH { get; set; }
    }
}
