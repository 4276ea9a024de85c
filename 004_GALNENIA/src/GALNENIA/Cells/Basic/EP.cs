namespace A
{
    using CydaRo.Client.Objects;
    using CydaRo.SDK;
    using CydaRo.SDK.Drawing;
    using CydaRo.SDK.Objects;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Edits a market's weekly sessions: a row of five-minute intervals a day, painted by dragging
    /// with the session chosen in the legend above it.
    /// </summary>
    internal class EP : UserControl
    {
        private const int LabelWidth = 36;
        private const int LegendHeight = 20;
        private const int DayHeight = 16;
        private readonly byte[] sessions = new byte[MarketObject.CountBytesWeek];
        private readonly MarketSessionItem[] items = new MarketSessionItem[MarketObject.CountSessions];
        private MarketSession paintSession = MarketSession.Regular;
        private int selectionDay = -1;
        private int selectionStart;
        private int selectionEnd;

        public event EventHandler SessionsChanged;

        public EP()
        {
            DoubleBuffered = true;
            WorkspaceObject workspace = (PSSDK.ClientManager != null) ? PSSDK.ClientManager.Workspace as WorkspaceObject : null;
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = new MarketSessionItem((MarketSession)i, SessionColor(workspace, (MarketSession)i));
            }
            items[(int)paintSession].Selected = true;
            AutoScrollMinSize = new Size(LabelWidth + MarketObject.CountIntervalsDay, LegendHeight + MarketObject.CountDaysWeek * DayHeight);
        }

        private static Color SessionColor(WorkspaceObject workspace, MarketSession session)
        {
            if (workspace == null)
            {
                return SystemColors.ControlDark;
            }
            switch (session)
            {
                case MarketSession.Before:
                    return workspace.MarketBeforeSessionColor;
                case MarketSession.Regular:
                    return workspace.MarketRegularSessionColor;
                case MarketSession.After:
                    return workspace.MarketAfterSessionColor;
            }
            return workspace.MarketClosedSessionColor;
        }

        public byte[] Sessions
        {
            get
            {
                return (byte[])sessions.Clone();
            }
            set
            {
                Array.Copy(value, sessions, sessions.Length);
                Invalidate();
            }
        }

        public void ClearSelection()
        {
            selectionDay = -1;
            Invalidate();
        }

        private MarketSession GetSession(int index)
        {
            return (MarketSession)((sessions[index / MarketObject.CountBits] >> (index % MarketObject.CountBits * 2)) & 3);
        }

        private void SetSession(int index, MarketSession session)
        {
            int shift = index % MarketObject.CountBits * 2;
            int value = sessions[index / MarketObject.CountBits] & ~(3 << shift);
            sessions[index / MarketObject.CountBits] = (byte)(value | ((int)session << shift));
        }

        private Rectangle ItemBounds(int item)
        {
            int width = MarketObject.CountIntervalsDay / items.Length;
            return new Rectangle(AutoScrollPosition.X + LabelWidth + item * width, AutoScrollPosition.Y, width, LegendHeight);
        }

        private int IntervalAt(int x)
        {
            return Math.Max(0, Math.Min(MarketObject.CountIntervalsDay - 1, x - AutoScrollPosition.X - LabelWidth));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;
            using (StringFormat format = new StringFormat())
            using (Brush textBrush = new SolidBrush(ForeColor))
            {
                format.LineAlignment = StringAlignment.Center;
                for (int i = 0; i < items.Length; i++)
                {
                    items[i].Bounds = ItemBounds(i);
                    items[i].Draw(graphics, Font, format, textBrush, Enabled, Focused);
                }
                for (int day = 0; day < MarketObject.CountDaysWeek; day++)
                {
                    int top = AutoScrollPosition.Y + LegendHeight + day * DayHeight;
                    Rectangle label = new Rectangle(AutoScrollPosition.X, top, LabelWidth, DayHeight);
                    Canvas.DrawText(graphics, ((DayOfWeek)day).ToString().Substring(0, 3), Font, label, format, textBrush);
                    for (int interval = 0; interval < MarketObject.CountIntervalsDay; interval++)
                    {
                        MarketSession session = GetSession(day * MarketObject.CountIntervalsDay + interval);
                        bool selected = day == selectionDay && interval >= Math.Min(selectionStart, selectionEnd) && interval <= Math.Max(selectionStart, selectionEnd);
                        graphics.FillRectangle(selected ? SystemBrushes.Highlight : items[(int)session].FillBrush, label.Right + interval, top + 1, 1, DayHeight - 2);
                    }
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            for (int i = 0; i < items.Length; i++)
            {
                if (ItemBounds(i).Contains(e.Location))
                {
                    paintSession = (MarketSession)i;
                    for (int j = 0; j < items.Length; j++)
                    {
                        items[j].Selected = i == j;
                    }
                    Invalidate();
                    return;
                }
            }
            int day = (e.Y - AutoScrollPosition.Y - LegendHeight) / DayHeight;
            if (e.Y - AutoScrollPosition.Y >= LegendHeight && day < MarketObject.CountDaysWeek)
            {
                selectionDay = day;
                selectionStart = selectionEnd = IntervalAt(e.X);
                Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (selectionDay >= 0 && e.Button == MouseButtons.Left)
            {
                selectionEnd = IntervalAt(e.X);
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (selectionDay >= 0)
            {
                int first = selectionDay * MarketObject.CountIntervalsDay + Math.Min(selectionStart, selectionEnd);
                int last = selectionDay * MarketObject.CountIntervalsDay + Math.Max(selectionStart, selectionEnd);
                for (int index = first; index <= last; index++)
                {
                    SetSession(index, paintSession);
                }
                ClearSelection();
                if (SessionsChanged != null)
                {
                    SessionsChanged(this, EventArgs.Empty);
                }
            }
        }
    }
}
