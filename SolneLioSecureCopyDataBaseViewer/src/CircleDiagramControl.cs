/*
 * Draws a pie chart of a percentage array and shows a tooltip for the slice under the mouse. Paint
 * and the hit test both get the circle's square from GetCircleRect and the slice angles from
 * Percents, at 3.6 degrees per percent, clockwise from the top. The hover handler keeps the
 * current slice index so that the tooltip changes only when the mouse enters another slice. The
 * tooltip title and text come from the TipTitles and TipTexts entries at that slice's index.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SolneLio.SecureCopy.DataBaseViewer
{
    /// <summary>
    /// A pie chart of Percents, drawn clockwise from the top in the left-hand square of the
    /// control. Hovering a slice shows its TipTitles and TipTexts entries as a tooltip. Percents
    /// that are all zero draw only the empty circle.
    /// </summary>
    public class CircleDiagramControl : UserControl
    {
        /// <summary>
        /// Slices take these colours by index modulo 3, so a fourth slice is gold again.
        /// </summary>
        private static Color[] m_colors = { Color.Gold, Color.LimeGreen, Color.IndianRed };

        private double[] m_percents = new double[0];
        private string[] m_tipTitles;
        private string[] m_tipTexts;
        private System.Windows.Forms.ToolTip m_toolTip = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// -1 means no slice; setting either tip array resets it so the next mouse move applies the
        /// new text.
        /// </summary>
        private int m_tipSlice = -1;

        public CircleDiagramControl()
        {
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            this.Paint += new PaintEventHandler(this.CircleDiagramControl_Paint);
            this.MouseMove += new MouseEventHandler(this.CircleDiagramControl_MouseMove);
        }

        public double[] Percents
        {
            get { return m_percents; }
            set
            {
                // A null value becomes an empty array, so both loops over m_percents run zero
                // times instead of throwing.
                m_percents = value ?? new double[0];
                this.Invalidate();
            }
        }

        public string[] TipTitles
        {
            get { return m_tipTitles; }
            set
            {
                m_tipTitles = value;
                m_tipSlice = -1;
            }
        }

        public string[] TipTexts
        {
            get { return m_tipTexts; }
            set
            {
                m_tipTexts = value;
                m_tipSlice = -1;
            }
        }

        private Rectangle GetCircleRect()
        {
            // The 2 pixels leave a 1-pixel margin for the outline: a 100 by 60 client area gives
            // the square (1, 1, 58, 58).
            int side = Math.Min(this.ClientSize.Width, this.ClientSize.Height) - 2;
            return new Rectangle(1, 1, Math.Max(side, 0), Math.Max(side, 0));
        }

        private void CircleDiagramControl_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rc = GetCircleRect();
            if (rc.Width <= 0) { return; }

            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;

            float startAngle = -90;
            for (int i = 0; i < m_percents.Length; i++)
            {
                // 100 percent is 360 degrees, so 25 gives a 90-degree slice; slices of zero or
                // less are skipped but still move startAngle.
                float sweepAngle = (float)(m_percents[i] * 3.6);
                if (sweepAngle > 0)
                {
                    using (Brush brush = new SolidBrush(m_colors[i % m_colors.Length]))
                    {
                        graphics.FillPie(brush, rc, startAngle, sweepAngle);
                    }
                }
                startAngle += sweepAngle;
            }

            graphics.DrawEllipse(SystemPens.ControlDark, rc);
        }

        /// <summary>
        /// Finds the slice under the mouse, or -1 outside the circle or any slice.
        /// </summary>
        private int GetSliceAt(Point pt)
        {
            Rectangle rc = GetCircleRect();
            double radius = rc.Width / 2.0;
            double dx = pt.X - (rc.Left + radius);
            double dy = pt.Y - (rc.Top + radius);
            // Points farther from the centre than the radius are outside every slice.
            if (dx * dx + dy * dy > radius * radius) { return -1; }

            // Degrees clockwise from the top, as the slices are drawn.
            double angle = (Math.Atan2(dy, dx) * 180 / Math.PI + 450) % 360;
            // With Percents {25, 75}, slice 0 ends at 90 and slice 1 at 360; a point straight
            // right of the centre has angle 90, fails 90 < 90 and lands in slice 1.
            double end = 0;
            for (int i = 0; i < m_percents.Length; i++)
            {
                end += m_percents[i] * 3.6;
                if (m_percents[i] > 0 && angle < end) { return i; }
            }
            return -1;
        }

        private void CircleDiagramControl_MouseMove(object sender, MouseEventArgs e)
        {
            int slice = GetSliceAt(e.Location);
            // Moves within the same slice leave the tooltip alone.
            if (slice == m_tipSlice) { return; }
            m_tipSlice = slice;

            // The tooltip is shown only when both arrays reach this index; any other case clears
            // it.
            if (slice >= 0 && m_tipTitles != null && m_tipTexts != null && slice < m_tipTitles.Length && slice < m_tipTexts.Length)
            {
                m_toolTip.ToolTipTitle = m_tipTitles[slice];
                m_toolTip.SetToolTip(this, m_tipTexts[slice]);
            }
            else
            {
                m_toolTip.SetToolTip(this, null);
            }
        }
    }
}
