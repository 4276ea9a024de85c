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
    public class RichTextView : CR
    {
    }

    /// <summary>
    /// A text view as a display control shows it.
    /// </summary>
    public class DH : RichTextView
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
    public class RichTextViewDisplay : Control
    {
        public RichTextViewDisplay(CellStyle style)
        {
        }

        public void OG(bool show)
        {
            this.Visible = show;
        }

        public DH OH { get; set; }
    }
}
