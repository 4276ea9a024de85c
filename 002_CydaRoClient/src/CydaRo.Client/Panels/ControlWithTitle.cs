using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using CydaRo.SDK;
using CydaRo.SDK.Drawing;

namespace A
{
	#region class ControlWithTitle

	/// <summary>
	/// A user control that draws an optional title above its content.
	/// </summary>
	public class ControlWithTitle :
        UserControl,
        IRedrawableControl
	{
	
		#region Public const

		/// <summary>
		/// Defines the top reserve default value.
		/// </summary>
		public const int TopReserve = 5;

		#endregion

		#region Private Fields

		/// <summary>
		/// Designer component container.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Determines whether the title resources are loaded.
		/// </summary>
		private bool m_bGraphicsResourcesLoaded;

        /// <summary>
        /// Determines whether layout keeps the minimum client size.
        /// </summary>
        private bool m_bEnforceMinimumSize;

        /// <summary>
        /// Determines whether the title is drawn.
        /// </summary>
		private bool m_bDrawTitle;

		/// <summary>
		/// The drawing information.
		/// </summary>
		private CellDrawInfo m_lockPCRI;

		/// <summary>
		/// The title font.
		/// </summary>
		private Font m_titleFont;

		/// <summary>
		/// The height of the title.
		/// </summary>
		private int m_nTitleHeight;

		/// <summary>
		/// The rectangle of the title.
		/// </summary>
		private Rectangle m_titleRectangle;

		/// <summary>
		/// The title text string.
		/// </summary>
		private string m_sTitleString;

		/// <summary>
		/// The title background brush.
		/// </summary>
		private System.Drawing.Brush m_brTitleBack;

		/// <summary>
		/// The title text brush.
		/// </summary>
		private System.Drawing.Brush m_brTitleText;

        #endregion

		#region Constructor(s)

		/// <summary>
		/// Basic initialization constructor.
		/// </summary>
		public ControlWithTitle()
		{
			// Defaults.
			m_bDrawTitle = true;

            m_titleRectangle = Rectangle.Empty;
            m_sTitleString = string.Empty;

			DesignerCreateControl();
		}

		#endregion

		#region Public Members

		/// <summary>
		/// <para>
		/// Computes the title height and rectangle for the usercontrol,
		/// using its client area.</para>
		/// </summary>
		/// <param name="g">
		/// <para>
		/// The graphics surface used to measure the title.</para>
		/// </param>
		public void ComputeTitle(Graphics g)
		{
			if (this.DrawTitle && !string.IsNullOrEmpty(m_sTitleString))
			{
				Size sz = Canvas.MeasureText(g, m_sTitleString, m_titleFont);
                m_nTitleHeight = sz.Height;
                m_titleRectangle = this.ClientRectangle;
                m_titleRectangle.Height = m_nTitleHeight + m_nTitleHeight / 2;
            }
            else
            {
                m_nTitleHeight = 0;
                m_titleRectangle = Rectangle.Empty;
            }
		}

		/// <summary>
		/// Destroy all.
		/// </summary>
		public void DestroyAll()
		{
			Canvas.DisposeBrush(ref m_brTitleBack);
			Canvas.DisposeBrush(ref m_brTitleText);
            m_titleFont = null;
            m_nTitleHeight = 0;
            m_titleRectangle = Rectangle.Empty;
            m_bGraphicsResourcesLoaded = false;
		}

		/// <summary>
		/// <para>
		/// Invalidates the control and its children.</para>
		/// </summary>
		/// <param name="bUpdate">
		/// <para>
		/// If <b>true</b>, the control is repainted at once.</para>
		/// </param>
		public void DoInvalidate(bool bUpdate)
		{
			this.Invalidate(true);

			if (bUpdate)
				this.Update();
		}

		/// <summary>
		/// <para>
		/// Requests a redraw of the control.</para>
		/// </summary>
		/// <param name="bUpdate">
		/// <para>
		/// If <b>true</b>, the control is repainted at once.</para>
		/// </param>
		public virtual void RequestRedraw(bool bUpdate)
		{
			DoInvalidate(bUpdate);
		}

		#endregion

		#region Private members

		/// <summary>
		/// <para>
		/// Loads the title font and brushes and computes the title.</para>
		/// </summary>
		/// <param name="g">
		/// <para>
		/// The graphics surface used to measure the title.</para>
		/// </param>
		private void LoadTitleResources(Graphics g)
		{
			try
			{
				m_titleFont = PSSDK.GetFont(FontType.Title);
				if (m_titleFont == null)
					throw new PSSDKException(PSSDKExceptionCode.Font);

				m_brTitleBack = new System.Drawing.SolidBrush(this.BackColor);
				m_brTitleText = new System.Drawing.SolidBrush(this.ForeColor);

				ComputeTitle(g);

				m_bGraphicsResourcesLoaded = true;
			}
			catch
			{
				DestroyAll();
			}
		}

		/// <summary>
		/// <para>
		/// Draw relative to the coordinates of this control's components.</para>
		/// </summary>
		/// <param name="g">
		/// <para>
		/// The graphics surface of the paint operation.</para>
		/// </param>
		protected virtual void DrawRelative(Graphics g)
		{
		}

		#endregion

		#region Component Designer generated code

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void DesignerCreateControl()
		{
			this.components = new System.ComponentModel.Container();

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

		#endregion

        #region Properties

        /// <summary>
        /// <para>
        /// Gets or sets the current drawing information.</para>
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public CellDrawInfo DrawingInfo
        {
            get
            {
                return m_lockPCRI;
            }
            set
            {
                if (ReferenceEquals(m_lockPCRI, value))
                    return;

                m_lockPCRI = value;
                RequestRedraw(true);
            }
        }

        /// <summary>
        /// Gets or sets a value that determines whether layout keeps the
        /// minimum client size.
        /// </summary>
        public bool EnforceMinimumSize
        {
            get
            {
                return m_bEnforceMinimumSize;
            }
            protected set
            {
                m_bEnforceMinimumSize = value;
            }
        }

        /// <summary>
        /// Gets the minimum height of the client area, including the title.
        /// </summary>
        public virtual int MinimumHeight
        {
            get
            {
                int i = TopReserve * 2;

                int nTitleHeight = this.TitleHeight;

                if (nTitleHeight > 0)
                    i += (nTitleHeight + TopReserve);

                return i;
            }
        }

        /// <summary>
        /// Gets the minimum width of the client area.
        /// </summary>
        public virtual int MinimumWidth
        {
            get
            {
                int i = TopReserve * 2;

                return i;
            }
        }

        /// <summary>
        /// Gets the client area below the title, inset by the reserve.
        /// </summary>
        public Rectangle ContentRectangle
        {
            get
            {
                Rectangle rc = this.ClientRectangle;
                Rectangle rcContent = Rectangle.FromLTRB(
                    rc.Left + TopReserve,
                    rc.Top + m_nTitleHeight + TopReserve,
                    rc.Right - TopReserve,
                    rc.Bottom - TopReserve);

                return rcContent;
            }
        }

        /// <summary>
        /// Gets or sets a value that determines whether the title is drawn.
        /// </summary>
        [DefaultValue(true)]
        public bool DrawTitle
        {
            get
            {
                return m_bDrawTitle;
            }
            set
            {
                m_bDrawTitle = value;
            }
        }

        /// <summary>
        /// Gets or sets the title text.
        /// </summary>
        [DefaultValue("")]
        public string TitleText
        {
            get
            {
                return m_sTitleString;
            }
            set
            {
                m_sTitleString = value;
                RequestRedraw(false);
            }
        }

        /// <summary>
        /// Gets the title height.
        /// </summary>
        public int TitleHeight
        {
            get
            {
                return m_nTitleHeight;
            }
        }

		#endregion

		#region Base members overrides

        #region after serialize

        /// <summary>
        /// <para>
        /// Provides for derived classes to resolve state after
        /// deserialization.</para>
        /// </summary>
        /// <param name="context">
        /// <para>
        /// The streaming context.</para>
        /// </param>
        protected virtual void AfterDeserialize(StreamingContext context)
        {
        }

        /// <summary>
        /// <para>
        /// Resolves state after deserialization and requests a redraw.</para>
        /// </summary>
        /// <param name="context">
        /// <para>
        /// The context.</para>
        /// </param>
        [OnDeserialized()]
        private void OnDeserialized(StreamingContext context)
        {
            AfterDeserialize(context);

            RequestRedraw(false);
        }

        #endregion

        #region Canvas

        #region OnLayout

        /// <summary>
        /// <para>
        /// Called when UI layout should occur.</para>
        /// </summary>
        /// <param name="levent">
        /// <para>
        /// Event data.</para>
        /// </param>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout (levent);
            OnLayoutEx();
        }

        /// <summary>
        /// <para>
        /// Called to handle additional layout requirements.  Keeps the
        /// minimum client size when enabled.</para>
        /// </summary>
        protected virtual void OnLayoutEx()
        {
            if (!this.EnforceMinimumSize)
                return;

            Rectangle rc = this.ClientRectangle;
            int nHeight = Math.Max(rc.Height, this.MinimumHeight);
            int nWidth = Math.Max(rc.Width, this.MinimumWidth);
            this.ClientSize = new Size(nWidth, nHeight);
        }

        #endregion

        #region OnPaint

        /// <summary>
        /// Raises the System.Windows.Forms.Control.Paint event.
        /// </summary>
        /// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				Rectangle rc = this.ClientRectangle;
				int nTitleY = this.DisplayRectangle.Y;
				rc.Y = nTitleY;

				Rectangle rcClip = e.ClipRectangle;

				if (rcClip.IsEmpty)
					rcClip = rc;

				Rectangle rcRedraw = Rectangle.Intersect(rc, rcClip);
				if (rcRedraw.IsEmpty)
					return;

				Graphics g = e.Graphics;

				if (!m_bGraphicsResourcesLoaded)
					LoadTitleResources(g);

				if (m_bGraphicsResourcesLoaded)
				{
					ComputeTitle(g);

					if (m_nTitleHeight > 0)
					{
						Canvas.DrawText(
							g,
							m_sTitleString,
							m_titleFont,
							m_titleRectangle,
							StringAlignment.Center,
							true,
							this.m_brTitleText,
							this.m_brTitleBack);

						g.ExcludeClip(m_titleRectangle);
					}

					g.FillRectangle(m_brTitleBack, rc);
					DrawRelative(g);
				}
				else
				{
					Canvas.DrawMessage(g, string.Empty, this.Font, rc,
						this.ForeColor, this.BackColor);
				}

                // Paint.
				g.ExcludeClip(rc);
				base.OnPaint(e);
			}
			catch
			{
			}
		}

		/// <summary>
		/// <para>
		/// Paints the background to the buffer.</para>
		/// </summary>
		/// <param name="e">
		/// <para>
		/// Event parameters.</para>
		/// </param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

        #endregion
        #endregion

        /// <summary>
		/// Called when concrete construction is to take place.
		/// </summary>
		public virtual void ConstructConcrete()
		{
            this.SuspendLayout();
			this.BackColor = Color.Black;
			this.ForeColor = Color.White;

            this.Font = PSSDK.GetFont(FontType.Default);
            this.ResumeLayout(false);
		}

        #endregion
    }
	#endregion
}
